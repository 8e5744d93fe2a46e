/*
 * Holds the text for a single-element cell and its accessibility text, which falls back to the
 * primary text when an empty string is passed.
 */
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views {
    public class SingleElementCellViewModel : BaseViewModel {
        public SingleElementCellViewModel(string primaryText, string accessibiltyText) {
            PrimaryText = primaryText;
            AccessibiltyText = accessibiltyText.Equals(string.Empty) ? primaryText : accessibiltyText;
        }

        public string PrimaryText { get; private set; }
        public string AccessibiltyText { get; private set; }
    }
}
