/*
 * Supplies the localized label and accessibility hint for a show-more cell; the owner assigns
 * ShowMoreAction, which this class never calls itself.
 */
using ZalvaTo.Lib.Core.ViewModels.Common;
using System;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.ViewModels.Views {
    public class ShowMoreCellViewModel : BaseViewModel {
        public string ShowMoreButtonText => LocalizedStrings.RecordLog_ShowMore;
        public Action ShowMoreAction { get; set; }
        public string AccessibilityHint => LocalizedStrings.Accessibility_Hint_Activate;
    }
}
