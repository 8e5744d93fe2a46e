/*
 * Drives one contact method row in settings, showing either a Verify button or a verified badge.
 * Assigning ContactVerificationStatus recomputes the visibility flags, the button colour and the
 * accessibility text. The other backed properties update bindings through SetProperty. Tapping
 * Verify runs VerifyButtonTappedCommand, which only forwards to the VerifyButtonTapped action set
 * by the owner.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using ReactiveUI;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class ContactInfoDescriptionViewModel : BaseViewModel
    {
        #region Variables

        private ContactVerificationStatus _contactVerificationStatus;
        private string _contactMethodValue;
        private string _accessibilityDescription;
        private bool _hasFeature;
        private bool _shouldShowVerifyButton;
        private bool _shouldShowVerifiedBadge;
        private TextColorType _verifyButtonTextColorType;

        #endregion

        #region Lifecycle

        public ContactInfoDescriptionViewModel(CompositeDisposable parentDisposables)
        {
            InheritedParentDisposables = parentDisposables;
            ButtonText = LocalizedStrings.Settings_Contact_Verify;
            VerifiedText = LocalizedStrings.Settings_Contact_Verified;
            IconImageString = "ki_checkmark_circle_f";
            VerifiedTextColorType = TextColorType.Green;
            // OnClick is bound here, so a VerifyButtonTapped assigned later is still the one
            // invoked on tap.
            VerifyButtonTappedCommand = ReactiveCommand.Create(OnClick);
        }

        #endregion

        #region Properties

        public string IconImageString
        {
            get; internal set;
        }

        public string ButtonText
        {
            get; set;
        }

        public string VerifiedText
        {
            get; set;
        }

        public string ContactMethodText
        {
            get; set;
        }

        public TextColorType VerifiedTextColorType
        {
            get; set;
        }

        public ReactiveCommand<Unit, Unit> VerifyButtonTappedCommand
        {
            get; set;
        }

        public Action VerifyButtonTapped
        {
            get; set;
        }

        /// <summary>
        /// Unlike the other setters, this one bypasses SetProperty and calls UpdateButtonState on
        /// every assignment, even when the value is the same.
        /// </summary>
        public ContactVerificationStatus ContactVerificationStatus
        {
            get => _contactVerificationStatus;
            set
            {
                _contactVerificationStatus = value;
                UpdateButtonState();
            }
        }

        public string ContactMethodValue
        {
            get => _contactMethodValue;
            set => SetProperty(ref _contactMethodValue, value);
        }

        public string AccessibilityDescription
        {
            get => _accessibilityDescription;
            set => SetProperty(ref _accessibilityDescription, value);
        }

        public bool HasFeature
        {
            get => _hasFeature;
            set => SetProperty(ref _hasFeature, value);
        }

        public bool ShouldShowVerifyButton
        {
            get => _shouldShowVerifyButton;
            set => SetProperty(ref _shouldShowVerifyButton, value);
        }

        public bool ShouldShowVerifiedBadge
        {
            get => _shouldShowVerifiedBadge;
            set => SetProperty(ref _shouldShowVerifiedBadge, value);
        }

        public TextColorType VerifyButtonTextColorType
        {
            get => _verifyButtonTextColorType;
            set => SetProperty(ref _verifyButtonTextColorType, value);
        }

        #endregion

        #region Methods

        void OnClick()
        {
            VerifyButtonTapped?.Invoke();
        }

        /// <summary>
        /// The accessibility text is built from ContactMethodText and ContactMethodValue at the
        /// time of the call, so those should be set before ContactVerificationStatus. Changing them
        /// later leaves the old text until the status is assigned again. Example: VERIFIED gives
        /// the label, the value and the verified text joined by commas and shows the badge; any
        /// other status shows the button instead.
        /// </summary>
        void UpdateButtonState()
        {
            if (ContactVerificationStatus == ContactVerificationStatus.VERIFIED)
            {
                AccessibilityDescription = $"{ContactMethodText}, {ContactMethodValue}, {LocalizedStrings.Settings_VerifiedText}";
                ShouldShowVerifyButton = false;
                ShouldShowVerifiedBadge = true;
                // VerifyButtonTextColorType is not set in this branch, so it keeps its last value.
                return;
            }

            AccessibilityDescription = $"{ContactMethodText}, {ContactMethodValue}";
            VerifyButtonTextColorType = TextColorType.BorderlessButton;
            ShouldShowVerifyButton = true;
            ShouldShowVerifiedBadge = false;
        }

        #endregion
    }
}
