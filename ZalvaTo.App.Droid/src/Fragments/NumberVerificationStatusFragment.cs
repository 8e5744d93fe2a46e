/*
 * Shows the outcome of a phone number verification and sends the user on to the next screen.
 * NewInstance packs the outcome, device, carrier choice, phone number, optional reset callback and
 * carrier list into the fragment arguments. RetrieveArguments copies them into fields, and
 * CreateViewModel hands those fields to the view model, so it relies on RetrieveArguments having
 * run first. Bindings push the view model's image, texts and accessibility label into the views
 * found in FindViews. SetupActions points the view model's button callbacks at this fragment's
 * navigation handlers.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Components.Buttons;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Fragments
{
    public class NumberVerificationStatusFragment : BaseFragment<NumberVerificationStatusViewModel>
    {
        DeviceV2 _device;
        bool _isVerified;
        Action _resetAction;
        string _phoneNumber;
        string _selectedCarrierItem;
        List<Carriers> _listOfCarriers;
        ImageView _statusImage;
        Title2TextView _verificationStatusHeaderText;
        BodyTextView _verificationDescriptionText;
        Title3TextView _phoneNumberText;
        SMABorderlessButton _tryDifferentNumberButton;
        SMAPrimaryButton _okButton;
        LinearLayout _verificationNumberContainer;

        /// <summary>
        /// Each key written here must match the key read in RetrieveArguments. A mismatched key
        /// leaves that field at its default (false or null) when the view model is built.
        /// resetAction and listOfCarriers default to null when omitted.
        /// </summary>
        public static NumberVerificationStatusFragment NewInstance(bool isVerified, DeviceV2 device, string selectedCarrierItem, string phoneNumber, Action resetAction = null, List<Carriers> listOfCarriers = null)
        {
            var bundle = new Bundle();
            bundle.PutArg("_isVerified", isVerified);
            bundle.PutArg("_device", device);
            bundle.PutArg("_resetAction", resetAction);
            bundle.PutArg("_phoneNumber", phoneNumber);
            bundle.PutArg("_listOfCarriers", listOfCarriers);
            bundle.PutArg("_selectedCarrierItem", selectedCarrierItem);

            return new NumberVerificationStatusFragment { Arguments = bundle };
        }

        protected override NumberVerificationStatusViewModel CreateViewModel()
        {
            // Every value comes from the fields set in RetrieveArguments. If this ran before them,
            // the view model would get false and nulls.
            return NumberVerificationStatusViewModel.NewInstance(_isVerified, _device, _selectedCarrierItem, _phoneNumber, _resetAction, _listOfCarriers);
        }

        protected override void RetrieveArguments()
        {
            base.RetrieveArguments();

            _isVerified = Arguments.GetArg<bool>("_isVerified");
            _device = Arguments.GetArg<DeviceV2>("_device");
            _resetAction = Arguments.GetArg<Action>("_resetAction");
            _phoneNumber = Arguments.GetArg<string>("_phoneNumber");
            _listOfCarriers = Arguments.GetArg<List<Carriers>>("_listOfCarriers");
            _selectedCarrierItem = Arguments.GetArg<string>("_selectedCarrierItem");
        }

        protected override int FragmentLayout
        {
            get { return Resource.Layout.fragment_number_verification_status; }
        }

        protected override bool DisplaysUpArrow => false;

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            // These fields are read later by SetupBindings, SetupControls and SetupAccessibility,
            // so those steps depend on FindViews having filled them.
            view.FindView(ref _statusImage, Resource.Id.numberVerificationStatusImage);
            view.FindView(ref _verificationStatusHeaderText, Resource.Id.numberVerificationStatusHeader);
            view.FindView(ref _verificationDescriptionText, Resource.Id.verificationDescriptionText);
            view.FindView(ref _phoneNumberText, Resource.Id.phoneNumberText);
            view.FindView(ref _tryDifferentNumberButton, Resource.Id.differentNumberButton);
            view.FindView(ref _okButton, Resource.Id.okButton);
            view.FindView(ref _verificationNumberContainer, Resource.Id.numberVerificationStatusContainer);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            // The converter is built around _statusImage itself, so this binding needs FindViews
            // to have assigned it first.
            this.OneWayBind(ViewModel,
                vm => vm.NumberVerificationStatusImage,
                v => v._statusImage,
                new StringToImageConverter(_statusImage, false));

            this.OneWayBind(ViewModel,
                vm => vm.NumberVerificationStatusHeader,
                v => v._verificationStatusHeaderText.Text);

            this.OneWayBind(ViewModel,
                vm => vm.VerificationDetailsText,
                v => v._verificationDescriptionText.Text);

            this.OneWayBind(ViewModel,
                vm => vm.PhoneNumber,
                v => v._phoneNumberText.Text);

            // IsVerified drives the visibility of the try-different button through IsGoneConverter
            // rather than a hard-coded state.
            this.OneWayBind(ViewModel,
                vm => vm.IsVerified,
                v => v._tryDifferentNumberButton.Visibility,
                new IsGoneConverter());

            this.OneWayBind(ViewModel,
                vm => vm.TryDifferentNumberButtonText,
                v => v._tryDifferentNumberButton.Text);

            this.OneWayBind(ViewModel,
                vm => vm.OkButtonText,
                v => v._okButton.Text);

            this.OneWayBind(ViewModel,
                vm => vm.VerificationAccessibilityLabel,
                v => v._verificationNumberContainer.ContentDescription);

            // The two command bindings only wire taps to commands. What happens afterwards runs
            // through the callbacks assigned in SetupActions.
            this.BindCommand(ViewModel,
                vm => vm.OkCommand,
                v => v._okButton);

            this.BindCommand(ViewModel,
                vm => vm.TryDifferentNumberCommand,
                v => v._tryDifferentNumberButton);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            int color;
            // Tints the status image from the view model's IsVerified: white for a verified
            // number, the dark error color otherwise. This needs the view model to exist before
            // SetupControls runs.
            if (ViewModel.IsVerified)
                color = Resource.Color.base_white_color;
            else
                color = Resource.Color.base_error_dark_color;

            _statusImage.SetColorFilter(ColorUtil.GetColor(Context, color));
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // The view model calls these back. The OK path receives the selected carrier and
            // carrier list from it rather than from this fragment's fields.
            ViewModel.OnOkButtonPressed = OnOkButtonPressed;
            ViewModel.OnTryDifferentNumberPressed = OnTryDifferentNumber;
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();

            // The container carries the combined accessibility label bound above. Hiding the
            // header and phone number from accessibility keeps that information from being
            // announced a second time by its children.
            _verificationNumberContainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
            _verificationStatusHeaderText.ImportantForAccessibility = ImportantForAccessibility.No;
            _phoneNumberText.ImportantForAccessibility = ImportantForAccessibility.No;
        }

        void OnOkButtonPressed(string selectedCarriedItem, List<Carriers> listOfCarriers)
        {
            // Builds an intent for the activation screen of the same device. NavigateUpTo below
            // uses it as the target to return to.
            Intent per = StartActivationActivity.NewIntent(Context, _device, false);

            // When NavigateUpTo succeeds, it has brought the activation screen back and dropped
            // the screens above it. For a verified number the transfer form is then opened on top
            // of it.
            if (Activity.NavigateUpTo(per))
            {
                // This uses the _isVerified field, not the view model, though both come from the
                // same argument. For example, if the number is verified, the activation screen is
                // restored and the transfer form opens on top. If it is unverified, the user is
                // simply left on the activation screen.
                if (_isVerified)
                {
                    Intent intent = PortTransferNumberFormActivity.NewIntent(Context, selectedCarriedItem, _device, listOfCarriers);
                    StartActivity(intent);
                }
            }
            else
            {
                // Fallback when the activation screen cannot be navigated up to. ClearTop makes
                // Android drop any activities above an existing dashboard instance in the task
                // instead of stacking another copy.
                Intent intent = ActivationDashboardActivity.NewIntent(Context, false, null);
                intent.SetFlags(ActivityFlags.ClearTop);
                StartActivity(intent);
            }
        }

        void OnTryDifferentNumber()
        {
            // Closes the hosting activity without building any new intent, so the screen below it
            // in the back stack becomes visible again.
            Activity.Finish();
        }
    }
}
