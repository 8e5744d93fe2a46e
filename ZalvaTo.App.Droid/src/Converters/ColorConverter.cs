/*
 * Turns a color resource id into a Color. It reads the resource as text, such as "#RRGGBB", and
 * parses it with Color.ParseColor, which throws on text it cannot parse.
 */
using Android.Content;
using Android.Graphics;
using static Android.Icu.Text.CaseMap;

namespace ZalvaTo.App.Droid.Converters
{
    public static class ColorConverter
    {
        public static Color GetColorFromInt(Context context, int resourceInt)
        {
            string colorCodeString = context.Resources.GetString(resourceInt);
            return Color.ParseColor(colorCodeString);
        }
    }
}
