/*
 * Lets the user choose how account notifications are delivered, either text and email or email
 * only. Loading fetches the account settings, works out the current method and builds a two-item
 * drop-down with that method preselected. Save is enabled only while the chosen item differs from
 * the loaded method. On save, the choice is written into AccountSettings before the base class
 * validation runs.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class AccountNotificationPreferencesViewModel : BaseNotificationPreferencesViewModel, IDropDownHandler<ContactMethod>
    {
        /// <summary>
        /// The method found at the last load; OnItemSelected compares each new pick against it.
        /// </summary>
        private ContactMethod _defaultContactMethod;
        private string _dropDownTitle;
        private ISettingsService _settingService;
        private DropDownViewModel<ContactMethod> _contactMethodsDropDownViewModel;

        public override CacheRefreshType CacheToBeRefreshed
        {

            get { return CacheRefreshType.AccountNotificationsSettingsChange; }

        }

        protected override string InitializedAnalyticsId => AnalyticsConstantsFile.AnalyticsEvents.AccountNotificationsPreferences.PageView;

        public AccountNotificationPreferencesViewModel(ISettingsService settingService) : base(settingService)
        {
            _settingService = settingService;
            ScreenTitle = LocalizedStrings.Notifications_AccountPageTitle;
            AccountNotificationsDescription =  LocalizedStrings.Notifications_AccountNotificationDescription;
            _dropDownTitle = LocalizedStrings.Notifications_DropdownTitle;
            
        }

        public string AccountNotificationsDescription { get; set; }

        List<DropDownItem<ContactMethod>> Items { get; set; }

        public DropDownViewModel<ContactMethod> ContactMethodsDropDownViewModel
        {
            get => _contactMethodsDropDownViewModel;
            private set => SetProperty(ref _contactMethodsDropDownViewModel, value);
        }

        protected override async Task LoadNotificationsPreferencesData()
        {
            Func<Task> getData = async () =>
            {
                // The item list is rebuilt on every load, and its order fixes the index that is
                // used for preselection below.
                Items = new List<DropDownItem<ContactMethod>>()
                {
                    new DropDownItem<ContactMethod>(ContactMethod.TextAndEmail, LocalizedStrings.TextMessageAndEmail),
                    new DropDownItem<ContactMethod>(ContactMethod.Email, LocalizedStrings.Email_SentenceCase)
                };

                AccountSettings = await _settingService.GetAccountSettings();
                // The stored notification methods are reduced to a single ContactMethod, which
                // becomes the baseline for enabling Save.
                _defaultContactMethod = DetermineDefaultContactMethod(AccountSettings.AccountNotificationMethods);

                // FindIndex gives the preselected position, for example 1 when the default is
                // Email. It returns -1 if the default matches neither item.
                ContactMethodsDropDownViewModel =
                    new DropDownViewModel<ContactMethod>(_dropDownTitle, Items.FindIndex(contactMethods => contactMethods.Key == _defaultContactMethod), Items)
                    {
                        DropDownHandler = this,
                        OnPickerEditing = OnPickerEditing,
                        OnPickerDismiss = OnPickerDismiss
                    };
            };

            // The work is handed to HandleLoadData as a delegate rather than awaited directly.
            await HandleLoadData(getData);
        }

        public override Task<bool> SaveValidate()
        {
            // The selected key is copied into AccountSettings first so the base save works with
            // the user's new choice; this requires that loading has already created the drop-down.
            AccountSettings.AccountNotificationMethods  = GetNotificationMethod(ContactMethodsDropDownViewModel.SelectedKey);
            return base.SaveValidate();
        }


        public override void TrackSaveSelected()
        {
            Dictionary<string, object> analData = new Dictionary<string, object>
            {
                { AnalyticsConstants.Variables.Common.CurrPageElemStrValue, ContactMethodsDropDownViewModel.SelectedDisplay},
            };
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.AccountNotificationsPreferences.SaveButtonAction, analData);
        }

        /// <summary>
        /// Every contact method is accepted.
        /// </summary>
        public bool ValidateSelection(ContactMethod key)
        {
            return true;
        }

        public Task OnItemSelected(ContactMethod currentContactMethod)
        {
            // Choosing the originally loaded method again turns Save back off.
            SaveEnabled = currentContactMethod != _defaultContactMethod;
            return Task.FromResult(true);
        }

        /// <summary>
        /// The picker's editing and dismiss events are forwarded to the optional actions so the
        /// owner can react to them.
        /// </summary>
        protected void OnPickerEditing()
        {
            OnPickerEditingAction?.Invoke();
        }

        protected void OnPickerDismiss()
        {
            OnPickerDismissAction?.Invoke();
        }
    }
}
