/*
 * Builds the data notifications settings section. The constructor fills the localized titles and a
 * "manage data notifications" row whose selection tracks analytics and raises
 * OnSetDataNotifications. NewInstance resolves an instance from DependencyContainer and derives
 * the threshold description, and whether to show it, from AccountSettings. The label built in
 * NewInstance reads ReceiveNotificationsText, which the constructor sets. Only the latency flag
 * and the latency message go through SetProperty; the other properties are plain.
 */
using System;
using System.Linq;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class DataNotificationsSectionViewModel : BaseViewModel
    {
        #region Fields

        private bool _showNotificationsLatencyView;
        private LatencyMessageViewModel _latencyMessageViewModel;

        #endregion

        #region Properties

        public Action OnSetDataNotifications { get; set; }
        public bool ShowReceiveNotificationsText { get; set; }
        public bool HasDataNotificationsUpdate { get; set; }

        public bool ShowNotificationsLatencyView
        {
            get => _showNotificationsLatencyView;
            set => SetProperty(ref _showNotificationsLatencyView, value);
        }

        public string DataNotificationsTitleText { get; set; }
        public string DataNotificationsDescriptionText { get; set; }
        public string ReceiveNotificationsText { get; set; }
        public string ReceiveNotificationsDescriptionText { get; set; }
        public string ReceiveNotificationsAccessibilityLabel { get; set; }
        public string ContactMethodTitle { get; set; }
        public string ContactMethodValue { get; set; }

        public LatencyMessageViewModel DataLatencyMessageViewModel
        {
            get => _latencyMessageViewModel;
            set => SetProperty(ref _latencyMessageViewModel, value);
        }

        public SingleElementViewModel SetDataNotificationsSingleElementViewModel { get; set; }

        #endregion

        #region Constructors / Creation Methods

        #region Constructor
        public static DataNotificationsSectionViewModel NewInstance(AccountSettings accountSettings, bool showDataLatencyView, string contactMethod)
        {

            var dataNotificationViewModel = DependencyContainer.Get<DataNotificationsSectionViewModel>();
            dataNotificationViewModel.ShowNotificationsLatencyView = showDataLatencyView;
            dataNotificationViewModel.ContactMethodValue = contactMethod;
            // The V2Settings feature flag is read through the instance's DynamicConfigManager.
            dataNotificationViewModel.HasDataNotificationsUpdate =
                dataNotificationViewModel.DynamicConfigManager.GetFeatureFlag(FeatureFlagType.V2Settings);

            // A null selected threshold becomes -1, so it matches only an option whose value is
            // -1. A null DataTierOptions leaves threshHoldObject null.
            var threshold = accountSettings.SelectedTierThreshold ?? -1;
            var threshHoldObject = accountSettings.DataTierOptions?.
                FirstOrDefault(o => o.OptionValue == threshold);
            // Null settings flags are treated as false.
            var hasReachedThreshold = accountSettings.ThresholdNotificationEnabled ?? false;
            var hasDataPlan = accountSettings.HasDataPlan ?? false;
            // For a nullable value, HasValue and != null are the same test, so this is just "a
            // threshold is selected".
            var hasThreshold = accountSettings.SelectedTierThreshold.HasValue &&
                accountSettings.SelectedTierThreshold != null;

            // Description and label are set only when a matching option exists and the account has
            // a data plan. Otherwise they keep their prior values and the text is hidden.
            if (threshHoldObject != null && hasDataPlan)
            {
                dataNotificationViewModel.ReceiveNotificationsDescriptionText = threshHoldObject?.DisplayText ?? string.Empty;
                // Produces "<ReceiveNotificationsText>, <option DisplayText>", or a trailing ", "
                // when DisplayText is null.
                dataNotificationViewModel.ReceiveNotificationsAccessibilityLabel =
                    $"{dataNotificationViewModel.ReceiveNotificationsText}, {dataNotificationViewModel.ReceiveNotificationsDescriptionText}";

                var descriptionText = threshHoldObject?.DisplayText == null ? string.Empty : threshHoldObject.DisplayText;
                dataNotificationViewModel.ReceiveNotificationsDescriptionText = descriptionText;
                dataNotificationViewModel.ReceiveNotificationsAccessibilityLabel = $"{dataNotificationViewModel.ReceiveNotificationsText}, {dataNotificationViewModel.ReceiveNotificationsDescriptionText}";
                // hasDataPlan is already true here. So the text shows only when notifications are
                // enabled and a threshold is selected; a null ThresholdNotificationEnabled hides
                // it even when an option matched.
                dataNotificationViewModel.ShowReceiveNotificationsText = hasReachedThreshold && hasDataPlan && hasThreshold;
            }
            else
            {
                dataNotificationViewModel.ShowReceiveNotificationsText = false;
            }

            return dataNotificationViewModel;
        }

        public DataNotificationsSectionViewModel()
        {
            ContactMethodTitle = LocalizedStrings.Settings_ContactMethodTitle;
            DataNotificationsTitleText = LocalizedStrings.Settings_DataNotifications;
            DataNotificationsDescriptionText = LocalizedStrings.Settings_DataNotificationsDescription;
            ReceiveNotificationsText = LocalizedStrings.Settings_ReceiveNotifications;

            DataLatencyMessageViewModel = new LatencyMessageViewModel(LocalizedStrings.LatencyMessage_NotificationSettings);

            // The row has an empty secondary text, and selecting it calls SetDataNotifications.
            SetDataNotificationsSingleElementViewModel = new SingleElementViewModel(LocalizedStrings.Settings_ManageDataNotifications,
                string.Empty, true, true, false, false, "")
            { OnElementSelected = SetDataNotifications };
        }

        #endregion

        #endregion

        #region Update Methods

        /// <summary>
        /// Tracking is skipped when AnalyticsManager is null, but the callback still runs.
        /// </summary>
        private void SetDataNotifications()
        {
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.Settings.SetDataNotificationButtonAction);
            OnSetDataNotifications?.Invoke();
        }

        #endregion
    }
}
