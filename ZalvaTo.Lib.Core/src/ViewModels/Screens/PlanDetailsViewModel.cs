/*
 * Shows a plan's details as titled sections built from the flat, sort-ordered list of description
 * components that the plan service returns, plus links to learn more and to view disclosures.
 * NewInstance resolves the view model from the container and fills in the plan type and name that
 * loading depends on. Start then fetches the components through HandleLoadData, groups them with
 * GenerateDTOSections into Sections and signals the view through OnDataUpdated. Disclosures are
 * offered for every plan except by-the-gig plans.
 */
using Akavache;
using ReactiveUI;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class PlanDetailsViewModel : ScreenViewModel
    {
        readonly IConfigurationManager _configurationManager;
        readonly IPlanService _planService;
        
        string _planName;
        PlanType _planType;
        
        /// <summary>
        /// Holds the components from the most recent load, which Sections is rebuilt from.
        /// </summary>
        List<PlanDescriptionComponent> _planDescriptionComponents;
        
        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.PlanDetails.PageView;

        public static PlanDetailsViewModel NewInstance(PlanType planType, string planName)
        {
            PlanDetailsViewModel viewModel = DependencyContainer.Get<PlanDetailsViewModel>();
            viewModel._planName = planName;
            viewModel._planType = planType;
            // By-the-gig plans get no disclosures link.
            viewModel.HasDisclosures = !PlanUtil.IsByTheGigPlan(planType);
            
            return viewModel;
        }

        public PlanDetailsViewModel(
            IConfigurationManager configurationManager,
            IPlanService planService)
        {
            _configurationManager = configurationManager;
            _planService = planService;
            ScreenTitle = LocalizedStrings.AccountLine_PlanDetails;
            LearnMoreText = LocalizedStrings.LearnMore;
            ViewDisclosuresButtonText = LocalizedStrings.PlanDetails_ViewDisclosures;
            LearnMoreCommand = ReactiveCommand.Create(LearnMorePlanDetails);
            ViewDisclosuresCommand = ReactiveCommand.Create(ViewDisclosures);
        }

        public string LearnMoreText { get; set; }
        public string ViewDisclosuresButtonText { get; set; }
        public bool HasDisclosures { get; set; }
        public Action OnDataUpdated { get; set; }
        public ReactiveCommand<Unit, Unit> LearnMoreCommand { get; set; }
        public ReactiveCommand<Unit, Unit> ViewDisclosuresCommand { get; set; }

        public List<DetailsSectionViewModel> Sections { get; private set; }
        
        /// <summary>
        /// Sections stays null until the load completes, and the view learns of it through
        /// OnDataUpdated.
        /// </summary>
        public async override Task Start()
        {
            await base.Start();
            await LoadData();
        }

        private async Task LoadData()
        {
           
            // The plan name is reported as the page title in analytics, handed over lazily through
            // a lambda.
            var values = new Dictionary<string, object>
            {
                { AnalyticsConstantsFile.AnalyticsVariables.Common.CurrentPageTitle, _planName}
            };

            async Task OnLoadData()
            {
                _planDescriptionComponents = await _planService.GetPlanDescriptionComponents(_planType, PlanDescriptionComponentType.PlanDetailsDescription);
                Sections = GenerateDTOSections(_planDescriptionComponents);
                OnDataUpdated?.Invoke();
            }

            await HandleLoadData(OnLoadData, () => { return values; }, true);
        }

        /// <summary>
        /// Each SUBTITLE is paired with the component at SortOrder+1 if that is a DESCRIPTION and
        /// the one at SortOrder+2 if that is FINECONTENT. Titles then take the subsections above
        /// them, highest title first. Example: title 1, subtitle 2, description 3, title 5,
        /// subtitle 6 and fine content 8 gives title 5 with subtitle 6 (no text at 7, details from
        /// 8), then title 1 with subtitle 2. The result is in descending title order.
        /// </summary>
        private List<DetailsSectionViewModel> GenerateDTOSections(List<PlanDescriptionComponent> components)
        {
            var result = new List<DetailsSectionViewModel>();
            var subSections = new List<DetailsSubSectionViewModel>();
            List<PlanDescriptionComponent> subTitles = components?.Where(comp => comp.ComponentType == ComponentType.SUBTITLE).ToList();

            // A null list yields no sections; subTitles is null only when components is.
            if (components == null || subTitles == null)
            {
                return result;
            }

            foreach (PlanDescriptionComponent subTitle in subTitles)
            {
                string[] descriptions = Array.Empty<string>();
                string details = null;
                // When several components share that sort order only the first is checked, and if
                // it is not a DESCRIPTION the subsection gets no description lines.
                PlanDescriptionComponent description = components.FirstOrDefault(comp => comp.SortOrder == subTitle.SortOrder + 1);
                if (description != null && description.ComponentType == ComponentType.DESCRIPTION)
                {
                    // Splits on line feeds and drops empty lines, so "a\n\nb" gives ["a", "b"];
                    // carriage returns stay in the text.
                    descriptions = description.ComponentText.Split('\n').Where(value => !string.IsNullOrEmpty(value)).ToArray();
                }
                PlanDescriptionComponent fineContent = components.FirstOrDefault(comp => comp.SortOrder == subTitle.SortOrder + 2);
                if (fineContent != null && fineContent.ComponentType == ComponentType.FINECONTENT)
                {
                    details = fineContent.ComponentText;
                }
                DetailsSubSectionViewModel subSection = new DetailsSubSectionViewModel(subTitle.ComponentText, descriptions, details)
                {
                    SortOrder = subTitle.SortOrder
                };
                subSections.Add(subSection);
            }
                        
            // A subsection whose sort order is at or below every title's is claimed by no title
            // and does not appear.
            var titles = components.Where(comp => comp.ComponentType == ComponentType.TITLE).OrderByDescending(title => title.SortOrder).ToList();
            foreach (PlanDescriptionComponent title in titles)
            {
                DetailsSectionViewModel section = new DetailsSectionViewModel
                {
                    Title = title.ComponentText,
                    SubSections = subSections.Where(comp => comp.SortOrder > title.SortOrder).ToList()
                };
                
                // Claimed subsections are removed so that lower titles receive only those between
                // them and the next higher title.
                subSections = subSections.Except(section.SubSections).ToList();
                
                result.Add(section);
            }

            return result;
        }

        void LearnMorePlanDetails()
        {  
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.PlanDetails.LearnMorePlanDetailsAction);
            // Without a WebHandler this only records the analytics event.
            WebHandler?.ShowNativeWebViewController(_configurationManager.PlanPackageOptionsUrl);
        }
        
        void ViewDisclosures()
        {
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.PlanDetails.ViewDisclosuresAction);
            // The disclosures URL comes from configuration, and with no WebHandler only the event
            // is tracked.
            WebHandler?.ShowNativeWebViewController(_configurationManager.ViewDisclosuresUrl);
        }
    }
}
