/*
 * Holds two IStyle text styles that share the rutledge_regular typeface and size 16, differing
 * only in colour, black or white.
 */
using ZalvaTo.App.Droid.Constants.Interfaces;

namespace ZalvaTo.App.Droid.Constants
{
    public static class StyleConstants
    {
        public class AlbetoSecondaryButtonLinkBlackText : IStyle
        {
            public string TypeFace => "rutledge_regular";
            /// <summary>
            /// Color holds an Android colour resource id, not a colour value, so resolve it through
            /// resources before use.
            /// </summary>
            public int Color => Resource.Color.black;
            public int TextSize => 16;
        }

        public class AlbetoSecondaryButtonLinkWhiteText : IStyle
        {
            public string TypeFace => "rutledge_regular";
            public int Color => Resource.Color.white;
            public int TextSize => 16;
        }
    }
}
