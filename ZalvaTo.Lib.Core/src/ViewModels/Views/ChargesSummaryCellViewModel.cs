/*
 * Holds three texts, an activity type and first/last position flags for one cell in a charges
 * summary, plus accessibility strings built from the texts.
 */
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class ChargesSummaryCellViewModel : BaseViewModel
    {
        /// <summary>
        /// Leaves every text null and both flags false.
        /// </summary>
        public ChargesSummaryCellViewModel()
        {
        }

        public ChargesSummaryCellViewModel(string primaryText, string secondaryText, string tertiaryText, SummaryActivityType activityType, bool isFirstElement = true, bool isLastElement = true)
        {
            PrimaryText = primaryText;
            SecondaryText = secondaryText;
            TertiaryText = tertiaryText;
            IsFirstElement = isFirstElement;
            IsLastElement = isLastElement;
            ActivityType = activityType;
        }

        public SummaryActivityType ActivityType { get; private set; }

        public string PrimaryText { get; private set; }

        public string SecondaryText { get; private set; }

        public string TertiaryText { get; private set; }

        /// <summary>
        /// Protected setters let subclasses change the position flags after construction.
        /// </summary>
        public bool IsFirstElement { get; protected set; }

        public bool IsLastElement { get; protected set;}

        /// <summary>
        /// SecondaryText must be set, because Replace is called on it directly. Each slash becomes
        /// the localized Per word with a space on each side.
        /// </summary>
        public string SecondaryAccessibilityText => SecondaryText.Replace(@"/", $" {LocalizedStrings.Per} ");

        /// <summary>
        /// Combines the primary text, the spoken form of the secondary text and the tertiary text
        /// in the localized accessibility format.
        /// </summary>
        public string UsageSummaryAccessibilityText => string.Format(LocalizedStrings.Accessibility_UsageSummary, PrimaryText, SecondaryAccessibilityText, TertiaryText);
    }
}
