// Stand-in for Mono.Android's Android.Graphics (with Drawables) and Android.Animation: values kept, nothing drawn.
using System;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Android.Content.Res;

namespace Android.Graphics
{
    public struct Color : IEquatable<Color>
    {
        readonly int _argb;
        public Color(int argb) { _argb = argb; }
        public Color(byte r, byte g, byte b, byte a = 255) { _argb = (a << 24) | (r << 16) | (g << 8) | b; }
        public Color(int r, int g, int b) : this((byte)r, (byte)g, (byte)b) { }
        public Color(int r, int g, int b, int a) : this((byte)r, (byte)g, (byte)b, (byte)a) { }
        public byte A => (byte)(_argb >> 24);
        public byte R => (byte)(_argb >> 16);
        public byte G => (byte)(_argb >> 8);
        public byte B => (byte)_argb;
        public int ToArgb() => _argb;
        public static implicit operator int(Color c) => c._argb;
        /// <summary>
        /// Android needs a '#' with six or eight hex digits, or a color name; this stub makes '#'
        /// optional, expands three- or four-digit shorthand, and fails on names.
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            var s = colorString?.Trim().TrimStart('#') ?? throw new ArgumentException("Unknown color");
            if (s.Length == 3 || s.Length == 4) s = string.Concat(System.Linq.Enumerable.Select(s, c => new string(c, 2)));
            var v = uint.Parse(s, NumberStyles.HexNumber);
            return new Color(unchecked((int)(s.Length <= 6 ? v | 0xFF000000 : v)));
        }
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color Red => new Color(unchecked((int)0xFFFF0000));
        public static Color Gray => new Color(unchecked((int)0xFF888888));
        public bool Equals(Color other) => _argb == other._argb;
        public override bool Equals(object obj) => obj is Color c && Equals(c);
        public override int GetHashCode() => _argb;
        public static bool operator ==(Color a, Color b) => a._argb == b._argb;
        public static bool operator !=(Color a, Color b) => a._argb != b._argb;
        public override string ToString() => "#" + _argb.ToString("X8");
    }

    [Flags] public enum PaintFlags { AntiAlias = 1, UnderlineText = 8, StrikeThruText = 16, FakeBoldText = 32, SubpixelText = 128 }
    public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }

    public class Paint : Java.Lang.Object
    {
        public Color Color { get; set; }
        public PaintFlags Flags { get; set; }
        public float TextSize { get; set; }
        /// <summary>
        /// In Android these booleans set and clear bits of Flags; here they are kept apart from
        /// Flags.
        /// </summary>
        public bool UnderlineText { get; set; }
        public bool FakeBoldText { get; set; }
        public bool AntiAlias { get; set; }
        public Typeface Typeface { get; set; }
        public Typeface SetTypeface(Typeface typeface) => Typeface = typeface;
    }

    public class Typeface : Java.Lang.Object
    {
        public string Name { get; private set; }
        public TypefaceStyle Style { get; private set; }
        public static Typeface Default { get; } = new Typeface { Name = "default" };
        public static Typeface CreateFromAsset(AssetManager mgr, string path) => new Typeface { Name = path };
        public static Typeface Create(Typeface family, TypefaceStyle style) => new Typeface { Name = family?.Name, Style = style };
        public static Typeface Create(string familyName, TypefaceStyle style) => new Typeface { Name = familyName, Style = style };
    }

    public class Rect : Java.Lang.Object
    {
        public Rect() { }
        public Rect(int left, int top, int right, int bottom) => Set(left, top, right, bottom);
        public int Left, Top, Right, Bottom;
        public int Width() => Right - Left;
        public int Height() => Bottom - Top;
        public void Set(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public void SetEmpty() => Set(0, 0, 0, 0);
    }

    public class Canvas : Java.Lang.Object
    {
        /// <summary>
        /// Android returns the real save depth and whether the clip is non-empty; these values are
        /// fixed here.
        /// </summary>
        public int Save() => 1;
        public void Restore() { }
        public bool ClipRect(int left, int top, int right, int bottom) => true;
        public bool ClipRect(Rect rect) => true;
    }

    public class ColorFilter : Java.Lang.Object { }
    public class PorterDuffColorFilter : ColorFilter { public PorterDuffColorFilter(Color color, PorterDuff.Mode mode) { } }
    public class PorterDuff : Java.Lang.Object { public enum Mode { Clear, Src, Dst, SrcOver, DstOver, SrcIn, DstIn, SrcOut, DstOut, SrcAtop, DstAtop, Xor, Multiply, Screen } }

    public class Bitmap : Java.Lang.Object
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) => new Bitmap { Width = dstWidth, Height = dstHeight };
        public void Recycle() { }
    }

    /// <summary>Reads no pixels: a bitmap of the options' size stands for the stream.</summary>
    public static class BitmapFactory
    {
        public static Task<Bitmap> DecodeStreamAsync(Stream stream, Rect outPadding, Options opts)
        {
            // Android reports the image's size and honours InSampleSize; here the size is always 1
            // by 1, whatever the stream holds.
            if (opts != null) { opts.OutWidth = 1; opts.OutHeight = 1; }
            return Task.FromResult(opts?.InJustDecodeBounds == true ? null : new Bitmap { Width = 1, Height = 1 });
        }

        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }
            public int InSampleSize { get; set; }
            public int OutWidth { get; set; }
            public int OutHeight { get; set; }
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        /// <summary>The drawable resource it came from, 0 if none.</summary>
        public int ResourceId { get; set; }
        /// <summary>
        /// Android's Drawable defaults these to -1 (no intrinsic size); this stub uses 1.
        /// </summary>
        public int IntrinsicWidth { get; set; } = 1;
        public int IntrinsicHeight { get; set; } = 1;
        public Rect Bounds { get; } = new Rect();
        public int Alpha { get; set; } = 255;
        public void SetAlpha(int alpha) => Alpha = alpha;
        public virtual void Draw(Canvas canvas) { }
        public void SetBounds(int left, int top, int right, int bottom) => Bounds.Set(left, top, right, bottom);
        public void SetColorFilter(Color color, PorterDuff.Mode mode) { }
        public void SetColorFilter(ColorFilter colorFilter) { }
        public Drawable Current => this;
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable() { }
        public ColorDrawable(Color color) { Color = color; }
        public Color Color { get; set; }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
        public BitmapDrawable(Resources res, Bitmap bitmap) : this(bitmap) { }
        public Bitmap Bitmap { get; }
    }

    public class LayerDrawable : Drawable
    {
        readonly Drawable[] _layers;
        public LayerDrawable(Drawable[] layers) { _layers = layers; }
        /// <summary>
        /// Android looks up the layer by id and gives null if none has it; this stub ignores the id
        /// and returns the first layer.
        /// </summary>
        public Drawable FindDrawableByLayerId(int id) => _layers.Length > 0 ? _layers[0] : null;
        public Drawable GetDrawable(int index) => _layers[index];
    }

    public class GradientDrawable : Drawable
    {
        public void SetColor(int argb) { }
        public void SetColor(ColorStateList colors) { }
    }
}

namespace Android.Animation
{
    public class StateListAnimator : Java.Lang.Object { }
}
