/*
 * Edits the nickname of one line. NewInstance resolves the view model from the container and sets
 * LineId and the field options. Save sends the new name for that line, then triggers a nickname
 * cache refresh and shows a toast. An expired token is passed to the authentication handler. Any
 * other failure shows a generic alert whose OK button tracks an analytics event. The progress HUD
 * is shown before the call and dismissed in finally.
 */
using System;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Exceptions;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class EditNicknameViewModel : BaseEditFieldViewModel
    {
        static readonly string TAG = typeof(EditNicknameViewModel).Name;
        readonly ILineService _lineService;

        /// <summary>
        /// LineId has a private setter, so this is the only place it is assigned; an instance built
        /// directly through the constructor has a null LineId.
        /// </summary>
        public static EditNicknameViewModel NewInstance(EditFieldOptions editFieldOptions, string lineId)
        {
            var instance = DependencyContainer.Get<EditNicknameViewModel>();
            instance.LineId = lineId;
            instance.EditOptions = editFieldOptions;
            return instance;
        }

        public EditNicknameViewModel(ILineService lineService)
        {
            _lineService = lineService;
        }

        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.EditLineName.PageView;

        public string LineId { get; private set; }

        /// <summary>
        /// Returns true only when the update call completes. The cache refresh and success toast
        /// happen only after that.
        /// </summary>
        public override async Task<bool> Save(string newValue)
        {
            bool success = false;
            try
            {
                ProgressHUDHandler?.ShowProgressHUD("");
                await _lineService.UpdateLineNickname(LineId, newValue);
                TriggerCacheRefresh(CacheRefreshType.NicknameChange);
                PresentGenericToast(LocalizedStrings.Toast_UpdatedDeviceName, ToastSeverity.DEFAULT);
                success = true;
            }
            catch (ApiClientUnauthorizedException e)
            {
                Logger.Error(TAG, "Save() Failed: ", e);
                AuthenticationManager?.AuthenticationHandler?.OnTokenExpired();
            }
            catch (Exception e)
            {
                Logger.Error(TAG, "Save() Failed: ", e);
                // The callback tracks the OK action and returns an already completed task, because
                // the alert expects an asynchronous handler.
                var alertOptions = new AlertOptions
                {
                    Title = LocalizedStrings.Alert_GenericErrorTitle,
                    Message = LocalizedStrings.Alert_GenericErrorMessage,
                    OnPrimaryButtonCallToAction = () =>
                    {
                        AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.OKAction);
                        return Task.CompletedTask;
                    }
                };
                AlertHandler?.ShowAlert(alertOptions);
            }
            finally
            {
                ProgressHUDHandler?.DismissProgressHUD();
            }
            return success;
        }

        public override void TrackCloseSelected()
        {
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.EditLineName.CancelEditLineName);
        }

        public override void TrackSaveSelected()
        {
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.EditLineName.SaveEditLineName);
        }

        /// <summary>
        /// Left empty, so dismissing the modal tracks nothing, unlike the close and save actions.
        /// </summary>
        public override void TrackModalDismissed()
        {
        }
    }
}
