// Stand-in for the Android platform: Android.Graphics and Android.Graphics.Drawables, as
// Xamarin.Android names them, drawing and decoding through SkiaSharp. Every text drawn on a
// canvas is also kept, in order, so that the phone can show it.
using System;
using System.Collections.Generic;
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
    public struct Color : IEquatable<Color>
    {
        readonly uint argb;

        Color(uint argb) => this.argb = argb;

        public static Color Black => new Color(0xFF000000);
        public static Color White => new Color(0xFFFFFFFF);
        public static Color WhiteSmoke => new Color(0xFFF5F5F5);
        public static Color Green => new Color(0xFF008000);
        public static Color Cyan => new Color(0xFF00FFFF);
        public static Color Yellow => new Color(0xFFFFFF00);
        public static Color Red => new Color(0xFFFF0000);
        public static Color Magenta => new Color(0xFFFF00FF);
        public static Color Chartreuse => new Color(0xFF7FFF00);

        public static bool operator ==(Color left, Color right) => left.argb == right.argb;

        public static bool operator !=(Color left, Color right) => left.argb != right.argb;

        public bool Equals(Color other) => argb == other.argb;

        public override bool Equals(object obj) => obj is Color other && Equals(other);

        public override int GetHashCode() => (int)argb;

        public override string ToString() => "#" + argb.ToString("X8");

        internal SKColor ToSk() => new SKColor(argb);
    }

    public class Paint
    {
        Style style = Style.Fill;

        public bool AntiAlias { get; set; }

        public Color Color { get; set; } = Color.Black;

        public float StrokeWidth { get; set; }

        public float TextSize { get; set; } = 12;

        public bool FakeBoldText { get; set; }

        public void SetStyle(Style style) => this.style = style;

        internal SKPaint ToSk() => new SKPaint
        {
            IsAntialias = AntiAlias,
            Color = Color.ToSk(),
            StrokeWidth = StrokeWidth,
            Style = style == Style.Stroke ? SKPaintStyle.Stroke : SKPaintStyle.Fill,
        };

        /// <summary>
        /// Only Fill and Stroke exist here; Android also has FillAndStroke.
        /// </summary>
        public sealed class Style
        {
            public static readonly Style Fill = new Style();
            public static readonly Style Stroke = new Style();

            Style()
            {
            }
        }
    }

    public class Bitmap
    {
        internal readonly SKBitmap Sk;

        internal Bitmap(SKBitmap bitmap) => Sk = bitmap;

        public int Width => Sk.Width;

        public int Height => Sk.Height;

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) =>
            new Bitmap(src.Sk.Resize(new SKImageInfo(dstWidth, dstHeight), filter ? new SKSamplingOptions(SKFilterMode.Linear) : SKSamplingOptions.Default));
    }

    public static class BitmapFactory
    {
        /// <summary>As on Android, a file that is no image gives null.</summary>
        public static Bitmap DecodeFile(string pathName)
        {
            using (Stream stream = System.IO.File.Exists(pathName) ? System.IO.File.OpenRead(pathName) : null)
            {
                return stream == null ? null : DecodeStream(stream);
            }
        }

        public static Bitmap DecodeStream(Stream stream)
        {
            SKBitmap bitmap = SKBitmap.Decode(stream);
            return bitmap == null ? null : new Bitmap(bitmap);
        }
    }

    public class Canvas
    {
        internal readonly SKCanvas Sk;
        internal readonly List<string> Texts = new List<string>();

        /// <summary>
        /// Internal here, so the app cannot make a canvas on a bitmap of its own, which Android's
        /// public Canvas(Bitmap) allows.
        /// </summary>
        internal Canvas(Bitmap bitmap)
        {
            Sk = new SKCanvas(bitmap.Sk);
            Width = bitmap.Width;
            Height = bitmap.Height;
        }

        public int Width { get; }

        public int Height { get; }

        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint)
        {
            using (SKPaint sk = paint?.ToSk())
            {
                Sk.DrawBitmap(bitmap.Sk, left, top, sk);
            }
        }

        public void DrawRect(float left, float top, float right, float bottom, Paint paint)
        {
            using (SKPaint sk = paint.ToSk())
            {
                Sk.DrawRect(SKRect.Create(left, top, right - left, bottom - top), sk);
            }
        }

        public void DrawLine(float startX, float startY, float stopX, float stopY, Paint paint)
        {
            using (SKPaint sk = paint.ToSk())
            {
                sk.Style = SKPaintStyle.Stroke;
                Sk.DrawLine(startX, startY, stopX, stopY, sk);
            }
        }

        public void DrawCircle(float cx, float cy, float radius, Paint paint)
        {
            using (SKPaint sk = paint.ToSk())
            {
                Sk.DrawCircle(cx, cy, radius, sk);
            }
        }

        public void DrawText(string text, float x, float y, Paint paint)
        {
            Texts.Add(text);
            using (SKPaint sk = paint.ToSk())
            using (var font = new SKFont(SKTypeface.Default, paint.TextSize) { Embolden = paint.FakeBoldText })
            {
                // Text is always filled here; on Android a Stroke paint draws only the outline of
                // the letters.
                sk.Style = SKPaintStyle.Fill;
                Sk.DrawText(text, x, y, font, sk);
            }
        }
    }
}

namespace Android.Graphics.Drawables
{
    /// <summary>
    /// A concrete class here that draws one decoded PNG scaled into its bounds; Android's Drawable
    /// is abstract.
    /// </summary>
    public class Drawable
    {
        readonly SKBitmap bitmap;
        SKRect bounds;

        internal Drawable(string file) => bitmap = SKBitmap.Decode(file);

        public void SetBounds(int left, int top, int right, int bottom) => bounds = new SKRect(left, top, right, bottom);

        public void Draw(Canvas canvas) => canvas.Sk.DrawBitmap(bitmap, bounds);
    }
}
