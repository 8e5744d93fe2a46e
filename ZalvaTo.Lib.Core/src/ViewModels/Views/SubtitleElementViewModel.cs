/*
 * Holds a title and subtitle fixed at construction and joins them with a comma into a label for
 * screen readers.
 */
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
	public class SubtitleElementViewModel : BaseViewModel
	{
		private string _title;
		private string _subtitle;

		public SubtitleElementViewModel(string title, string subtitle)
		{
			_title = title;
			_subtitle = subtitle;
		}

		public string Title => _title;
		public string Subtitle => _subtitle;
		public string AccessibilityLabel => $"{Title}, {Subtitle}";
	}
}
