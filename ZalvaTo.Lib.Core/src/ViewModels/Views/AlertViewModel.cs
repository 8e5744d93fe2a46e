/*
 * Turns an AlertOptions object into the texts, buttons and image that an alert view binds to. The
 * constructor copies every option, then derives the image name from the alert type and whether
 * face authentication is enabled. From that image it decides the secondary button and the image
 * colour. The two commands wrap the primary and secondary Func<Task> callbacks. HasImage,
 * HasPrimaryButton, HasSecondMessage and the message and disclaimer flags are recomputed from the
 * copied values on each read.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ReactiveUI;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class AlertViewModel : BaseViewModel
    {
        private string _imageName;

        /// <summary>
        /// alertOptions must not be null, because every property is read from it without a check.
        /// </summary>
        public AlertViewModel(AlertOptions alertOptions)
        {
            Title = alertOptions.Title;
            Message = alertOptions.Message;
            SecondMessage = alertOptions.SecondMessage;
            MessageCollection = alertOptions.MessageCollection;
            DisclaimerText = alertOptions.DisclaimerText;
            PrimaryButtonCallToActionText = alertOptions.PrimaryButtonCallToActionText;
            SecondaryButtonCallToActionText = alertOptions.SecondaryButtonCallToActionText;
            OnPrimaryButtonCallToAction = alertOptions.OnPrimaryButtonCallToAction;
            OnSecondaryButtonCallToAction = alertOptions.OnSecondaryButtonCallToAction;
            IsFullScreen = alertOptions.IsFullScreen;
            OnDismissed = alertOptions.OnDismissed;
            AlertType = alertOptions.AlertType;
            SecondaryButtonCallToActionAccessibilityText = alertOptions.SecondaryButtonCallToActionAccessibilityText;
            DisclaimerAccessibilityText = alertOptions.DisclaimerAccessibilityText;
            // Must run after AlertType is assigned, since DetermineImageName reads it, and before
            // the two lines below, which test the image name.
            ImageName = DetermineImageName();
            // Action and ConnectionManger alerts always get a secondary button.
            // ContactInfoVerification gets one only when it shows the caution image and a
            // secondary callback exists.
            HasSecondaryButton = AlertType == AlertType.Action  || AlertType == AlertType.ConnectionManger 
                                || (AlertType == AlertType.ContactInfoVerification && ImageName == "ki_caution_circle_f" && OnSecondaryButtonCallToAction != null);
            // The caution image is tinted red; any other image name, including null, gives black.
            ImageColorType = (ImageName == "ki_caution_circle_f") ? TextColorType.Red : TextColorType.Black;
        }

        /// <summary>
        /// remove SecondMessage after AlternateAlertView is removed,
        /// </summary>
        /// <value>The second message.</value>
        [Obsolete("remove SecondMessage after AlternateAlertView is removed, Only for Temporary use for CM")]
        public string SecondMessage { get; private set; }

        [Obsolete("Use MessageCollection instead.")]
        public string Message { get; private set; }
        public TextColorType ImageColorType { get; set; }

        public string Title { get; private set; }
        public IList<string> MessageCollection { get; private set; }
        /// <summary>
        /// True only for a non-null collection with at least one entry.
        /// </summary>
        public bool HasMessageCollection => MessageCollection != null && MessageCollection?.Count > 0;
        public string DisclaimerText { get; }
        public bool HasDisclaimerText => !string.IsNullOrEmpty(DisclaimerText);
        public string PrimaryButtonCallToActionText { get; private set; }
        public string SecondaryButtonCallToActionText { get; private set; }

        public bool IsFullScreen { get; private set; }

        public string SecondaryButtonCallToActionAccessibilityText { get; set; }

        public string DisclaimerAccessibilityText { get; set; }

        public string ImageName
        {
            get
            {
                return _imageName;
            }
            set
            {
                // Unlike the other properties here, this setter goes through BaseViewModel's
                // SetProperty rather than a plain auto-property setter.
                SetProperty(ref _imageName, value);
            }
        }

        public AlertType AlertType { get; private set; }

        /// <summary>
        /// Each read of this property builds a new command. Its result is the Task returned by the
        /// callback, or null when no callback is set.
        /// </summary>
        public ReactiveCommand<System.Reactive.Unit, Task> PrimaryButtonCallToActionCommand =>
            ReactiveCommand.Create(() =>
                OnPrimaryButtonCallToAction?.Invoke());

        public ReactiveCommand<System.Reactive.Unit, Task> SecondaryButtonCallToActionCommand =>
            ReactiveCommand.Create(() =>
                OnSecondaryButtonCallToAction?.Invoke());

        public bool HasImage => AlertType == AlertType.ConnectionProblem 
                                || AlertType == AlertType.Redirect 
                                || AlertType == AlertType.Blank 
                                || AlertType == AlertType.ConnectionManger
                                || AlertType == AlertType.Biometric
                                || AlertType == AlertType.Error
                                || AlertType == AlertType.ContactInfoVerification;

        /// <summary>
        /// Only a null text hides the primary button; an empty string still counts as present.
        /// </summary>
        public bool HasPrimaryButton => PrimaryButtonCallToActionText != null;

        public bool HasSecondaryButton { get; private set; }

        public bool HasSecondMessage =>!SecondMessage.IsNullOrWhiteSpace();

        public Func<Task> OnPrimaryButtonCallToAction { get; set; }

        public Func<Task> OnSecondaryButtonCallToAction { get; set; }

        public Action OnDismissed { get; set; }

        /// <summary>
		/// Initialized analytics Id.
		/// </summary>
		protected override string InitializedAnalyticsId
        {
            get
            {
                return Resources.AnalyticsConstants.EventNames.Error.ErrorGeneric.PageView;
            }
        }

        public string DetermineImageName()
        {
           var localAuthManager = DependencyContainer.Get<ILocalAuthenticationManager>();
            // Face authentication counts only when the biometric policy check passes and the
            // reported authentication type is Face. Otherwise AlertUtil picks the image as if face
            // authentication were off.
            var hasFaceId = localAuthManager.HasBiometricAuthenticationPolicyEnabled(false) && localAuthManager.GetLocalAuthenticationType(true) == LocalAuthenticationType.Face;
            return AlertUtil.DetermineAlertImageName(AlertType, hasFaceId);
        }
    }
}
