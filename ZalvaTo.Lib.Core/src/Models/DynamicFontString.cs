/*
 * Bundles a text value with font, size and color choices, all fixed once the object is built
 * because the setters are private.
 */
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    public class DynamicFontString
    {
        /// <summary>
        /// Only the text is required; omitted styles fall back to Regular font, Regular size and
        /// the Default color.
        /// </summary>
        public DynamicFontString(string textValue, FontType fontType = FontType.Regular, FontSizeType fontSizeType = FontSizeType.Regular, TextColorType textColor = TextColorType.Default)
        {
            TextValue = textValue;
            FontType = fontType;
            FontSizeType = fontSizeType;
            TextColor = textColor;
        }

		public string TextValue { get; private set; }
        public FontType FontType { get; private set; }
		public FontSizeType FontSizeType { get; private set; }
		public TextColorType TextColor { get; private set; }
    }
}
