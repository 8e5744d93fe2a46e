/*
 * Builds a debug screen with a fixed list of five rows: analytics visit id, app version, build
 * number, environment name and device GUID. The list is built once in the constructor, so the
 * version, build and environment texts show values read at that moment. The visit id and GUID rows
 * react to selection by copying a formatted string to the clipboard and showing a toast. The other
 * three rows only display text.
 */
using System.Collections.Generic;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class MelleRiaDebugViewModel : ScreenViewModel
    {
        private readonly IAnalyticsManager _analyticsManager;
        private readonly IAppVersionManager _appVersionManager;
        private readonly IConfigurationManager _configurationManager;
        private readonly IDeviceManager _deviceManager;

        private SingleElementViewModel _versionElement;
        private SingleElementViewModel _analyticsVisitIdElement;
        private SingleElementViewModel _guidElement;
        private SingleElementViewModel _buildNumberElement;
        private SingleElementViewModel _environmentElement;

        /// <summary>
        /// Every manager is read with null-conditional access, so a missing one leaves its value
        /// out of the formatted text instead of throwing here.
        /// </summary>
        public MelleRiaDebugViewModel(
            IAnalyticsManager analyticsManager, 
            IAppVersionManager appVersionManager, 
            IConfigurationManager configurationManager,
            IDeviceManager deviceManager)
        {
            _analyticsManager = analyticsManager;
            _appVersionManager = appVersionManager;
            _configurationManager = configurationManager;
            _deviceManager = deviceManager;

            PageTitle = LocalizedStrings.DebugScreen_Title;

            // Runs once at construction; later changes to version, build or environment are not
            // reflected in the row texts.
            MelleRiaDebugElementsViewModels = BuildMelleriaDebugModeList();
        }

        public string PageTitle { get; set; }

        public List<SingleElementViewModel> MelleRiaDebugElementsViewModels { get; set; }

        private List<SingleElementViewModel> BuildMelleriaDebugModeList()
        {
            // The returned list order is visit id, version, build, environment, GUID. Only the
            // first and last rows get an OnElementSelected handler.
            _analyticsVisitIdElement = new SingleElementViewModel(LocalizedStrings.DebugScreen_AnalyticsVisitIdClipboard, string.Empty, true, false, false, false)
            {
                OnElementSelected = CopyAnalyticsVisitIdToClipboard
            };
            _versionElement = new SingleElementViewModel(string.Format(LocalizedStrings.DebugScreen_AppVersion, _appVersionManager?.CurrentAppVersion), string.Empty, false, false, false, false);
            _buildNumberElement = new SingleElementViewModel(string.Format(LocalizedStrings.DebugScreen_AppBuildNumber, _appVersionManager?.CurrentBuildVersion), string.Empty, false, false, false, false);
            _environmentElement = new SingleElementViewModel(string.Format(LocalizedStrings.DebugScreen_CurrentEnvironment, _configurationManager?.EnvironmentName.ToString()), string.Empty, false, false, false, false);
            _guidElement = new SingleElementViewModel(LocalizedStrings.DebugScreen_DeviceGUIDClipboard, string.Empty, false, true, false, false)
            {
                OnElementSelected = CopyGUIDToClipboard
            };

            return new List<SingleElementViewModel>() { _analyticsVisitIdElement, _versionElement, _buildNumberElement, _environmentElement, _guidElement };
        }

        private void CopyAnalyticsVisitIdToClipboard()
        {
            // Copies the localized format string with the visit id inserted, not the bare id; with
            // no clipboard handler neither the copy nor the toast happens.
            ClipboardHandler?.CopyToClipBoard(string.Format(LocalizedStrings.DebugScreen_AnalyticsVisitId, _analyticsManager?.VisitId));
            ToastHandler?.PresentToast(LocalizedStrings.DebugScreen_AnalyticsVisitId_Toast, ToastSeverity.DEFAULT);
        }

        private void CopyGUIDToClipboard()
        {
            // Same pattern as the visit id row, using the id returned by GetDeviceId.
            ClipboardHandler?.CopyToClipBoard(string.Format(LocalizedStrings.DebugScreen_DeviceGUID, _deviceManager?.GetDeviceId()));
            ToastHandler?.PresentToast(LocalizedStrings.DebugScreen_DeviceGUID_Toast, ToastSeverity.DEFAULT);
        }
    }
}
