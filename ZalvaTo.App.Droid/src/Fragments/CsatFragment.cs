/*
 * Shows a modal customer satisfaction screen that the user cannot dismiss. It finds its child
 * views, binds view-model text and child view models into them, and hands the view model callbacks
 * for failed validation, dismissal and save-button state. FindViews fills the fields that the
 * bindings and the text handler later use, so it must run before them.
 */
using System.Reactive.Disposables;
using Android.App;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using Google.Android.Material.TextField;

namespace ZalvaTo.App.Droid.Fragments
{
    public class CsatFragment : ModalFragment<CsatViewModel>
    {
        private Title2TextView _csatCardTitleText;
        private BodyTextView _csatCardBodyText;
        private BodyTextView _csatTextFieldHeaderText;
        private SelectableGroupView _csatSelectableView;
        private CustomerFeedbackDropDownView _csatFeedbackDropdown;
        private MultilineValidatableTextFieldView _csatTextfield;
        protected override bool IsScreenDismissable => false;

        public static CsatFragment NewInstance()
        {
            return new CsatFragment();
        }

        protected override bool DisplaysUpArrow => true;
        protected override int FragmentLayout => Resource.Layout.FragmentCsat;
        protected override int UpArrowResource => ThemeUtil.GetCloseButtonDrawableResource;

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _csatCardTitleText, Resource.Id.csat_card_title_text);
            view.FindView(ref _csatCardBodyText, Resource.Id.csat_card_body_text);
            view.FindView(ref _csatSelectableView, Resource.Id.csat_selectable_group_view);
            view.FindView(ref _csatTextFieldHeaderText, Resource.Id.csat_textfield_header_text);
            view.FindView(ref _csatTextfield, Resource.Id.csat_textfield_view);
            view.FindView(ref _csatFeedbackDropdown, Resource.Id.csat_feedback_view);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            // Each binding is added to the view model's LocalDisposables, so the bindings are
            // disposed along with that collection.
            this.OneWayBind(ViewModel, vm => vm.CardTitle, v => v._csatCardTitleText.Text).DisposeWith(ViewModel?.LocalDisposables);
            this.OneWayBind(ViewModel, vm => vm.CardBody, v => v._csatCardBodyText.Text).DisposeWith(ViewModel?.LocalDisposables);
            this.OneWayBind(ViewModel, vm => vm.ShareYourFeedbackMessage, v => v._csatTextFieldHeaderText.Text).DisposeWith(ViewModel?.LocalDisposables);
            this.OneWayBind(ViewModel, vm => vm.SelectableGroupViewModel, v => v._csatSelectableView.ViewModel).DisposeWith(ViewModel?.LocalDisposables);
            this.OneWayBind(ViewModel, vm => vm.CustomerFeedbackTextFieldViewModel, v => v._csatTextfield.ViewModel).DisposeWith(ViewModel?.LocalDisposables);
            this.OneWayBind(ViewModel, vm => vm.FeedbackCategoryDropDownViewModel, v => v._csatFeedbackDropdown.ViewModel).DisposeWith(ViewModel?.LocalDisposables);
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // The view model drives these outcomes through the callbacks assigned here.
            ViewModel.OnFailedValidation = OnFailedValidation;
            ViewModel.OnDismiss = Dismissed;
            ViewModel.OnSaveEnabledUpdated = SaveButtonEnabled;
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            // Every edit of the feedback text goes through AfterTextChanged. The count label
            // description is set once here, so it is correct before the first keystroke.
            _csatTextfield.TextInputWrapper.EditText.AfterTextChanged += AfterTextChanged;
            UpdateCountLabelContentDescription();
        }

        private void AfterTextChanged(object sender, AfterTextChangedEventArgs e)
        {
            // When the feedback is empty or only whitespace, the view model trims it, so input of
            // only spaces is not kept as content.
            if (string.IsNullOrWhiteSpace(ViewModel.CustomerFeedbackTextFieldViewModel.TextValue))
            {
                ViewModel.CustomerFeedbackTextFieldViewModel.TrimText();
            }

            // Validation fails once the length reaches the counter maximum, not only when it goes
            // past it. With a maximum of 500, typing the 500th character already calls
            // FailValidation.
            if (_csatTextfield.TextInputWrapper.EditText.Text.Length >= _csatTextfield.TextInputWrapper.CounterMaxLength)
            {
                ViewModel.FailValidation();
            }

            // The description is refreshed after every change, so screen readers hear the current
            // count.
            UpdateCountLabelContentDescription();
        }

        private void OnFailedValidation()
        {
            // Reads the view model's failure message aloud through the accessibility service
            // rather than only showing it.
            AccessibilityUtil.Announce(Context, ViewModel.CustomerFeedbackTextFieldViewModel.ValidationFailMessage);
        }

        private void UpdateCountLabelContentDescription()
        {
            var csatCounter = _csatTextfield.GetCountLabel();

            // The text field may have no count label, and in that case nothing is set.
            if (csatCounter != null)
            {
                csatCounter.ContentDescription = ViewModel.CustomerFeedbackTextFieldViewModel.TextCountAccessibilityMessage;
            }
        }

        private void Dismissed()
        {
            // Dismissing finishes the whole hosting activity, not just this fragment.
            Activity.Finish();
        }
    }
}
