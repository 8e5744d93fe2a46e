/*
 * Copies the given text to the clipboard.
 */
namespace ZalvaTo.Lib.Core.Handlers.Interfaces
{
    public interface IClipboardHandler
    {
        void CopyToClipBoard(string text);
    }
}
