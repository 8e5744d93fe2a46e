/*
 * Settable flag marking whether an object is a deep link target.
 */
namespace ZalvaTo.Lib.Core.Presenter.Interfaces
{
    public interface IDeepLinkTarget
    {
        bool IsDeepLinkTarget { get; set; }
    }
}
