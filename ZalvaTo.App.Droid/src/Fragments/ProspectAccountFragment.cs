/*
 * Shows the account screen for a prospect user and hands its navigation requests to Android
 * activities. FindViews stores the layout's child views in fields, SetupBindings binds them one
 * way to the view model's texts, visibility flags and greeting image, and binds three buttons to
 * view-model commands. SetupActions and SetupLoadDataComplete give the view model and its
 * order-status item callbacks that start activities. Views must be found before bindings are set
 * up, because the image converter is built from a view field.
 */
using System.Reactive.Disposables;
using Android.Graphics;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.App.Droid.Components.Buttons;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.App.Droid.Converters;
using Android.Views;
using ZalvaTo.App.Droid.Activities;
using Android.Content;
using ZalvaTo.App.Droid.Helpers;

namespace ZalvaTo.App.Droid.Fragments
{
    public class ProspectAccountFragment : BaseFragment<ProspectAccountViewModel>
    {
        /// <summary>
        /// Filled by FindViews through ref and null until it has run.
        /// </summary>
        private Title2TextView _userGreetings;
        private ImageView _userGreetingImage;
        private BodyTextView _prospectStatusLabel;
        private SingleElementView _trackingInfoView;
        private LinearLayout _activationButtonContainer;
        private SMAPrimaryButton _startActivationButton;
        private LinkTextView _helpWithActivationLink;
        private SMABorderlessButton _signoutButton;

        public static ProspectAccountFragment NewInstance() => new ProspectAccountFragment();

        protected override int FragmentLayout => Resource.Layout.ProspectAccountFragment;

        protected override bool HasActionBar => false;

        /// <summary>
        /// Takes the status bar colour from the current theme instead of a fixed value.
        /// </summary>
        protected override Android.Graphics.Color StatusBarColor => ThemeUtil.GetThemeBasedColor(ColorResources.StatusBarActivityBackgroundColor);

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _userGreetings, Resource.Id.account_title_userGreetings);
            view.FindView(ref _userGreetingImage, Resource.Id.account_title_userGreetingImage);
            view.FindView(ref _prospectStatusLabel, Resource.Id.account_title_prospectStatusLabel);
            view.FindView(ref _trackingInfoView, Resource.Id.account_title_trackingInfoView);
            view.FindView(ref _activationButtonContainer, Resource.Id.account_title_activationButtonContainer);
            view.FindView(ref _startActivationButton, Resource.Id.account_title_startActivationButton);
            view.FindView(ref _helpWithActivationLink, Resource.Id.account_title_helpWithActivationLink);
            view.FindView(ref _signoutButton, Resource.Id.account_title_signoutButton);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.UserGreetingsTitle, v => v._userGreetings.Text);
            this.OneWayBind(ViewModel, vm => vm.ProspectStatusMessage, v => v._prospectStatusLabel.Text);

            this.OneWayBind(ViewModel, vm => vm.OrderStatusSEV, v => v._trackingInfoView.ViewModel);
            // The tracking view's visibility follows HasOrderStatusSEV, turned into an Android
            // visibility value by the converter.
            this.OneWayBind(ViewModel, vm => vm.HasOrderStatusSEV, v => v._trackingInfoView.Visibility, new IsVisibleConverter());

            // The converter is built with the image view itself, so _userGreetingImage must
            // already be found here, and Context is passed as the conversion parameter.
            this.OneWayBind(ViewModel, vm => vm.UserGreetingsImageString, v => v._userGreetingImage, Context, new StringToImageConverter(_userGreetingImage));

            this.OneWayBind(ViewModel, vm => vm.CanStartActivation, v => v._activationButtonContainer.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.StartActivationButtonText, v => v._startActivationButton.Text);
            this.OneWayBind(ViewModel, vm => vm.GetHelpWithActivationButtonText, v => v._helpWithActivationLink.LinkText);
            this.OneWayBind(ViewModel, vm => vm.SignOutButtonText, v => v._signoutButton.Text);

            this.BindCommand(ViewModel, vm => vm.StartActivationCommand, v => v._startActivationButton);
            this.BindCommand(ViewModel, vm => vm.GetHelpWithActivationCommand, v => v._helpWithActivationLink);
            this.BindCommand(ViewModel, vm => vm.SignOutCommand, v => v._signoutButton);
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // The view model raises this callback, while the fragment decides which Android
            // activity opens.
            ViewModel.OnNavigateToActivationDashboard = NavigateToActivationDashboard;
        }

        protected override void SetupComplete()
        {
            base.SetupComplete();

            // Moves accessibility focus to the greeting title once setup has finished.
            AccessibilityUtil.Focus(_userGreetings, true);
        }

        protected override void SetupLoadDataComplete()
        {
            base.SetupLoadDataComplete();

            // OrderStatusSEV can be null when there is no order status, so the callback is
            // attached only if it exists. Only the instance present after data loading receives
            // it.
            if (ViewModel?.OrderStatusSEV != null)
            {
                ViewModel.OrderStatusSEV.OnNavigateTrackingInfoSelected = NavigateToTrackingInfo;
            }
        }

        private void NavigateToTrackingInfo(bool singleOrder, string orderNumber)
        {
            // When singleOrder is true, the shipping details for orderNumber open. Otherwise the
            // multiple-orders list opens and orderNumber is not used.
            var intent = singleOrder ? ShippingDetailsActivity.NewIntent(Activity, orderNumber) : TrackingMultipleOrdersActivity.NewIntent(Activity);
            StartActivity(intent);
        }

        private void NavigateToActivationDashboard()
        {
            var intent = ActivationDashboardActivity.NewIntent(Context);
            StartActivity(intent);
        }
    }
}
