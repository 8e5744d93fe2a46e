/*
 * View model for one selectable row with primary text, optional detail text and an optional detail
 * image, plus first/last position flags and chevron or link images. The constructor fills these
 * from its parameters and builds an accessibility label from the texts. Selection and dismissal
 * callbacks are exposed for the caller to assign.
 */
using System;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.ViewModels.Common
{
    public class SingleElementViewModel : BaseViewModel
    {
        /// <summary>
        /// Every parameter has a default, so new SingleElementViewModel() gives an empty row marked
        /// as both the first and the last element.
        /// </summary>
        public SingleElementViewModel(string primaryText = "", string detailsText = "",
            bool isFirstElement = true, bool isLastElement = true, bool shouldCheckForEnabledButton = false, bool showLinkImage = false, string detailImageName ="")
        {
            PrimaryText = primaryText;
            DetailText = detailsText;
            IsFirstElement = isFirstElement;
            IsLastElement = isLastElement;
            ShouldCheckForEnabledButton = shouldCheckForEnabledButton;
            ShowLinkImage = showLinkImage;
            DetailImageName = detailImageName;
            ForwardChevronImageName = "ki_chevron_right";
            LinkImageName = "ki_linkout";

            // With a detail image the label inserts the localized Caution text: primary "Plan"
            // with detail "Due" becomes "Plan, Caution, Due". Without an image, an empty detail
            // leaves the label as the primary text alone.
            if(DetailImageName.IsNullOrEmpty())
            {
                AccessibilityLabel = DetailText.IsNullOrEmpty() ? PrimaryText : $"{PrimaryText}, {DetailText}";
            }
            else
            {
                AccessibilityLabel = $"{PrimaryText}, {LocalizedStrings.Caution}, {DetailText}";
            }

            // A link image hides the chevron. Otherwise HidesChevron keeps its default false and
            // can be set later.
            if(showLinkImage)
            {
                HidesChevron = true;
            }

            if (DetailImageName.IsNullOrEmpty())
            {
                AccessibilityLabel = DetailText.IsNullOrEmpty() ? PrimaryText : $"{PrimaryText}, {DetailText}";
            }
            else
            {
                AccessibilityLabel = $"{PrimaryText}, {LocalizedStrings.Caution}, {DetailText}";
            }
        }

        public Action OnElementSelected { get; set; }
        public Action OnElementDismissed { get; set; }

        public string PrimaryText { get; set; }

        public string DetailText { get; set; }

        public string DetailImageName { get; set; }

        public string ForwardChevronImageName { get; set; }

        public string LinkImageName { get; set; }

        public string AccessibilityLabel { get; set; }

        /// <summary>
        /// These are worked out on each read, so they follow later changes to DetailText or
        /// DetailImageName. AccessibilityLabel, by contrast, is computed only in the constructor.
        /// </summary>
        public bool HasDetailText => !string.IsNullOrEmpty(DetailText);

        public bool HasDetailImage => !string.IsNullOrEmpty(DetailImageName);

        public bool HidesChevron { get; set; }

        public bool IsFirstElement { get; set; }

        public bool IsLastElement { get; set; }

        public bool ShouldCheckForEnabledButton { get; set; }

        public bool ShowLinkImage { get; set; }

        /// <summary>
        /// The constructor does not set this, so it keeps the enum's default until assigned.
        /// </summary>
        public TextColorType TextColor { get; set; }
    }
}
