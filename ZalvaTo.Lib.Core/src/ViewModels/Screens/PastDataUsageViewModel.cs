/*
 * Builds a list of usage rows for one line by combining plan names from the plan service with
 * usage records from the usage service. NewInstance sets the line id that Start then uses in
 * LoadData, and OnDataLoaded tells the view when the list is ready.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class PastDataUsageViewModel : ScreenViewModel
    {
        private readonly IPlanService _planService;
        private readonly IUsageService _usageService;
        /// <summary>
        /// Set by NewInstance and passed to GetUsage, so it must be in place before Start.
        /// </summary>
        private string _lineId;

        public PastDataUsageViewModel(IPlanService planService, IUsageService usageService)
        {
            _planService = planService;
            _usageService = usageService;
            
            this.ScreenTitle = LocalizedStrings.AccountLine_PastDataUsage;
        }

        public static PastDataUsageViewModel NewInstance(string lineId)
        {
            PastDataUsageViewModel vm = DependencyContainer.Get<PastDataUsageViewModel>();
            vm._lineId = lineId;
            return vm;
        }
        
        public override async Task Start()
        {
            await base.Start();
            await LoadData();
        }
        
        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.PastDataUsage.PageView;
        
        public List<LineUsageViewModel> PastUsagesViewModels { get; private set; }
        
        public Action OnDataLoaded { get; set; }
        
        private async Task LoadData() 
        {
            Func<Task> action = async () =>
            {
                // Plan names keyed by plan type; each usage looks up its own type's name here.
                Dictionary<PlanType, string> planNames = await _planService.GetAllDistinctPlanNames();
                IList<Usage> usages = await _usageService.GetUsage(_lineId);
                // Skip(1) leaves out the first usage returned, so four records give three rows and
                // a single record gives an empty list.
                this.PastUsagesViewModels = usages.Skip(1).Select(usage => {
                    return new LineUsageViewModel(usage, planNames.GetValue(usage.LineUsage.Type));
                }).ToList();

                // Spacing flags go on the first and last rows only; with one row, that row gets
                // both. An empty list is skipped so First and Last do not throw.
                if (PastUsagesViewModels.Count > 0) {
                    PastUsagesViewModels.First().HasTopSpacingView = true;
                    PastUsagesViewModels.Last().HasBottomSpacingView = true;
                }
            };

            await HandleLoadData(action);

            // Raised after HandleLoadData returns, outside the loading action, unlike
            // OrdersViewModel, which raises its event inside it.
            OnDataLoaded?.Invoke();
        }
    }
}
