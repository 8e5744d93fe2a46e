using System.Collections.Generic;
using ReactiveUI;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.ViewModels.Common
{
    /// <summary>
    /// UpdateRequired view model.
    /// </summary>
    public class UpdateRequiredViewModel : BaseViewModel
    {        
        private readonly IAppVersionManager _appVersionManager;        

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateRequiredViewModel"/> class.
        /// </summary>
        public UpdateRequiredViewModel(IAppVersionManager versionManager)
        {            
            _appVersionManager = versionManager;
            TitleText = LocalizedStrings.UpdateRequired_Title;
            MessageText = LocalizedStrings.UpdateRequired_Message;
            GotoAppStoreText = LocalizedStrings.UpdateRequired_GotoAppStore;
            ImageName = "blank_phone_temp";
            // The command is created last so GoToStore only ever runs after the version manager is
            // stored.
            GotoAppStoreCommand = ReactiveCommand.Create(GoToStore);
        }

        /// <summary>
        /// Call this when the view is idle
        /// </summary>
        public void TrackPageView()
        {
            // Two page-view events are sent back to back, first with the no-render status and then
            // with the complete status, so each call reports both rendering stages at once.
            var vars = new Dictionary<string, object>
            {
                { AnalyticsConstants.Variables.RenderingStatus, AnalyticsConstants.Values.RenderingStatus.NoRender },
            };
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.UpdateRequired.PageView, vars);

            // A new dictionary is built rather than mutating the first, in case the tracker keeps
            // a reference to the one already passed.
            vars = new Dictionary<string, object>
            {
                { AnalyticsConstants.Variables.RenderingStatus, AnalyticsConstants.Values.RenderingStatus.Complete },
            };
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.UpdateRequired.PageView, vars);
        }

        /// <summary>
        /// Indicates if the app is outdated.
        /// </summary>
        /// <value><c>true</c> if this instance is app outdated; otherwise, <c>false</c>.</value>
        public bool IsAppOutdated { get; set; }

        /// <summary>
        /// Gets or sets TitleText.
        /// </summary>
        public string TitleText { get; set; }

        /// <summary>
        /// Gets or sets the MessageText.
        /// </summary>
        public string MessageText { get; set; }

        /// <summary>
        /// Gets or sets the GotoAppStore text.
        /// </summary>
        public string GotoAppStoreText { get; set; }

        /// <summary>
        /// Gets or sets the imageName.
        /// </summary>
        public string ImageName { get; set; }

        /// <summary>
        /// Gets or sets the GotoAppStoreCommand.
        /// </summary>
        public ReactiveCommand<System.Reactive.Unit,
            System.Reactive.Unit> GotoAppStoreCommand { get; set; }        

        /// <summary>
        /// Navigates to the appropriate store front based on device platform being used:
        /// iOS - Navigates to Apple App Store Page
        /// Android - Naviagates to Google Play
        /// </summary>
        private void GoToStore()
        {
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.UpdateRequired.GotoAppOrPlayStoreAction);
            // UpdateAppUrl comes from the version manager given to the constructor; a null manager
            // throws here, while a missing WebHandler silently does nothing.
            WebHandler?.ShowNativeWebViewController(_appVersionManager.UpdateAppUrl);
        }
    }
}
