/*
 * An ExpandableViewModel tagged with the name of the plan section it belongs to. Every other
 * argument goes unchanged to the base constructor, so defaults such as black subtitle text are
 * applied there.
 */
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class PlanExpandableViewModel : ExpandableViewModel
    {
        public PlanExpandableViewModel(string planSectionName, string title, IExpandableHandler handler, string subtitle = null, string details = null,
            string subdetails = null, bool hasDivider = false, TextColorType subtitleTextColor = TextColorType.Black) : base(title, handler, subtitle,
            details, subdetails, hasDivider, subtitleTextColor)
        {
            PlanSectionName = planSectionName;
        }

        public string PlanSectionName { get; }
    }
}
