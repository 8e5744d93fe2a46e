/*
 * Binds a data-notifications toggle to its view model and shows the options drop-down and its
 * divider only while notifications are enabled. It returns accessibility focus to the switch when
 * the view model reports a toggle. The switch's state is bound both ways, and its change event
 * also calls the view model's OnSwitchToggle, so a state change reaches the view model by both
 * routes.
 */
using Android.Content;
using Android.Runtime;
using AndroidX.AppCompat.Widget;
using Android.Util;
using Android.Views;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ZalvaTo.App.Droid.Utils;
using System;

namespace ZalvaTo.App.Droid.Views
{
    [Obsolete("Deprecated, remove after V2 settings go live")]
    public class DataNotificationsSettingsView : BaseLinearLayout<DataNotificationsSettingsViewModel>
    {
        private BodyTextView _notificationsToggleTitle;
        private SwitchCompat _enableNotificationsSwitch;
        private View _dividerView;
        private DataNotificationsDropDownView _dropDownView;

        public DataNotificationsSettingsView(Context context) : this(context, null)
        {
        }

        public DataNotificationsSettingsView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.data_notifications_settings_view, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _enableNotificationsSwitch, Resource.Id.data_notifications_switch);
            view.FindView(ref _notificationsToggleTitle, Resource.Id.data_notifications_settings_switch_title);
            view.FindView(ref _dividerView, Resource.Id.data_notifications_divider);
            view.FindView(ref _dropDownView, Resource.Id.data_notifications_drop_down);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            this.Bind(ViewModel, vm => vm.NotificationsEnabled, v => v._enableNotificationsSwitch.Checked);

            // The drop-down and the divider track the same flag through IsVisibleConverter, so
            // turning notifications off hides both together.
            this.OneWayBind(ViewModel, vm => vm.NotificationsEnabled, v => v._dropDownView.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.NotificationsEnabled, v => v._dividerView.Visibility, new IsVisibleConverter());

            this.OneWayBind(ViewModel, vm => vm.ReceiveDataNotificationsTitle, v => v._notificationsToggleTitle.Text);
            this.OneWayBind(ViewModel, vm => vm.DataOptionsDropDownViewModel, v => v._dropDownView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.DataNotificationsSettingsSwitchAccessibilityTitle, v => v._enableNotificationsSwitch.ContentDescription);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            // Android raises CheckedChange for programmatic changes as well, so a value pushed in
            // through the binding also reaches OnSwitchToggle. The null check skips the call when
            // no view model is attached.
            _enableNotificationsSwitch.CheckedChange += (sender, args) =>
            {
                ViewModel?.OnSwitchToggle(args.IsChecked);
            };
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            // The switch carries its own accessibility title, so the visible title is hidden and
            // the label is read once.
            _notificationsToggleTitle.ImportantForAccessibility = ImportantForAccessibility.No;
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // Unlike the switch handler, this dereferences ViewModel directly, so a view model
            // must be attached before actions are set up.
            ViewModel.DataNotificationsToggled = () =>
            {
                AccessibilityUtil.AccessibilityFocus(_enableNotificationsSwitch, true);
            };
        }
    }
}
