/*
 * Shows a statement payment's details on Android. The constructor inflates a layout into this
 * linear layout, FindViews fills the private fields from that layout's ids, and SetupBindings
 * pushes view-model values one way into those widgets. The nested payment information view
 * receives its own view model through a binding. SetupAccessibility makes the amount container a
 * single screen-reader item and hides the date title and value texts from the reader.
 */
#nullable enable
using Android.Content;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;
using Util = Android.Util;

namespace ZalvaTo.App.Droid.Views
{
  public class StatementPaymentDetailsView : BaseLinearLayout<StatementPaymentDetailsViewModel>
  {
    private LinearLayout _paymentDateAmountContainer;
    private BodyTextView _paymentDateText;
    private BodyTextView _paymentDateValue;
    private StatementPaymentInformationView _paymentInformationView;
    private Caption2TextView _paymentConfirmationCodeText;
    private Caption2TextView _paymentConfirmationCodeValue;
    private Caption2TextView _paymentPaidDateText;
    /// <summary>
    /// Chains to the two-argument constructor with no attribute set, for creating the view from
    /// code.
    /// </summary>
    public StatementPaymentDetailsView(Context context) : this(context, null)
    {
    }

    public StatementPaymentDetailsView(Context? context, Util.IAttributeSet? attrs) : base(context, attrs)
    {
      var infl = LayoutInflater.From(context);
      // Passing this as the root attaches the inflated views as children, so FindViews can look
      // them up by id; the returned view is discarded.
      _ = infl.Inflate(Resource.Layout.payment_paymentdetails_view, this);
    }

    protected override void FindViews(View? view)
    {
      base.FindViews(view);
      view.FindView(ref _paymentDateAmountContainer, Resource.Id.paymentPaymentDetailsAmountContainer);
      view.FindView(ref _paymentDateText, Resource.Id.paymentPaymentDetailsDateTitle);
      view.FindView(ref _paymentDateValue, Resource.Id.paymentPaymentDetailsDateValue);
      view.FindView(ref _paymentInformationView, Resource.Id.paymentDetailsSummaryView);
      view.FindView(ref _paymentConfirmationCodeText, Resource.Id.paymentPaymentDetailsConfirmationCodeTitle);
      view.FindView(ref _paymentConfirmationCodeValue, Resource.Id.paymentPaymentDetailsConfirmationCodeValue);
      view.FindView(ref _paymentPaidDateText, Resource.Id.paymentPaymentDetailsPaidDateText);
    }

    protected override void SetupBindings()
    {
      base.SetupBindings();
      // Targets follow the binding rather than the field names: _paymentDateText shows Title and
      // _paymentDateValue shows PaymentAmount.
      this.OneWayBind(ViewModel, vm => vm.Title, v => v._paymentDateText.Text);
      this.OneWayBind(ViewModel, vm => vm.PaymentAmount, v => v._paymentDateValue.Text);
      this.OneWayBind(ViewModel, vm => vm.PaymentDateText, v => v._paymentPaidDateText.Text);
      this.OneWayBind(ViewModel, vm => vm.PaymentInformationViewModel, v => v._paymentInformationView.ViewModel);
      this.OneWayBind(ViewModel, vm => vm.ConfirmationCodeText, v => v._paymentConfirmationCodeText.Text);
      this.OneWayBind(ViewModel, vm => vm.AmountAccessibilityDescription, v => v._paymentDateAmountContainer.ContentDescription);
    }

    protected override void SetupAccessibility()
    {
      base.SetupAccessibility();
      // The container is exposed and its two texts are hidden, so a screen reader announces the
      // container's ContentDescription, bound from AmountAccessibilityDescription, once instead of
      // reading each text separately.
      _paymentDateAmountContainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
      _paymentDateText.ImportantForAccessibility = ImportantForAccessibility.No;
      _paymentDateValue.ImportantForAccessibility = ImportantForAccessibility.No;
    }
  }
}
