using System;
using System.Threading.Tasks;
using Android.Webkit;
using ZalvaTo.PCI.Core.Extensions;

namespace ZalvaTo.PCI.Android.WebViewJavaScript
{
	/// <summary>
	/// Adapts the web view's value callback to an awaitable Task holding the script result as a
	/// string.
	/// </summary>
	public class WebViewJSResult : Java.Lang.Object, IValueCallback
	{
		private readonly TaskCompletionSource<string> _source;

		/// <summary>
		/// The string value obtained from the asynchronous operation.
		/// </summary>
		public Task<string> JsValue => _source.Task;

		/// <summary>
		/// Initializes a new pending result.
		/// </summary>
		public WebViewJSResult()
		{
			_source = new TaskCompletionSource<string>();
		}

		/// <summary>
		/// Called when the javascript operation returns a value
		/// or fails.
		/// </summary>
		/// <param name="result">A <see cref="Java.Lang.Object"/> representing the asynchronous operation result.</param>
		public void OnReceiveValue(Java.Lang.Object result)
		{
			try
			{
				// The result is passed through UnEscapeJSResult before it completes the task.
				_source?.SetResult(result?.ToString()?.UnEscapeJSResult());
			}
			catch (Java.Lang.Exception ex)
			{
				// A failure here faults the task so the awaiting caller sees the exception instead
				// of waiting forever.
				_source?.SetException(ex);
			}
		}
	}
}
