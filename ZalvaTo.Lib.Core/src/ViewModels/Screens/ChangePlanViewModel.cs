/*
 * Drives the change-plan screen for one line. After Start, it loads the line's plan, then loads
 * the description components for that plan's type, builds the plan options and two expandable "how
 * it works" sections, and signals the view through OnDataUpdated. The plan options view model
 * calls back into ChangePlan or KeepUnlimitedPlan. These send the request to the plan service,
 * optionally poll until the new state shows up, refresh caches, and show a toast, or a generic
 * alert on failure. OnExpanded and OnCollapsed map a section's position to analytics names and
 * details content and keep one section open at a time. NewInstance is the only shown place that
 * sets the line id and cycle date.
 */
using Newtonsoft.Json.Linq;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Exceptions;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    /**
     * ChangePlanViewModel is responsible for handling all View/Presenter concerns
     * related to changing the plan of a line.
     */
    public class ChangePlanViewModel : ScreenViewModel, IExpandableHandler
    {
        /// <summary>
        /// Class name used as the log tag in the Logger.Error calls.
        /// </summary>
        private static readonly string TAG = typeof(ChangePlanViewModel).Name;

        private readonly IPlanService _planService;
        private readonly IConfigurationManager _configManager;

        /// <summary>
        /// Passed to Task.Delay, so the value is in milliseconds; it is waited before every poll
        /// attempt, including the first.
        /// </summary>
        private readonly int _sleepTime;

        /// <summary>
        /// Parallel to HowToExpandableViewModelsList: entry i holds the details content handed to
        /// the view when expandable i opens, so both lists must be built in the same order.
        /// </summary>
        private List<DetailsSectionViewModel> _detailsSectionViewModels;
        /// <summary>
        /// Handed to the plan options and formatted into the confirmation toast shown after
        /// switching to a plan that PlanUtil.IsByTheGigPlan accepts.
        /// </summary>
        private DateTime _nextCycleStartDate;

        // Properties
        //
        private string _lineId
        {
            // Set only by NewInstance; every plan service call in this class uses it to pick the
            // line.
            get; set;
        }

        private PlanOptionsViewModel _planOptionsViewModel;
        
        public PlanOptionsViewModel PlanOptionsViewModel
        {
            get => _planOptionsViewModel;
            set => SetProperty(ref _planOptionsViewModel, value);
        }
        public String HowItWorksText { get; set; }

        public string Title => LocalizedStrings.AccountLine_ChangePlan;

        public Action OnViewChangePlan { get; set; }

        public Action OnDataUpdated { get; set; }

        public Action<int, DetailsSectionViewModel> OnDisplayHowToSectionExpandableView { get; set; }

        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.ChangePlan.PageView;

        /// <summary>
        /// When false, ChangePlan and KeepUnlimitedPlan skip polling and go straight to the cache
        /// refresh and toast. NewInstance turns it on, while the constructor leaves it false.
        /// </summary>
        public bool UseThreadSleep { get; set; }

        public Action OnDismiss;

        public List<ExpandableViewModel> HowToExpandableViewModelsList { get; set; }

        /// <summary>
        /// Resolves the instance from the container and fills in the per-line state that the
        /// constructor does not receive; the caller then awaits Start to load data.
        /// </summary>
        public static ChangePlanViewModel NewInstance(string lineId, DateTime nextCycleStartDate)
        {
            var instance = DependencyContainer.Get<ChangePlanViewModel>();
            instance._lineId = lineId;
            instance._nextCycleStartDate = nextCycleStartDate;
            instance.HowItWorksText = LocalizedStrings.ChangePlan_HowItWorks;
            instance.UseThreadSleep = true;
            return instance;
        }

        /// <summary>
        /// Analytics section names indexed by the same position as HowToExpandableViewModelsList:
        /// entry 0 names the switching-plans section and entry 1 the ways-to-save section, matching
        /// the order in CreateHowToExpandableViewModelsList.
        /// </summary>
        List<string> _positionValues = new List<string>() {
                AnalyticsConstants.Values.Activity.ChangePlan.SwitchingPlan,
                AnalyticsConstants.Values.Activity.ChangePlan.WaysToSaveData
        };

        public ChangePlanViewModel(IPlanService planService, IConfigurationManager configManager)
        {
            _planService = planService;
            _configManager = configManager;
            // Read once at construction; each poll iteration waits for this long.
            _sleepTime = _configManager.LoopTimeout;
        }

        public override async Task Start()
        {
            await base.Start();
            await LoadData();
        }

        // Methods
        //
        private async Task LoadData()
        {
            // The load is wrapped in a delegate so HandleLoadData can run it. The steps run one
            // after another because the description lookup needs the plan's type.
            Func<Task> loadDataAction = async () =>
            {
                Task<Plan> planTask = _planService.GetPlan(_lineId);

                // WhenAll on a single task just waits for it, so reading Result below does not
                // block.
                await Task.WhenAll(planTask);

                // Plan result
                Plan plan = planTask.Result;

                // Change Plan Descriptions
                List<PlanDescriptionComponent> changePlanDescriptionComponents = 
                    await _planService.GetPlanDescriptionComponents(plan.Type, PlanDescriptionComponentType.ChangePlanDescription);

                // Create the plan options
                CreatePlanOptionsViewModel(plan, _nextCycleStartDate);

                // Create the "How It Works" list
                HowToExpandableViewModelsList = CreateHowToExpandableViewModelsList(changePlanDescriptionComponents);

                // Fired only after both the plan options and the how-it-works list are assigned,
                // so the view can read both.
                OnDataUpdated?.Invoke();

                await HandleAppFeedback(true);
            };

            await HandleLoadData(loadDataAction, null, true);
        }

        public async Task ChangePlan(PlanType newPlanType)
        {
            try
            {
                ProgressHUDHandler?.ShowProgressHUD();
                // The analytics value is chosen up front from the requested type but is tracked
                // only after the whole change succeeds.
                Dictionary<String, object> toastValues = new Dictionary<string, object>();
                if (PlanUtil.IsByTheGigPlan(newPlanType))
                {
                    toastValues.Add(AnalyticsConstants.Variables.ChangePlan.CurrPageElemStrValue, AnalyticsConstants.Values.Activity.ChangePlan.ToastSwitchToBTG);
                }
                else
                {
                    toastValues.Add(AnalyticsConstants.Variables.ChangePlan.CurrPageElemStrValue, AnalyticsConstants.Values.Activity.ChangePlan.ToastSwitchToULM);
                }


                await _planService.UpdatePlanType(_lineId, newPlanType);
                // A by-the-gig target waits until the first available plan reports a pending
                // change, while an unlimited target waits until the plan type itself matches. A
                // type matching neither check is not polled.
                if (PlanUtil.IsByTheGigPlan(newPlanType) && UseThreadSleep)
                {
                    await VerifyPlanToBeChanged(true);
                }
                else if (PlanUtil.IsUnlimitedPlan(newPlanType) && UseThreadSleep)
                {
                    await VerifyPlanUpgraded(newPlanType);
                }

                // Runs after polling, so the refreshed data reflects the new state whenever the
                // poll saw it.
                TriggerCacheRefresh(CacheRefreshType.PlanChange, _lineId);

                // For a by-the-gig target, ToFullMonthAndDayString formats the cycle date into the
                // message's placeholder; other targets get a fixed message.
                String toastMessage = PlanUtil.IsByTheGigPlan(newPlanType)
                    ? String.Format(LocalizedStrings.ChangePlan_ToBTGConfirmationMessage, _nextCycleStartDate.ToFullMonthAndDayString())
                    : LocalizedStrings.ChangePlan_ToUTDConfirmationMessage;
                
                ToastHandler?.PresentToast(toastMessage, ToastSeverity.DEFAULT);
                AnalyticsManager.Track(AnalyticsConstants.EventNames.Toasts.ToastConfirmSwitch, toastValues);
                AppFeedbackManager.ShouldAttemptToDisplayDynamicFeedbackAlert = true;
            }
            catch (Exception e)
            {
                // Failures from the service call, polling or toast steps all land here; the user
                // sees a generic alert and the confirm-switch event is not tracked.
                Logger.Error(TAG, "ChangePlan() Failed: ", e);
                AlertOptions errorAlert = new AlertOptions
                {
                    Title = LocalizedStrings.Alert_GenericErrorTitle,
                    Message = LocalizedStrings.Alert_GenericErrorMessage,
                    OnPrimaryButtonCallToAction = () =>
                    {
                        AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.OKAction);
                        return Task.CompletedTask;
                    },
                };

                AlertHandler?.ShowAlert(errorAlert);
            }

            // Outside the try, so the progress indicator is dismissed after both success and a
            // handled failure.
            ProgressHUDHandler?.DismissProgressHUD();
        }

        /// <summary>
        /// Cancels a pending plan change for the line. When polling is on, it waits until the first
        /// available plan no longer reports a pending change, then refreshes and confirms.
        /// </summary>
        public async Task KeepUnlimitedPlan()
        {
            try
            {
                ProgressHUDHandler?.ShowProgressHUD();
                await _planService.CancelPlanChange(_lineId);
                if (UseThreadSleep)
                {
                    await VerifyPlanToBeChanged(false);
                }
                TriggerCacheRefresh(CacheRefreshType.PlanChange, _lineId);

                String toastMessage = LocalizedStrings.ChangePlan_ToUTDConfirmationMessage;
                ToastHandler?.PresentToast(toastMessage, ToastSeverity.DEFAULT);

                Dictionary<String, object> toastValues = new Dictionary<string, object>()
                {
                    {AnalyticsConstants.Variables.ChangePlan.CurrPageElemStrValue, AnalyticsConstants.Values.Activity.ChangePlan.ToastKeepUnlimited}
                };
                AnalyticsManager.Track(AnalyticsConstants.EventNames.Toasts.ToastConfirmSwitch, toastValues);
                AppFeedbackManager.ShouldAttemptToDisplayDynamicFeedbackAlert = true;
            }
            catch (Exception e)
            {
                Logger.Error(TAG, "KeepUnlimitedPlan() Failed: ", e);
                AlertOptions errorAlert = new AlertOptions
                {
                    Title = LocalizedStrings.Alert_GenericErrorTitle,
                    Message = LocalizedStrings.Alert_GenericErrorMessage,
                    OnPrimaryButtonCallToAction = () =>
                    {
                        AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.OKAction);
                        return Task.CompletedTask;
                    },
                };

                AlertHandler?.ShowAlert(errorAlert);
            }

            ProgressHUDHandler?.DismissProgressHUD();
        }

        /// <summary>
        /// Polls for up to 10 tries, using a fixed count rather than the configured one, until the
        /// reported plan type equals the requested one. The cache is invalidated each time so
        /// GetPlan does not return the stale plan. Each try waits without blocking the thread;
        /// with a timeout of 500 ms, a change never seen takes about 5 seconds.
        /// </summary>
        private async Task VerifyPlanUpgraded(PlanType newPlanType)
        {
            for (int i = 0; i < 10; i++)
            {
                await Task.Delay(_sleepTime);
                _planService.InvalidateCachedPlan(_lineId);
                Task<Plan> planTask = _planService.GetPlan(_lineId);
                await Task.WhenAll(planTask);
                // If the type never matches, the loop just ends and ChangePlan continues as on
                // success.
                if (planTask.Result.Type == newPlanType)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Polls up to the configured LoopIterations times, reading the limit again on each pass.
        /// Each try waits _sleepTime, clears the cached plan and reads it again, stopping once the
        /// first available plan's pending flag equals isPendingPlanChange. For example, 6
        /// iterations at 500 ms take at most about 3 seconds. Running out of tries raises nothing.
        /// </summary>
        private async Task VerifyPlanToBeChanged(Boolean isPendingPlanChange)
        {
            for (int i = 0; i < _configManager.LoopIterations; i++)
            {
                await Task.Delay(_sleepTime);
                _planService.InvalidateCachedPlan(_lineId);
                Task<Plan> planTask = _planService.GetPlan(_lineId);

                await Task.WhenAll(planTask);

                Plan plan = planTask.Result;
                
                // Only entry 0 of AvailablePlans is checked; other entries do not affect the
                // result.
                if (plan.AvailablePlans[0].IsPendingPlanChange == isPendingPlanChange)
                {
                    break;
                }
            }
        }

        private void CreatePlanOptionsViewModel(Plan plan, DateTime nextCycleStartDate)
        {
            // ChangePlan and KeepUnlimitedPlan are handed over as callbacks, so the plan options
            // view model starts the changes. Each load replaces the previous options through
            // SetProperty, which lets bindings see the change.
            PlanOptionsViewModel = new PlanOptionsViewModel(plan, nextCycleStartDate, ChangePlan, KeepUnlimitedPlan, AlertHandler);
        }

        /// <summary>
        /// Also stores the details sections. The two expandables are created in the same order as
        /// those sections, and only the first starts expanded.
        /// </summary>
        private List<ExpandableViewModel> CreateHowToExpandableViewModelsList(List<PlanDescriptionComponent> changePlanComponents = null)
        {
            _detailsSectionViewModels = SetupHowToExpandableSections(changePlanComponents);
            
            return new List<ExpandableViewModel>
            {
                new ExpandableViewModel(LocalizedStrings.ChangePlan_SwitchingPlans, this, isExpanded: true),
                new ExpandableViewModel(LocalizedStrings.ChangePlan_WaysToSaveOnData, this)
            };
        }

        private List<DetailsSectionViewModel> SetupHowToExpandableSections(List<PlanDescriptionComponent> changePlanComponents)
        {
            
            #region section 1

            var section1SubSections = CreateChangePlanDescriptionSections(changePlanComponents);
            #endregion

            #region section 2
            // Fixed subsections built from localized strings; unlike section 1, empty lines
            // produced by the split are kept.
            List<DetailsSubSectionViewModel> section2SubSections = new List<DetailsSubSectionViewModel>()
            {
                new DetailsSubSectionViewModel(
                    LocalizedStrings.ChangePlan_TurnOnDataNotifications,
                    LocalizedStrings.ChangePlan_TurnOnDataNotifications_Description.Split('\n')
                    ),
                new DetailsSubSectionViewModel(
                    LocalizedStrings.ChangePlan_ConnectToAlbetoWiFiHotspots,
                    LocalizedStrings.ChangePlan_ConnectToAlbetoWiFiHotspots_Description.Split('\n')
                    )
            };
            #endregion
            
            // Order matters: OnExpanded shows section i for expandable i.
            return new List<DetailsSectionViewModel>
            {
                new DetailsSectionViewModel
                {
                    SubSections = section1SubSections
                },
                new DetailsSectionViewModel
                {
                    SubSections = section2SubSections
                }
            };
        }

        /// <summary>
        /// Builds one subsection per SUBTITLE component, looking for its description at SortOrder +
        /// 1 and its FINECONTENT text at SortOrder + 2. For example, a subtitle at 3, a DESCRIPTION
        /// at 4 with text "A\n\nB" and a FINECONTENT at 5 give descriptions ["A", "B"] plus that
        /// content.
        /// </summary>
        private List<DetailsSubSectionViewModel> CreateChangePlanDescriptionSections(List<PlanDescriptionComponent> components)
        {
            // Null input, as with the default parameter of CreateHowToExpandableViewModelsList,
            // yields a section with no subsections.
            if (components == null)
            {
                return new List<DetailsSubSectionViewModel>();
            }

            List<DetailsSubSectionViewModel> changePlanComponentsVM = new List<DetailsSubSectionViewModel>();
            List<PlanDescriptionComponent> changePlanSubTitleComponents = components?.Where(comp => comp.ComponentType == ComponentType.SUBTITLE).ToList();
            foreach (PlanDescriptionComponent subTitle in changePlanSubTitleComponents)
            {
                string[] subTitleDescriptions = Array.Empty<string>();
                string subTitleContent = null;

                // FirstOrDefault takes the first component with that sort order. If that component
                // is not a DESCRIPTION, the subsection keeps an empty array, even if another
                // component shares the order.
                PlanDescriptionComponent descriptionComponent = components
                        .FirstOrDefault(comp => comp.SortOrder == (subTitle.SortOrder + 1));
                if (descriptionComponent?.ComponentType == ComponentType.DESCRIPTION)
                {
                    subTitleDescriptions = descriptionComponent.ComponentText.Split('\n')
                        .Where(value => !string.IsNullOrEmpty(value)).ToArray();
                }

                PlanDescriptionComponent contentComponent = components
                        .FirstOrDefault(comp => comp.SortOrder == (subTitle.SortOrder + 2));
                // A missing or differently typed component leaves the content null.
                if (contentComponent?.ComponentType == ComponentType.FINECONTENT)
                {
                    subTitleContent = contentComponent.ComponentText;
                }

                DetailsSubSectionViewModel changePlanComponentVM = new DetailsSubSectionViewModel(subTitle.ComponentText, subTitleDescriptions, subTitleContent)
                {
                    SortOrder = subTitle.SortOrder
                };

                changePlanComponentsVM.Add(changePlanComponentVM);
            }

            return changePlanComponentsVM;
        }

        /// <summary>
        /// When the caller is one of this screen's expandables, tracks the expand, hands the view
        /// the matching details section and collapses every other expandable. ExpandedHandler is
        /// notified whether or not the caller was found.
        /// </summary>
        public void OnExpanded(ExpandableViewModel callingViewModel, bool isUserInitiated = true)
        {
            int expandedSectionIndex = HowToExpandableViewModelsList.IndexOf(callingViewModel);

            // -1 means the caller is not in the list, so no index-based lookup into the parallel
            // lists is attempted.
            if (expandedSectionIndex > -1)
            {
                Dictionary<String, object> analyticProperties = new Dictionary<string, object>()
                {
                    {AnalyticsConstants.Variables.PageSection.CurrentPageSectionName, _positionValues[expandedSectionIndex]}
                };

                AnalyticsManager?.Track(AnalyticsConstants.EventNames.Activity.ActivityExpandAction, analyticProperties);

                OnDisplayHowToSectionExpandableView?.Invoke(expandedSectionIndex, _detailsSectionViewModels[expandedSectionIndex]);

                foreach (var expandableViewModel in HowToExpandableViewModelsList)
                {
                    if (expandableViewModel != callingViewModel)
                    {
                        expandableViewModel.CollapseIfExpanded();
                    }
                }
            }

            ExpandedHandler?.OnExpanded(this);
        }

        /// <summary>
        /// Looks up the section's position and tells the view to clear it by passing null in place
        /// of the details.
        /// </summary>
        public void OnCollapsed(ExpandableViewModel callingViewModel, bool isUserInitiated = true)
        {
            int expandedSectionIndex = HowToExpandableViewModelsList.IndexOf(callingViewModel);
            if (expandedSectionIndex > -1)
            {
                Dictionary<String, object> analyticProperties = new Dictionary<string, object>()
                {
                    {AnalyticsConstants.Variables.PageSection.CurrentPageSectionName, _positionValues[expandedSectionIndex]}
                };

                // Manual collapses and code-driven ones are tracked under different analytics
                // events.
                if (isUserInitiated)
                {
                    AnalyticsManager?.Track(AnalyticsConstants.EventNames.Activity.ActivityCollapseAction, analyticProperties);
                }
                else
                {
                    AnalyticsManager?.Track(AnalyticsConstants.EventNames.Activity.ActivityAutoCollapseAction, analyticProperties);
                }                

                OnDisplayHowToSectionExpandableView?.Invoke(expandedSectionIndex, null);
            }
        }
    }
}
