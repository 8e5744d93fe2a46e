/*
 * Shows one entry of other-charges details: a record-log button and a list of monthly charges. The
 * button's text, visibility and click command come from the view model, with visibility passed
 * through IsVisibleConverter. The list holds one MonthlyChargeView for each monthly charge view
 * model.
 */
using Android.Content;
using Android.Views;
using Android.Util;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.App.Droid.Views
{
    public class BillingOtherChargesDetailsView : BaseLinearLayout<BillingOtherChargesDetailsViewModel>
    {
        Button _recordLogButton;
        LinearLayout _monthlyChargesLayout;

        public BillingOtherChargesDetailsView(Context context) : this(context, null)
        {

        }

        public BillingOtherChargesDetailsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Inflating with this view as the root attaches the layout's children directly to it.
            LayoutInflater.From(context).Inflate(Resource.Layout.billing_other_charges_details_view, this);
        }

        protected override void FindViews(View view)
        {
            view.FindView(ref _recordLogButton, Resource.Id.billing_other_charges_log_button);
            view.FindView(ref _monthlyChargesLayout, Resource.Id.billing_other_charges_monthly_charges_layout);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.RecordLogText, v => v._recordLogButton.Text);
            this.OneWayBind(ViewModel, vm => vm.HasRecordLogs, v => v._recordLogButton.Visibility, new IsVisibleConverter());
            this.BindCommand(ViewModel, vm => vm.ShowRecordLogs, v => v._recordLogButton);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Clearing before the loop means a repeated call rebuilds the list instead of
            // appending to it; an empty MonthlyChargesViewModels leaves the container empty.
            _monthlyChargesLayout.ClearSubViews();
            foreach (var viewModel in ViewModel.MonthlyChargesViewModels)
            {
                // Each child gets its view model as it is created, and children appear in the
                // order of MonthlyChargesViewModels.
                _monthlyChargesLayout.AddView(new MonthlyChargeView(Context) { ViewModel = viewModel });
            }
        }
    }
}
