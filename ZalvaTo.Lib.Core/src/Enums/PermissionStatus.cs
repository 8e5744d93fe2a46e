/*
 * Permission request state, from not requested through denied to granted.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum PermissionStatus
    {
        PermissionNotRequested,
        PermissionDenied,
        PermissionDontAskAgain,
        PermissionGranted
    }
}
