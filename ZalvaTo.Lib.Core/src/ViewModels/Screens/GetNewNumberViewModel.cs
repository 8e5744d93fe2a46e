/*
 * Lets the user request a new number for one device line. NewInstance stores the device. The
 * command sends a NewNumber activation update for that line, requests a cache refresh for the line
 * activation change and returns to the dashboard. A failure at any step logs the exception and
 * shows a generic error alert, and the progress HUD is dismissed in every case.
 */
using System;
using ZalvaTo.Lib.Core.Constants;
using System.Reactive;
using ZalvaTo.Lib.Core.Models;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Container;
using ReactiveUI;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.Utils;
using System.Collections.Generic;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class GetNewNumberViewModel : ScreenViewModel
    {
        private static readonly string TAG = typeof(GetNewNumberViewModel).Name;
        private readonly IActivationService _activationService = DependencyContainer.Get<IActivationService>();
        /// <summary>
        /// Set only by NewInstance. The command reads its LineId, so a null device throws inside
        /// the try and ends in the error alert.
        /// </summary>
        private DeviceV2 _device;

        public GetNewNumberViewModel()
        {
            ScreenTitle = LocalizedStrings.Activation_GetNewNumber;
            GetNewNumberDescription = LocalizedStrings.AccountLine_GetANewNumberAlertMessage;
            GetNewNumberButtonText = LocalizedStrings.Activatoin_GetNewNumberButton;
            CancelButtonText = LocalizedStrings.Cancel;

            // Created with a Task-returning method, so the command's result is the Task itself.
            // Executing the command does not wait for the update, and errors are handled inside
            // OnGetANewNumber.
            GetNewNumberCommand = ReactiveCommand.Create(OnGetANewNumber);
            CancelCTA = ReactiveCommand.Create(CancelGetNewNumber);
        }

        public static GetNewNumberViewModel NewInstance(DeviceV2 device)
        {
            var vm = DependencyContainer.Get<GetNewNumberViewModel>();
            vm._device = device;
            return vm;
        }

        public Action OnReturnToDashboard { get; set; }

        public string GetNewNumberDescription { get; set; }

        public string GetNewNumberButtonText { get; set; }

        public string CancelButtonText { get; set; }

        public ReactiveCommand<Unit, Task> GetNewNumberCommand { get; private set; }

        public ReactiveCommand<Unit, Unit> CancelCTA { get; set; }

        private async Task OnGetANewNumber()
        {
            try
            {
                ProgressHUDHandler?.ShowProgressHUD("");
                await _activationService.UpdateActivationLine(_device.LineId, new ActivationBody() { Type = ActivationType.NewNumber });
                // The refresh is requested only after the update returned without throwing, and
                // before navigating back.
                TriggerCacheRefresh(CacheRefreshType.LineActivationStatusChange);
                OnReturnToDashboard?.Invoke();
            }
            catch (Exception exception)
            {
                var errorAlertOptions = AlertUtil.CreateGenericErrorAlertOptions(AnalyticsManager);
                // The alert title is sent as the modal name with the unknown-error modal event.
                var values = new Dictionary<string, object>
                    {
                        { AnalyticsConstants.Variables.Common.ModalName, errorAlertOptions.Title }
                    };

                Logger.Error(TAG, "OnGetANewNumber failed - Exception: ", exception.Message.ToString());
                AlertHandler?.DisplayAlert(AnalyticsManager, AnalyticsConstantsFile.AnalyticsEvents.Modals.UnknownErrorModal, errorAlertOptions, values);

            }
            finally
            {
                ProgressHUDHandler?.DismissProgressHUD();
            }
        }

        private void CancelGetNewNumber()
        {
            // Cancel makes no service call and goes straight back through the same dashboard
            // callback.
            OnReturnToDashboard?.Invoke();
        }
    }
}
