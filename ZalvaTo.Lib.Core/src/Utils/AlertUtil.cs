/*
 * Builds AlertOptions objects for the app's modal dialogs. Each static factory fills in a
 * localized title, message and button texts, an AlertType, and callbacks for the primary and
 * secondary buttons. Most button callbacks first track analytics events through an optional
 * IAnalyticsManager, then run actions supplied by the caller, and return Task.CompletedTask. The
 * get-a-new-number primary button is different: it awaits the caller's task instead. Several
 * factories track a modal-view event as soon as they are called, so that event fires when the
 * options are built, not when the alert is displayed.
 */
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.Utils
{
	/// <summary>
	/// Util for creating alerts
	/// </summary>
	public static class AlertUtil
	{
		/// <summary>
		/// Maps an alert type to the name of the image the alert shows. The face-biometric flag
		/// only affects the Biometric case.
		/// </summary>
		public static string DetermineAlertImageName(AlertType alertType, bool deviceHasFaceBiometricSupport = false)
		{
			switch (alertType)
			{
				// The default label shares the Generic branch, so any value not listed here gets
				// "generic_alert". Action, NoImage and Native, which other factories in this class
				// use, fall into this group.
				default:
				case AlertType.Generic:
					return "generic_alert";
				case AlertType.Blank:
					return "blank_phone_temp";
				case AlertType.Biometric:
					// Devices that report face biometric support get the face image, and all
					// others get the touch image.
					return deviceHasFaceBiometricSupport ? "id_face" : "id_touch";
				case AlertType.Redirect:
					return "redirect_alert";
				case AlertType.ConnectionManger:
					return "connection_manager";
				case AlertType.Error:
					return "ki_x_circle";
				case AlertType.ContactInfoVerification:
					return "ki_caution_circle_f";
			}
		}

		/// <summary>
		/// Returns an <see cref="AlertOptions"/> for the Create Generic Error Alert
		/// </summary>
		/// <returns><see cref="AlertOptions"/> </returns>
		public static AlertOptions CreateGenericErrorAlertOptions(IAnalyticsManager analyticsManager, Dictionary<string, object> dynamicVariables = null) =>
			new AlertOptions
			{
				Title = LocalizedStrings.Alert_GenericErrorTitle,
				Message = LocalizedStrings.Alert_GenericErrorMessage,
				OnPrimaryButtonCallToAction = () =>
				{
					// Both the OK event and the modal-cancel event carry the same optional
					// dynamicVariables. A null analyticsManager skips tracking, and the button
					// still completes.
					analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.OKAction, dynamicVariables);
					analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel, dynamicVariables);
					return Task.CompletedTask;
				}
			};

		/// <summary>
		/// Returns an <see cref="AlertOptions"/> for the Create External Web Alert
		/// </summary>
		/// <param name="handler"></param>
		/// <param name="url"></param>
		/// <param name="message"></param>
		/// <param name="onDismissedAction"></param>
		/// <param name="onLeavingApp"></param>
		/// <param name="onCancelLeavingApp"></param>
		/// <returns> <see cref="AlertOptions"/> </returns>
		public static AlertOptions CreateExternalWebOptions(IWebHandler handler, string url, string message = null, Action onDismissedAction = null, Action onLeavingApp = null, Action onCancelLeavingApp = null) =>
			new AlertOptions
			{
				Title = LocalizedStrings.Alert_LeavingApp,
				AlertType = AlertType.Action,
				Message = message ?? LocalizedStrings.Alert_LeavingAppMessage,
				PrimaryButtonCallToActionText = LocalizedStrings.Alert_LetsGo,
				SecondaryButtonCallToActionText = LocalizedStrings.Alert_Cancel,
				OnPrimaryButtonCallToAction = () =>
				{
					// The caller's leaving-app hook runs before the native web view opens for the
					// url. A null handler means no web view is shown, but the hook still runs.
					onLeavingApp?.Invoke();
					handler?.ShowNativeWebViewController(url);
					return Task.CompletedTask;
				},
				OnSecondaryButtonCallToAction = () =>
				{
					// Cancel only runs the caller's hook. Nothing is tracked here.
					onCancelLeavingApp?.Invoke();
					return Task.CompletedTask;
				},
				OnDismissed = onDismissedAction
			};

		/// <summary>
		/// Returns an <see cref="AlertOptions"/> for the Create Mobile Service Info Alert
		/// </summary>
		/// <param name="returnFocusToButton"></param>
		/// <param name="analyticsManager"></param>
		/// <returns> <see cref="AlertOptions"/> </returns>
		public static AlertOptions CreateShowMobileServiceInfoAlertOptions(Action returnFocusToButton, IAnalyticsManager analyticsManager = null)
		{
			// This view event is tracked when the options are built, not when the alert is
			// presented. Each call to this factory therefore counts as one view.
			analyticsManager?.Track(AnalyticsConstants.EventNames.BillStatement.MobileOnlyChargeHelpModalView);
			return new AlertOptions
			{
				Title = LocalizedStrings.BillStatement_MobileService,
				Message = LocalizedStrings.BillStatement_DataChargesRateInfoStandAlone,
				AlertType = AlertType.NoImage,
				OnPrimaryButtonCallToAction = () =>
				{
					// Closing the info alert records the close action followed by a generic modal
					// cancel. OnDismissed then hands focus back through the caller's action.
					analyticsManager?.Track(AnalyticsConstants.EventNames.BillStatement.MobileOnlyServiceFeeInfoCloseAction_Deprecated);
					analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel);
					return Task.CompletedTask;
				},
				OnDismissed = returnFocusToButton
			};
		}


		/// <summary>
		/// Returns an <see cref="AlertOptions"/> for the the Dynamic AppFeedback Alert
		/// </summary>
		/// <param name="onEnjoyingApp"></param>
		/// <param name="onDislikingApp"></param>
		/// <param name="appFeedbackManager"></param>
		/// <param name="analyticsManager"></param>
		/// <returns></returns>
		public static AlertOptions CreateDynamicAppFeedbackAlert(Action onEnjoyingApp, Action onDislikingApp, IAppFeedbackManager appFeedbackManager, IAnalyticsManager analyticsManager = null)
			=> new AlertOptions
			{
				Title = LocalizedStrings.Alert_DynamicInAppFeedbackTitle,
				PrimaryButtonCallToActionText = LocalizedStrings.Alert_Yes,
				SecondaryButtonCallToActionText = LocalizedStrings.Alert_No,
				AlertType = AlertType.Native,
				ShouldBoldSecondaryButton = false,
				OnPrimaryButtonCallToAction = () =>
				{
					// The "yes" path runs the caller's action first, then records a positive entry
					// in the feedback display history, then tracks the Yes and modal-cancel
					// events.
					onEnjoyingApp?.Invoke();
					appFeedbackManager?.UpdatePositiveAlertDisplayHistory();
					analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.YesAction);
					analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel);
					return Task.CompletedTask;
				},
				OnSecondaryButtonCallToAction = () =>
				{
					// This mirrors the yes path, but it records a negative entry in the display
					// history and tracks the No event.
					onDislikingApp?.Invoke();
					appFeedbackManager?.UpdateNegativeAlertDisplayHistory();
					analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.NoAction);
					analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel);
					return Task.CompletedTask;
				}
			};

		/// <summary>
		/// Create <see cref="AlertOptions"/> for Explicit Dialog
		/// </summary>
		public static AlertOptions CreateExplicitDialog(string title, string message, string primaryButtonText, string secondaryButtonText = null, string disclaimerText = null, AlertType alertType = AlertType.Action, Action primaryAction = null, Action secondaryAction = null, IAnalyticsManager analyticsManager = null)
			=> new AlertOptions
			{
				Title = title,
				Message = message,
				PrimaryButtonCallToActionText = primaryButtonText,
				SecondaryButtonCallToActionText = secondaryButtonText,
				DisclaimerText = disclaimerText,
				AlertType = alertType,
				SecondaryButtonCallToActionAccessibilityText = string.Empty,
				OnPrimaryButtonCallToAction = () =>
				{
					// Both buttons only forward to the optional caller actions, wrapped as
					// completed tasks. The analyticsManager parameter is never read in this
					// factory.
					primaryAction?.Invoke();
					return Task.CompletedTask;
				},
				OnSecondaryButtonCallToAction = () =>
				{
					secondaryAction?.Invoke();
					return Task.CompletedTask;
				}
			};

		/// <summary>
		/// Create <see cref="AlertOptions"/> for Error dialog modal popup with specific type
		/// </summary>
		public static AlertOptions CreateErrorAlertOptions(ErrorModalType errorModalType, IAnalyticsManager analyticsManager = null)
		{
			(string title, List<string> message) = GenerateErrorAlertTitleAndMessage(errorModalType);
			// The error text goes into MessageCollection as a list, not into Message. The list
			// comes from GenerateErrorAlertTitleAndMessage.
			return new AlertOptions
			{
				Title = title,
				MessageCollection = message,
				AlertType = AlertType.Error,
				PrimaryButtonCallToActionText = LocalizedStrings.Alert_Ok,
				OnPrimaryButtonCallToAction = () =>
				{
					analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.OKAction);
					analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel);
					return Task.CompletedTask;
				}
			};
		}

		/// <summary>
		/// Returns an <see cref="AlertOptions"/> for the 'Confirm Delivery' Alert
		/// </summary>
		/// <returns><see cref="AlertOptions"/></returns>
		public static AlertOptions CreateManualConfirmDeliveryModal(IAnalyticsManager analyticsManager, Action onPrimaryButtonPressed)
		{
			// The delivery-confirmation view is tracked immediately, when the options are created.
			analyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.Activation.ConfirmDeliveryModalView);

			return new AlertOptions
			{
				AlertType = AlertType.Action,
				Title = LocalizedStrings.Orders_ConfirmDelivery,
				Message = LocalizedStrings.Orders_ReceivedOrder,
				PrimaryButtonCallToActionText = LocalizedStrings.Orders_ConfirmDelivery,
				OnPrimaryButtonCallToAction = () =>
				{
					// Only the confirm action gets the page-section variable naming this modal.
					// The modal-cancel event that follows is sent without variables.
					var systemVariables = new Dictionary<string, object>
					{
						{ AnalyticsConstantsFile.AnalyticsVariables.Common.CurrentPageSectionName, AnalyticsConstantsFile.AnalyticsValues.Activation.ConfirmDeliveryModal }
					};
					analyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.Activation.ConfirmDeliveryAction, systemVariables);
					analyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.ModalCancel);

					// The caller's action runs after both analytics events have been sent.
					onPrimaryButtonPressed?.Invoke();
					return Task.CompletedTask;
				},
				SecondaryButtonCallToActionText = LocalizedStrings.Cancel,
				OnSecondaryButtonCallToAction = () =>
				{
					// Cancel only tracks events. It has no caller hook to run.
					analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.CancelAction);
					analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel);
					return Task.CompletedTask;
				}
			};
		}

		/// <summary>
		/// Returns an <see cref="AlertOptions"/> for the 'Ready To Activate' Alert
		/// </summary>
		/// <returns><see cref="AlertOptions"/></returns>
		public static AlertOptions CreateStartActivationModal(IAnalyticsManager analyticsManager, Action onPrimaryButtonPressed, Action onSecondaryButtonPressed)
		{
			// The ready-to-activate view is tracked immediately, when the options are created.
			analyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.Activation.ReadyToActivateModalView);

			return new AlertOptions
			{
				AlertType = AlertType.Action,
				Title = LocalizedStrings.AccountLine_Status_ReadyToActivate,
				Message = LocalizedStrings.Activation_ManualDelivery_ReadyToActivateModalMessage,  
				PrimaryButtonCallToActionText = LocalizedStrings.AccountLine_StatusButton_ReadyToActivate,
				OnPrimaryButtonCallToAction = () =>
				{
					// Each button tracks its own action event, then modal cancel, and only then
					// invokes the matching caller action.
					analyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.Activation.StartActivationAction);
					analyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.ModalCancel);
					onPrimaryButtonPressed?.Invoke();
					return Task.CompletedTask;
				},
				SecondaryButtonCallToActionText = LocalizedStrings.AccountLine_StatusButton_ActivateLater,
				OnSecondaryButtonCallToAction = () =>
				{
					analyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.Activation.ActivateLaterAction);
					analyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.ModalCancel);
					onSecondaryButtonPressed?.Invoke();
					return Task.CompletedTask;
				}
			};
		}

		/// <summary>
		/// Returns an <see cref="AlertOptions"/> for the 'Pre Activation Ndel' Modal
		/// </summary>
		/// <returns><see cref="AlertOptions"/></returns>
		public static AlertOptions CreateStartActivationNDELModal(IAnalyticsManager analyticsManager, Action onPrimaryButtonPressed, DeviceV2 device, IPhoneNumberFormatProvider phoneNumberFormatProvider, Action onSecondaryButtonPressed = null)
		{
			// The alert is built by assigning properties one at a time rather than with an object
			// initializer. The resulting options hold the same kinds of values as in the other
			// factories.
			var alert = new AlertOptions();
			alert.AlertType = AlertType.Action;
			alert.Title = LocalizedStrings.ActivationDashboard_ActivateDevice;
			// The four format arguments are line name, brand, model and the formatted line number,
			// in that order. If device or the provider is null, string.Format renders those
			// arguments as empty text.
			alert.Message = string.Format(LocalizedStrings.ActivationDashboard_ActivateDeviceModal, device?.LineName, device?.Brand, device?.Model, phoneNumberFormatProvider?.Format(device?.LineNumber, false));
			alert.PrimaryButtonCallToActionText = LocalizedStrings.ActivationDashboard_ActivateDevicePrimaryButton;
			alert.OnPrimaryButtonCallToAction = () =>
			{
				analyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.Activation.ContinueWithActivationSelectAction);
				analyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.ModalCancel);
				onPrimaryButtonPressed?.Invoke();
				return Task.CompletedTask;
			};
			alert.SecondaryButtonCallToActionText = LocalizedStrings.ActivationDashboard_ActivationDeviceSecondaryButton;
			alert.OnSecondaryButtonCallToAction = () =>
			{
				// "Activate later" is tracked with the same event as in
				// CreateStartActivationModal. The secondary action is optional, so it may be null
				// here.
				analyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.Activation.ActivateLaterAction);
				analyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.ModalCancel);
				onSecondaryButtonPressed?.Invoke();
				return Task.CompletedTask;
			};
			return alert;
		}

		/// <summary>
		/// Create <see cref="AlertOptions"/> for Get A New Number modal popup
		/// </summary>
		public static AlertOptions CreateGetANewNumberModal(Func<Task> onGetANewNumber, IAnalyticsManager analyticsManager)
			=> new AlertOptions
			{
				Title = LocalizedStrings.AccountLine_GetANewNumber,
				Message = LocalizedStrings.AccountLine_GetANewNumberAlertMessage,
				AlertType = AlertType.Action,
				PrimaryButtonCallToActionText = LocalizedStrings.AccountLine_GetANewNumber,
				SecondaryButtonCallToActionText = LocalizedStrings.Cancel,
				OnPrimaryButtonCallToAction = async () =>
				{
					analyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.Activation.GetANewNumberAction);
					analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel);

					// Awaiting the caller's task means the primary-button task finishes only after
					// the get-new-number work finishes. The analytics events are still sent before
					// that work starts.
					await onGetANewNumber?.Invoke();
				},
				OnSecondaryButtonCallToAction = () =>
				{
					// Cancel tracks the cancel and modal-cancel events and then completes.
					analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.CancelAction);
					analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel);
					return Task.CompletedTask;
				}
			};


		#region Helpers
		/// <summary>
		/// Produces the title and the message list for CreateErrorAlertOptions. The message is
		/// always a list with exactly one entry.
		/// </summary>
		private static (string title, List<string> message) GenerateErrorAlertTitleAndMessage(ErrorModalType errorModalType)
		{
			switch (errorModalType)
			{
				case ErrorModalType.SwitchPlan:
					// SwitchPlan inserts the switch-plan label into the shared error title format.
					// The single message is the description format filled with the policy error
					// text.
					return (string.Format(LocalizedStrings.Error_Modal_Title_Format, LocalizedStrings.Plan_Switch), new List<string> { string.Format(LocalizedStrings.Error_Modal_Description, LocalizedStrings.BtgPolicy_ErrorModalDescription) });
				case ErrorModalType.MarketingSpecialOffers:
					// MarketingSpecialOffers inserts the update label into the title format and
					// uses the special-offers error message as it stands.
					return (string.Format(LocalizedStrings.Error_Modal_Title_Format, LocalizedStrings.Update), new List<string> { LocalizedStrings.Settings_SpecialOffersErrorModal_Message });
				default:
					// Any other ErrorModalType falls back to the generic error title and message,
					// the same texts that CreateGenericErrorAlertOptions uses.
					return (LocalizedStrings.Alert_GenericErrorTitle, new List<string> { LocalizedStrings.Alert_GenericErrorMessage });
			}
		}
		#endregion
	}
}
