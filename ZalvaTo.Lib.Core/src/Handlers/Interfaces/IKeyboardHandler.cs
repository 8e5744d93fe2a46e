/*
 * Dismisses the on-screen keyboard.
 */
namespace ZalvaTo.Lib.Core.Handlers.Interfaces
{
    public interface IKeyboardHandler
    {
        void DismissKeyboard();
    }
}
