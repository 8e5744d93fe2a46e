/*
 * Holds one heading string for a heading cell, settable after construction.
 */
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views {
    public class SingleHeadingCellViewModel : BaseViewModel {
        public SingleHeadingCellViewModel(string headingText) {
            HeadingText = headingText;
        }

        public string HeadingText { get; set; }
    }
}
