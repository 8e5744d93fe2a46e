/*
 * Shows the details of one order, fetched by order number from the billing service and split into
 * child view models for shipping, taxes, charges, balance, payment and items. NewInstance must set
 * the order number before Start runs LoadData, which fills the shared _order field and rebuilds
 * every child section inside HandleLoadData. The view listens through the OnViewAllInTaxesAndFees
 * and OnTaxesAndFeesExpanded actions. Expand and collapse callbacks from the taxes section and the
 * product sections come back here, so opening a product section first collapses the taxes section,
 * and each event is tracked in analytics.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;
using Xamarin.Essentials;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class OrderDetailsViewModel : ScreenViewModel, IExpandableHandler, IProductExpandableHandler
    {
        /// <summary>
        /// Source of the order; LoadData calls it once per Start with _orderNumber.
        /// </summary>
        private readonly IBillingService _billingService;
        /// <summary>
        /// Set only by LoadData; the selection, expand and collapse handlers read its charge lists
        /// after loading.
        /// </summary>
        private OrderDTO _order;
        private string _orderNumber;
        private string _orderDate;
        private bool _hasAllInTaxes;
        private bool _hasAdditionalTaxesAndFees;
        private ShippingAndTrackingViewModel _shippingAndTrackingViewModel;
        private ExpandableViewModel _taxesViewModel;
        private AdditionalChargesViewModel _applicableTaxesViewModels;
        private PaymentBalanceViewModel _paymentBalanceViewModel;
        private OrderPaymentDetailsViewModel _orderPaymentDetailsViewModel;
        private OrderDetailsItemsViewModel _orderDetailsItemsViewModel;
        
        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.OrderDetails.PageView;

        public OrderDetailsViewModel(IBillingService billingService)
        {
            this._billingService = billingService;
            // The "all-in taxes and fees" row is built once here and not rebuilt on reload;
            // selecting it runs ViewAllInTaxesAndFees.
            this.OrdersViewAllInTaxesFeesViewModel = new SingleElementViewModel(
                LocalizedStrings.BillStatement_AllInTaxesAndFees,
                "", 
                true,
                true,
                false, 
                false,
                "")
            {
                OnElementSelected = ViewAllInTaxesAndFees
            };
        }

        public static OrderDetailsViewModel NewInstance(string orderNumber)
        {
            // Resolves the screen from the container, so the constructor's dependencies are
            // injected, then sets the number that LoadData later sends to the billing service.
            var viewModel = DependencyContainer.Get<OrderDetailsViewModel>();
            viewModel._orderNumber = orderNumber;
            // The title is the localized prefix followed directly by the number, with no separator
            // added here.
            viewModel.ScreenTitle = $"{LocalizedStrings.Order}{orderNumber}";
            viewModel.OrderDetailsText = LocalizedStrings.OrderDetails;
            return viewModel;
        }

        public string OrderDetailsText { get; set; }

        public string OrderDate
        {
            get => _orderDate;
            set => SetProperty(ref _orderDate, value);
        }

        /// <summary>
        /// Receives the order's all-in taxes and fees when the row built in the constructor is
        /// selected.
        /// </summary>
        public Action<List<AdditionalCharge>> OnViewAllInTaxesAndFees { get; set; }
        /// <summary>
        /// Receives the additional charges when the taxes section expands, and null when it
        /// collapses or a product section opens.
        /// </summary>
        public Action<List<AdditionalCharge>> OnTaxesAndFeesExpanded { get; set; }
        
        public bool HasAllInTaxes
        {
            get => _hasAllInTaxes;
            set
            {
                SetProperty(ref _hasAllInTaxes, value);
                NotifyPropertyChanged(nameof(HasAllInTaxes));
            }
        }

        public bool HasAdditionalTaxesAndFees
        {
            get => _hasAdditionalTaxesAndFees;
            set
            {
                SetProperty(ref _hasAdditionalTaxesAndFees, value);
                NotifyPropertyChanged(nameof(HasAdditionalTaxesAndFees));
            }
        }

        public ShippingAndTrackingViewModel ShippingAndTrackingViewModel
        {
            get => _shippingAndTrackingViewModel;
            set => SetProperty(ref _shippingAndTrackingViewModel, value);
        }

        public ExpandableViewModel TaxesExpandableViewModel
        {
            get => _taxesViewModel;
            set => SetProperty(ref _taxesViewModel, value);
        }

        public AdditionalChargesViewModel ApplicableTaxesViewModels
        {
            get => _applicableTaxesViewModels;
            set => SetProperty(ref _applicableTaxesViewModels, value);
        }

        public PaymentBalanceViewModel PaymentBalanceViewModel
        {
            get => _paymentBalanceViewModel;
            set => SetProperty(ref _paymentBalanceViewModel, value);
        }

        public OrderPaymentDetailsViewModel OrderPaymentDetailsViewModel
        {
            get => _orderPaymentDetailsViewModel;
            set => SetProperty(ref _orderPaymentDetailsViewModel, value);
        }

        public OrderDetailsItemsViewModel OrderDetailsItemsViewModel
        {
            get => _orderDetailsItemsViewModel;
            set => SetProperty(ref _orderDetailsItemsViewModel, value);
        }
        
        public SingleElementViewModel OrdersViewAllInTaxesFeesViewModel { get; }

        private void ViewAllInTaxesAndFees()
        {
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.BillHistoryStatement.ViewAllInTaxesAndFeesAction);
            // Passes the list from the last loaded order, so it depends on LoadData having already
            // set _order.
            OnViewAllInTaxesAndFees?.Invoke(_order.AllInTaxesAndFees);
        }

        public override async Task Start()
        {
            // Base start runs before the load, as it does in the other screens that load data.
            await base.Start();
            await LoadData();
        }
        
        private async Task LoadData()
        {
            Func<Task> action = async () =>
            {
                // Every step below uses ?. or a pattern match on _order, so a null result leaves
                // OrderDate null, both flags false and the balance at 0.
                _order = await _billingService.GetOrderByOrderNumber(_orderNumber);
                OrderDate = _order?.CreatedDate.ToEasternDateTime().ToFullDateString();
                //ShippingAndTracking data
                ShippingAndTrackingViewModel = ShippingAndTrackingViewModel.NewInstance(_order, WebHandler);

                // True only when the order exists, its AdditionalCharges is not null and it holds
                // at least one charge; an empty list gives false.
                HasAdditionalTaxesAndFees = _order is { AdditionalCharges: { Count: > 0 } };
                //Taxes data
                TaxesExpandableViewModel = new ExpandableViewModel(
                    LocalizedStrings.TaxesFeesAndCharges,
                    this, 
                    _order?.TaxAndFeesTotal.ToAmountWithDollarSignString(false));

                ApplicableTaxesViewModels = new AdditionalChargesViewModel(_order?.AdditionalCharges);

                // OrderTotal falls back to 0 when there is no order, so the balance view always
                // gets a number.
                PaymentBalanceViewModel = new PaymentBalanceViewModel(_order?.OrderTotal ?? 0, true, false, true, true);
                
                //Payment data
                OrderPaymentDetailsViewModel = new OrderPaymentDetailsViewModel(_order?.OrderPayment, _order?.MobileAccountNumber);

                // Same rule as HasAdditionalTaxesAndFees, applied to the all-in list.
                HasAllInTaxes = _order is { AllInTaxesAndFees: { Count: > 0 } };
                //DeviceInformation data
                OrderDetailsItemsViewModel = OrderDetailsItemsViewModel.NewInstance(_order?.OrderDetails, this);
            };

            // The whole block runs through the base class loader rather than directly.
            await HandleLoadData(action);
        }
        
        /// <summary>
        /// Handles the taxes section: tracks the expand, hands the current charges to the view, and
        /// calls the items view model's OnExpand with null because no product section is the one
        /// opening.
        /// </summary>
        public void OnExpanded(ExpandableViewModel callingViewModel, bool isUserInitiated = true)
        {
            var analyticsStates = new Dictionary<string, object>{{AnalyticsConstants.Variables.PageSection.CurrentPageSectionName,
                AnalyticsConstants.Values.Billing.OrderDetails.ExpandAppTaxes}};
            
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.Billing.BillingExpandAction, analyticsStates);
            OnTaxesAndFeesExpanded?.Invoke(_order.AdditionalCharges);
            OrderDetailsItemsViewModel.OnExpand(null);
        }

        /// <summary>
        /// User and automatic collapses are tracked as separate events; either way the view gets
        /// null, which clears the charges it was shown.
        /// </summary>
        public void OnCollapsed(ExpandableViewModel callingViewModel, bool isUserInitiated = true)
        {
            if (isUserInitiated)
            {
                var analyticsStates = new Dictionary<string, object>{{AnalyticsConstants.Variables.PageSection.CurrentPageSectionName,
                    AnalyticsConstants.Values.Billing.OrderDetails.CollapseAppTaxes}};
                
                AnalyticsManager?.Track(AnalyticsConstants.EventNames.Billing.BillingCollapseAction, analyticsStates);
            }
            else
            {
                var analyticsStates = new Dictionary<string, object>{{AnalyticsConstants.Variables.PageSection.CurrentPageSectionName,
                    AnalyticsConstants.Values.Billing.OrderDetails.AutoCollapseAppTaxes}};
                
                AnalyticsManager?.Track(AnalyticsConstants.EventNames.Billing.BillingAutoCollapseAction, analyticsStates);
            }

            OnTaxesAndFeesExpanded?.Invoke(null);
        }

        /// <summary>
        /// Opening a product section collapses the taxes section and clears its charges first, then
        /// tells the items view model which section opened. The analytics value joins the section
        /// constant and the product's TertiaryText with "+".
        /// </summary>
        public void OnExpanded(ProductDetailsExpandableViewModel callingViewModel, bool isUserInitiated = true)
        {
            var analyticsStates = new Dictionary<string, object>{{AnalyticsConstants.Variables.PageSection.CurrentPageSectionName,
                $"{AnalyticsConstants.Values.Billing.OrderDetails.ExpandDeviceInfo}+{callingViewModel?.TertiaryText}"}};
            
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.Billing.BillingExpandAction, analyticsStates);
            TaxesExpandableViewModel.CollapseIfExpanded();
            OnTaxesAndFeesExpanded?.Invoke(null);
            OrderDetailsItemsViewModel.OnExpand(callingViewModel);
        }

        /// <summary>
        /// Only automatic collapses are tracked; a collapse the user starts records no event and
        /// changes nothing else.
        /// </summary>
        public void OnCollapsed(ProductDetailsExpandableViewModel callingViewModel, bool isUserInitiated = true)
        {
            if (!isUserInitiated)
            {
                var analyticsStates = new Dictionary<string, object>{{AnalyticsConstants.Variables.PageSection.CurrentPageSectionName,
                $"{AnalyticsConstants.Values.Billing.OrderDetails.AutoCollapseDeviceInfo}+{callingViewModel?.TertiaryText}"}};
            
                AnalyticsManager?.Track(AnalyticsConstants.EventNames.Billing.BillingAutoCollapseAction, analyticsStates);
            }
        }
    }
}
