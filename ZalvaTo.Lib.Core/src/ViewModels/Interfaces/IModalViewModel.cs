/*
 * Modal contract: async save and close checks return bools, dismissal callbacks follow them, and
 * tracking hooks record each choice.
 */
using System;
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.ViewModels.Interfaces
{
    public interface IModalViewModel
    {
        bool HasRightCTA { get; }

        Task<bool> SaveValidate();
        Task<bool> CloseValidate();

        Action OnCloseDismissed { get; }
        Action OnSaveDismissed { get; }

        void TrackSaveSelected();

        void TrackCloseSelected();
        void TrackModalDismissed();
    }
}
