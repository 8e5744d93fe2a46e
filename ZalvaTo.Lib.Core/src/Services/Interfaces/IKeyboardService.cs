/*
 * Platform hook that hides the on-screen keyboard.
 */
namespace ZalvaTo.Lib.Core.Services.Interfaces
{
    public interface IKeyboardService
    {
        void Hide();
    }
}
