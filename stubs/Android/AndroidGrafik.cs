// Stand-in for Mono.Android: Android.Graphics, Android.Media, Android.Util and Android.Widget (toasts shown on the device's screen).
using System;
using System.Collections.Generic;
using System.IO;

namespace Android.Graphics
{
    public struct Color
    {
        public byte R, G, B, A;
        public Color(int r, int g, int b, int a = 255) { R = (byte)r; G = (byte)g; B = (byte)b; A = (byte)a; }
        public static Color Transparent => new Color(0, 0, 0, 0);
        public static Color Gray => new Color(136, 136, 136);
        public static Color Yellow => new Color(255, 255, 0);
        public static explicit operator int(Color c) => (c.A << 24) | (c.R << 16) | (c.G << 8) | c.B;
    }

    public class Bitmap
    {
        public int Width { get; internal set; }
        public int Height { get; internal set; }
        internal byte[] Veri;
        public enum CompressFormat { Jpeg, Png, Webp }
        /// <summary>
        /// No scaling happens in this stub: the new bitmap takes the asked size but keeps the
        /// source's bytes, while Android resamples the pixels.
        /// </summary>
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) => new Bitmap { Width = dstWidth, Height = dstHeight, Veri = src.Veri };
        public void Recycle() { }
        /// <summary>
        /// Writes the held bytes whatever the format and quality, while Android re-encodes the
        /// image.
        /// </summary>
        public bool Compress(CompressFormat format, int quality, Stream stream) { stream.Write(Veri, 0, Veri.Length); return true; }
    }

    public static class BitmapFactory
    {
        public class Options { public bool InPurgeable { get; set; } }

        // Reads the size from a PNG or JPEG header; no decoding.
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length, Options opts = null)
        {
            // The offset is ignored and headers are read from index 0. Any format but PNG or JPEG
            // gives null, while Android decodes the pixels starting at the offset.
            var b = new Bitmap { Veri = data };
            if (length > 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                b.Width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                b.Height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
                return b;
            }
            for (int i = 2; i + 8 < length;)
            {
                if (data[i] != 0xFF) return null;
                int m = data[i + 1], boy = (data[i + 2] << 8) | data[i + 3];
                if (m >= 0xC0 && m <= 0xC3) { b.Height = (data[i + 5] << 8) | data[i + 6]; b.Width = (data[i + 7] << 8) | data[i + 8]; return b; }
                i += 2 + boy;
            }
            return null;
        }

        public static Bitmap DecodeFile(string pathName, Options opts = null)
        {
            if (!File.Exists(pathName)) return null;
            var d = File.ReadAllBytes(pathName);
            return DecodeByteArray(d, 0, d.Length, opts);
        }
    }
}

namespace Android.Graphics.Drawables
{
    public enum ShapeType { Rectangle = 0, Oval = 1, Line = 2, Ring = 3 }

    public class GradientDrawable
    {
        public ShapeType Shape { get; private set; }
        public float CornerRadius { get; private set; }
        public int StrokeWidth { get; private set; }
        public Android.Graphics.Color Renk { get; private set; }
        public void SetShape(ShapeType shape) { Shape = shape; }
        public void SetCornerRadius(float radius) { CornerRadius = radius; }
        /// <summary>
        /// The stroke color is dropped in this stub, while Android draws the stroke in it.
        /// </summary>
        public void SetStroke(int width, Android.Graphics.Color color) { StrokeWidth = width; }
        public void SetColor(Android.Graphics.Color color) { Renk = color; }
        public void SetColor(int argb) { Renk = new Android.Graphics.Color((argb >> 16) & 255, (argb >> 8) & 255, argb & 255, (argb >> 24) & 255); }
    }
}

namespace Android.Util
{
    public class DisplayMetrics
    {
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public float Density { get; set; } = 1;
        public float ScaledDensity { get; set; } = 1;
    }

    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2 }

    public static class TypedValue
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) =>
            unit == ComplexUnitType.Dip ? value * metrics.Density : unit == ComplexUnitType.Sp ? value * metrics.ScaledDensity : value;
    }
}

namespace Android.Media
{
    using Xamarin.Forms;

    // Plays nothing aloud: a prepared file "plays" for a second of the main loop's clock, then Completion is raised.
    public class MediaPlayer
    {
        string kaynak;
        bool calisiyor, birakildi;
        public bool Looping { get; set; }
        public event EventHandler Prepared;
        public event EventHandler Completion;

        // The sounds played, for the device to show.
        public static List<string> Calinanlar { get; } = new List<string>();

        public void SetDataSource(string path)
        {
            if (!File.Exists(path)) throw new Java.IO.IOException("setDataSource failed.: status=0x80000000");
            kaynak = path;
        }

        public void SetDataSource(Java.IO.FileDescriptor fd, long offset, long length) => SetDataSource(fd.Yol);
        public void SetDataSource(Android.Content.Res.AssetFileDescriptor afd) => SetDataSource(afd.FileDescriptor.Yol);
        public void SetVolume(float leftVolume, float rightVolume) { }

        public void PrepareAsync()
        {
            if (kaynak == null) throw new InvalidOperationException("prepareAsync called in state 1");
            Device.BeginInvokeOnMainThread(() => { if (!birakildi) Prepared?.Invoke(this, EventArgs.Empty); });
        }

        public void SeekTo(int msec) { }

        public void Start()
        {
            calisiyor = true;
            lock (Calinanlar) Calinanlar.Add(Path.GetFileName(kaynak));
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                // With Looping set, Completion is raised every second in this stub, while Android
                // raises no completion for a looping player.
                if (calisiyor && !birakildi) { calisiyor = Looping; Completion?.Invoke(this, EventArgs.Empty); }
                return calisiyor && Looping;
            });
        }

        public void Stop() { calisiyor = false; }
        public void Release() { birakildi = true; calisiyor = false; }
    }
}

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast
    {
        readonly string metin;
        Toast(string metin) { this.metin = metin; }

        // The toasts shown, for the device to print.
        public static List<string> Gosterilenler { get; } = new List<string>();

        public static Toast MakeText(Android.Content.Context context, string text, ToastLength duration) => new Toast(text);
        public void Show() { lock (Gosterilenler) Gosterilenler.Add(metin); }
    }
}
