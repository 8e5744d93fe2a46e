/*
 * Enumerates eight font variants: four weights, each either plain or italic.
 */
using Android.Graphics;
using Android.Util;
using ZalvaTo.App.Droid.Constants;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.Helpers;
using Resources = Android.Content.Res.Resources;

namespace ZalvaTo.App.Droid.Factories
{
    public enum FontStyle
    {
        Bold,
        BoldItalic,
        Light,
        LightItalic,
        Regular,
        RegularItalic,
        Medium,
        MediumItalic
    }
}
