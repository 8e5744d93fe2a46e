/*
 * Shows the billing screen by finding its child views, binding them one-way to a BillingViewModel,
 * and giving that view model callbacks that open other activities. FindViews must fill the view
 * fields before SetupBindings and SetupActions use them. The bindings keep sub-view models and
 * visibility flags in step with the view model. The navigation callbacks start activities, and the
 * historic navigation list is built only when the view model calls OnDataLoaded.
 */
using Android.Views;
using Android.Widget;
using ReactiveUI;
using AndroidX.Core.Widget;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.Attributes;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Fragments
{
    /// <summary>
    /// Tags the fragment with the Billing navigation item type through the PresentationIdentifier
    /// attribute.
    /// </summary>
    [PresentationIdentifier(NavItemType.Billing)]
    public class BillingFragment : BaseFragment<BillingViewModel>
    {
        private CurrentBillView _currentBillView;

        private LinearLayout _currentNavigationElementsLayout;

        private Title2TextView _historicalNavigationHeaderText;

        private LinearLayout _historicalNavigationElementsLayout;
        private LinearLayout _billingHistoryContainer;
        private PaymentMethodView _currentPaymentMethodView;
        private AddNextPaymentView _nextPaymentView;
        private SingleElementView _viewCurrentCycle;
        private SingleElementView _editPaymentMethod;
        private LinearLayout _nextPaymentContainer;
        private SingleElementView _viewStatements;
        private PastDueView _pastDueView;

        /// <summary>
        /// Parameterless factory; the fragment needs no arguments because all of its state comes
        /// from the view model.
        /// </summary>
        public static BillingFragment NewInstance()
        {
            return new BillingFragment();
        }

        /// <summary>
        /// Resource ids handed to the base class, which uses them to inflate the layout and find
        /// the swipe-to-refresh container.
        /// </summary>
        protected override int FragmentLayout => Resource.Layout.fragment_billing;
        protected override int SwipeRefreshLayoutResourceId => Resource.Id.mainRefreshLayout;
        protected override bool HasActionBar => true;

        /// <summary>
        /// The base views are resolved first, then each FindView call writes the found view into
        /// its field by ref so later setup code can use it.
        /// </summary>
        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _nextPaymentView, Resource.Id.nextPaymentView);
            view.FindView(ref _currentBillView, Resource.Id.currentBillView);
            view.FindView(ref _currentNavigationElementsLayout, Resource.Id.currentNavigationElementsLayout);
            view.FindView(ref _historicalNavigationHeaderText, Resource.Id.historicalNavigationHeader);
            view.FindView(ref _historicalNavigationElementsLayout, Resource.Id.historicalNavigationElementsLayout);
            view.FindView(ref _currentPaymentMethodView, Resource.Id.currentPaymentMethodView);
            view.FindView(ref _billingHistoryContainer, Resource.Id.billingHistoryContainer);
            view.FindView(ref _viewCurrentCycle, Resource.Id.viewCurrentCycle);
            view.FindView(ref _editPaymentMethod, Resource.Id.editPaymentMethod);
            view.FindView(ref _nextPaymentContainer, Resource.Id.nextPaymentContainer);
            view.FindView(ref _viewStatements, Resource.Id.viewStatements);
            view.FindView(ref _pastDueView, Resource.Id.pastDueView);
        }

        /// <summary>
        /// The bindings run one way only, from view model to view. Each IsVisibleConverter binding
        /// turns a boolean flag into a Visibility value. For example, when HasPastDue is false, the
        /// past-due view is hidden, while its ViewModel binding still goes on.
        /// </summary>
        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.HistoricalNavigationHeader, v => v._historicalNavigationHeaderText.Text);
            this.OneWayBind(ViewModel, vm => vm.CurrentBillViewModel, v => v._currentBillView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.PaymentMethodViewModel, v => v._currentPaymentMethodView.ViewModel);
            // The whole history container is hidden when the view model reports no historic
            // navigation view models, so an empty list never shows under its header.
            this.OneWayBind(ViewModel, vm => vm.HasHistoricNavigationViewModels, v => v._billingHistoryContainer.Visibility,
                new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.AddNextPaymentViewModel, v => v._nextPaymentView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.PastDuePaymentViewModel, v => v._pastDueView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.CurrentCycleViewModel, v => v._viewCurrentCycle.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.EditAutoPayViewModel, v => v._editPaymentMethod.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.HasEditAutoPayNavigationView, v => v._editPaymentMethod.Visibility,
                new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.ViewStatementDetailsViewModel, v => v._viewStatements.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.HasPaymentStatement, v => v._viewStatements.Visibility,
                new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.HasBillingNextPayment, v => v._nextPaymentContainer.Visibility,
                new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.HasPastDue, v => v._pastDueView.Visibility, new IsVisibleConverter());
        }

        /// <summary>
        /// Assigns delegates so the view model can start navigation without referencing Android
        /// types; plain assignment replaces any earlier handler instead of adding one.
        /// </summary>
        protected override void SetupActions()
        {
            base.SetupActions();

            ViewModel.OnViewCurrentBill = NavigateToCurrentBill;
            ViewModel.OnManageAutoPay = NavigateToManageAutoPay;
            ViewModel.OnViewStatements = NavigateToStatements;
            ViewModel.OnViewOrders = NavigateToOrders;
            ViewModel.OnDataLoaded = SetupBillingNavigationView;
            ViewModel.OnViewPaymentStatement = NavigateToPaymentStatement;
        }

        /// <summary>
        /// The selected statement overview is passed into the intent, so the opened screen knows
        /// which past statement to show.
        /// </summary>
        private void NavigateToPaymentStatement(HistoricBillStatementOverview overview)
        {
            StartActivity(HistoricStatementActivity.NewIntent(Context, overview));
        }

        private void NavigateToCurrentBill()
        {
            StartActivity(CurrentStatementActivity.NewIntent(Activity));
        }

        private void NavigateToManageAutoPay()
        {
            StartActivity(AutoPayActivity.NewIntent(Activity));
        }

        /// <summary>
        /// The flag picks the statements screen: true opens HistoricalStatementsListActivity and
        /// false opens BillingHistoryActivity.
        /// </summary>
        private void NavigateToStatements(bool V2HistoricStatementsUpdate)
        {
            if (V2HistoricStatementsUpdate) StartActivity(HistoricalStatementsListActivity.NewIntent(Activity));
            else StartActivity(BillingHistoryActivity.NewIntent(Activity));
        }

        private void NavigateToOrders()
        {
            StartActivity(OrdersActivity.NewIntent(Activity));
        }

        /// <summary>
        /// Runs when the view model reports loaded data and builds rows from its current
        /// HistoricBillingNavigationViewModels into the layout found in FindViews.
        /// </summary>
        private void SetupBillingNavigationView()
        {
            _historicalNavigationElementsLayout.BuildSingleElementList(Context,
                ViewModel.HistoricBillingNavigationViewModels);
        }
    }
}
