/*
 * View model for one expandable order-line row. The constructor derives display texts from an
 * OrderDetail, and those texts differ for devices and for other products. Every change to
 * IsExpanded rebuilds the accessibility label and hint, then calls the OnExpansionToggled
 * callback. The handler hears about expansion from the setter, and about collapse only from
 * CollapseIfExpanded. SetOrderLineItemsForOrderDetail fills LineItemViewModels with the items for
 * this row's line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.ViewModels.Common
{
    public class ProductDetailsExpandableViewModel : BaseViewModel
    {
        private readonly IProductExpandableHandler _handler;
        private bool _isExpanded;

        public ProductDetailsExpandableViewModel(IProductExpandableHandler handler, IImageManager imageManager, OrderDetail orderDetail)
        {
            _handler = handler;

            ImageManager = imageManager;

            // The texts are derived in this order because HasTertiaryText below reads
            // TertiaryText. Device rows show the line name, the formatted line number and a
            // name/color/capacity summary. Other products show the product name and a
            // color-plus-quantity text, and they get no tertiary text.
            PrimaryText = DeterminePrimaryText(orderDetail);
            SecondaryText = DetermineSecondaryText(orderDetail);
            TertiaryText = DetermineTertiaryText(orderDetail);
            CostText = orderDetail.ProductDetails?.Price.ToAmountWithDollarSignString();
            ProductImageName = orderDetail.ProductDetails?.ImageUrl;
            IsDevice = orderDetail.ProductDetails.IsDevice;
            // For non-device rows DetermineTertiaryText returns null, so this is always false for
            // them.
            HasTertiaryText = !string.IsNullOrEmpty(TertiaryText);
            LineId = orderDetail?.LineId;
        }

        public IImageManager ImageManager { get; set; }
        public string LineId { get; set; }
        public Action<bool> OnExpansionToggled { get; set; }
        public string PrimaryText { get; set; }
        public string SecondaryText { get; set; }
        public string TertiaryText { get; set; }
        public string CostText { get; set; }
        public string ProductImageName { get; set; }
        public string ExpandedImageName => "ki_chevron_up";
        public string CollapsedImageName => "ki_chevron_down";
        public string AccessibilityLabel { get; set; }
        public string AccessibilityHint { get; set; }
        public bool IsDevice { get; }
        public bool HasTertiaryText { get; set; }
        public List<ProductOrderLineItemsViewModel> LineItemViewModels { get; private set; }

        public bool IsExpanded
        {
            get => _isExpanded;
            // The accessibility label and hint are updated before OnExpansionToggled runs, so
            // observers see the new values. The handler is told only when value is true. A
            // collapse through this setter does not notify the handler.
            set
            {
                SetProperty(ref _isExpanded, value);
                NotifyPropertyChanged(nameof(IsExpanded));
                UpdateAccessibilityLabel(value);
                UpdateAccessibilityHint(value);
                OnExpansionToggled?.Invoke(value);
                if (value)
                {
                    _handler?.OnExpanded(this, true);
                }
            }
        }

        public void SetExpanded(bool isExpanded) => IsExpanded = isExpanded;

        public void ToggleExpansion()
        {
            // IsExpanded is read again after the setter has run, so the collapse analytics fire
            // only when this call moved the row to collapsed. The section value is the collapse
            // constant, then "+", then TertiaryText.
            IsExpanded = !IsExpanded;

            if (!IsExpanded)
            {
                var analyticsValues = new Dictionary<string, object>
                {
                    [AnalyticsConstants.Variables.PageSection.CurrentPageSectionName] = AnalyticsConstants.Values.Billing.OrderDetails.CollapseDeviceInfo + "+" + TertiaryText
                };
                AnalyticsManager?.Track(AnalyticsConstants.EventNames.Billing.BillingCollapseAction, analyticsValues);
            }
        }

        /// <summary>
        /// Unlike CollapseIfExpanded, this runs the setter even when already collapsed and never
        /// calls the handler's OnCollapsed.
        /// </summary>
        public void AutoCollapse() => SetExpanded(false);

        private string DeterminePrimaryText(OrderDetail orderDetail) => orderDetail.ProductDetails.IsDevice ? orderDetail.LineName : orderDetail.ProductDetails.Name;

        private string DetermineSecondaryText(OrderDetail orderDetail) =>
            orderDetail.ProductDetails.IsDevice ?
                orderDetail.LineNumber.FormatDomesticPhoneNumber() :
                orderDetail.ProductDetails.Color.ConditionalTextInterpolation(",", $"{LocalizedStrings.Orders_QtyOrdered} {orderDetail.Quantity}");


        private string DetermineTertiaryText(OrderDetail orderDetail)
        {
            var tertiaryText = orderDetail.ProductDetails.Name
                .ConditionalTextInterpolation(",", orderDetail.ProductDetails.Color)
                .ConditionalTextInterpolation(",", orderDetail.ProductDetails.Capacity);

            return orderDetail.ProductDetails.IsDevice ? tertiaryText : null;
        }

        /// <summary>
        /// Replaces LineItemViewModels on each call with only the entries whose LineId equals this
        /// row's LineId.
        /// </summary>
        public void SetOrderLineItemsForOrderDetail(List<ProductOrderLineItemsViewModel> deviceProductDetails) => LineItemViewModels = deviceProductDetails.Where(vm => vm.LineId == LineId).ToList();

        /// <summary>
        /// Device rows fill the localized expanded or collapsed format with four values, and Trim
        /// strips whitespace around the result. Other rows join primary text, secondary text and
        /// cost with commas and do not depend on the expansion state.
        /// </summary>
        private void UpdateAccessibilityLabel(bool isExpanded)
        {
            if (IsDevice)
            {
                var format = isExpanded ? LocalizedStrings.Accessibility_ExpandedFormat_Extended : LocalizedStrings.Accessibility_CollapsedFormat_Extended;
                AccessibilityLabel = string.Format(format, PrimaryText, SecondaryText, TertiaryText, CostText)
                                           .Trim();
            }
            else
            {
                AccessibilityLabel = $"{PrimaryText}, {SecondaryText}, {CostText}";
            }

            NotifyPropertyChanged(nameof(AccessibilityLabel));
        }

        /// <summary>
        /// Only device rows get an expand or collapse hint; for other rows the hint keeps whatever
        /// value it already had. The change notification is raised in both cases.
        /// </summary>
        private void UpdateAccessibilityHint(bool isExpanded)
        {
            if (IsDevice)
            {
                AccessibilityHint = isExpanded ? LocalizedStrings.Accessibility_Hint_Collapse : LocalizedStrings.Accessibility_Hint_Expand;
            }

            NotifyPropertyChanged(nameof(AccessibilityHint));
        }

        /// <summary>
        /// Does nothing when already collapsed. Otherwise it collapses through the setter,
        /// re-raises the accessibility notifications and reports OnCollapsed with false to the
        /// handler.
        /// </summary>
        public void CollapseIfExpanded()
        {
            if (IsExpanded)
            {
                SetExpanded(false);
                NotifyPropertyChanged(nameof(AccessibilityLabel));
                NotifyPropertyChanged(nameof(AccessibilityHint));
                _handler?.OnCollapsed(this, false);
            }
        }
    }
}
