/*
 * Builds the list of plan rows for a plan picker. The active plan comes first and is compared with
 * itself, so that row is always current. Each available plan follows as its own row. Every row
 * shares the same cycle date, callbacks and alert handler. HasPendingPlanChange reports whether
 * any available plan is marked as a pending change.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using ReactiveUI;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.Utils;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class PlanOptionsViewModel : BaseViewModel
    {
        public PlanOptionsViewModel(Plan currentPlan, DateTime nextCycleStartDate, Func<PlanType, Task> onChangePlan, Func<Task> onKeepUnlimited, IAlertHandler alertHandler)
        {
            PlanInformationViewModels = new List<PlanInformationViewModel>();
            // The active plan is passed as both arguments, so this first row has IsCurrentPlan set
            // to true.
            var activePlanViewModel = new PlanInformationViewModel(currentPlan, currentPlan, nextCycleStartDate, onChangePlan, onKeepUnlimited) { AlertHandler = alertHandler };

            HasPendingPlanChange = currentPlan != null
                ? currentPlan.AvailablePlans.Where(plan => plan.IsPendingPlanChange).ToList().Count > 0
                : false;

            PlanInformationViewModels.Add(activePlanViewModel);

            // Rows keep the order of AvailablePlans after the active row.
            foreach (var availablePlan in currentPlan.AvailablePlans)
            {
                var newInfoViewModel = new PlanInformationViewModel(currentPlan, availablePlan, nextCycleStartDate, onChangePlan, onKeepUnlimited) { AlertHandler = alertHandler };
                PlanInformationViewModels.Add(newInfoViewModel);
            }
        }

        public bool HasPendingPlanChange { get; private set; }

        public List<PlanInformationViewModel> PlanInformationViewModels { get; private set; }
    }
}
