/*
 * Builds the activation status panel for one line and the action behind its button. NewInstance
 * takes an instance from the dependency container and stores the disposables, device and line
 * summary. It classifies the activation error, creates the start command, and only then calls
 * InitializeProperties, which reads those fields. The error classification drives two things: the
 * texts set in InitializeProperties, and which branch OnStartActivation takes. That branch either
 * dials the help number, raises the carrier-info callback with the device, or raises the dashboard
 * navigation callback.
 */
using System;
using System.Reactive;
using ReactiveUI;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class LineInfoActivationViewModel : BaseViewModel
    {
        private LineSummary _lineSummary;

        /// <summary>
        /// Computed once in NewInstance. InitializeProperties and OnStartActivation both branch on
        /// it, so the button text and the action it triggers stay matched.
        /// </summary>
        private ActivationErrorType _activationErrorType;

        private DeviceV2 _device;

        /// <summary>
        /// Read from configuration in the constructor. It is used formatted in the button text and
        /// unformatted in the tel: URI that OnStartActivation dials.
        /// </summary>
        private readonly string _servicesPhoneNumber;

        private readonly IPhoneNumberFormatProvider _phoneNumberFormatProvider;

        public static LineInfoActivationViewModel NewInstance(System.Reactive.Disposables.CompositeDisposable parentDisposables, LineSummary lineSummary, DeviceV2 device)
        {
            var viewModel = DependencyContainer.Get<LineInfoActivationViewModel>();
            viewModel.InheritedParentDisposables = parentDisposables;
            viewModel._device = device;
            viewModel._lineSummary = lineSummary;
            // Must be assigned before InitializeProperties runs and before the command can
            // execute, since both compare against it.
            viewModel._activationErrorType = ActivationStatusUtil.GetActivationErrorType(lineSummary);

            // The command only wraps OnStartActivation. The fields that method reads are looked up
            // when the command executes, not when it is created.
            viewModel.StartActivationCommand = ReactiveUI.ReactiveCommand.Create(viewModel.OnStartActivation);

            viewModel.InitializeProperties();

            return viewModel;
        }

        public LineInfoActivationViewModel(IConfigurationManager configurationManager, 
            IPhoneNumberFormatProvider phoneNumberFormatProvider)
        {
            _servicesPhoneNumber = configurationManager.ActivationHelpNewPhoneNumber;
            _phoneNumberFormatProvider = phoneNumberFormatProvider;
        }

        /// <summary>
        /// Starts from the ready-to-activate texts and overrides them for the two handled error
        /// types. The local activationErrorType only ever holds None or one of those two, so any
        /// other classification is described as None.
        /// </summary>
        void InitializeProperties()
        {
            ActivationButtonText = LocalizedStrings.AccountLine_StatusButton_ReadyToActivate;
            StatusText = ActivationStatusUtil.LineStatusText(_lineSummary.LineStatus, null);

            ActivationErrorType activationErrorType = ActivationErrorType.None;

            if (_activationErrorType == ActivationErrorType.UnableToActivate)
            {
                HasError = true;
                activationErrorType = ActivationErrorType.UnableToActivate;

                // The help number is formatted for display here, while the dial action uses the
                // raw configured value.
                string formattedPhoneNumber = _phoneNumberFormatProvider.Format(_servicesPhoneNumber, false);

                ActivationButtonText = string.Format(LocalizedStrings.AccountLine_UnableToActivateNumber, formattedPhoneNumber);
                StatusText = LocalizedStrings.AccountLine_UnableToActivate;
            }
            else if (_activationErrorType == ActivationErrorType.UnableToTransfer)
            {
                HasError = true;
                activationErrorType = ActivationErrorType.UnableToTransfer;

                ActivationButtonText = LocalizedStrings.AccountLine_UpdateCarrierInfo;
                StatusText = LocalizedStrings.AccountLine_UnableToTransferTitle;
            }

            StatusDescriptionText = DetermineStatusDescriptionText(_lineSummary.LineStatus, activationErrorType);
            // The button shows when the line is ActivationReady or when an error applies. For
            // example, an ActivationPending line classified UnableToTransfer gets HasError true,
            // so the button appears with the update-carrier-info text.
            bool _hasActivationButton = _lineSummary?.LineStatus == LineStatusType.ActivationReady;
            HasActivationButton = _hasActivationButton || HasError;
            ActivationErrorImageName = "ki_caution_circle_f";
        }

        public bool HasActivationButton { get; private set; }

        public bool HasError { get; set; }

        public string StatusText { get; private set; }

        public string StatusDescriptionText { get; private set; }

        public string ActivationButtonText { get; private set; }
        public string ActivationErrorImageName { get; private set; }

        public ReactiveCommand<Unit, Unit> StartActivationCommand;

        public Action OnNavigateToActivationDashboard { get; set; }

        public Action<DeviceV2> OnUpdateCarrierInfoPressed { get; set; }

        /// <summary>
        /// Uses the same three-way split as InitializeProperties, and each branch tracks its
        /// analytics event before acting. The callbacks are null-conditional, so if the view never
        /// assigned them nothing happens beyond tracking.
        /// </summary>
        void OnStartActivation()
        {
            if (_activationErrorType == ActivationErrorType.UnableToActivate)
            {
                AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.Activation.ActivationDashboard.NewNumberSupportCallAction);
                DialerHandler?.OnDial($"tel:{_servicesPhoneNumber}");
            }
            else if (_activationErrorType == ActivationErrorType.UnableToTransfer)
            {
                AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.Activation.UpdateCarrierInfoAction);
                OnUpdateCarrierInfoPressed?.Invoke(_device);
            }
            else
            {
                AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.Activation.StartActivationAction);
                OnNavigateToActivationDashboard?.Invoke();
            }
        }


        /// <summary>
        /// Only ActivationReady and ActivationPending produce text; a null or any other status
        /// returns an empty string. The error type matters only under ActivationPending. For
        /// example, ActivationReady with UnableToActivate still returns the ready text.
        /// </summary>
        string DetermineStatusDescriptionText(LineStatusType? lineStatus, ActivationErrorType activationErrorType)
        {
            if (lineStatus != null)
            {
                switch (lineStatus)
                {
                    case LineStatusType.ActivationReady:
                        return LocalizedStrings.AccountLine_StatusText_ReadyToActivate;
                    case LineStatusType.ActivationPending:
                        if (activationErrorType == ActivationErrorType.UnableToActivate)
                        {
                            // The line name fills the format placeholder; if there is no summary,
                            // null is passed to string.Format.
                            return string.Format(LocalizedStrings.AccountLine_UnableToActivateCall, _lineSummary?.LineName);
                        }
                        else if (activationErrorType == ActivationErrorType.UnableToTransfer)
                        {
                            return string.Format(LocalizedStrings.AccountLine_PleaseUpdateCarrierInfo, _lineSummary?.LineName);
                        }
                        else
                        {
                            return string.Format(LocalizedStrings.AccountLine_StatusText_ActivationInProgress, _lineSummary?.LineName);
                        }
                }
            }
            return string.Empty;
        }
    }
}
