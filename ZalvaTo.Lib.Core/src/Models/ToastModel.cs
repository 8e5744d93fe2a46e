/*
 * The message, severity and analytics event for a toast notification.
 */
using ZalvaTo.Lib.Core.Enums;
using System.Collections.Generic;
namespace ZalvaTo.Lib.Core.Models
{
	public class ToastModel
	{
		public string Message { get; set; }

		public ToastSeverity Severity { get; set; }

		/// <summary>
		/// A fixed image name that has no setter, so every toast shows the same checkmark image.
		/// </summary>
		public string CheckmarkImageName { get { return "ki_checkmark_circle_f"; } }

		public string AnalyticEvent { get; set; }

		public Dictionary<string, object> AnalyticValues { get; set; }
	}
}
