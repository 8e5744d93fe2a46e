/*
 * Formats one line of a plan switch statement: title, signed dollar amount, description and amount
 * color. The first constructor takes these from a monthly charge alone. The second takes them from
 * a plan upgrade response and rewrites the charge's description with an extra phrase. IsLast tells
 * the view whether this is the final section.
 */
using System.Linq;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class PlanSwitchStatementSectionViewModel : BaseViewModel
    {
        private const string EmptySpaceCharacter = "";
        private const string SwitchCharacter = "switch";

        #region Constructor

        public PlanSwitchStatementSectionViewModel(MonthlyCharge monthlyCharge, bool isLast = false)
        {
            IsLast = isLast;

            // Read without a null check, so monthlyCharge must be non-null here despite the
            // null-conditional reads below.
            PlanAmount = DeterminePlanAmount(monthlyCharge.ChargeAmount);
            PlanDescription = monthlyCharge?.ChargeDetails;
            PlanTitle = monthlyCharge?.ChargeDescription;
            PlanTitleAmountAccessibilityLabel = $"{PlanTitle} {PlanAmount}";
            AmountTextColor = DetermineAmountTextColor(monthlyCharge.ChargeAmount);
        }

        public PlanSwitchStatementSectionViewModel(MonthlyCharge monthlyCharge, PlanUpgradeResponse planUpgradeResponse, bool isLast = false)
        {
            IsLast = isLast;

            PlanAmount = DeterminePlanAmount(planUpgradeResponse.AmountPostTax);
            // A null or whitespace description becomes an empty string, so the view never binds
            // null.
            PlanDescription = !string.IsNullOrWhiteSpace(DetermineDescription(monthlyCharge, planUpgradeResponse))
                ? DetermineDescription(monthlyCharge, planUpgradeResponse)
                : string.Empty;
            PlanTitle = planUpgradeResponse?.Title;
            PlanTitleAmountAccessibilityLabel = $"{PlanTitle} {PlanAmount}";
            AmountTextColor = DetermineAmountTextColor(planUpgradeResponse.AmountPostTax);
        }

        #endregion

        #region Public Properties

        public bool IsLast { get; private set; }

        public string PlanAmount { get; private set; }

        public string PlanDescription { get; private set; }

        public string PlanTitle { get; private set; }

        public string PlanTitleAmountAccessibilityLabel { get; private set; }

        public TextColorType AmountTextColor { get; private set; }
        #endregion

        #region Helpers

        private string DeterminePlanAmount(decimal amount)
        {
            // Zero counts as non-negative and takes the plain format; only negative amounts use
            // the negative formatter.
            return amount.IsPositiveOrZero()
                ? amount.ToAmountWithDollarSignString(false)
                : amount.ToNegativeAmountWithDollarSignString(false);
        }

        private TextColorType DetermineAmountTextColor(decimal chargeAmount)
        {
            // Negative amounts are shown in green; zero and positive amounts are black.
            return !chargeAmount.IsPositiveOrZero()
                ? TextColorType.Green
                : TextColorType.Black;
        }

        private string DetermineDescription(MonthlyCharge monthlyCharge, PlanUpgradeResponse planUpgradeResponse)
        {
            // The charge item with SortOrder 1 supplies the description formatted into the
            // localized template.
            var planPriceChange =
                planUpgradeResponse?.ChargeItems?.FirstOrDefault(sortOrder => sortOrder?.SortOrder == 1);

            var planSwitchDescription = string.Format(LocalizedStrings.Plan_SwitchStatements_DescriptionFrom,
                planPriceChange?.ChargeDescription, EmptySpaceCharacter);
            // Inserts the formatted text seven characters past the start of "switch", one past its
            // six letters. If "switch" starts at index 10, the text goes in at 17; if it is
            // absent, IndexOf gives -1 and the insert lands at index 6.
            return monthlyCharge?.ChargeDetails.Insert(monthlyCharge.ChargeDetails.IndexOf(SwitchCharacter) + 7, planSwitchDescription);
        }
        #endregion
    }
}
