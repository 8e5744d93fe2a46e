/*
 * Presents a support category as a single-element row, with the category name as primary text and
 * empty detail. The category itself stays reachable through Category.
 */
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
	public class SupportCategoryViewModel : SingleElementViewModel
	{
		public SupportCategoryViewModel(SupportCategory supportCategory, bool isFirstElement, bool isLastElement)
			: base(supportCategory.Name, string.Empty, isFirstElement, isLastElement)
		{
			Category = supportCategory;
		}

		public SupportCategory Category { get; private set; }
	}
}
