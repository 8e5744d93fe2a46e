/*
 * Holds three text parts for a data usage row and joins them once, at construction, into a
 * comma-separated accessibility string. Later changes to the text properties do not update
 * AccessibilityText.
 */
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class DataUsageElementsViewModel : BaseViewModel
    {
        #region Properties

        public string PrimaryText { get; set; }

        public string SecondaryText { get; set; }

        public string TertiaryText { get; set; }

        public string AccessibilityText { get; set; }

        public bool IsFinalizedStatement { get; set; }

        #endregion
        #region Constructors

        public DataUsageElementsViewModel(string primaryText, string secondaryText, string tertiaryText, bool isFinalizedStatement, bool isIncludedDataSection)
        {
            PrimaryText = primaryText;
            SecondaryText = secondaryText;
            TertiaryText = tertiaryText;
            IsFinalizedStatement = isFinalizedStatement;
            // Runs after the texts and IsFinalizedStatement are assigned, because it reads them.
            AccessibilityText = DetermineAccessibilityText(isIncludedDataSection);
        }

        #endregion

        #region Accessibility Text

        /// <summary>
        /// The tertiary text is dropped only for a finalized statement outside the included data
        /// section. For example, "A", "B", "C" with finalized true and included false gives "A, B";
        /// every other combination gives "A, B, C".
        /// </summary>
        private string DetermineAccessibilityText(bool isIncludedDataSection)
        {
            if (!isIncludedDataSection)
            {
                return !IsFinalizedStatement ? $"{PrimaryText}, {SecondaryText}, {TertiaryText}" :
                $"{PrimaryText}, {SecondaryText}";
            }

            return $"{PrimaryText}, {SecondaryText}, {TertiaryText}";
        }
        #endregion
    }
}
