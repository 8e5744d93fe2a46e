/*
 * Shows the details of one protection plan for a given device OS. NewInstance stores the plan id
 * and the OS type, and Start then fetches the plan, takes its title and turns its sorted
 * description components into section view models. When the sections are built, they are handed to
 * the view through OnFinishedLoading. The analytics overrides tag both the initialization event
 * and the rendered event with the device OS value.
 */
using ZalvaTo.Lib.Core.Resources;
using System;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Container;
using System.Collections.Generic;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.Services.Interfaces;
using System.Linq;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Enums;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class ProtectionPlanDetailsViewModel : ScreenViewModel
    {
        #region Variables

        private DeviceOSType _deviceType;
        private string _planId;
        readonly IInsurancePlanService _insurancePlanService = DependencyContainer.Get<IInsurancePlanService>();

        #endregion

        #region Constructor

        /// <summary> 
        /// Constructor
        /// </summary> 
        public ProtectionPlanDetailsViewModel() { }

        /// <summary> 
        /// Create a new <see cref="ProtectionPlanDetailsViewModel"/> instance.
        /// </summary> 
        public static ProtectionPlanDetailsViewModel NewInstance(string planId, DeviceOSType deviceOS)
        {
            // The fields are assigned directly after resolving from the container; they must be
            // set before Start, because LoadData passes them to the plan service.
            var viewModel = DependencyContainer.Get<ProtectionPlanDetailsViewModel>();
            viewModel.ScreenTitle = LocalizedStrings.ProtectionPlan_ProtectionPlan;
            viewModel._planId = planId;
            viewModel._deviceType = deviceOS;
            return viewModel;
        }

        #endregion

        #region Override

        /// <summary>
        /// Loads data for the view
        /// </summary> 
        public async override Task Start()
        {
            // The base start logic finishes before the plan is fetched.
            await base.Start();
            await LoadData();
        }

        public Action<List<InsurancePlanViewModel>> OnFinishedLoading { get; set; }
        public List<InsurancePlanViewModel> InsurancePlanViewModels { get; set; } 
        

        #endregion

        #region Private Methods

        private async Task LoadData()
        {
            await HandleLoadData(async () =>
            {
                var insurancePlan = await _insurancePlanService.GetInsurancePlan(_planId, _deviceType);
                // The plan's own copy text replaces the localized title set in NewInstance.
                ScreenTitle = insurancePlan.PlanCopyText;
                GenerateSections(insurancePlan);
                // The view receives the list built just above; if the plan has no description,
                // that list is empty.
                OnFinishedLoading?.Invoke(InsurancePlanViewModels);
            });
        }

        private void GenerateSections(SMPPInfo insurancePlan)
        {
            // A new list is created on each call, so loading again does not add sections on top of
            // the old ones.
            InsurancePlanViewModels = new List<InsurancePlanViewModel>();
            // Components are sorted in ascending SortOrder, so components ordered 3, 1, 2 are
            // generated as 1, 2, 3; a missing description leaves the list empty and skips
            // generation.
            var insurancePlanDescriptionComponents = insurancePlan.PlanDetailsDescription?.OrderBy(component => component.SortOrder)?.ToList();
            if (insurancePlanDescriptionComponents == null) { return; }
            insurancePlanDescriptionComponents.GenerateInsurancePlanSections(InsurancePlanViewModels, WebHandler);
        }

        #endregion

        #region Override

        /// <summary>
        /// Gets the analytics id for opening the screen
        /// </summary>
        protected override string InitializedAnalyticsId => AnalyticsConstantsFile.AnalyticsEvents.SMPP.DetailsPageView;

        /// <summary>
        /// Used for initialization handling for the screens
        /// </summary>
        protected override bool HasOnlyPreloadedData => false;

        #endregion

        #region Analytics

        /// <summary>
        /// Track the screen initialization
        /// </summary>
        public override void TrackScreenInitialization()
        { 
            // The initialization event is marked as not yet rendered and carries the device OS
            // value as extra page-view information.
            var eventData = new Dictionary<string, object>()
                {
                    { AnalyticsConstants.Variables.RenderingStatus, AnalyticsConstantsFile.AnalyticsValues.RenderingStatus.NoRender },
                    { AnalyticsConstantsFile.AnalyticsVariables.Common.PageViewAdditionalInfo, _deviceType.GetValue().ToString() }
                }; 
            
            AnalyticsManager?.TrackScreenInitialization(InitializedAnalyticsId, eventData);

            // HasOnlyPreloadedData is false for this screen, so the rendered event is not sent
            // from here.
            if (HasOnlyPreloadedData)
            {
                TrackScreenRendered(false);
            }
        }

        /// <summary>
        /// Track the screen has finished rendering
        /// </summary>
        public override void TrackScreenRendered(bool hasError = false, Dictionary<string, object> values = null)
        { 
            // Chooses the error status when rendering failed and the complete status otherwise.
            string renderStatus = hasError ? AnalyticsConstantsFile.AnalyticsValues.RenderingStatus.Error : AnalyticsConstantsFile.AnalyticsValues.RenderingStatus.Complete;

            // When values are passed in, the caller's dictionary itself gets the two entries
            // below.
            if (values == null)
            {
                values = new Dictionary<string, object>();
            }

            // Dictionary.Add throws an ArgumentException if the passed dictionary already holds
            // either key.
            values.Add(AnalyticsConstants.Variables.RenderingStatus, renderStatus);
            values.Add(AnalyticsConstantsFile.AnalyticsVariables.Common.PageViewAdditionalInfo, _deviceType.GetValue().ToString());

            AnalyticsManager?.Track(InitializedAnalyticsId, values);
        }

        #endregion

    }
}
