/*
 * Shows the data notifications settings screen as a modal with a Save menu item. The usage summary
 * and account settings arrive in the fragment arguments and are used to build the view model.
 * Bindings set the title, the two child views and whether the usage-so-far section is visible. The
 * notifications settings view model reports whether saving is allowed through a callback. That
 * state is cached in _isSaveEnabled and applied to the Save item both when the callback fires and
 * whenever the menu is prepared again.
 */
using Android.OS;
using Android.Views;

using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Views;

using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;

using ReactiveUI;

namespace ZalvaTo.App.Droid.Fragments
{
    [System.Obsolete("Deprecated, remove after V2 settings go live")]
    public class SetDataNotificationsFragment : ModalFragment<SetDataNotificationsViewModel>
    {
        /// <summary>
        /// Icon alpha runs from 0 to 255; 51 is 51/255 = 20% opacity, which greys out the disabled
        /// Save icon.
        /// </summary>
        private static readonly int _enabledButtonAlpha = 255;
        private static readonly int _disabledButtonAlpha = 51;

        /// <summary>
        /// Stays null until OnPrepareOptionsMenu finds the item, so earlier updates are only cached
        /// in _isSaveEnabled.
        /// </summary>
        IMenuItem saveMenuButton;
        bool _isSaveEnabled;

        private DataNotificationsSettingsView _dataNotificationsView;
        private UsageSoFarView _usageSoFarView;

        private AccountSettings _accountSettings;
        private UsageSummary _usageSummary;

        public static SetDataNotificationsFragment NewInstance(UsageSummary usageSummary, AccountSettings accountSettings)
        {
            var bundle = new Bundle();

            bundle.PutArg(nameof(_usageSummary), usageSummary);
            bundle.PutArg(nameof(_accountSettings), accountSettings);

            return new SetDataNotificationsFragment { Arguments = bundle };
        }

        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            base.OnPrepareOptionsMenu(menu); // Always call when you override android callbacks.

            // Called again whenever the menu is invalidated, so Save is set again from what the
            // view model last reported.
            saveMenuButton = menu?.FindItem(Resource.Id.action_main_save);

            // Applies the cached state to the freshly found item, so a menu prepared after the
            // last callback still shows the right enabled state.
            OnSaveEnabledUpdated(_isSaveEnabled);
        }

        protected override void RetrieveArguments()
        {
            base.RetrieveArguments();

            _usageSummary = Arguments.GetArg<UsageSummary>(nameof(_usageSummary));
            _accountSettings = Arguments.GetArg<AccountSettings>(nameof(_accountSettings));
        }

        protected override bool DisplaysUpArrow => true;
        protected override int FragmentLayout => Resource.Layout.fragment_set_data_notifications;
        protected override SetDataNotificationsViewModel CreateViewModel() => SetDataNotificationsViewModel.NewInstance(_usageSummary, _accountSettings);

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _dataNotificationsView, Resource.Id.dataNotificationsView);
            view.FindView(ref _usageSoFarView, Resource.Id.usageSoFarView);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.ScreenTitle, v => v.Title);

            this.OneWayBind(ViewModel, vm => vm.DataNotificationsSettingsViewModel, v => v._dataNotificationsView.ViewModel);

            this.OneWayBind(ViewModel, vm => vm.UsageSoFarViewModel, v => v._usageSoFarView.ViewModel);

            // The converter turns the boolean ShowUsageSoFarSection into the view's Visibility
            // value.
            this.OneWayBind(ViewModel, vm => vm.ShowUsageSoFarSection,
                v => v._usageSoFarView.Visibility, new Converters.IsVisibleConverter());
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // From here on, each change the settings view model reports enables or disables Save.
            ViewModel.DataNotificationsSettingsViewModel.OnSaveEnabledUpdated = OnSaveEnabledUpdated;
        }

        /// <summary>
        /// Stores the state first so OnPrepareOptionsMenu can replay it later. Then it sets both
        /// the enabled flag and the icon alpha, because disabling alone does not dim the icon.
        /// </summary>
        private void OnSaveEnabledUpdated(bool saveEnabled)
        {
            _isSaveEnabled = saveEnabled;
            if (saveEnabled)
            {
                saveMenuButton?.SetEnabled(true);
                saveMenuButton?.Icon.SetAlpha(_enabledButtonAlpha);
            }
            else
            {
                saveMenuButton?.SetEnabled(false);
                saveMenuButton?.Icon.SetAlpha(_disabledButtonAlpha);
            }
        }

    }
}
