/*
 * Exposes two localized link captions and two commands. The commands open the California consumer
 * privacy-rights page and the do-not-sell page in the native web view, using URLs from
 * configuration. The container builds the instance with its configuration manager, and the
 * constructor creates both commands and sets the captions. NewInstance then stores the optional
 * analytics event IDs. Each command tracks an event, with the URL as the element name, only when
 * its event ID was given, and then opens the URL.
 */
using ReactiveUI;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;
using System.Collections.Generic;
using System.Reactive;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class CaliforniaPolicyLinksViewModel : BaseViewModel
    {
        private readonly IConfigurationManager _configurationManager;

        // Hyperlinks
        public string ViewCaliConsumerPrivacyRightText { get; set; }
        public string ViewCaliConsumerDoNotSellText { get; set; }

        // Analytics
        private string _viewCaliConsumerPrivacyRightsEventCaseID;
        /// <summary>
        /// A null event ID turns off tracking for the matching link; the page still opens.
        /// </summary>
        private string _viewCaliConsumerDoNotSellPIEventCaseID;

        public ReactiveCommand<Unit, Unit> ViewCaliConsumerPrivacyRightsCommand { get; set; }
        public ReactiveCommand<Unit, Unit> ViewCaliConsumerDoNotSellPICommand { get; set; }

        /// <summary>
        /// Creates an instance of a Cali Consumer Privacy Rights View Model
        /// </summary>
        /// <param name="viewCaliConsumerPrivacyRightsEventCaseID"></param>
        /// <returns>An instance of a Cali Consumer Privacy Rights View Model</returns>
        public static CaliforniaPolicyLinksViewModel NewInstance(
            string viewCaliConsumerPrivacyRightsEventCaseID = null,
            string viewCaliConsumerDoNotSellPIEventCaseID = null)
        {
            // Resolved from the container so that the configuration manager is injected. The event
            // IDs are set after resolution.
            var instance = DependencyContainer.Get<CaliforniaPolicyLinksViewModel>();
            instance._viewCaliConsumerPrivacyRightsEventCaseID = viewCaliConsumerPrivacyRightsEventCaseID;
            instance._viewCaliConsumerDoNotSellPIEventCaseID = viewCaliConsumerDoNotSellPIEventCaseID;

            return instance;
        }

        public CaliforniaPolicyLinksViewModel(
            IConfigurationManager configurationManager)
        {
            _configurationManager = configurationManager;

            // Both commands are created once here and call the handlers below directly.
            ViewCaliConsumerPrivacyRightsCommand = ReactiveCommand.Create(OnViewCaliConsumerPrivacyRights);
            ViewCaliConsumerDoNotSellPICommand = ReactiveCommand.Create(OnViewCaliConsumerDoNotSellPI);

            ViewCaliConsumerDoNotSellText = LocalizedStrings.TermsAndConditionsLinks_CaliConsumerDoNotSell;
            ViewCaliConsumerPrivacyRightText = LocalizedStrings.TermsAndConditionsLinks_CaliConsumerPrivacyRights;
        }

        // Commands

        /// <summary>
        /// Called when a Cali Consumer Privacy Rights url is pressed.
        /// </summary>
        private void OnViewCaliConsumerPrivacyRights()
        {
            // The analytics element name is the URL being opened, read from configuration.
            if (_viewCaliConsumerPrivacyRightsEventCaseID != null)
            {
                var cpsviAnalytics = new Dictionary<string, object>
                {
                    { AnalyticsConstants.Variables.Common.ElementName, _configurationManager.CaliConsumerPrivacyRightsUrl }
                };
                AnalyticsManager?.Track(_viewCaliConsumerPrivacyRightsEventCaseID, cpsviAnalytics);
            }

            // The page opens whether or not tracking happened. Nothing opens when no web handler
            // is available.
            WebHandler?.ShowNativeWebViewController(_configurationManager.CaliConsumerPrivacyRightsUrl);
        }

        /// <summary>
        /// Called when a Cali Consumer Do Not Sell PI url is pressed.
        /// </summary>
        private void OnViewCaliConsumerDoNotSellPI()
        {
            // Same rule as the privacy-rights link: tracking only with an event ID, using the
            // do-not-sell URL as the element name.
            if (_viewCaliConsumerDoNotSellPIEventCaseID != null)
            {
                var cpsviAnalytics = new Dictionary<string, object>
                {
                    { AnalyticsConstants.Variables.Common.ElementName, _configurationManager.CaliConsumerDoNotSellPIUrl }
                };
                AnalyticsManager?.Track(_viewCaliConsumerDoNotSellPIEventCaseID, cpsviAnalytics);
            }

            // Opens regardless of tracking, when a web handler is available.
            WebHandler?.ShowNativeWebViewController(_configurationManager.CaliConsumerDoNotSellPIUrl);
        }
    }
}
