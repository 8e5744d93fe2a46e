/*
 * Lists three cache-entry states. None is zero, so it is the default value.
 */
namespace ZalvaTo.Lib.Core.Services.Cache
{
    public enum SimpleImageCachingState
    {
        None,
        Expired,
        Active
    }
}
