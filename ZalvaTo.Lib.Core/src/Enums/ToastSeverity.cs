/*
 * Toast severity. DEFAULT is also the default argument of IToastHandler.PresentToast.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum ToastSeverity
    {
        DEFAULT,
        ERROR,
        SUCCESS
    }
}
