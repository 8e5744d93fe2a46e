/*
 * A three-text row view model with first and last position flags, a fixed right-chevron image and
 * a selection callback.
 */
using System;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.ViewModels.Common
{
    public class FourElementViewModel : BaseViewModel
    {
        public FourElementViewModel(string primaryText, string secondaryText, string tertiaryText, bool isFirstElement = true, bool isLastElement = true)
        {
            PrimaryText = primaryText;
            SecondaryText = secondaryText;
            TertiaryText = tertiaryText;
            IsFirstElement = isFirstElement;
            IsLastElement = isLastElement;
        }

        public Action OnElementSelected { get; set; }

        public string PrimaryText { get; set; }
        public string TertiaryText { get; set;}
        public string SecondaryText { get; set; }

        /// <summary>
        /// Both flags default to true when not given, which marks a row that stands alone.
        /// </summary>
        public bool IsFirstElement { get; protected set; }
        public bool IsLastElement { get; protected set; }
        public string ChevronImageName { get { return "ki_chevron_right"; } }

        public TextColorType TextColor { get; set; }

        public string AccessibilityLabel
        {
            get
            {
                // Joins the three texts with single spaces, and null parts become empty. For
                // example, "A", null and "C" give "A  C", with two spaces.
                return String.Format("{0} {1} {2}", PrimaryText, SecondaryText, TertiaryText);
            }
        }
    }
}
