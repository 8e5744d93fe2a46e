/*
 * Builds the fixed catalogue of phone plans handed out as a PlansDTO, in two groups, BTG and UTD,
 * each with its own labels, prices, sort order and description text. GetPlansDTO returns a new DTO
 * and plan list on each call. Every plan's description lists, however, come from three static
 * fields that the private generator methods build once, when the class is first initialised. Plans
 * within a group share all group values and differ only in Type and Active.
 */
using System.Collections.Generic;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.Constants
{
    public static class PlansDTOConstants
    {
        /// <summary>
        /// These group tags hold the same text as the tags in PlanTypeConstants but are separate
        /// fields, so changing one does not change the other.
        /// </summary>
        private static readonly string _btg = "BTG";
        private static readonly string _utd = "UTD";

        private static readonly string _btgGroupCopyText = "By the Gig Lines";
        private static readonly string _utdGroupCopyText = "Unlimited Lines";

        /// <summary>
        /// The plan copy text is also the TITLE component of each details description, so it must
        /// stay declared above the static description fields further down. Static initialisers run
        /// in textual order, and if it were moved below them it would still be null when the
        /// generators read it.
        /// </summary>
        private static readonly string _btgCopyText = "By the Gig Plan";
        private static readonly string _utdCopyText = "Unlimited Plan";

        /// <summary>
        /// In both groups the bundled price is 20.00 below the standalone price: 65.00 to 45.00 for
        /// UTD, and 34.00 to 14.00 for BTG.
        /// </summary>
        private static readonly decimal _btgCost = 34.00m;
        private static readonly decimal _utdCost = 65.00m;
        private static readonly decimal _btgBundledCost = 14.00m;
        private static readonly decimal _utdBundledCost = 45.00m;

        /// <summary>
        /// BTG gets the lower sort value, 0, and UTD gets 1, so an ascending sort puts BTG plans
        /// first even though the list below starts with a UTD plan.
        /// </summary>
        private static readonly int _btgSortOrder = 0;
        private static readonly int _utdSortOrder = 1;

        /// <summary>
        /// Returns seven plans, four BTG and three UTD, of which four are active: UNLSP001,
        /// BTGSP002, BTGTB001 and UNLTB001. Of the eleven types mapped in PlanTypeConstants,
        /// UNLSP004, UNLSP5G1, UNLTB002 and SWAP001 have no entry here.
        /// </summary>
        public static PlansDTO GetPlansDTO()
        {
            return new PlansDTO
            {
                Plans = new List<PlanInfo>()
                {
                    new PlanInfo
                    {
                        // Each entry copies its group's tag, labels, prices, sort order and
                        // details description; only Type and Active set it apart from the other
                        // plans of the same group.
                        PlanGroup = _utd,
                        Type = PlanType.UNLSP001,
                        PlanGroupedCopyText = _utdGroupCopyText,
                        PlanCopyText = _utdCopyText,
                        PlanCost = _utdCost,
                        PlanBundledCost = _utdBundledCost,
                        SortOrder = _utdSortOrder,
                        PlanDetailsDescription = _utdPlanDetailsDescription,
                        ChangePlanDescription = _changePlanDescription,
                        Active = true
                    },
                    new PlanInfo
                    {
                        PlanGroup = _btg,
                        Type = PlanType.P4GSP001,
                        PlanGroupedCopyText = _btgGroupCopyText,
                        PlanCopyText = _btgCopyText,
                        PlanCost = _btgCost,
                        PlanBundledCost = _btgBundledCost,
                        SortOrder = _btgSortOrder,
                        PlanDetailsDescription = _btgPlanDetailsDescription,
                        ChangePlanDescription = _changePlanDescription,
                        Active = false
                    },
                    new PlanInfo
                    {
                        PlanGroup = _btg,
                        Type = PlanType.BTGSP002,
                        PlanGroupedCopyText = _btgGroupCopyText,
                        PlanCopyText = _btgCopyText,
                        PlanCost = _btgCost,
                        PlanBundledCost = _btgBundledCost,
                        SortOrder = _btgSortOrder,
                        PlanDetailsDescription = _btgPlanDetailsDescription,
                        ChangePlanDescription = _changePlanDescription,
                        Active = true
                    },
                    new PlanInfo
                    {
                        PlanGroup = _btg,
                        Type = PlanType.BTGSP003,
                        PlanGroupedCopyText = _btgGroupCopyText,
                        PlanCopyText = _btgCopyText,
                        PlanCost = _btgCost,
                        PlanBundledCost = _btgBundledCost,
                        SortOrder = _btgSortOrder,
                        PlanDetailsDescription = _btgPlanDetailsDescription,
                        ChangePlanDescription = _changePlanDescription,
                        Active = false
                    },
                    new PlanInfo
                    {
                        PlanGroup = _btg,
                        Type = PlanType.BTGTB001,
                        PlanGroupedCopyText = _btgGroupCopyText,
                        PlanCopyText = _btgCopyText,
                        PlanCost = _btgCost,
                        PlanBundledCost = _btgBundledCost,
                        SortOrder = _btgSortOrder,
                        PlanDetailsDescription = _btgPlanDetailsDescription,
                        ChangePlanDescription = _changePlanDescription,
                        Active = true
                    },
                    new PlanInfo
                    {
                        PlanGroup = _utd,
                        Type = PlanType.UNLTB001,
                        PlanGroupedCopyText = _utdGroupCopyText,
                        PlanCopyText = _utdCopyText,
                        PlanCost = _utdCost,
                        PlanBundledCost = _utdBundledCost,
                        SortOrder = _utdSortOrder,
                        PlanDetailsDescription = _utdPlanDetailsDescription,
                        ChangePlanDescription = _changePlanDescription,
                        Active = true
                    },
                    new PlanInfo
                    {
                        PlanGroup = _utd,
                        Type = PlanType.UNLSP002,
                        PlanGroupedCopyText = _utdGroupCopyText,
                        PlanCopyText = _utdCopyText,
                        PlanCost = _utdCost,
                        PlanBundledCost = _utdBundledCost,
                        SortOrder = _utdSortOrder,
                        PlanDetailsDescription = _utdPlanDetailsDescription,
                        ChangePlanDescription = _changePlanDescription,
                        Active = false
                    }
                }
            };
        }

        /// <summary>
        /// Builds the change-plan text once for all plans: a subtitle and description for moving
        /// from BTG to UTD (SortOrder 1 and 2), then the same pair for UTD to BTG (3 and 4).
        /// </summary>
        private static List<PlanDescriptionComponent> GenerateChangePlanDescription()
        {
            return new List<PlanDescriptionComponent>()
            {
                new PlanDescriptionComponent()
                {
                    // The localized strings are read only when this runs during static
                    // initialisation, and the stored text is then reused by every later
                    // GetPlansDTO call.
                    ComponentText = LocalizedStrings.ChangePlan_BTGtoUTD,
                    ComponentType = ComponentType.SUBTITLE,
                    SortOrder = 1
                },
                new PlanDescriptionComponent()
                {
                    ComponentText = LocalizedStrings.ChangePlan_BTGtoUTD_Description,
                    ComponentType = ComponentType.DESCRIPTION,
                    SortOrder = 2
                },
                new PlanDescriptionComponent()
                {
                    ComponentText = LocalizedStrings.ChangePlan_UTDtoBTG,
                    ComponentType = ComponentType.SUBTITLE,
                    SortOrder = 3
                },
                new PlanDescriptionComponent()
                {
                    ComponentText = LocalizedStrings.ChangePlan_UTDtoBTG_Description,
                    ComponentType = ComponentType.DESCRIPTION,
                    SortOrder = 4
                }
            };
        }

        /// <summary>
        /// Builds the UTD details text as six components numbered 1 to 6: a title, two subtitle and
        /// description pairs for data and WIFI, and closing fine print.
        /// </summary>
        private static List<PlanDescriptionComponent> GenerateUTDPlanDetailsDescription()
        {
            return new List<PlanDescriptionComponent>()
            {
                new PlanDescriptionComponent()
                {
                    // The title reuses the plan copy text, so it always matches the PlanCopyText
                    // of UTD plans.
                    ComponentText = _utdCopyText,
                    ComponentType = ComponentType.TITLE,
                    SortOrder = 1
                },
                new PlanDescriptionComponent()
                {
                    ComponentText = LocalizedStrings.PlanDetails_YourDataSubSection,
                    ComponentType = ComponentType.SUBTITLE,
                    SortOrder = 2
                },
                new PlanDescriptionComponent()
                {
                    ComponentText = LocalizedStrings.PlanDetails_UnlimitedYourDataContent,
                    ComponentType = ComponentType.DESCRIPTION,
                    SortOrder = 3
                },
                new PlanDescriptionComponent()
                {
                    ComponentText = LocalizedStrings.PlanDetails_WIFISubSection,
                    ComponentType = ComponentType.SUBTITLE,
                    SortOrder = 4
                },
                new PlanDescriptionComponent()
                {
                    ComponentText = LocalizedStrings.PlanDetails_UnlimitedWIFIContent,
                    ComponentType = ComponentType.DESCRIPTION,
                    SortOrder = 5
                },
                new PlanDescriptionComponent()
                {
                    ComponentText = LocalizedStrings.PlanDetails_UnlimitedFineContent,
                    ComponentType = ComponentType.FINECONTENT,
                    SortOrder = 6
                }
            };
        }

        /// <summary>
        /// Builds the BTG details text in the same six-part shape as the UTD one, with a
        /// notifications section where UTD has its WIFI section.
        /// </summary>
        private static List<PlanDescriptionComponent> GenerateBTGPlanDetailsDescription()
        {
            return new List<PlanDescriptionComponent>()
            {
                new PlanDescriptionComponent()
                {
                    // As for UTD, the title matches the BTG plans' PlanCopyText.
                    ComponentText = _btgCopyText,
                    ComponentType = ComponentType.TITLE,
                    SortOrder = 1
                },
                new PlanDescriptionComponent()
                {
                    ComponentText = LocalizedStrings.PlanDetails_YourDataSubSection,
                    ComponentType = ComponentType.SUBTITLE,
                    SortOrder = 2
                },
                new PlanDescriptionComponent()
                {
                    ComponentText = LocalizedStrings.PlanDetails_ByTheGigYourDataContent,
                    ComponentType = ComponentType.DESCRIPTION,
                    SortOrder = 3
                },
                new PlanDescriptionComponent()
                {
                    ComponentText = LocalizedStrings.PlanDetails_NotificationsSubSection,
                    ComponentType = ComponentType.SUBTITLE,
                    SortOrder = 4
                },
                new PlanDescriptionComponent()
                {
                    ComponentText = LocalizedStrings.PlanDetails_ByTheGigNotificationsContent,
                    ComponentType = ComponentType.DESCRIPTION,
                    SortOrder = 5
                },
                new PlanDescriptionComponent()
                {
                    ComponentText = LocalizedStrings.PlanDetails_ByTheGigFineTextContent,
                    ComponentType = ComponentType.FINECONTENT,
                    SortOrder = 6
                }
            };
        }

        /// <summary>
        /// These three lists are shared: every PlanInfo from every GetPlansDTO call holds a
        /// reference to the same instance, so adding, removing or editing a component changes the
        /// description of all plans that use it.
        /// </summary>
        private static readonly List<PlanDescriptionComponent> _changePlanDescription = GenerateChangePlanDescription();
        /// <summary>
        /// These fields are declared after the generator methods but are initialised in field
        /// order. Both details generators read the copy text fields, which are already set because
        /// they appear earlier in the class.
        /// </summary>
        private static readonly List<PlanDescriptionComponent> _utdPlanDetailsDescription = GenerateUTDPlanDetailsDescription();
        private static readonly List<PlanDescriptionComponent> _btgPlanDetailsDescription = GenerateBTGPlanDetailsDescription();
    }
}
