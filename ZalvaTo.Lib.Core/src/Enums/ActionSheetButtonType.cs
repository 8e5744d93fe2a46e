/*
 * Action sheet button styles; Default is the zero value.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum ActionSheetButtonType
    {
        Default,
        Destructive
    }
}
