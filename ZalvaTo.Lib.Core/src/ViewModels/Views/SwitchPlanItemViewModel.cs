/*
 * A single-element row for one available plan. A pending plan change replaces the detail text with
 * a green pending label and rebuilds the accessibility label. A tap records the row text in
 * analytics and reports the plan type through OnPlanItemSelected.
 */
using System.Collections.Generic;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
	public class SwitchPlanItemViewModel : SingleElementViewModel
	{
		private readonly PlanType _planType;

		public SwitchPlanItemViewModel(
			AvailablePlanSummary plan,
			string primaryText,
			string detailsText = "",
			bool isFirstElement = true,
			bool isLastElement = true,
			bool shouldCheckForEnabledButton = false,
			bool showLinkImage = false,
			string detailImageName = "")
			: base(primaryText, detailsText, isFirstElement, isLastElement, shouldCheckForEnabledButton, showLinkImage, detailImageName)
		{

			// plan is dereferenced here and below, so it must not be null.
			if (plan.IsPendingPlanChange)
			{
				DetailText = LocalizedStrings.Plan_Switch_Pending;
				TextColor = TextColorType.Green;
				// Rebuilt because DetailText changed after the base constructor ran.
				AccessibilityLabel = $"{PrimaryText} {DetailText}";
			}

			_planType = plan.Type;
			// Routes the base row selection to PlanItemSelected, so the owner receives a PlanType
			// instead of a bare tap.
			OnElementSelected = PlanItemSelected;
		}

		public System.Action<PlanType> OnPlanItemSelected { get; set;}

		private void PlanItemSelected()
		{
			Dictionary<string, object> analyticsVariables = new Dictionary<string, object>
			{
				{ AnalyticsConstantsFile.AnalyticsVariables.Common.CurrPageElemStrValue, PrimaryText}
			};
			AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.LineDetails.ViewChangePlanAction, analyticsVariables);

			OnPlanItemSelected?.Invoke(_planType);
		}
	}
}
