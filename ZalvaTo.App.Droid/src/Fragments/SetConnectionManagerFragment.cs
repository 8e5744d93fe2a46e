/*
 * Shows a screen for switching the connection manager on or off. FindViews fills the view fields,
 * and SetupBindings then binds the view model's texts, the visibility of three views and two
 * commands onto those fields, so it relies on FindViews having run first. SetupActions gives the
 * view model a callback that opens this app's page in the system settings.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Net;

using ZalvaTo.Lib.Core.ViewModels.Screens;

using ReactiveUI;

using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Components.Buttons;
using ZalvaTo.App.Droid.Converters;

namespace ZalvaTo.App.Droid.Fragments
{
    public class SetConnectionManagerFragment : BaseFragment<SetConnectionManagerViewModel>
    {
        private Title2TextView _connectionManagerTitle;
        private BodyTextView _connectionManagerDescription;
        private BodyTextView _connectionManagerAdditionalDescription;

        private SMAPrimaryButton _connectionManagerOnButtonCTA;
        private SMASecondaryButton _connectionManagerOffButtonCTA;

        protected override bool DisplaysUpArrow { get { return true; } }

        protected override int FragmentLayout { get { return Resource.Layout.fragment_set_connection_manager; } }

        public static SetConnectionManagerFragment NewInstance()
        {
            return new SetConnectionManagerFragment();
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _connectionManagerTitle, Resource.Id.connectionManagerTitle);
            view.FindView(ref _connectionManagerDescription, Resource.Id.connectionManagerDescription);
            view.FindView(ref _connectionManagerAdditionalDescription, Resource.Id.connectionManagerAdditionalDescription);

            view.FindView(ref _connectionManagerOnButtonCTA, Resource.Id.connectionManagerOnButtonCTA);
            view.FindView(ref _connectionManagerOffButtonCTA, Resource.Id.connectionManagerOffButtonCTA);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            // One-way bindings push view model changes into the views only; nothing typed or
            // changed in a view flows back to the view model.
            this.OneWayBind(ViewModel, vm => vm.SectionTitle, v => v._connectionManagerTitle.Text);
            this.OneWayBind(ViewModel, vm => vm.Description, v => v._connectionManagerDescription.Text);
            this.OneWayBind(ViewModel, vm => vm.AdditionalDescription, v => v._connectionManagerAdditionalDescription.Text);

            this.OneWayBind(ViewModel, vm => vm.OnButtonCTAText, v => v._connectionManagerOnButtonCTA.Text);
            this.OneWayBind(ViewModel, vm => vm.OffButtonCTAText, v => v._connectionManagerOffButtonCTA.Text);

            // One ConnectionManagerEnabled flag drives the visibility of three views. The
            // additional description and the On button share one converter, while the Off button
            // uses the other, so the two buttons derive their visibility from the same flag in
            // different ways.
            this.OneWayBind(ViewModel, vm => vm.ConnectionManagerEnabled, v => v._connectionManagerAdditionalDescription.Visibility, null, new IsGoneConverter());
            this.OneWayBind(ViewModel, vm => vm.ConnectionManagerEnabled, v => v._connectionManagerOnButtonCTA.Visibility, null, new IsGoneConverter());
            this.OneWayBind(ViewModel, vm => vm.ConnectionManagerEnabled, v => v._connectionManagerOffButtonCTA.Visibility, null, new IsVisibleConverter());

            // BindCommand makes a button click execute the command, and it ties whether the button
            // is enabled to the command's ability to execute.
            this.BindCommand(ViewModel, vm => vm.TurnConnectionManagerOnCommand, v => v._connectionManagerOnButtonCTA);
            this.BindCommand(ViewModel, vm => vm.TurnConnectionManagerOffCommand, v => v._connectionManagerOffButtonCTA);
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // The view model starts device-settings navigation through this delegate. The fragment
            // supplies it because starting an activity needs the Android Activity. Assigning it
            // replaces any handler that was set before.
            ViewModel.OnNavigateToDeviceSettings = NavigateToDeviceSettings;
        }

        private void NavigateToDeviceSettings()
        {
            // Builds a URI such as "package:" followed by this app's package name, and opens the
            // system app-details settings page for it. Activity must be non-null here, so the
            // fragment has to be attached.
            StartActivity(new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings, Android.Net.Uri.Parse("package:" + Activity.PackageName)));
        }
    }
}
