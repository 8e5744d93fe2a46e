/*
 * Builds one styled SpannableString from a list of DynamicFontString pieces. The full text is
 * first joined in list order. Each piece's range within that text is then found from a running
 * offset. Over each range the method sets a bold or normal style, an optional absolute size and a
 * theme-based text color. Size spans are added only when a Context is given. Any exception in the
 * styling loop is logged, and the method then returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.App.Droid.Extensions
{
    public static class DynamicFontStringExtensions
    {
        private static readonly string TAG = typeof(DynamicFontStringExtensions).Name;

        public static SpannableString ConstructDynamicFontString(this List<DynamicFontString> dynamicFontStrings, Context context = null)
        {
            // The span offsets below are computed from the same TextValue lengths used to join
            // this text. This call sits outside the try, so a null list throws here rather than
            // returning null.
            SpannableString spannableString = new SpannableString(ConstructDynamicStringValue(dynamicFontStrings));
            // This is the start offset of the current piece. For example, with pieces "Due " and
            // "$40", the second piece covers offsets 4 to 7.
            int indexTrackingPosition = 0;
            try
            {
                for (int i = 0; i < dynamicFontStrings.Count; i++)
                {
                    string substringValue = dynamicFontStrings.ElementAt(i).TextValue;
                    FontType substringFontType = dynamicFontStrings.ElementAt(i).FontType;
                    FontSizeType substringFontSizeType = dynamicFontStrings.ElementAt(i).FontSizeType;
                    Color substringTextColor = ThemeUtil.GetThemeBasedTextColorType(dynamicFontStrings.ElementAt(i).TextColor);

                    // Bold and Regular each get a StyleSpan. Any other FontType gets no style
                    // span.
                    if (substringFontType == FontType.Bold)
                    {
                        spannableString.SetSpan(new StyleSpan(TypefaceStyle.Bold), indexTrackingPosition, indexTrackingPosition + substringValue.Length, SpanTypes.InclusiveInclusive);
                    }
                    if (substringFontType == FontType.Regular)
                    {
                        spannableString.SetSpan(new StyleSpan(TypefaceStyle.Normal), indexTrackingPosition, indexTrackingPosition + substringValue.Length, SpanTypes.InclusiveInclusive);
                    }
                    if (context != null)
                    {
                        switch (substringFontSizeType)
                        {
                            case FontSizeType.Regular:
                                // Regular maps to font_size_xsmall and Small to font_size_small,
                                // and other size types get no size span. Passing false means the
                                // size is in pixels, not dip.
                                spannableString.SetSpan(new AbsoluteSizeSpan(context.Resources.GetDimensionPixelSize(Resource.Dimension.font_size_xsmall), false), indexTrackingPosition,
                                    indexTrackingPosition + substringValue.Length, SpanTypes.ExclusiveExclusive);
                                break;
                            case FontSizeType.Small:
                                spannableString.SetSpan(new AbsoluteSizeSpan(context.Resources.GetDimensionPixelSize(Resource.Dimension.font_size_small), false), indexTrackingPosition,
                                    indexTrackingPosition + substringValue.Length, SpanTypes.ExclusiveExclusive);
                                break;
                        }
                    }
                    spannableString.SetSpan(new ForegroundColorSpan(substringTextColor), indexTrackingPosition, indexTrackingPosition + substringValue.Length, SpanTypes.InclusiveInclusive);
                    // The offset moves past this piece, so the next piece starts where its text
                    // begins in the joined string.
                    indexTrackingPosition += substringValue.Length;
                }
                return spannableString;
            }
            catch (Exception exception)
            {
                // On failure the caller receives null, not partly styled text.
                Logger.Error(TAG, "DynamicFontStringExtensions Failed: ", exception);
                return null;
            }
        }

        private static string ConstructDynamicStringValue(List<DynamicFontString> dynamicFontStringsList)
        {
            // An empty list yields an empty string, and the styling loop then sets no spans.
            string dynamicFStringValue = string.Empty;
            for (int i = 0; i < dynamicFontStringsList.Count; i++)
            {
                dynamicFStringValue = dynamicFStringValue + dynamicFontStringsList[i].TextValue;
            }
            return dynamicFStringValue;
        }
    }
}
