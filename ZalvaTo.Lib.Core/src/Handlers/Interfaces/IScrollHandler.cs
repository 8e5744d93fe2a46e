/*
 * Scrolls to an absolute distance or by a relative one.
 */
namespace ZalvaTo.Lib.Core.Handlers.Interfaces
{
    public interface IScrollHandler
    {
        void ScrollTo(int scrollDistance);
        void ScrollBy(int scrollDistance);
    }
}
