/*
 * Shows a title, a message and a button that opens the add-a-line web page. NewInstance resolves
 * the view model from DependencyContainer, which supplies the configuration manager to the
 * constructor, then attaches the web handler and creates AddLineCommand. An instance built without
 * NewInstance has no command.
 */
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ReactiveUI;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class AddALineViewModel : BaseViewModel
    {
        #region Member Variables
        readonly IConfigurationManager _configurationManager;
        #endregion

        #region Public Methods
        public static AddALineViewModel NewInstance(IWebHandler webHandler)
        {
            var viewModel = DependencyContainer.Get<AddALineViewModel>();
            viewModel.WebHandler = webHandler;
            viewModel.AddLineCommand = ReactiveCommand.Create(viewModel.OnAddALineSelected);
            return viewModel;
        }
        public AddALineViewModel(IConfigurationManager configurationManager)
        {
            _configurationManager = configurationManager;
            Title = LocalizedStrings.Activity_AddALineTitle;
            Message = LocalizedStrings.Activity_AddALineDescription;
            // Computed once at construction, so later changes to the dynamic configuration do not
            // update the label.
            ButtonText = DetermineAddALineButtonText();
        }
        #endregion
        #region Interface Properties
        public string Title { get; private set; }
        public string Message { get; private set; }
        public string ButtonText { get; private set; }
        #endregion
        #region Interface Methods
        public void OnAddALineSelected()
        {
            // The page opens before the analytics event is tracked. With no web handler, only the
            // event is recorded.
            WebHandler?.ShowNativeWebViewController(_configurationManager.AddALineUrl);
            AnalyticsManager.Track(Resources.AnalyticsConstants.EventNames.Activity.SelectAddLineLinkAction);
        }
        #endregion
        #region  Private Helper Methods
        /// <summary>
        /// A null at any step of the configuration chain, or a null ButtonCopy, falls back to the
        /// localized default. An empty ButtonCopy is not null, so it is used as is.
        /// </summary>
        private static string DetermineAddALineButtonText()
        {
            return DependencyContainer
                        .Get<IDynamicConfigurationManager>()
                        .GetTDCSConfig()?
                        .Config?
                        .ButtonCopy
                        ?? LocalizedStrings.Activity_AddALineButtonText;
        }
        #endregion

        #region Commands
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> AddLineCommand;

        #endregion

    }
}
