/*
 * Page load outcome. None comes last, so the zero default is unableToLoad.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum PageLoadErrorType
    {
        unableToLoad,
        maintenancePage,
        infoUnavailable,
        None
    }
}
