/*
 * Manages two expandable how-it-works sections, created here with this class as their
 * IExpandableHandler. A section's position in HowToExpandableViewModelsList is the shared index
 * into _positionValues for its analytics name and into _detailsSectionViewModels for its details.
 * OnExpanded tracks the expansion, sends that index's details to the view callback, asks every
 * other section to collapse, and then tells ExpandedHandler. OnCollapsed tracks a user or
 * automatic collapse and sends null details for that index.
 */
using System;
using System.Collections.Generic;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
	public class SwitchPlanHowItWorksSectionViewModel : BaseViewModel, IExpandableHandler
	{
		/// <summary>
		/// Built from the plan description components and indexed in parallel with
		/// HowToExpandableViewModelsList.
		/// </summary>
		private List<DetailsSectionViewModel> _detailsSectionViewModels;
		/// <summary>
		/// Entry i names the analytics section for expandable i, so its order must match
		/// CreateHowToExpandableViewModelsList.
		/// </summary>
		private List<string> _positionValues = new List<string>
			{
				AnalyticsConstants.Values.Activity.ChangePlan.SwitchingPlan,
				AnalyticsConstants.Values.Activity.ChangePlan.WaysToSaveData
			};

		public SwitchPlanHowItWorksSectionViewModel(List<PlanDescriptionComponent> descriptionComponents)
		{
			_detailsSectionViewModels = descriptionComponents.SetupHowToExpandableSections();
			HowToExpandableViewModelsList = CreateHowToExpandableViewModelsList(this);

			HowItWorksText = LocalizedStrings.ChangePlan_HowItWorks;
		}
		public List<ExpandableViewModel> HowToExpandableViewModelsList { get; set; }

		public string HowItWorksText { get; set; }

		public Action<int, DetailsSectionViewModel> OnDisplayHowToSectionExpandableView { get; set; }

		public void OnExpanded(ExpandableViewModel callingViewModel, bool isUserInitiated = true)
		{
			// An unknown view model gives -1. It then skips analytics, the callback and the
			// collapsing, but ExpandedHandler is still notified.
			int viewModelIndex = HowToExpandableViewModelsList.IndexOf(callingViewModel);
			if (viewModelIndex > -1)
			{
				Dictionary<string, object> analyticsVariables = new Dictionary<string, object>
				{
					{ AnalyticsConstants.Variables.PageSection.CurrentPageSectionName, _positionValues[viewModelIndex] },
				};
				AnalyticsManager?.Track(AnalyticsConstants.EventNames.Activity.ActivityExpandAction, analyticsVariables);

				OnDisplayHowToSectionExpandableView?.Invoke(viewModelIndex, _detailsSectionViewModels[viewModelIndex]);

				// Leaves the calling section as the only one not asked to collapse.
				foreach (ExpandableViewModel viewModel in HowToExpandableViewModelsList)
				{
					if (viewModel != callingViewModel)
					{
						viewModel.CollapseIfExpanded();
					}
				}
			}

			// Outside the index check, so the parent hears of every expansion.
			ExpandedHandler?.OnExpanded(this);
		}

		public void OnCollapsed(ExpandableViewModel callingViewModel, bool isUserInitiated = true)
		{
			int viewModelIndex = HowToExpandableViewModelsList.IndexOf(callingViewModel);
			if (viewModelIndex > -1)
			{
				Dictionary<string, object> analyticsVariables = new Dictionary<string, object>
				{
					{ AnalyticsConstants.Variables.PageSection.CurrentPageSectionName, _positionValues[viewModelIndex] },
				};
				// The flag picks the event name: user collapses and automatic collapses are
				// tracked separately.
				if (isUserInitiated)
				{
					AnalyticsManager?.Track(AnalyticsConstants.EventNames.Activity.ActivityCollapseAction, analyticsVariables);
				}
				else
				{
					AnalyticsManager?.Track(AnalyticsConstants.EventNames.Activity.ActivityAutoCollapseAction, analyticsVariables);
				}

				// Passes null in place of the details for that index.
				OnDisplayHowToSectionExpandableView?.Invoke(viewModelIndex, null);
			}
		}

		private List<ExpandableViewModel> CreateHowToExpandableViewModelsList(IExpandableHandler expandableHandler)
		{
			// The first section starts expanded; the second uses the default.
			return new List<ExpandableViewModel>
			{ new ExpandableViewModel(LocalizedStrings.ChangePlan_SwitchingPlans, expandableHandler, isExpanded: true, subtitleTextColor: TextColorType.Black),
				new ExpandableViewModel(LocalizedStrings.ChangePlan_WaysToSaveOnData, expandableHandler, subtitleTextColor: TextColorType.Black)
			};
		}
	}
}
