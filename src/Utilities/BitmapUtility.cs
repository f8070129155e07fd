/*
 * Makes an oval-cropped copy of a bitmap by drawing it over an anti-aliased oval on a transparent
 * canvas of the same size.
 */
using Android.Graphics;

namespace TelveZa.Utilities
{
    class BitmapUtility
    {
        internal static Bitmap CreateRoundedBitmap(Bitmap bitmap)
        {
            Bitmap output = Bitmap.CreateBitmap(bitmap.Width, bitmap.Height, Bitmap.Config.Argb8888);
            Canvas canvas = new Canvas(output);
            Paint paint = new Paint();
            Rect rect = new Rect(0, 0, bitmap.Width, bitmap.Height);
            RectF rectF = new RectF(rect);
            paint.AntiAlias = true;
            canvas.DrawARGB(0, 0, 0, 0);
            canvas.DrawOval(rectF, paint);
            // SrcIn keeps source pixels only where the oval was painted, so it is set after
            // DrawOval and before DrawBitmap.
            paint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.SrcIn));
            canvas.DrawBitmap(bitmap, rect, rect, paint);
            return output;
        }
    }
}
