/*
 * An interface with a single operation, through which shared code asks for the keyboard to be
 * hidden.
 */
namespace ZalvaTo.Lib.Core.Services
{
    public interface IKeyboardService
    {
        void Hide();
    }
}
