/*
 * Hosts a modal form where the user keeps or edits a phone number and picks a previous carrier.
 * NewInstance packs the device, activation details and edit flag into the fragment arguments, and
 * RetrieveArguments reads them back into fields that CreateViewModel needs, so those fields must
 * be filled before the view model is built. View-model text and child view models are bound one
 * way onto the found views. View-model callbacks are wired to finish the activity, dismiss the
 * keyboard or open the verification activity, whose return under the reset request code clears the
 * form.
 */
using Android.OS;
using Android.Views;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ReactiveUI;
using System;
using ZalvaTo.App.Droid.Activities;
using Android.Content;

namespace ZalvaTo.App.Droid.Fragments
{
    public class KeepOrEditNumberFragment : ModalFragment<KeepPhoneNumberFormViewModel>
    {
        /// <summary>
        /// Tags the verification activity launch so OnActivityResult can tell its return apart and
        /// reset the form fields.
        /// </summary>
        private const int ResetFieldsActionRequestCode = 3;

        protected override int FragmentLayout => Resource.Layout.fragment_keep_or_edit_phone_number;
        protected override bool DisplaysUpArrow => true;

        private DeviceV2 _device;
        private ActivationDetailsDTO _activationDetails;
        private bool _isEditYourNumber;

        private Title2TextView _keepNumberHeader;
        private BodyTextView _keepNumberDescription;
        private ValidatableTextFieldView _keepNumberText;
        private CarriersDropDownView _carriersDropdownView;

        public static KeepOrEditNumberFragment NewInstance(DeviceV2 device, ActivationDetailsDTO activationDetails, bool isEditYourNumber)
        {
            var bundle = new Bundle();
            // These keys must match the ones read in RetrieveArguments. Storing values in
            // Arguments lets them come back when Android recreates the fragment.
            bundle.PutArg("_device", device);
            bundle.PutArg("_activationDetails", activationDetails);
            bundle.PutArg("_isEditYourNumber", isEditYourNumber);
            return new KeepOrEditNumberFragment { Arguments = bundle };
        }

        protected override KeepPhoneNumberFormViewModel CreateViewModel()
        {
            return KeepPhoneNumberFormViewModel.NewInstance(_device, _activationDetails, _isEditYourNumber);
        }

        protected override void RetrieveArguments()
        {
            base.RetrieveArguments();
            _device = Arguments.GetArg<DeviceV2>("_device");
            _activationDetails = Arguments.GetArg<ActivationDetailsDTO>("_activationDetails");
            // Until this runs the three fields hold defaults (null, null, false), which
            // CreateViewModel would pass straight to the view model.
            _isEditYourNumber = Arguments.GetArg<bool>("_isEditYourNumber");
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _keepNumberHeader, Resource.Id.keep_number_header);
            view.FindView(ref _keepNumberDescription, Resource.Id.keep_number_description);
            view.FindView(ref _keepNumberText, Resource.Id.keep_number_text_field);
            view.FindView(ref _carriersDropdownView, Resource.Id.carriers_picker);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.KeepCurrentNumberHeader, v => v._keepNumberHeader.Text);
            this.OneWayBind(ViewModel, vm => vm.KeepCurrentNumberDescription, v => v._keepNumberDescription.Text);

            this.OneWayBind(ViewModel, vm => vm.PhoneNumberTextFieldViewModel, v => v._keepNumberText.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.PreviousCarrierDropDownViewModel, v => v._carriersDropdownView.ViewModel);
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // Callbacks are assigned with =, so each one replaces any handler set earlier on the
            // view model rather than adding to it.
            ViewModel.OnSaveEnabledUpdated = SaveButtonEnabled;
            ViewModel.OnDismiss = Dismiss;
            ViewModel.OnNext = NavigateToVerificationScreen;
            ViewModel.OnViewValuesAction = DismissKeyboard;
        }

        private void Dismiss()
        {
            // Closing the modal finishes the whole hosting activity, not just this fragment.
            Activity.Finish();
        }
        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            // Result code and data are not checked, so any return under this request code resets
            // the fields, including a cancelled one.
            if (requestCode == ResetFieldsActionRequestCode)
            {
                ResetFieldsAction();
            }
        }
        private void ResetFieldsAction()
        {
            // The null check skips the reset when no view model exists at the time the result
            // arrives.
            ViewModel?.ResetFields();
        }

        private void NavigateToVerificationScreen(bool isVerified, DeviceV2 device, string selectedCarrierItem, string phoneNumber, Action resetAction, System.Collections.Generic.List<Carriers> carriers)
        {
            Intent intent = NumberVerificationStatusActivity.NewIntent(Context, isVerified, device, selectedCarrierItem, phoneNumber, resetAction, carriers);
            // The reset action is also handed to the verification activity. The request code here
            // is what routes its return back to ResetFieldsAction.
            StartActivityForResult(intent, ResetFieldsActionRequestCode);
        }
    }
}
