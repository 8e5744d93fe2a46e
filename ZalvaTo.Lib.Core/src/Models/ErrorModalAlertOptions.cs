using System.Collections.Generic;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;

namespace ZalvaTo.Lib.Core.Models
{
    /// <summary>
    /// Error modal alert options.
    /// </summary>
    public class ErrorModalAlertOptions
    {
        /// <summary>
        /// Gets or sets the alert options.
        /// defaults to generic error alert options
        /// </summary>
        /// <value>The alert options.</value>
        public AlertOptions AlertOptions { get; set; } = AlertUtil.CreateGenericErrorAlertOptions(DependencyContainer.Get<IAnalyticsManager>());

        /// <summary>
        /// Gets or sets the modal display tracking event case.
        /// </summary>
        public string ModalDisplayEventCase { get; set; } = AnalyticsConstantsFile.AnalyticsEvents.Modals.UnknownErrorModal;

        /// <summary>
        /// Gets or sets the modal display dynamic variables.
        /// </summary>
        /// <value>The modal display dynamic variables.</value>
        public Dictionary<string, object> ModalDisplayDynamicVariables { get; set; } = null;
    }
}
