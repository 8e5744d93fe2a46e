/*
 * Maps a toast severity to an error flag, an image name and an accessible message. Error and
 * success messages get a localized prefix; for example, ERROR with "Save failed" gives the Error
 * string, a comma, then "Save failed".
 */
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
	public class ToastViewModel : BaseViewModel
	{
		public string Message { get; set; }
		public string CheckmarkImageName { get; set; }
		public string AccessibleMessage { get; set; }

		public bool IsError { get; set; }

		public ToastViewModel(string message, ToastSeverity severity)
		{
			Message = message;
			// Set before the switch so that a severity outside the three cases keeps this value,
			// while AccessibleMessage and CheckmarkImageName stay null.
			IsError = severity == ToastSeverity.ERROR;
			switch (severity)
			{
				default:
					break;

				case ToastSeverity.DEFAULT:
					IsError = false;
					AccessibleMessage = message;
					CheckmarkImageName = "ki_checkmark_circle_f";
					break;

				case ToastSeverity.ERROR:
					IsError = true;
					AccessibleMessage = $"{LocalizedStrings.Error}, {message}";
					CheckmarkImageName = "ki_caution_alert_f";
					break;

				case ToastSeverity.SUCCESS:
					IsError = false;
					AccessibleMessage = $"{LocalizedStrings.Success}, {message}";
					CheckmarkImageName = "ki_checkmark_circle_f";
					break;
			}
		}
	}
}
