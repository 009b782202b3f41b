// Stand-in for Android.Graphics: bitmaps are decoded, scaled and compressed for real by SkiaSharp;
// colours, drawables, canvas and paint are plain values the app passes around.
using System;
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
    public partial class Bitmap : Java.Lang.Object
    {
        internal SKBitmap Sk;
        internal Bitmap(SKBitmap sk) { Sk = sk; }
        public int Width => Sk.Width;
        public int Height => Sk.Height;
        public bool IsRecycled { get; private set; }
        public int ByteCount => Sk.ByteCount;
        public void Recycle() { IsRecycled = true; }

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            var fmt = format == CompressFormat.Png ? SKEncodedImageFormat.Png : format == CompressFormat.Webp ? SKEncodedImageFormat.Webp : SKEncodedImageFormat.Jpeg;
            using var data = Sk.Encode(fmt, quality);
            data.SaveTo(stream);
            return true;
        }

        public static Bitmap CreateScaledBitmap(Bitmap src, int width, int height, bool filter)
        {
            return new Bitmap(src.Sk.Resize(new SKImageInfo(Math.Max(1, width), Math.Max(1, height)), new SKSamplingOptions(SKFilterMode.Linear))) { Source = src.Source };
        }

        public static Bitmap CreateBitmap(int width, int height, Config config) { return new Bitmap(new SKBitmap(width, height)); }
        public static Bitmap CreateBitmap(Bitmap src) { return new Bitmap(src.Sk.Copy()); }

        public static Bitmap CreateBitmap(Bitmap src, int x, int y, int width, int height)
        {
            var dst = new SKBitmap(width, height);
            src.Sk.ExtractSubset(dst, new SKRectI(x, y, x + width, y + height));
            return new Bitmap(dst);
        }

        public static Bitmap CreateBitmap(Bitmap src, int x, int y, int width, int height, Matrix m, bool filter) { return CreateBitmap(src, x, y, width, height); }
        public Bitmap Copy(Config config, bool mutable) { return new Bitmap(Sk.Copy()); }

        public enum Config { Argb8888, Rgb565, Alpha8, Argb4444 }
        public enum CompressFormat { Jpeg, Png, Webp }
    }

    public partial class BitmapFactory : Java.Lang.Object
    {
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            var sk = SKBitmap.Decode(new ReadOnlySpan<byte>(data, offset, length));
            return sk == null ? null : new Bitmap(sk);
        }

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length, Options opts) { return DecodeByteArray(data, offset, length); }
        public static Bitmap DecodeFile(string path) { return File.Exists(path) ? DecodeByteArray(File.ReadAllBytes(path), 0, (int)new FileInfo(path).Length) : null; }
        public static Bitmap DecodeFile(string path, Options opts) { return DecodeFile(path); }
        public static Bitmap DecodeStream(Stream s) { var sk = SKBitmap.Decode(s); return sk == null ? null : new Bitmap(sk); }

        /// <summary>A drawable resource: a small plain bitmap (the app's drawables are not in src).</summary>
        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id) { return new Bitmap(new SKBitmap(48, 48)) { Source = StandIn.Host.ResName("Drawable", id) }; }
        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id, Options opts) { return DecodeResource(res, id); }

        public partial class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }
            public int InSampleSize { get; set; }
            public int OutWidth { get; set; }
            public int OutHeight { get; set; }
            public Bitmap.Config InPreferredConfig { get; set; }
            public bool InMutable { get; set; }
        }
    }

    public struct Color
    {
        readonly int argb;
        public Color(int argb) { this.argb = argb; }
        public Color(byte r, byte g, byte b) : this(r, g, b, 255) { }
        public Color(byte r, byte g, byte b, byte a) { argb = (a << 24) | (r << 16) | (g << 8) | b; }
        public int ToArgb() { return argb; }
        public byte R => (byte)(argb >> 16);
        public byte G => (byte)(argb >> 8);
        public byte B => (byte)argb;
        public byte A => (byte)(argb >> 24);
        public static implicit operator int(Color c) { return c.argb; }

        public static Color ParseColor(string s)
        {
            s = s.TrimStart('#');
            uint v = Convert.ToUInt32(s, 16);
            if (s.Length == 6) v |= 0xFF000000;
            return new Color(unchecked((int)v));
        }

        public static Color Rgb(int r, int g, int b) { return new Color((byte)r, (byte)g, (byte)b); }
        public static Color Argb(int a, int r, int g, int b) { return new Color((byte)r, (byte)g, (byte)b, (byte)a); }
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color Teal => new Color(unchecked((int)0xFF008080));
        public static Color Red => new Color(unchecked((int)0xFFFF0000));
        public static Color Green => new Color(unchecked((int)0xFF00FF00));
        public static Color Blue => new Color(unchecked((int)0xFF0000FF));
        public static Color Yellow => new Color(unchecked((int)0xFFFFFF00));
        public static Color Gray => new Color(unchecked((int)0xFF888888));
        public static Color DarkGray => new Color(unchecked((int)0xFF444444));
        public static Color LightGray => new Color(unchecked((int)0xFFCCCCCC));
        public static Color Orange => new Color(unchecked((int)0xFFFFA500));
        public static Color Transparent => new Color(0);
        public static Color Cyan => new Color(unchecked((int)0xFF00FFFF));
        public static Color Magenta => new Color(unchecked((int)0xFFFF00FF));
        public static Color Pink => new Color(unchecked((int)0xFFFFC0CB));
        public static Color Purple => new Color(unchecked((int)0xFF800080));
        public static Color Brown => new Color(unchecked((int)0xFFA52A2A));
        public static Color DarkGreen => new Color(unchecked((int)0xFF006400));
        public static Color DarkRed => new Color(unchecked((int)0xFF8B0000));
        public static Color DarkBlue => new Color(unchecked((int)0xFF00008B));
        public static Color DarkOrange => new Color(unchecked((int)0xFFFF8C00));
    }

    public partial class Typeface : Java.Lang.Object
    {
        public static Typeface Default { get; } = new Typeface();
        public static Typeface DefaultBold { get; } = new Typeface();
        public static Typeface Create(Typeface family, TypefaceStyle style) { return family ?? Default; }
        public static Typeface Create(string family, TypefaceStyle style) { return Default; }
        public static Typeface CreateFromAsset(Android.Content.Res.AssetManager assets, string path) { return Default; }
    }

    public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }
    [Flags]
    public enum PaintFlags { UnderlineText = 8, StrikeThruText = 16, AntiAlias = 1 }

    public partial class Paint : Java.Lang.Object
    {
        public Paint() { }
        public Paint(PaintFlags flags) { }
        public Color Color { get; set; }
        public float TextSize { get; set; }
        public bool AntiAlias { get; set; }
        public Typeface Typeface_ { get; set; }
        public void SetStyle(Style s) { }
        public void SetTypeface(Typeface t) { }
        public float MeasureText(string s) { return s.Length * TextSize / 2; }
        public void SetXfermode(PorterDuffXfermode x) { }
        public float StrokeWidth { get; set; }
        public void GetTextBounds(string s, int start, int end, Rect bounds) { }
        public enum Style { Fill, Stroke, FillAndStroke }
        public enum Align { Left, Center, Right }
        public Align TextAlign { get; set; }
    }

    public partial class Canvas : Java.Lang.Object
    {
        public Canvas() { }
        public Canvas(Bitmap b) { }
        public void DrawBitmap(Bitmap b, float x, float y, Paint p) { }
        public void DrawBitmap(Bitmap b, Rect src, Rect dst, Paint p) { }
        public void DrawText(string s, float x, float y, Paint p) { }
        public void DrawCircle(float x, float y, float r, Paint p) { }
        public void DrawColor(Color c) { }
        public void DrawColor(Color c, PorterDuff.Mode m) { }
        public void DrawRect(Rect r, Paint p) { }
        public void DrawRect(RectF r, Paint p) { }
        public void DrawRoundRect(RectF r, float rx, float ry, Paint p) { }
        public void DrawARGB(int a, int r, int g, int b) { }
        public int Width => 0;
        public int Height => 0;
    }

    public partial class Rect : Java.Lang.Object
    {
        public int Left, Top, Right, Bottom;
        public Rect() { }
        public Rect(int l, int t, int r, int b) { Left = l; Top = t; Right = r; Bottom = b; }
        public int Width() { return Right - Left; }
        public int Height() { return Bottom - Top; }
    }

    public partial class RectF : Java.Lang.Object
    {
        public RectF(Rect r) { }
        public RectF(float l, float t, float r, float b) { }
    }

    public partial class Matrix : Java.Lang.Object
    {
        public void PostRotate(float d) { }
        public bool PreRotate(float d) { return true; }
        public void PostScale(float x, float y) { }
    }

    public static partial class PorterDuff
    {
        public enum Mode { SrcIn, SrcAtop, Multiply, Clear, SrcOver, Src, DstIn }
    }

    public partial class PorterDuffXfermode : Java.Lang.Object
    {
        public PorterDuffXfermode(PorterDuff.Mode m) { }
    }

    public partial class PorterDuffColorFilter : Java.Lang.Object
    {
        public PorterDuffColorFilter(Color c, PorterDuff.Mode m) { }
    }
}

