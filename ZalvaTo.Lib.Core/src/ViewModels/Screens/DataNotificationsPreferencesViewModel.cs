/*
 * Backs the screen where a user picks how data notifications are sent and, on a data plan, the
 * usage threshold that triggers them. Loading fetches account settings and the activity summary.
 * It then builds the contact method drop-down, and a data tier drop-down limited to tiers above
 * the by-the-gig usage already consumed. Both drop-downs report selections back through the two
 * handler interfaces, which recompute SaveEnabled against the indexes chosen at load time. Saving
 * copies the selections into AccountSettings before handing over to the base validation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class DataNotificationsPreferencesViewModel : BaseNotificationPreferencesViewModel, IDropDownHandler<int>,
        IDropDownHandler<ContactMethod>
    {
        private double _totalByTheGigUsage;
        private List<DataTierOption> _availableDataTierOptions;
        private List<DropDownItem<ContactMethod>> _contactMethodOptions;
        private int _defaultContactMethodIndex;
        private int _defaultDataThresholdIndex;
        /// <summary>
        /// Set only by DataOptionsViewed, when the data values are opened while usage is at or
        /// above the saved threshold; in that case it replaces the index comparison as the data
        /// drop-down's changed flag.
        /// </summary>
        private bool _dataOptionsPickerEdited;
        private readonly ISettingsService _settingsService;
        private readonly IBillingService _billingService;
        private DropDownViewModel<ContactMethod> _contactMethodsDropDownViewModel;
        private DropDownViewModel<int> _dataOptionsDropDownViewModel;
        private bool _notificationsEnabled;
        private bool _hasDataOptionsDropDown;

        public DataNotificationsPreferencesViewModel(ISettingsService settingsService, IBillingService billingService) :
            base(settingsService)
        {
            _settingsService = settingsService;
            _billingService = billingService;
            ScreenTitle = LocalizedStrings.Settings_DataNotifications;
            DescriptionText = LocalizedStrings.Settings_DataNotificationsDescriptionText;
        }

        public override CacheRefreshType CacheToBeRefreshed =>
            CacheRefreshType.DataNotificationsSettingsChange;

        public string DescriptionText { get; set; }
        protected override string InitializedAnalyticsId =>
            AnalyticsConstantsFile.AnalyticsEvents.DataNotificationsPreferences.PageView;
        public Action<bool> OnDataOptionsDropDownSetupComplete { get; set; }

        public DropDownViewModel<ContactMethod> ContactMethodsDropDownViewModel
        {
            get => _contactMethodsDropDownViewModel;
            private set => SetProperty(ref _contactMethodsDropDownViewModel, value);
        }

        public DropDownViewModel<int> DataOptionsDropDownViewModel
        {
            get => _dataOptionsDropDownViewModel;
            set => SetProperty(ref _dataOptionsDropDownViewModel, value);
        }

        public bool NotificationsEnabled
        {
            get => _notificationsEnabled;
            set => SetProperty(ref _notificationsEnabled, value);
        }

        public bool HasDataOptionsDropDown
        {
            get => _hasDataOptionsDropDown;
            set => SetProperty(ref _hasDataOptionsDropDown, value);
        }

        protected override async Task LoadNotificationsPreferencesData()
        {
            // Filled inside loadData and returned by the local function, so GetAnalyticsValues
            // yields the page-view entry only once loadData has reached its last step.
            var values = new Dictionary<string, object>();
            Func<Task> loadData = async () =>
            {
                AccountSettings = await _settingsService.GetAccountSettings();

                var summaryResponse = await _billingService.GetActivitySummary();

                // Must run after AccountSettings is assigned, because it reads
                // AccountSettings.DataNotificationMethods to pick the default entry.
                CreateContactMethodsDropDownViewModel();

                // Usage and HasDataOptionsDropDown must both be set before the data drop-down is
                // built: usage filters its tiers, and the flag is passed to
                // OnDataOptionsDropDownSetupComplete.
                _totalByTheGigUsage = UsageSummaryUtil.CalculateTotalByTheGigDataUsage(summaryResponse);
                var hasDataPlan = AccountSettings?.HasDataPlan ?? false;
                // False when there is no plan, no settings, a null tier list or an empty one,
                // since a null-propagated Count compared with 0 yields false.
                HasDataOptionsDropDown = hasDataPlan && AccountSettings?.DataTierOptions?.Count > 0;
                CreateDataOptionsDropDownViewModel();
                values.Add(AnalyticsConstantsFile.AnalyticsVariables.Common.PageViewAdditionalInfo,
                    AccountSettings?.HasDataPlan ==
                    true
                        ? AnalyticsConstantsFile.AnalyticsValues.DataNotificationsPreferences.BTG
                        : AnalyticsConstantsFile.AnalyticsValues.DataNotificationsPreferences.UTD);
            };

            Dictionary<string, object> GetAnalyticsValues()
            {
                return values;
            }

            await HandleLoadData(loadData, GetAnalyticsValues);
        }

        public override Task<bool> SaveValidate()
        {
            AccountSettings.DataNotificationMethods = GetNotificationMethod(ContactMethodsDropDownViewModel.SelectedKey);
            // The threshold is written only for data-plan accounts whose data selection counts as
            // changed, and threshold notifications are then switched on with it.
            if (AccountSettings?.HasDataPlan == true && HasDataDropDownValueChanged())
            {
                AccountSettings.ThresholdNotificationEnabled = true;
                AccountSettings.SelectedTierThreshold = DataOptionsDropDownViewModel.SelectedKey;
            }

            return base.SaveValidate();
        }

        /// <summary>
        /// On a data plan the tracked value joins both displayed texts as "contact text: tier
        /// text"; otherwise it is the contact text alone.
        /// </summary>
        public override void TrackSaveSelected()
        {
            var currPageElemValue = AccountSettings?.HasDataPlan == true
                ? $"{ContactMethodsDropDownViewModel.SelectedDisplay}: {DataOptionsDropDownViewModel.SelectedDisplay}"
                : ContactMethodsDropDownViewModel.SelectedDisplay;

            var values = new Dictionary<string, object>
            {
                {
                    AnalyticsConstants.Variables.Common.CurrPageElemStrValue, currPageElemValue
                }
            };

            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.DataNotificationsPreferences.SaveButtonAction,
                values);
        }

        #region drop downs

        /// <summary>
        /// A selection in either drop-down re-runs the same comparison over both, so Save stays
        /// enabled while either one differs from its loaded default.
        /// </summary>
        public Task OnItemSelected(int key)
        {
            SaveEnabled = HasDropDownValuesChanged();
            return Task.FromResult(true);
        }

        /// <summary>
        /// Every data tier is accepted, since the list already holds only tiers above current
        /// usage.
        /// </summary>
        public bool ValidateSelection(int currentSelectedDataTierValue)
        {
            return true;
        }

        public Task OnItemSelected(ContactMethod currentSelectedItem)
        {
            SaveEnabled = HasDropDownValuesChanged();
            return Task.FromResult(true);
        }

        /// <summary>
        /// Every contact method is accepted.
        /// </summary>
        public bool ValidateSelection(ContactMethod key)
        {
            return true;
        }

        /// <summary>
        /// Passed to both drop-downs as their editing and dismiss callbacks, and forwarded to the
        /// inherited actions when those are set.
        /// </summary>
        protected void OnPickerEditing()
        {
            OnPickerEditingAction?.Invoke();
        }

        protected void OnPickerDismiss()
        {
            OnPickerDismissAction?.Invoke();
        }

        #endregion drop downs

        #region private helper methods

        private void CreateContactMethodsDropDownViewModel()
        {
            _contactMethodOptions = new List<DropDownItem<ContactMethod>>
            {
                new DropDownItem<ContactMethod>(ContactMethod.Email, LocalizedStrings.Email_SentenceCase),
                new DropDownItem<ContactMethod>(ContactMethod.Text, LocalizedStrings.TextMessage),
                new DropDownItem<ContactMethod>(ContactMethod.TextAndEmail, LocalizedStrings.TextMessageAndEmail),
            };

            // FindIndex gives -1 when no option's key matches the default derived from the saved
            // methods.
            _defaultContactMethodIndex = _contactMethodOptions.FindIndex(contactMethods =>
                contactMethods.Key ==
                DetermineDefaultContactMethod(AccountSettings.DataNotificationMethods));
            ContactMethodsDropDownViewModel = new DropDownViewModel<ContactMethod>(LocalizedStrings.Notifications_DropdownTitle,
                _defaultContactMethodIndex, _contactMethodOptions)
            {
                DropDownHandler = this, OnPickerEditing = OnPickerEditing, OnPickerDismiss = OnPickerDismiss
            };
        }

        private void CreateDataOptionsDropDownViewModel()
        {
            // Keeps only tiers strictly above usage; for example, usage 3.5 with tiers 2, 5 and 10
            // leaves 5 and 10. A null tier list gives an empty drop-down.
            _availableDataTierOptions = (AccountSettings.DataTierOptions ?? Enumerable.Empty<DataTierOption>())
                .Where(option => option.OptionValue > _totalByTheGigUsage).ToList();
            var dropDownItems = _availableDataTierOptions
                .Select(dataTierOption => new DropDownItem<int>(dataTierOption.OptionValue, dataTierOption.DisplayText))
                .ToList();

            // This is -1 when the saved threshold was filtered out: with usage 3.5 and a saved
            // threshold of 2, no item matches.
            _defaultDataThresholdIndex =
                dropDownItems.FindIndex(dataOptions => dataOptions.Key == (AccountSettings?.SelectedTierThreshold ?? 0));

            DataOptionsDropDownViewModel = new DropDownViewModel<int>(LocalizedStrings.Settings_ReceiveNotifications,
                _defaultDataThresholdIndex, dropDownItems)
            {
                DropDownHandler = this,
                OnPickerEditing = OnPickerEditing,
                OnPickerDismiss = OnPickerDismiss,
                OnViewValues = DataOptionsViewed
            };
            // Fired after every build, reporting whether the data drop-down should be shown.
            OnDataOptionsDropDownSetupComplete?.Invoke(HasDataOptionsDropDown);
        }

        /// <summary>
        /// When the saved threshold is already exceeded there is no default item to compare
        /// against, so merely opening the data values enables Save and marks the picker edited.
        /// </summary>
        private void DataOptionsViewed()
        {
            if (_totalByTheGigUsage >= AccountSettings.SelectedTierThreshold)
            {
                SaveEnabled = true;
                _dataOptionsPickerEdited = true;
            }
        }

        private bool HasDropDownValuesChanged()
        {
            if (ContactMethodsDropDownViewModel.SelectedIndex != _defaultContactMethodIndex ||
                HasDataDropDownValueChanged())
            {
                return true;
            }

            return false;
        }

        private bool HasDataDropDownValueChanged()
        {
            // Usage at or above the saved threshold means that threshold was filtered out of the
            // list, since only tiers above usage remain. Change is then tracked by the viewed flag
            // rather than by index.
            if (_totalByTheGigUsage >= AccountSettings.SelectedTierThreshold)
            {
                return _dataOptionsPickerEdited;
            }

            // Otherwise, any selection other than the loaded default index counts as a change.
            return DataOptionsDropDownViewModel.SelectedIndex != _defaultDataThresholdIndex;
        }

        #endregion private helper methods
    }
}
