using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.ViewModels.Common
{
    /// <summary>
    /// Your lines line view model.
    /// Takes existing lines and displays them as cells with basic information about the line and usage data.
    /// </summary>
    public class YourLinesLineViewModel : SingleElementViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="YourLinesLineViewModel"/> class.
        /// </summary>
        /// <param name="summary">Summary.</param>
        /// <param name="detailText">Detail text.</param>
        /// <param name="isLastElement">If set to <c>true</c> is last element.</param>
        public YourLinesLineViewModel(LineSummary summary, string detailText, bool isLastElement, string detailImageName = "")
            : base(summary.LineName, detailText, false, isLastElement, detailImageName: detailImageName)
        {
            Summary = summary;
            // DetailText is set again after the base call, which already received the same text.
            DetailText = detailText;
        }

        /// <summary>
        /// Gets the summary.
        /// </summary>
        /// <value>The summary.</value>
        public LineSummary Summary { get; private set; }
    }
}