namespace Android.Graphics.Drawables
{
    public partial class Drawable : Java.Lang.Object
    {
        public int ResId;
        public void SetColorFilter(Color c, PorterDuff.Mode m) { }
        public void SetBounds(int l, int t, int r, int b) { }
        public int IntrinsicWidth => 48;
        public int IntrinsicHeight => 48;
        public Drawable Mutate() { return this; }
        public void SetTint(int color) { }
        public int Alpha { get; set; }
    }

    public partial class BitmapDrawable : Drawable
    {
        public Bitmap Bitmap { get; }
        public BitmapDrawable(Bitmap b) { Bitmap = b; }
        public BitmapDrawable(Android.Content.Res.Resources r, Bitmap b) { Bitmap = b; }
    }

    public partial class ColorDrawable : Drawable
    {
        public Color Color { get; set; }
        public ColorDrawable() { }
        public ColorDrawable(Color c) { Color = c; }
    }

    public partial class GradientDrawable : Drawable
    {
        public void SetColor(int c) { }
        public void SetColor(Color c) { }
        public void SetCornerRadius(float r) { }
        public void SetStroke(int w, Color c) { }
        public void SetShape(ShapeType s) { }
    }

    public enum ShapeType { Rectangle = 0, Oval = 1 }
}

namespace Android.Content.Res
{
    public partial class AssetManager : Java.Lang.Object
    {
        public System.IO.Stream Open(string name) { return System.IO.File.OpenRead(System.IO.Path.Combine(StandIn.Host.ResDir, "..", "Assets", name)); }
    }

    public partial class ColorStateList : Java.Lang.Object
    {
        public static ColorStateList ValueOf(Android.Graphics.Color c) { return new ColorStateList(); }
    }
}

namespace Com.Github.Siyamed.Shapeimageview
{
    public partial class RoundedImageView : Android.Widget.ImageView
    {
        public RoundedImageView(Android.Content.Context context) : base(context) { }
        public RoundedImageView(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public int BorderWidth { get; set; }
        public int Radius { get; set; }
        public void SetBorderColor(int color) { }
        public void SetSquare(bool square) { }
    }
}

// Stand-in for AndroidX.Core's DrawableCompat and the drawable members the repair teams' map (TPCMapFragment) calls.
namespace AndroidX.Core.Graphics.Drawable
{
    public static partial class DrawableCompat
    {
        public static void SetTint(Android.Graphics.Drawables.Drawable drawable, int tint) { drawable.SetTint(tint); }
    }
}

namespace Android.Graphics.Drawables
{
    public partial class Drawable
    {
        public void Draw(Android.Graphics.Canvas canvas) { }
    }
}
