using System.Collections.Generic;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.ViewModels.Common
{
    /// <summary>
    /// Usage summary detail view model.
    /// Holds elements that will render charges in the Usage Summary Detail Screen.
    /// </summary>
    public class UsageSummaryDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UsageSummaryDetailViewModel"/> class.
        /// </summary>
        /// <param name="header">Header.</param>
        /// <param name="charges">Charges.</param>
        public UsageSummaryDetailViewModel(SingleElementCellViewModel header, List<ChargesSummaryCellViewModel> charges)
        {            
            // Both values are stored as given with no copy or null check; the list is shared with
            // the caller, so changes to it show up in the screen.
            Header = header;
            Charges = charges;
        }

        /// <summary>
        /// Gets the header. (DataType, dataSize, cost)
        /// </summary>
        /// <value>The header.</value>
        public SingleElementCellViewModel Header { get; }
           
        /// <summary>
        /// Gets the charges.
        /// </summary>
        /// <value>The charges.</value>
        public List<ChargesSummaryCellViewModel> Charges { get; }
    }
}
