/*
 * Describes a text style as a typeface name, a colour and a text size.
 */
namespace ZalvaTo.App.Droid.Constants.Interfaces
{
    public interface IStyle
    {
        string TypeFace { get; }
        int Color { get; }
        int TextSize { get; }
    }
}
