/*
 * Backs a static modal that shows three SIM card steps (remove the card, open the tray, insert the
 * SIM), each with a localized title and instructions, plus three image names. All values are set
 * in the constructor. Closing is always allowed, save is always refused, and only close selection
 * records an analytics event.
 */
using System;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Interfaces;
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class SimCardInstructionsViewModel : ScreenViewModel, IModalViewModel
    {
        public SimCardInstructionsViewModel()
        {
            ScreenTitle = LocalizedStrings.Activation_SIMCardInstructions;

            RemoveCardTitle = LocalizedStrings.Activation_SIMRemoveCardTitle;
            RemoveCardInstructions = LocalizedStrings.Activation_SIMRemoveCardInstructions;

            OpenTrayTitle = LocalizedStrings.Activation_SIMOpenTitle;
            OpenTrayInstructions = LocalizedStrings.Activation_SIMOpenInstructions;

            InsertSimTitle = LocalizedStrings.Activation_SIMInsertTitle;
            InsertSimInstructions = LocalizedStrings.Activation_SIMInsertInstructions;

            // Image names are fixed strings, not localized like the texts above.
            SIMCardImageName = "sim_card";
            PaperClipImageName = "paper_clip";
            SIMTrayImageName = "sim_tray";
        }

        protected override bool HasOnlyPreloadedData => true;

        protected override string InitializedAnalyticsId => AnalyticsConstantsFile.AnalyticsEvents.Activation.SimCardPageView;

        public string RemoveCardTitle { get; set; }

        public string RemoveCardInstructions { get; set; }

        public string OpenTrayTitle { get; set; }

        public string OpenTrayInstructions { get; set; }

        public string InsertSimTitle { get; set; }

        public string InsertSimInstructions { get; set; }

        public string SIMCardImageName { get; set; }

        public string PaperClipImageName { get; set; }

        public string SIMTrayImageName { get; set; }

        /// <summary>
        /// No right-side action; SaveValidate returns false to match.
        /// </summary>
        public bool HasRightCTA => false;

        public Action OnCloseDismissed => null;

        public Action OnSaveDismissed => null;

        /// <summary>
        /// Always lets the modal close with no side effects; the analytics for closing is sent in
        /// TrackCloseSelected.
        /// </summary>
        public Task<bool> CloseValidate()
        {
            return Task.FromResult(true);
        }

        public Task<bool> SaveValidate()
        {
            return Task.FromResult(false);
        }

        public void TrackCloseSelected()
        {
            // Close selection is recorded as the common Done action, not a cancel.
            AnalyticsManager.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.DoneButtonAction);
        }

        public void TrackModalDismissed()
        {
        }

        public void TrackSaveSelected()
        {
        }
    }
}
