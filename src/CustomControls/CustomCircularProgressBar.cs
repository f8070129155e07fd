/*
 * Draws a ring-shaped progress indicator: a faint full circle, with a black arc that starts at the
 * top and sweeps clockwise by progress over max. SetProgress and SetMax store their value and call
 * Invalidate, so OnDraw repaints with the new value.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Paint = Android.Graphics.Paint;

namespace TelveZa.CustomControls
{
    /// <summary>
    /// Registers the type under this Java name so layout XML can refer to it.
    /// </summary>
    [Register("CustomCircularProgressBar")]
    class CustomCircularProgressBar : View
    {
        private Paint backgroundPaint;
        private Paint progressPaint;
        private RectF rectF;
        private int progress = 0;
        private int max = 100;
        private int strokeWidth = 22;

        public CustomCircularProgressBar(Context context) : base(context)
        {
            Init();
        }

        public CustomCircularProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        private void Init()
        {
            backgroundPaint = new Paint(PaintFlags.AntiAlias)
            {
                Color = Color.Argb(76, 0, 0, 0), // 30% gray color
                StrokeWidth = strokeWidth,
                StrokeCap = Paint.Cap.Round
            };
            backgroundPaint.SetStyle(Paint.Style.Stroke);

            progressPaint = new Paint(PaintFlags.AntiAlias)
            {
                Color = Color.Black,
                StrokeWidth = strokeWidth,
                StrokeCap = Paint.Cap.Round // Use rounded corners
            };
            progressPaint.SetStyle(Paint.Style.Stroke);

            rectF = new RectF();
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            var width = Width;
            var height = Height;
            // The ring is inset by half the stroke on every side so the stroke isn't clipped; a
            // 200 by 300 view gives size 178 and a rectangle from 11 to 189.
            var size = Math.Min(width, height) - strokeWidth;

            rectF.Set(strokeWidth / 2f, strokeWidth / 2f, size + (strokeWidth / 2f), size + (strokeWidth / 2f));
            canvas.DrawOval(rectF, backgroundPaint);

            // With progress 25 and max 100 the arc spans 90 degrees, running from -90 (the top) to
            // 0 (the right).
            var sweepAngle = (float)(360 * progress) / max;
            canvas.DrawArc(rectF, -90, sweepAngle, false, progressPaint);
        }

        public void SetProgress(int progress)
        {
            this.progress = Math.Max(0, Math.Min(progress, max));
            Invalidate();
        }

        public void SetMax(int max)
        {
            // Progress isn't clamped again here, so call SetMax before SetProgress if the new
            // limit should apply to the progress value.
            this.max = max;
            Invalidate();
        }
    }
}
