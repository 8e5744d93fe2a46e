/*
 * Builds the plan-switch section for one line. Locked plans are filtered out, and one item row is
 * created for each remaining plan. The throttled flag decides the title, the item text format, and
 * whether the throttled caution texts or the plain description are set. Item taps come back as a
 * PlanType and are forwarded together with the stored line id through OnPlanSelected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
	public class SwitchPlanSectionViewModel : BaseViewModel
	{
		private readonly string _lineId;
		public SwitchPlanSectionViewModel(string lineId, List<AvailablePlanSummary> availablePlans, bool isBTGThrottled)
		{
			_lineId = lineId;

			Title = isBTGThrottled ? LocalizedStrings.BtgPolicy_HeaderText : LocalizedStrings.Plan_Switch;
			SwitchPlanItemViewModels = SetupSwitchPlanItemViewModels(availablePlans.FilterLockedPlans(), isBTGThrottled);

			// Only one branch runs: throttled sections get the caution image and label, while
			// others get NonThrottledDescription only, and IsBTGThrottled stays false.
			if(isBTGThrottled)
			{
				ThrottledLineDescription = LocalizedStrings.Plan_BTGThrotted_Switch_Description;
				ThrottledCautionImageName = "ki_caution_circle_f";
				IsBTGThrottled = isBTGThrottled;
				ThrottledAccessibilityLabel = $"{LocalizedStrings.Caution}, {ThrottledLineDescription}";
			}
			else
			{
				NonThrottledDescription = LocalizedStrings.Plan_Switch_Description;		
			}
		}

		public string Title { get; }

		public string NonThrottledDescription {get;}

		public string ThrottledLineDescription {get;}

		public string ThrottledCautionImageName { get; }

		public string ThrottledAccessibilityLabel { get; set; }

		public bool IsBTGThrottled { get; }

		public List<SwitchPlanItemViewModel> SwitchPlanItemViewModels { get; set; }

		public Action<string, PlanType> OnPlanSelected { get; set; }


		private List<SwitchPlanItemViewModel> SetupSwitchPlanItemViewModels(List<AvailablePlanSummary> availablePlans, bool isBTGThrottled)
		{
			var switchPlanItemViewModels = new List<SwitchPlanItemViewModel>();

			// The throttled state uses a different format string, which receives the plan name.
			string planItemViewString  = isBTGThrottled ? LocalizedStrings.SwitchtoPlanFormat : LocalizedStrings.PlanItemViewFormat;

			foreach (AvailablePlanSummary plan in availablePlans)
			{
				// Every item is marked first. An item is last when it equals the final plan, so
				// repeated occurrences of that plan are all marked last.
				var planViewModel = new SwitchPlanItemViewModel(plan, string.Format(planItemViewString ,plan?.Name), isFirstElement: true, isLastElement: availablePlans.LastOrDefault() == plan)
				{
					OnPlanItemSelected = PlanSelected
				};
				switchPlanItemViewModels.Add(planViewModel);
			}

			return switchPlanItemViewModels;
		}

		/// <summary>
		/// Adds the line id, which the item rows do not carry.
		/// </summary>
		private void PlanSelected(PlanType selectedPlanType)
		{
			OnPlanSelected?.Invoke(_lineId, selectedPlanType);
		}
	}
}
