/*
 * Holds the texts and child view models for an account notifications settings section: localized
 * title, description and contact-method label, a contact method value, a latency message, and one
 * selectable row. NewInstance resolves the view model from the dependency container and then sets
 * the latency flag and contact method, so the constructor never sees those two values. Selecting
 * the row runs ManageAccountNotifications, which records an analytics event and then calls
 * OnManageAccountNotifications.
 */
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Common;
using System;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class AccountNotificationsSectionViewModel : BaseViewModel
    {
        /// <summary>
        /// Both arguments are assigned only after the container returns the instance, so they
        /// overwrite whatever state resolution left behind.
        /// </summary>
        public static AccountNotificationsSectionViewModel NewInstance(bool showDataLatencyView, string contactMethod)
        {
            var viewModel = DependencyContainer.Get<AccountNotificationsSectionViewModel>();
            viewModel.ShowNotificationsLatencyView = showDataLatencyView;
            viewModel.ContactMethodValue = contactMethod;

            return viewModel;
        }

        public AccountNotificationsSectionViewModel()
        {
            AccountNotificationsTitleText = LocalizedStrings.Settings_AccountNotifications;
            AccountNotificationsDescriptionText = LocalizedStrings.Settings_AccountNotificationsDescription;
            ContactMethodLabelText = LocalizedStrings.Settings_ContactMethodTitle;

            LatencyMessageViewModel = new LatencyMessageViewModel(LocalizedStrings.LatencyMessage_NotificationSettings);

            // The row's selection handler is attached here, so any selection goes through
            // ManageAccountNotifications rather than straight to the host's callback.
            ManageAccountNotificationsSingleElementViewModel = new SingleElementViewModel(LocalizedStrings.Settings_ManageAccountNotifications, "",
               true, true, false, false, "")
            {
                OnElementSelected = ManageAccountNotifications
            };
        }

        public string ContactMethodLabelText
        {
            get;
            set;
        }

        public string ContactMethodValue
        {
            get;
            set;
        }

        public string AccountNotificationsTitleText
        {
            get;
            set;
        }

        public string AccountNotificationsDescriptionText
        {
            get;
            set;
        }

        public SingleElementViewModel ManageAccountNotificationsSingleElementViewModel
        {
            get;
            set;
        }

        /// <summary>
        /// Left unassigned, selecting the row still tracks analytics but triggers nothing else.
        /// </summary>
        public Action OnManageAccountNotifications
        {
            get;
            set;
        }

        bool _showNotificationsLatencyView;
        /// <summary>
        /// Unlike the plain auto-properties above, this and LatencyMessageViewModel assign through
        /// SetProperty.
        /// </summary>
        public bool ShowNotificationsLatencyView
        {
            get { return _showNotificationsLatencyView; }
            set
            {
                SetProperty(ref _showNotificationsLatencyView, value);
            }
        }

        LatencyMessageViewModel _latencyMessageViewModel;
        public LatencyMessageViewModel LatencyMessageViewModel
        {
            get
            {
                return _latencyMessageViewModel;
            }
            set
            {
                SetProperty(ref _latencyMessageViewModel, value);
            }
        }

        /// <summary>
        /// The event is tracked before the callback runs. Both calls are null-conditional, so a
        /// missing analytics manager or callback is skipped without an error.
        /// </summary>
        private void ManageAccountNotifications()
        {
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.Settings.SetManageAccountNotificationButtonAction);
            OnManageAccountNotifications?.Invoke();
        }
    }
}
