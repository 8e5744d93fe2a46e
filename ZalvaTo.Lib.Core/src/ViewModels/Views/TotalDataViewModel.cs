/*
 * Stores the total data text and its cost text, with a comma-joined accessibility text computed
 * once. Later setter changes do not update AccessibilityText.
 */
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
	public class TotalDataViewModel : BaseViewModel
	{
		public TotalDataViewModel(string totalDataText, string totalDataCostText)
		{
			TotalDataText = totalDataText;
			TotalDataCostText = totalDataCostText;
			AccessibilityText = $"{totalDataText}, {totalDataCostText}";
		}

		public string TotalDataText { get; set; }
		public string TotalDataCostText { get; set; }
		public string AccessibilityText { get; set; }
	}
}
