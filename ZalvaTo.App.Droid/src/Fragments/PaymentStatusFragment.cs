/*
 * Shows the outcome of a payment as a modal with a tinted status image, a header, a text and a
 * stack of payment details. Each NewInstance overload stores either a payment response or a
 * submitted-on-save flag in the argument Bundle. RetrieveArguments reads both back, and
 * CreateViewModel picks the view model variant from them. The view model then fills the views
 * through bindings and SetupControls, the heading is exposed to accessibility as one element, and
 * dismissing opens the dashboard activity.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ZalvaTo.App.Droid.Activities;

namespace ZalvaTo.App.Droid.Fragments
{
    public class PaymentStatusFragment : ModalFragment<PaymentStatusViewModel>
    {
        public static PaymentStatusFragment NewInstance(OneTimePaymentResponse paymentResponse)
        {
            var bundle = new Android.OS.Bundle();
            // The key is nameof(_paymentResponse), the same expression RetrieveArguments reads
            // with, so writer and reader stay matched if the field is renamed.
            bundle.PutArg(nameof(_paymentResponse), paymentResponse);
            var fragment = new PaymentStatusFragment { Arguments = bundle };
            return fragment;
        }

        public static PaymentStatusFragment NewInstance(bool paymentSubmittedOnSave)
        {
            var bundle = new Android.OS.Bundle();
            bundle.PutArg(nameof(_paymentSubmittedOnSave), paymentSubmittedOnSave);
            var fragment = new PaymentStatusFragment { Arguments = bundle };
            return fragment;
        }

        #region Properties

        private OneTimePaymentResponse _paymentResponse;
        private bool _paymentSubmittedOnSave;
        private ImageView _paymentStatusImage;
        private Title2TextView _paymentStatusCardHeader;
        private BodyTextView _paymentStatusCardText;
        private LinearLayout _paymentDetailsLayout;
        private LinearLayout _paymentStatusHeadingContainer;

        protected override bool DisplaysUpArrow => true;

        protected override int FragmentLayout => Resource.Layout.fragment_payment_status;

        /// <summary>
        /// Replaces the up arrow with a clear icon for this modal.
        /// </summary>
        protected override int UpArrowResource => Resource.Drawable.ic_clear_white_24dp;

        protected override void RetrieveArguments()
        {
            base.RetrieveArguments();
            _paymentResponse = Arguments.GetArg<OneTimePaymentResponse>(nameof(_paymentResponse));
            // Both keys are read whichever overload built the fragment, although each overload
            // stores only one of them.
            _paymentSubmittedOnSave = Arguments.GetArg<bool>(nameof(_paymentSubmittedOnSave));
        }

        #endregion

        #region ModalFragment

        protected override PaymentStatusViewModel CreateViewModel()
        {
            return DetermineViewModel();
        }

        private PaymentStatusViewModel DetermineViewModel()
        {
            // A true flag selects the scheduled variant and passes the flag on, so that call
            // always gets true. A false flag builds the view model from _paymentResponse. For
            // example, NewInstance(true) leads to NewPaymentScheduledInstance(true), and
            // NewInstance(response) leads to NewInstance(response) when the flag reads back false.
            return _paymentSubmittedOnSave ? PaymentStatusViewModel.NewPaymentScheduledInstance(_paymentSubmittedOnSave) : PaymentStatusViewModel.NewInstance(_paymentResponse);
        }

        #endregion

        #region MelleRiaFragment

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _paymentStatusHeadingContainer, Resource.Id.payment_status_heading_container);
            view.FindView(ref _paymentStatusImage, Resource.Id.payment_status_image_view);
            view.FindView(ref _paymentStatusCardHeader, Resource.Id.payment_status_card_header);
            view.FindView(ref _paymentStatusCardText, Resource.Id.payment_status_card_text);
            view.FindView(ref _paymentDetailsLayout, Resource.Id.payment_details_layout);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            // The binding targets the image view itself. StringToImageConverter is built around
            // _paymentStatusImage and gets Context as the conversion hint, so FindViews must have
            // run before this.
            this.OneWayBind(ViewModel, 
                vm => vm.PaymentStatusImage,
                v => v._paymentStatusImage,
                Context,
                new StringToImageConverter(_paymentStatusImage));

            this.OneWayBind(ViewModel,
                vm => vm.PaymentStatusCardHeader,
                v => v._paymentStatusCardHeader.Text,
                null,
                null);

            this.OneWayBind(ViewModel,
                vm => vm.PaymentStatusCardText,
                v => v._paymentStatusCardText.Text,
                null,
                null);

            this.OneWayBind(ViewModel,
                vm => vm.HasNoPaymentItems,
                v => v._paymentDetailsLayout.Visibility,
                null,
                new IsGoneConverter());

            // A screen reader speaks this description for the heading, because SetupAccessibility
            // exposes only the container.
            this.OneWayBind(ViewModel,
               vm => vm.PaymentStatusAccessiblityText,
               v => v._paymentStatusHeadingContainer.ContentDescription);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            // The details stack is generated only when a view model and its payment information
            // list both exist. Otherwise the layout is left as inflated.
            if (ViewModel != null && ViewModel.PaymentInformationViewModels != null)
            {
                _paymentDetailsLayout.GenerateStackOfPaymentInformationViews(Context, ViewModel.PaymentInformationViewModels);
            }

            // The tint is chosen once from the current status and is not bound, so a later status
            // change does not recolor the image.
            DeterminePaymentStatusImageViewTintColor(ViewModel.PaymentStatus);
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // When the view model dismisses, this starts the dashboard activity with the intent
            // that DashboardActivity.ReturnIntent builds.
            ViewModel.OnDismiss = ReturnToDashboard;
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            // The image and header are hidden from accessibility and the container is marked
            // important, so the header is not read apart from the container's bound description.
            _paymentStatusImage.ImportantForAccessibility = ImportantForAccessibility.No;
            _paymentStatusCardHeader.ImportantForAccessibility = ImportantForAccessibility.No;
            _paymentStatusHeadingContainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
        }

        #endregion

        #region Helpers

        private void ReturnToDashboard()
        {
            StartActivity(DashboardActivity.ReturnIntent(Context));
        }

        private void DeterminePaymentStatusImageViewTintColor(PaymentStatus paymentStatus)
        {
            // COMPLETED tints with outstanding_pending_copy and FAILED with error_copy. Every
            // other status falls through to outstanding_in_progress_copy.
            switch (paymentStatus) {
                case PaymentStatus.COMPLETED:
                    _paymentStatusImage.SetColorFilter(ColorUtil.GetColor(Context, Resource.Color.outstanding_pending_copy));
                    break;
                case PaymentStatus.FAILED:
                    _paymentStatusImage.SetColorFilter(ColorUtil.GetColor(Context, Resource.Color.error_copy));
                    break;
                default:
                    _paymentStatusImage.SetColorFilter(ColorUtil.GetColor(Context, Resource.Color.outstanding_in_progress_copy));
                    break;
            }
        }


        #endregion
    }
}
