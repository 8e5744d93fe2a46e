/*
 * Shows the details of one order, whose number travels from NewInstance through the fragment's
 * argument Bundle into RetrieveArguments and then into CreateViewModel. FindViews fills the view
 * fields, which SetupBindings ties one-way to the view model's text, child view models and
 * visibility flags. SetupActions gives the view model two callbacs: one fills the taxes section,
 * the other opens a separate activity listing the all-in taxes and fees.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using ReactiveUI;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Fragments
{
    public class OrderDetailsFragment : BaseFragment<OrderDetailsViewModel>
    {
        private OrderDetailsItemsView _orderDetailsItemsView;
        private ShippingAndTrackingView _shippingAndTrackingView;
        private View _expandableTaxesCardView;
        private ExpandableView _taxesExpandableView;
        private PaymentBalanceView _paymentBalanceView;
        private OrderPaymentDetailsView _paymentDetailsView;
        private SingleElementView _allInTaxesNavigationView;
        private Title2TextView _orderDetailsText;
        private BodyTextView _orderDate;

        /// <summary>
        /// Static, so one value is shared by every instance of this fragment rather than held per
        /// fragment.
        /// </summary>
        private static string _orderNumber;

        public static OrderDetailsFragment NewInstance(string orderNumber)
        {
            // The key is built with nameof, so it matches the one RetrieveArguments reads back.
            var args = new Bundle().PutArg(nameof(_orderNumber), orderNumber);

            var fragment = new OrderDetailsFragment
            {
                Arguments = args
            };

            return fragment;
        }

        protected override void RetrieveArguments()
        {
            _orderNumber = Arguments.GetArg<string>(nameof(_orderNumber));
        }

        protected override bool DisplaysUpArrow => true;

        protected override int FragmentLayout => Resource.Layout.fragment_order_details;

        protected override OrderDetailsViewModel CreateViewModel()
        {
            // Uses the order number that RetrieveArguments last stored in the static field.
            return OrderDetailsViewModel.NewInstance(_orderNumber);
        }

        protected override void FindViews(View view)
        {
            // Runs the base lookups before filling this fragment's own fields by reference.
            base.FindViews(view);

            view.FindView(ref _shippingAndTrackingView, Resource.Id.shippingAndTrackingView);
            view.FindView(ref _taxesExpandableView, Resource.Id.taxesExpandableView);
            view.FindView(ref _paymentBalanceView, Resource.Id.paymentBalanceView);
            view.FindView(ref _paymentDetailsView, Resource.Id.paymentDetailsView);
            view.FindView(ref _allInTaxesNavigationView, Resource.Id.allInTaxesNavigationView);
            view.FindView(ref _orderDetailsItemsView, Resource.Id.orderDetailsItemsView);
            view.FindView(ref _orderDetailsText, Resource.Id.orderDetailsText);
            view.FindView(ref _orderDate, Resource.Id.orderDate);
            view.FindView(ref _expandableTaxesCardView, Resource.Id.expandable_taxes_cardView);
        }

        /// <summary>
        /// The bindings dereference the fields set in FindViews.
        /// </summary>
        protected override void SetupBindings()
        {
            base.SetupBindings();

            // Custom Views binding
            this.OneWayBind(ViewModel, vm => vm.OrderDetailsText, v => v._orderDetailsText.Text);
            this.OneWayBind(ViewModel, vm => vm.OrderDate, v => v._orderDate.Text);
            this.OneWayBind(ViewModel, vm => vm.ShippingAndTrackingViewModel, v => v._shippingAndTrackingView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.TaxesExpandableViewModel, v => v._taxesExpandableView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.PaymentBalanceViewModel, v => v._paymentBalanceView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.OrderPaymentDetailsViewModel, v => v._paymentDetailsView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.OrdersViewAllInTaxesFeesViewModel, v => v._allInTaxesNavigationView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.OrderDetailsItemsViewModel, v => v._orderDetailsItemsView.ViewModel);

            //Visibility
            this.OneWayBind(ViewModel, vm => vm.HasAllInTaxes, v => v._allInTaxesNavigationView.Visibility, null, new IsVisibleConverter());
            // HasAdditionalTaxesAndFees drives both the expandable view and the card that holds
            // it, so the two are shown or hidden together.
            this.OneWayBind(ViewModel, vm => vm.HasAdditionalTaxesAndFees, v => v._taxesExpandableView.Visibility, null, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.HasAdditionalTaxesAndFees, v => v._expandableTaxesCardView.Visibility, null, new IsVisibleConverter());
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // The view model raises these delegates itself, so the fragment reacts to them without
            // having to subscribe to anything.
            ViewModel.OnTaxesAndFeesExpanded = DisplayTaxes;
            ViewModel.OnViewAllInTaxesAndFees = NavigateAllInTaxesAndFees;
        }

        private void NavigateAllInTaxesAndFees(List<AdditionalCharge> allInTaxes)
        {
            // The whole charge list goes into the intent, so the new activity gets its data from
            // that intent.
            var intent = AllInTaxesAndFeesActivity.NewIntent(Context, allInTaxes);
            Context.StartActivity(intent);            
        }

        private void DisplayTaxes(List<AdditionalCharge> additionalCharges)
        {
            // Clearing first means a repeated call replaces the old charges rather than adding a
            // second copy; a null list leaves the section empty.
            _taxesExpandableView.ClearElements();

            if (additionalCharges != null)
            {
                // All the charges go into a single AdditionalChargesView built on the host
                // Activity, not one view per charge.
                var view = new AdditionalChargesView(Activity)
                {
                    ViewModel = new AdditionalChargesViewModel(additionalCharges)
                };

                _taxesExpandableView.AddElement(view);
            }
        }
    }
}
