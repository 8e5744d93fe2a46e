/*
 * Holds a latency notice message, passed to the constructor, alongside a fixed checkmark image
 * name.
 */
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class LatencyMessageViewModel : BaseViewModel
    {
        public string Message { get; set; }

        public string CheckmarkImageName => "ki_checkmark_circle_f";

        public LatencyMessageViewModel(string message)
        {
            Message = message;
        }
    }
}
