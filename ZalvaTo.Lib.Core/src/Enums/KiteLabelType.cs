/*
 * Label text style names, from Display through Caption2.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum KiteLabelType
    {
        Display,
        Title1,
        Title2,
        Title3,
        Button,
        Body,
        Eyebrow,
        Caption1,
        Caption2
    }
}
