/*
 * Shows a billing data summary as a vertical layout of sections, each driven by a child view model
 * from a BillingDataDetailsViewModel. The constructor inflates the layout, FindViews caches the
 * child views by resource id, SetupBindings ties each section's view model and visibility to the
 * parent view model, and SetupControls builds one BillingLineItemView row per line item. The
 * bindings and SetupControls dereference the cached fields, so they need FindViews to have run
 * first.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Google.Android.Material.Button;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class BillingDataDetailsView : BaseLinearLayout<BillingDataDetailsViewModel>
    {
        /// <summary>
        /// These fields stay null until FindViews fills them from the inflated layout.
        /// </summary>
        private MobileOnlyServicesView _mobileOnlyServicesView;
        private TotalDataView _totalDataView;
        private Caption2TextView _mobileServiceLabel;
        private LinearLayout _billingLinesItemsLayout;
        private BundledDiscountView _bundledDiscountView;
        private IncludedSharedDataView _includedSharedDataView;
        private AdditionalSharedDataView _additionalSharedDataView;

        public BillingDataDetailsView(Context context) : this(context, null) { }
        /// <summary>
        /// Inflating with this view as root attaches the layout's children to this view, which is
        /// where FindViews later looks them up.
        /// </summary>
        public BillingDataDetailsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var inflator = LayoutInflater.From(context);
            inflator.Inflate(Resource.Layout.billing_data_details_view, this);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            // Each section gets two one-way bindings: one hands the child view its own view model,
            // and one turns a boolean flag into Visibility through IsVisibleConverter, so a
            // section can hold a model and still be hidden.
            this.OneWayBind(ViewModel, vm => vm.MobileOnlyServiceViewModel, v => v._mobileOnlyServicesView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.HasMobileOnlyServiceAtAccountLevel, v => v._mobileOnlyServicesView.Visibility, new IsVisibleConverter());

            this.OneWayBind(ViewModel, vm => vm.TotalDataViewModel, v => v._totalDataView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.HasTotalData, v => v._totalDataView.Visibility, new IsVisibleConverter());

            // The caption shows the description text only while HasDataDetailsDescription is set.
            this.OneWayBind(ViewModel, vm => vm.DataDetailsDescriptionText, v => v._mobileServiceLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.HasDataDetailsDescription, v => v._mobileServiceLabel.Visibility, new IsVisibleConverter());

            this.OneWayBind(ViewModel, vm => vm.BundledDiscountViewModel, v => v._bundledDiscountView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.HasBundledDiscount, v => v._bundledDiscountView.Visibility, new IsVisibleConverter());

            this.OneWayBind(ViewModel, vm => vm.IncludedSharedDataViewModel, v => v._includedSharedDataView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.HasIncludedSharedData, v => v._includedSharedDataView.Visibility, new IsVisibleConverter());

            this.OneWayBind(ViewModel, vm => vm.AdditionalSharedDataViewModel, v => v._additionalSharedDataView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.HasAdditionalSharedData, v => v._additionalSharedDataView.Visibility, new IsVisibleConverter());
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _mobileOnlyServicesView, Resource.Id.billing_data_details_mobile_only_services_view);
            view.FindView(ref _totalDataView, Resource.Id.billing_data_details_total_data_view);
            view.FindView(ref _mobileServiceLabel, Resource.Id.billing_data_details_mobile_services_caption_2_text_view);
            // This container has no binding; SetupControls fills it with line item rows instead.
            view.FindView(ref _billingLinesItemsLayout, Resource.Id.billing_data_details_billing_lines_items_layout);
            view.FindView(ref _bundledDiscountView, Resource.Id.billing_data_details_bundled_discount_view);
            view.FindView(ref _includedSharedDataView, Resource.Id.billing_data_details_included_shared_data_view);
            view.FindView(ref _additionalSharedDataView, Resource.Id.billing_data_details_additional_shared_data_view);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // ClearSubViews runs before rows are added, so the layout is rebuilt from the current
            // list rather than appended to.
            _billingLinesItemsLayout.ClearSubViews();
            // A null LineItemsViewModels leaves the container empty, but ViewModel itself must be
            // non-null here; three line item view models give three rows in list order.
            ViewModel.LineItemsViewModels?.ForEach((viewModel) => 
            {
                var view = new BillingLineItemView(Context);
                view.ViewModel = viewModel;
                _billingLinesItemsLayout.AddView(view);
            });
        }
    }
}
