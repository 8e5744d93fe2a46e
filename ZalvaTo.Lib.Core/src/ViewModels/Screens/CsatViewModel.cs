/*
 * Runs the in-app satisfaction survey: the user picks one of five ratings, and that choice is
 * turned into a score and enables saving. The static ShouldShowCsat decides from a feature flag, a
 * campaign flag, the last display date and a locally stored last-seen date whether the survey
 * appears, and it records today's date whenever it says yes. Saving tracks the rating, category
 * and text, then marks the CSAT campaign COMPLETED. Closing marks it DISMISSED_TEMPORARILY. Either
 * way the screen ends through an alert or OnDismiss, and the account handler is told the survey
 * was dismissed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Exceptions;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class CsatViewModel : CustomerFeedbackFormViewModel
    {
        private readonly IAccountManager _accountManager;
        private readonly ICampaignsService _campaignsService;
        private readonly string TAG = typeof(CsatViewModel).Name;

        private bool _saveEnabled;

        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.Csat.PageView;
        protected override bool HasOnlyPreloadedData => true;

        public CsatViewModel(IAccountManager accountManager, ICampaignsService campaignsService, IDeviceManager deviceManager) : base(deviceManager)
        {
            _accountManager = accountManager;
            _campaignsService = campaignsService;

            ScreenTitle = LocalizedStrings.CSATPageTitle;
            CardTitle = LocalizedStrings.CSATCardTitle;
            CardBody = LocalizedStrings.CSATCardBody;
            CTALabel = LocalizedStrings.Alert_Continue;

            List<BaseSelectableViewModel> selectableViewModels = new List<BaseSelectableViewModel>
            {
                new SelectableViewModel(LocalizedStrings.CSATOption1),
                new SelectableViewModel(LocalizedStrings.CSATOption2),
                new SelectableViewModel(LocalizedStrings.CSATOption3),
                new SelectableViewModel(LocalizedStrings.CSATOption4),
                new SelectableViewModel(LocalizedStrings.CSATOption5)
            };
            // The group starts at -1, which is outside the option indexes 0 to 4. Each selection
            // goes through OnRatingSelected, which keeps the score and the save button in step
            // with the chosen cell.
            SelectableGroupViewModel = new SelectableGroupViewModel(selectableViewModels, DEFAULT_CELL_SELECTION) {OnSelectionChanged = OnRatingSelected};

            // 0 is the default state. This designates the index for "Select a Rating" or no selection made
            SelectedCsatScore = 0;
        }

        public int SelectedCsatScore { get; set; }

        public SelectableGroupViewModel SelectableGroupViewModel { get; set; }

        public string CardTitle { get; set; }

        public string CardBody { get; set; }

        public string CTALabel { get; set; }

        public bool SaveEnabled
        {
            get => _saveEnabled;
            // OnSaveEnabledUpdated fires on every assignment, even when the value is unchanged,
            // and it gets the stored value after SetProperty.
            set
            {
                SetProperty(ref _saveEnabled, value);
                OnSaveEnabledUpdated?.Invoke(_saveEnabled);
            }
        }

        private const int DEFAULT_CELL_SELECTION = -1;

        public Action<bool> OnSaveEnabledUpdated { get; set; }
        public Action OnSelectionChanged { get; set; }

        public void OnRatingSelected(int selectedIndex)
        {
            SaveEnabled = true;
            // Turns the zero-based cell index into a score from 1 to 5, so index 2 gives a score
            // of 3, and 0 stays free to mean no selection.
            SelectedCsatScore = selectedIndex + 1;

            OnSelectionChanged?.Invoke();
        }

        /// <summary>
        /// Returns false right away if any of the remote reads fail. If the stored date can't be
        /// read, the method acts as if the survey was never seen.
        /// </summary>
        public static bool ShouldShowCsat()
        {
            DateTime now = DependencyContainer.Get<IDateProvider>().Now;
            DateTime mostRecentDisplayDate = DateTime.MinValue;
            const string csatLastSeenDateKey = "LastSeenCsatDate";
            string csatLastSeenDate;
            bool returnVal = false;
            bool existingCsatDate = false;
            bool csatFeatureFlag;
            bool csatCampaign;

            try
            {
                csatFeatureFlag = DependencyContainer.Get<IDynamicConfigurationManager>().GetFeatureFlag(FeatureFlagType.CSAT);
                csatCampaign = DependencyContainer.Get<IAppFeedbackManager>().HasCsatCampaign;

                mostRecentDisplayDate = DependencyContainer.Get<IAppFeedbackManager>().GetMostRecentDisplayDate();
            }
            catch (Exception e)
            {
                Logger.Error(typeof(CsatViewModel).Name, "ShouldShowCsat() Endpoint failed", e);
                return false;
            }

            try
            {
                csatLastSeenDate = DependencyContainer.Get<ILocalStorageManager>().GetString(csatLastSeenDateKey); 
            }
            catch (Exception e)
            {
                Logger.Error(typeof(CsatViewModel).Name, "ShouldShowCsat() csatLastSeenDate Get from _localStorageManager Failed", e);
                // This fallback string stands for DateTime.MinValue, so when it parses,
                // existingCsatDate stays false.
                csatLastSeenDate = DateTime.MinValue.ToString();
            }

            if(!csatFeatureFlag)
            {
                return false;
            }

            // A stored value that fails to parse skips both the same-day check and the
            // existing-date flag.
            if(DateTime.TryParse(csatLastSeenDate, out DateTime lastSeen))
            {
                existingCsatDate = lastSeen != DateTime.MinValue;

                // Allows at most one display per calendar day, because a true result stores
                // today's date below.
                if(lastSeen.Date == now.Date)
                {
                    return false;
                }
            }

            if(csatCampaign)
            {
                returnVal = true;
            }
            else
            {
                // Without a campaign, the survey is shown only once it has been displayed before,
                // that display was more than three months ago, and no last-seen date is stored.
                // With now on 10 June and the last display on 1 February, 10 March is later than 1
                // February, so the result is true. Once a date is stored, this path never returns
                // true again.
                returnVal = mostRecentDisplayDate != DateTime.MinValue && now.AddMonths(-3) > mostRecentDisplayDate && !existingCsatDate;
            }

            if(returnVal)
            {
                // Records the time so that a second call on the same day returns false.
                DependencyContainer.Get<ILocalStorageManager>().PutString(csatLastSeenDateKey, now.ToString());
            }

            return returnVal;
        }

        public override async Task<bool> SaveValidate()
        {
            try
            {
                // Reads the label of the selected cell, not SelectedCsatScore, for the tracked
                // entry value.
                var selected = SelectableGroupViewModel.CellViewModels[SelectableGroupViewModel.CurrentlySelectedCell].PrimaryText;
                var parameters = new Dictionary<string, object>()
                {
                    {AnalyticsConstants.Variables.Csat.OpUserEntryStrValue, selected},
                    {AnalyticsConstants.Variables.Csat.OpUserCat, SelectedFeedbackCategoryItem.ToString()},
                    {AnalyticsConstants.Variables.Csat.OpUserEntryFeedback, CustomerFeedbackTextFieldViewModel?.TextValue?.TrimStart()},
                };
                AnalyticsManager.Track(AnalyticsConstants.EventNames.Csat.CsatSendFeedbackAction, parameters);
                await _campaignsService.UpdateCampaigns(CreateCampaignsResponseDTO(CampaignStatus.COMPLETED));
            }
            catch (Exception e)
            {
                Logger.Error(TAG, "UpdateCampaigns() Failed: ", e);
                // Any failure, in the tracking or in the campaign update, shows the error alert
                // instead of the thank-you alert and keeps the screen open.
                PushErrorAlert();
                return false;
            }

            // Runs only after the campaign update succeeds, and it sits outside the try, so a
            // failure here is not turned into the error alert.
            PushThankYouAlert();
            return true;
        }

        public override async Task<bool> CloseValidate()
        {
            try
            {
                // On failure the account handler is not notified here. The error alert's OK button
                // does that instead.
                await _campaignsService.UpdateCampaigns(CreateCampaignsResponseDTO(CampaignStatus.DISMISSED_TEMPORARILY));
            }
            catch (Exception e)
            {
                Logger.Error(TAG, "UpdateCampaigns() Failed: ", e);
                PushErrorAlert();
                return false;
            }

            _accountManager?.AccountHandler?.OnCsatDismissed();
            OnDismiss?.Invoke();

            return true;
        }

        /// <summary>
        /// Builds a payload with a single CSAT campaign. Both fields use the "G" format, so they
        /// hold the enum member names, for example Disposition "COMPLETED".
        /// </summary>
        private CampaignsResponseDTO CreateCampaignsResponseDTO(CampaignStatus campaignStatus)
        {
            return new CampaignsResponseDTO()
            {
                Campaigns = new List<CampaignResponseDTO>()
                {
                    new CampaignResponseDTO()
                    {
                        CampaignId = CampaignType.CSAT.ToString("G"), 
                        Disposition = campaignStatus.ToString("G")
                    }
                }
            };
        }

        private void PushErrorAlert()
        {
            AlertOptions alertOptions = new AlertOptions()
            {
                AlertType = AlertType.Native,
                Title = LocalizedStrings.Alert_GenericErrorTitle,
                Message = LocalizedStrings.Alert_GenericErrorMessage,
                PrimaryButtonCallToActionText = LocalizedStrings.Alert_Ok,
                SecondaryButtonCallToActionText = null,
                OnPrimaryButtonCallToAction = () =>
                {
                    AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.OKAction, null);
                    AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel);

                    _accountManager?.AccountHandler?.OnCsatDismissed();
                    OnDismiss?.Invoke();
                    return Task.CompletedTask;
                },
            };

            AlertHandler?.ShowAlert(alertOptions);
        }

        private void PushThankYouAlert()
        {
            AlertOptions alertOptions = new AlertOptions()
            {
                AlertType = AlertType.Native,
                Title = LocalizedStrings.Alert_InAppFeedbackTitle,
                Message = LocalizedStrings.Alert_InAppFeedbackMessage,
                PrimaryButtonCallToActionText = LocalizedStrings.Alert_Ok,
                SecondaryButtonCallToActionText = null,
                OnPrimaryButtonCallToAction = () =>
                {
                    AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.OKAction, null);
                    AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel);

                    _accountManager?.AccountHandler?.OnCsatDismissed();
                    OnDismiss?.Invoke();
                    return Task.CompletedTask;
                },
            };

            AlertHandler?.ShowAlert(alertOptions);

            // Tracked after the alert is requested, not when the user taps OK.
            AnalyticsManager.Track(AnalyticsConstants.EventNames.ShareFeedback.ModalThanksFeedback);
        }

        /// <summary>
        /// Both return null, so this screen adds no action after close or save. Dismissal happens
        /// through the OnDismiss calls above.
        /// </summary>
        public override Action OnCloseDismissed => null;
        public override Action OnSaveDismissed => null;
    }
}
