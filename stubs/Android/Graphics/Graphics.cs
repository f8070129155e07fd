// Stands in for the Android host (Android.Graphics): colors, paints, canvases and bitmaps; drawing
// does nothing, as the renderer is not rebuilt.
using System;

namespace Android.Graphics
{
    public readonly struct Color
    {
        /// <summary>
        /// The channels are ignored, so every color is the same default value in this stub, unlike
        /// Android, which keeps alpha, red, green and blue.
        /// </summary>
        public static Color Argb(int alpha, int red, int green, int blue) => new();
        public static Color White => Argb(255, 255, 255, 255);
        public static Color Black => Argb(255, 0, 0, 0);
    }

    [Flags]
    public enum PaintFlags { AntiAlias = 1 }

    public class Xfermode : Java.Lang.Object { }

    public class PorterDuff : Java.Lang.Object
    {
        public enum Mode { SrcIn }
    }

    public class PorterDuffXfermode : Xfermode
    {
        public PorterDuffXfermode(PorterDuff.Mode mode) { }
    }

    public class Paint : Java.Lang.Object
    {
        public enum Cap { Round }
        public enum Style { Stroke }

        public Paint() { }
        public Paint(PaintFlags flags) { AntiAlias = flags.HasFlag(PaintFlags.AntiAlias); }

        public bool AntiAlias { get; set; }
        public Color Color { get; set; }
        public float StrokeWidth { get; set; }
        public Cap StrokeCap { get; set; }
        public void SetStyle(Style style) { }
        public Xfermode SetXfermode(Xfermode xfermode) => xfermode;
    }

    public class Rect : Java.Lang.Object
    {
        public Rect(int left, int top, int right, int bottom) { }
    }

    public class RectF : Java.Lang.Object
    {
        public RectF() { }
        public RectF(Rect r) { }
        public void Set(float left, float top, float right, float bottom) { }
    }

    public class Bitmap : Java.Lang.Object
    {
        public enum Config { Argb8888 }
        Bitmap(int width, int height) { Width = width; Height = height; }
        public int Width { get; }
        public int Height { get; }
        public static Bitmap CreateBitmap(int width, int height, Config config) => new(width, height);
    }

    public class Canvas : Java.Lang.Object
    {
        public Canvas(Bitmap bitmap) { }
        public void DrawOval(RectF oval, Paint paint) { }
        public void DrawArc(RectF oval, float startAngle, float sweepAngle, bool useCenter, Paint paint) { }
        public void DrawARGB(int a, int r, int g, int b) { }
        public void DrawBitmap(Bitmap bitmap, Rect src, Rect dst, Paint paint) { }
    }
}
