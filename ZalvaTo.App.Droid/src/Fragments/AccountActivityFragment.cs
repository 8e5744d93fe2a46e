/*
 * Builds the account activity screen, covering the greeting, usage, lines, payment states, order
 * tracking and the activation entry point, all driven by an AccountActivityViewModel. FindViews
 * fills the view fields, and SetupBindings then binds them one-way to view model properties.
 * Because several bindings and converters take those fields when the binding is created, the
 * lookups must already have run. SetupActions and SetupLoadDataComplete hand navigation callbacks
 * to the view model and its order-status child, and those callbacks start other activities.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using System.Reactive.Disposables;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Helpers;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ZalvaTo.App.Droid.Components.Buttons;

namespace ZalvaTo.App.Droid.Fragments
{
    public class AccountActivityFragment : BaseFragment<AccountActivityViewModel>
    {
        private CurrentUsageView _currentUsageView;
        private YourLinesView _accountLinesView;
        private SupportContactUsView _contactUsView;
        private Title2TextView _userGreetings;
        private Title2TextView _accountLinesTitle;
        private BodyTextView _usageOverview;
        private BodyTextView _linesOverview;
        private ImageView _userGreetingImage;
        private AddNextPaymentView _addNextPaymentView;
        private PastDueView _pastDueView;
        private SingleElementView _trackingInfoNavigation;
        private LinearLayout _activationButtonContainer;
        private SMAPrimaryButton _startActivationButton;
        private LinkTextView _helpWithActivationLink;
        private LinearLayout _activationSpaceView;

        /// <summary>
        /// Takes no arguments, so every call yields a fresh fragment with no state carried over.
        /// </summary>
        public static AccountActivityFragment NewInstance() =>
            new AccountActivityFragment();

        protected override int FragmentLayout => Resource.Layout.fragment_account_activity;

        protected override bool HasActionBar => false;

        /// <summary>
        /// The colour is looked up from the current theme each time the property is read, not
        /// cached.
        /// </summary>
        protected override Color StatusBarColor => ThemeUtil.GetThemeBasedColor(ColorResources.StatusBarActivityBackgroundColor);

        /// <summary>
        /// The base fragment reads this id to find its swipe-to-refresh layout in the inflated
        /// view.
        /// </summary>
        protected override int SwipeRefreshLayoutResourceId => Resource.Id.account_refresh_layout;

        protected override void FindViews(View view)
        {
            // Keeps the base class's own lookups. Each FindView below fills the field passed by
            // ref, and the bindings and callbacks later read those fields.
            base.FindViews(view);

            view.FindView(ref _userGreetings, Resource.Id.user_greetings);
            view.FindView(ref _accountLinesTitle, Resource.Id.account_lines_title);
            view.FindView(ref _accountLinesView, Resource.Id.account_lines_view);
            view.FindView(ref _contactUsView, Resource.Id.contact_us_view);
            view.FindView(ref _currentUsageView, Resource.Id.current_usage_view);
            view.FindView(ref _usageOverview, Resource.Id.usage_overview);
            view.FindView(ref _linesOverview, Resource.Id.lines_overview);
            view.FindView(ref _userGreetingImage, Resource.Id.user_greetings_image);
            view.FindView(ref _addNextPaymentView, Resource.Id.payment_view);
            view.FindView(ref _pastDueView, Resource.Id.past_due_view);
            view.FindView(ref _trackingInfoNavigation, Resource.Id.tracking_info_navigation);
            view.FindView(ref _activationButtonContainer, Resource.Id.ll_activation_butnHome_container);
            view.FindView(ref _startActivationButton, Resource.Id.btn_start_activation_account);
            view.FindView(ref _helpWithActivationLink, Resource.Id.tv_get_help_with_activation);
            view.FindView(ref _activationSpaceView, Resource.Id.activationSpaceView);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            // These bindings are one-way only, so nothing typed or set on the views flows back
            // into the view model.
            this.OneWayBind(ViewModel, vm => vm.UserGreetingsTitle, v => v._userGreetings.Text);
            this.OneWayBind(ViewModel, vm => vm.YourLinesText, v => v._accountLinesTitle.Text);
            this.OneWayBind(ViewModel, vm => vm.UserGreetingMessage, v => v._usageOverview.Text);
            this.OneWayBind(ViewModel, vm => vm.LinesOverviewText, v => v._linesOverview.Text);
            // The child view models are pushed into the composite views, and each composite view
            // renders its own section.
            this.OneWayBind(ViewModel, vm => vm.YourLinesViewModel, v => v._accountLinesView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.ContactUsViewModel, v => v._contactUsView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.CurrentUsageViewModel, v => v._currentUsageView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.AddNextPaymentViewModel, v => v._addNextPaymentView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.PastDuePaymentViewModel, v => v._pastDueView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.OrderStatusSEV, v => v._trackingInfoNavigation.ViewModel);
            // The converter turns the bool flag into the view's Visibility, so the tracking row
            // follows HasOrderStatusSEV.
            this.OneWayBind(ViewModel, vm => vm.HasOrderStatusSEV, v => v._trackingInfoNavigation.Visibility, vmToViewConverterOverride: new IsVisibleConverter());
            // The converter receives _userGreetingImage at the moment this binding is built, so
            // the field must already be set by FindViews or the converter holds null.
            this.OneWayBind(ViewModel, vm => vm.UserGreetingsImageString, v => v._userGreetingImage, Context, vmToViewConverterOverride: new StringToImageConverter(_userGreetingImage, false));
            this.OneWayBind(ViewModel, vm => vm.HasNextPayment, v => v._addNextPaymentView.Visibility, vmToViewConverterOverride: new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.HasPastDue, v => v._pastDueView.Visibility, vmToViewConverterOverride: new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.CanStartActivation, v => v._activationButtonContainer.Visibility, vmToViewConverterOverride: new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.StartActivationButtonText, v => v._startActivationButton.Text);
            // BindCommand links the button's clicks to the command, and ReactiveUI also tracks the
            // command's CanExecute for the button.
            this.BindCommand(ViewModel, vm => vm.StartActivationCommand, v => v._startActivationButton);
            this.OneWayBind(ViewModel, vm => vm.GetHelpWithActivationButtonText, v => v._helpWithActivationLink.LinkText);
            this.BindCommand(ViewModel, vm => vm.GetHelpWithActivationCommand, v => v._helpWithActivationLink);
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // The view model holds plain delegates. Assigning with = rather than += replaces any
            // earlier handler, so only this fragment receives the calls.
            ViewModel.OnLineSelected = LineSelected;
            ViewModel.OnNavigateToActivationDashboard = NavigateToActivationDashboard;
            ViewModel.OnSetupActivationImageSpaceView = OnSetupActivationImageSpaceView;
        }

        protected override void SetupComplete()
        {
            base.SetupComplete();

            _userGreetings.Focus(true, 2000);
        }

        protected override void SetupLoadDataComplete()
        {
            base.SetupLoadDataComplete();

            // ViewModel is read once into a local. The null-conditional check skips the wiring
            // when the view model or its OrderStatusSEV is still null.
            var viewModel = ViewModel;
            if (viewModel?.OrderStatusSEV != null)
            {
                var orderStatusSEV = viewModel.OrderStatusSEV;
                // This runs after each data load completes, so a newly loaded OrderStatusSEV gets
                // the handler again.
                orderStatusSEV.OnNavigateTrackingInfoSelected = NavigateToTrackingInfo;
            }
        }

        private void LineSelected(string lineId, PhysicalDeviceType deviceType)
        {
            // The line id and device type pass straight into the line details intent, unchanged.
            var lineDetailsIntent = AccountLineActivity.NewIntent(Activity, lineId, deviceType);
            StartActivity(lineDetailsIntent);
        }

        private void NavigateToTrackingInfo(bool singleOrder, string orderNumber)
        {
            // For (true, "A1") the shipping details for order A1 open. For (false, anything) the
            // multiple-orders list opens and orderNumber is ignored.
            var trackingActivity = singleOrder ? ShippingDetailsActivity.NewIntent(Activity, orderNumber) : TrackingMultipleOrdersActivity.NewIntent(Activity);
            StartActivity(trackingActivity);
        }

        private void NavigateToActivationDashboard()
        {
            var activationDashboard = ActivationDashboardActivity.NewIntent(Context);
            StartActivity(activationDashboard);
        }

        private void OnSetupActivationImageSpaceView(bool hasActivationSpacingView)
        {
            // When the flag is false the spacer becomes Gone, which removes it from the layout
            // entirely rather than just hiding it. When true it is shown again.
            if (!hasActivationSpacingView)
            {
                _activationSpaceView.Visibility = ViewStates.Gone;
                return;
            }

            _activationSpaceView.Visibility = ViewStates.Visible;
        }
    }
}
