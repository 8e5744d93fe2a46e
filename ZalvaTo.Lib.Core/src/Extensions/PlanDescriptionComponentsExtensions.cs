/*
 * Turns plan description components into two expandable detail sections. The first section is
 * built from the components, which are matched by SortOrder: a SUBTITLE at n, an optional
 * DESCRIPTION at n+1 and an optional FINECONTENT at n+2. The second section always holds two fixed
 * localized entries, each split on newlines into lines.
 */
using System.Collections.Generic;
using System.Linq;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.Extensions
{
    public static class PlanDescriptionComponentsExtensions
    {
        /// <summary>
        /// Always returns two sections. A null component list leaves the first section with no
        /// subsections.
        /// </summary>
        public static List<DetailsSectionViewModel> SetupHowToExpandableSections(this List<PlanDescriptionComponent> changePlanComponents)
        {
            var firstSubSections = CreateChangePlanDescriptionSections(changePlanComponents);
            // These descriptions are split on '\n' without dropping empty lines, unlike the
            // component descriptions.
            var secondSubSections = new List<DetailsSubSectionViewModel>
            {
                new DetailsSubSectionViewModel(LocalizedStrings.ChangePlan_TurnOnDataNotifications, LocalizedStrings.ChangePlan_TurnOnDataNotifications_Description.Split('\n'), null),
                new DetailsSubSectionViewModel(LocalizedStrings.ChangePlan_ConnectToAlbetoWiFiHotspots, LocalizedStrings.ChangePlan_ConnectToAlbetoWiFiHotspots_Description.Split('\n'), null)
            };

            return new List<DetailsSectionViewModel>()
            {
                new DetailsSectionViewModel { SubSections = firstSubSections },
                new DetailsSectionViewModel { SubSections = secondSubSections }
            };
        }

        /// <summary>
        /// Yields one subsection per SUBTITLE, in list order, tagged with the subtitle's SortOrder.
        /// For example, SUBTITLE 3 "Title", DESCRIPTION 4 "A\n\nB" and FINECONTENT 5 "x" give the
        /// title "Title", the lines ["A","B"] and the fine text "x".
        /// </summary>
        static List<DetailsSubSectionViewModel> CreateChangePlanDescriptionSections(this List<PlanDescriptionComponent> components)
        {
            var detailSections = new List<DetailsSubSectionViewModel>();
            // With a null list, an empty list is returned instead.
            if (components == null) return detailSections;

            foreach (var subTitle in components.Where(comp => comp.ComponentType == ComponentType.SUBTITLE).ToList())
            {
                var detailText = new string[]{ };
                string FINEContent = null;

                // Only the first component at n+1 is looked at. If that component is not a
                // DESCRIPTION, the text stays empty even if a later one at n+1 is.
                var descComponent = components.FirstOrDefault(comp => comp.SortOrder == (subTitle.SortOrder + 1));

                if (descComponent != null && descComponent.ComponentType == ComponentType.DESCRIPTION)
                {
                    // Blank lines are removed, so "A\n\nB" yields two lines, not three.
                    detailText = descComponent.ComponentText.Split('\n').Where(value => !string.IsNullOrEmpty(value)).ToArray(); 
                }

                // Same rule for n+2. A mismatch leaves the fine content null.
                var fineContentSortOrder = components.FirstOrDefault(comp => comp.SortOrder == (subTitle.SortOrder + 2));

                if (fineContentSortOrder != null && fineContentSortOrder.ComponentType == ComponentType.FINECONTENT)
                {
                    FINEContent = fineContentSortOrder.ComponentText;
                }

                var detailsSubSection = new DetailsSubSectionViewModel(subTitle.ComponentText, detailText, FINEContent)
                {
                    SortOrder = subTitle.SortOrder
                };

                detailSections.Add(detailsSubSection);
            }

            return detailSections;
        }

    }
}
