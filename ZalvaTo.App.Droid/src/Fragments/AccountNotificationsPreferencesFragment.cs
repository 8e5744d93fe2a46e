/*
 * Shows a modal screen for account notification preferences, made of a description text and a
 * drop-down of contact methods, both fed one way from AccountNotificationPreferencesViewModel.
 * FindViews captures the two views from the layout, and SetupBindings pushes the description
 * string and the drop-down's own view model into them. SetupActions hands the inherited
 * SaveButtonEnabled method to the view model, so the view model sets whether the modal's save
 * button is enabled.
 */
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Fragments
{
    public class AccountNotificationsPreferencesFragment : ModalFragment<AccountNotificationPreferencesViewModel>
    {
        #region View Creation

        protected override bool DisplaysUpArrow => true;

        protected override int FragmentLayout => Resource.Layout.fragment_account_notification_preferences;

        /// <summary>
        /// Takes no arguments and attaches no Bundle, so all shown data comes from the view model.
        /// </summary>
        public static AccountNotificationsPreferencesFragment NewInstance()
        {
            var fragment = new AccountNotificationsPreferencesFragment();
            return fragment;
        }

        #endregion

        #region Properties

        private BodyTextView _accountNotificationsDescription;

        private ContactMethodsDropDownView _accountNotificationsDropDownView;

        #endregion

        #region BaseFragment

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _accountNotificationsDescription, Resource.Id.account_notifications_description);
            view.FindView(ref _accountNotificationsDropDownView, Resource.Id.drop_down_view_account_notifications);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel,
                vm => vm.AccountNotificationsDescription,
                v => v._accountNotificationsDescription.Text,
                null,
                null);

            // Binds the nested view model as a whole, so the drop-down view takes its content from
            // that object rather than from fields of this view model.
            this.OneWayBind(ViewModel,
                vm => vm.ContactMethodsDropDownViewModel,
                v => v._accountNotificationsDropDownView.ViewModel,
                null,
                null);
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // Assigned as a callback, so the save button's enabled state is set from the view
            // model side.
            ViewModel.OnSaveEnabledUpdated = SaveButtonEnabled;
        }
        #endregion
    }
}
