/*
 * Holds the text for one bulleted item.
 */
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class BulletPointViewModel : BaseViewModel
    {
        public string Text { get; set; }
    }
}
