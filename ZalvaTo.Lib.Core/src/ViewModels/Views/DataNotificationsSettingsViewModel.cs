/*
 * Drives a data notification settings screen made of an on/off switch and a drop-down of data tier
 * thresholds, and reports a save-enabled flag to its owner. NewInstance resolves the instance from
 * the container, copies in the account settings and usage, and records the original threshold and
 * usage. It builds the drop-down last because the option filter and the initial selection both
 * depend on those values. The switch handler and the drop-down handler both write into the shared
 * AccountSettings object. Both also recompute SaveEnabled against the original values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ReactiveUI;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    [Obsolete("Deprecated, remove after V2 settings go live")]
    public class DataNotificationsSettingsViewModel : BaseViewModel, IDropDownHandler<int>
    {
        /// <summary>
        /// Computed once at creation; only tier options strictly above this usage are offered.
        /// </summary>
        private double _totalByTheGigUsage;
        /// <summary>
        /// The threshold at creation, or 0 when unset; SaveEnabled compares later selections
        /// against it.
        /// </summary>
        private int _originalThreshold;
        private List<DataTierOption> _availableDataTierOptions;
        private Action _onDataLimitEditing, _onDataLimitEditingDismissed;

        private AccountSettings _accountSettings;
        private UsageSummary _usageSummary;
        private DropDownViewModel<int> _dataOptionsDropDownViewModel;
        
        public Action DataNotificationsToggled;
        public Action<int> OnVerifyDataThresholdUpdated;

        public static DataNotificationsSettingsViewModel NewInstance(AccountSettings accountSettings, UsageSummary usageSummary, Action onEdit, Action onDismiss)
        {
            var viewModel = DependencyContainer.Get<DataNotificationsSettingsViewModel>();
            viewModel._accountSettings = accountSettings;
            viewModel._usageSummary = usageSummary;
            viewModel._onDataLimitEditing = onEdit;
            viewModel._onDataLimitEditingDismissed = onDismiss;
            // A null saved flag shows the switch as off.
            viewModel.NotificationsEnabled = accountSettings.ThresholdNotificationEnabled ?? false;
            viewModel._originalThreshold = viewModel._accountSettings.SelectedTierThreshold.GetValueOrDefault();
            viewModel._totalByTheGigUsage = UsageSummaryUtil.CalculateTotalByTheGigDataUsage(usageSummary);
            viewModel.CreateDropDownViewModel();

            return viewModel;
        }

        public string NotificationsDescription => LocalizedStrings.Settings_NotificationsDescription;

        public string ReceiveDataNotificationsTitle => LocalizedStrings.Settings_ReceiveDataNotifications;
        
        public string DataNotificationsSettingsSwitchAccessibilityTitle => LocalizedStrings.Accessibility_ReceiveNotifications;

        public Action<bool> OnSaveEnabledUpdated { get; set; }

        public DropDownViewModel<int> DataOptionsDropDownViewModel
        {
            get => _dataOptionsDropDownViewModel;
            set
            {
                SetProperty(ref _dataOptionsDropDownViewModel, value);
                NotifyPropertyChanged(nameof(DataOptionsDropDownViewModel));
            }
        }

        private bool _notificationsEnabled;
        public bool NotificationsEnabled
        {
            get => _notificationsEnabled;
            set
            {
                SetProperty(ref _notificationsEnabled, value);
                NotifyPropertyChanged(nameof(NotificationsEnabled));
            }
        }

        private bool _saveEnabled;
        public bool SaveEnabled
        {
            get => _saveEnabled;
            // Each assignment passes the current value to OnSaveEnabledUpdated so the owner can
            // update its save control.
            private set
            {
                SetProperty(ref _saveEnabled, value);
                OnSaveEnabledUpdated?.Invoke(_saveEnabled);
            }
        }

        public void CreateDropDownViewModel()
        {
            // Null options give an empty list. With usage 3.2, options 2 and 3 are dropped and
            // option 5 stays.
            _availableDataTierOptions = (_accountSettings.DataTierOptions ?? Enumerable.Empty<DataTierOption>()).Where(option => option.OptionValue > _totalByTheGigUsage).ToList();

            var dropDownItemList = _availableDataTierOptions.Select(o => new DropDownItem<int>(o.OptionValue, o.DisplayText)).ToList();
            // FindIndex yields -1 when the original threshold was filtered out or never matched an
            // option.
            var selectedIndex = DetermineSelectedIndex(_originalThreshold);
            DataOptionsDropDownViewModel = new DropDownViewModel<int>(LocalizedStrings.Settings_NotificationsOptions, selectedIndex, dropDownItemList)
            {
                DropDownHandler = this,
                OnPickerEditing = _onDataLimitEditing,
                OnPickerDismiss = _onDataLimitEditingDismissed
            };
        }

        public void OnSwitchToggle(bool enabled)
        {
            NotificationsEnabled = enabled;

            DataNotificationsToggled?.Invoke();

            // Save state is recomputed from the drop-down's current key before the stored
            // threshold may be adjusted below.
            CheckSaveEnabled(enabled, _dataOptionsDropDownViewModel.SelectedKey);
            if (!enabled)
            {
                // Turning notifications off also closes the picker.
                DataOptionsDropDownViewModel?.OnDismissDropDown?.Invoke();
            }

            var usage = UsageSummaryUtil.CalculateTotalByTheGigDataUsage(_usageSummary);
            // Usage is recomputed from the summary. When the helper says so, the stored threshold
            // is raised to usage rounded up, with a minimum of 1. For example, 4.3 becomes 5 and 0
            // becomes 1.
            if (UsageSummaryUtil.ShouldUpdateSelectedTierThreshold(usage, _accountSettings.SelectedTierThreshold, _dataOptionsDropDownViewModel.SelectedKey))
            {
                _accountSettings.SelectedTierThreshold = Math.Max((int)Math.Ceiling(usage), 1);
            }
            var analyticsData = ToggleAnalyticsData(enabled);
            AnalyticsManager?.Track(Resources.AnalyticsConstants.EventNames.Settings.DataNotification.DataNotificationToggleAction, analyticsData);

        }

        public void CheckSaveEnabled(bool notificationsEnabled, int? selectedTierThreshold)
        {
            // If the switch matches the saved setting, save is allowed only when notifications are
            // on and the threshold differs from the original. For example, saved on, still on, 5
            // to 10 enables it, and going back to 5 disables it. Any difference from the saved
            // setting enables save. A null saved setting never equals a bool, so it always enables
            // save.
            if (_accountSettings.ThresholdNotificationEnabled == notificationsEnabled)
            {
                SaveEnabled = notificationsEnabled && selectedTierThreshold != _originalThreshold;
                return;
            }
            SaveEnabled = true; 
        }

        public Task OnItemSelected(int threshold)
        {
            // The choice goes straight into the shared settings object the owner saves.
            _accountSettings.SelectedTierThreshold = threshold;

            var analyticsData = CreateSelectPickerViewActionAnalyticsData(_accountSettings.SelectedTierThreshold ?? -1);
            AnalyticsManager?.Track(Resources.AnalyticsConstants.EventNames.Settings.DataNotification.DataNotificationSelectThreshold, analyticsData);

            CheckSaveEnabled(NotificationsEnabled, threshold);
            // No asynchronous work is done, so a completed task is returned.
            return Task.FromResult(true);
        }

        /// <summary>
        /// Every selected value is accepted.
        /// </summary>
        public bool ValidateSelection(int selectedValue) => true;

        private Dictionary<string, object> CreateSelectPickerViewActionAnalyticsData(int threshold)
        {
            return new Dictionary<string, object>()
            {                
                { Resources.AnalyticsConstants.Variables.Settings.CurrPageElemStrValue, threshold.ToString() }
            };
        }

        private Dictionary<string, object> ToggleAnalyticsData(bool enabled)
        {
            return new Dictionary<string, object>()
            {
                { Resources.AnalyticsConstants.Variables.Settings.OpToggleState, enabled }
            };
        }

        /// <summary>
        /// The result is a position in the filtered option list, not in the account's full option
        /// list.
        /// </summary>
        private int DetermineSelectedIndex(int threshold)
        {            
            return _availableDataTierOptions.FindIndex(o => o.OptionValue == threshold);            
        }
    }
}
