/*
 * A selectable row that carries only its primary text and inherits all selection behaviour.
 */
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class SelectableViewModel : BaseSelectableViewModel
    {
        public SelectableViewModel(string primaryText)
        {
            PrimaryText = primaryText;
        }
    }
}
