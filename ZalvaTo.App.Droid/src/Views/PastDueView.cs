/*
 * Shows a past-due payment card bound to a PastDuePaymentViewModel: an image, title, amount,
 * details text and a payment button. The constructor inflates the layout into the view. FindViews
 * stores the child widgets, SetupBindings links them to view-model properties, and SetupActions
 * gives the view model callbacks that open payment screens.
 */
using System.Reactive.Disposables;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ZalvaTo.App.Droid.Components.Buttons;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Activities;

namespace ZalvaTo.App.Droid.Views
{
	public class PastDueView : BaseLinearLayout<PastDuePaymentViewModel>
	{
		private ImageView _pastDueImageName;
		private BodyTextView _pastViewPaymentTitleText;
		private DisplayTextView _pastViewPaymentAmountText;
		private BodyTextView _pastViewPaymentDetailsText;
		private SMAPrimaryButton _makePaymentButton;
		private LinearLayout _pastDueTitleLayout;

		public PastDueView(Context context) : this(context, null) { }

		public PastDueView (Context context, IAttributeSet attrs) : base(context, attrs)
		{
			// Passing this as the root attaches the inflated children directly to this layout.
			var view = LayoutInflater.From(context).Inflate(Resource.Layout.view_past_due, this);
        }

		protected override void FindViews(View view)
		{
			base.FindViews(view);

			// These fields must be filled before SetupBindings uses them.
			view.FindView(ref _pastDueImageName, Resource.Id.imagePastDue);
			view.FindView(ref _pastViewPaymentTitleText, Resource.Id.textPastDue);
			view.FindView(ref _pastViewPaymentAmountText, Resource.Id.textPastDuePayment);
			view.FindView(ref _pastViewPaymentDetailsText, Resource.Id.textPastDueHaveBeenUsed);
			view.FindView(ref _makePaymentButton, Resource.Id.makePaymentButton);
			view.FindView(ref _pastDueTitleLayout, Resource.Id.pastDueTitleLayout);

        }
		protected override void SetupBindings()
		{
			base.SetupBindings();

			// Only the command binding is tied to the view model's LocalDisposables.
			this.BindCommand(ViewModel, vm => vm.MakePaymentCommand, v => v._makePaymentButton).DisposeWith(ViewModel?.LocalDisposables);

			// The converter is built with the current value of _pastDueImageName, so the field
			// must already be found by FindViews.
			this.OneWayBind(ViewModel, vm => vm.PastDuePaymentImageName, v => v._pastDueImageName, new StringToImageConverter(_pastDueImageName, false));
			this.OneWayBind(ViewModel, vm => vm.PastDuePaymentText, v => v._pastViewPaymentTitleText.Text);
			this.OneWayBind(ViewModel, vm => vm.PastDuePaymentAmount, v => v._pastViewPaymentAmountText.Text);
			this.OneWayBind(ViewModel, vm => vm.PastDuePaymentDetailsText, v => v._pastViewPaymentDetailsText.Text);
			this.OneWayBind(ViewModel, vm => vm.MakePaymentButtonText, v => v._makePaymentButton.Text);

			// HasMakePaymentCTA decides, through IsVisibleConverter, whether the button is shown.
			this.OneWayBind(ViewModel, vm => vm.HasMakePaymentCTA, v => v._makePaymentButton.Visibility, new IsVisibleConverter());

			this.OneWayBind(ViewModel, vm => vm.PastDueTitleAccessibilityText, v => v._pastDueTitleLayout.ContentDescription);
		}

		protected override void SetupAccessibility()
		{
			base.SetupAccessibility();
			// Marks the title layout as important so accessibility services read the
			// ContentDescription bound from PastDueTitleAccessibilityText.
			_pastDueTitleLayout.ImportantForAccessibility = ImportantForAccessibility.Yes;
		}
		protected override void SetupActions()
		{
			base.SetupActions();

			// ViewModel is used without a null check here, so it must be set before this runs. The
			// view model then triggers navigation through these delegates.
			ViewModel.OnMakePayment = NavigateToPaymentAmountScreen;
			ViewModel.OnEditPayment = OnNavigateToEditPayment;


		}

		void NavigateToPaymentAmountScreen()
		{
			var intent = ManualPaymentAmountActivity.NewIntent(Context);
			Context.StartActivity(intent);
		}

		void OnNavigateToEditPayment (Lib.Core.DTOs.PaymentMethodDTO autoPaymentMethodDetails)
		{
			// Passes the chosen payment method and a true flag to the details screen, started from
			// this view's Context.
			var intent = PaymentMethodDetailsActivity.NewIntent(Context, autoPaymentMethodDetails, true);
			Context.StartActivity(intent);
		}
	}
}
