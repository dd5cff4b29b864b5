// Stand-in for Xamarin.Forms value types: Color, Thickness, GridLength, LayoutOptions, Rectangle, Point, Size, CornerRadius.
using System;
using System.Globalization;

namespace Xamarin.Forms
{
    public readonly struct Color : IEquatable<Color>
    {
        readonly bool tanimli;
        public double R { get; }
        public double G { get; }
        public double B { get; }
        public double A { get; }

        /// <summary>
        /// Components are stored as given, so a value outside 0 to 1 stays there, while
        /// Xamarin.Forms clamps each one into 0 to 1.
        /// </summary>
        public Color(double r, double g, double b, double a = 1) { R = r; G = g; B = b; A = a; tanimli = true; }

        public bool IsDefault => !tanimli;
        public static Color Default => default;
        public static Color Accent { get; } = FromRgb(0x33, 0xB5, 0xE5);
        public static Color Black => FromRgb(0, 0, 0);
        public static Color White => FromRgb(255, 255, 255);
        public static Color Red => FromRgb(255, 0, 0);
        public static Color Gray => FromRgb(128, 128, 128);
        public static Color Yellow => FromRgb(255, 255, 0);
        public static Color LightPink => FromRgb(255, 182, 193);
        public static Color Transparent => new Color(1, 1, 1, 0);

        public static Color FromRgb(int r, int g, int b) => new Color(r / 255.0, g / 255.0, b / 255.0);
        public static Color FromRgba(int r, int g, int b, int a) => new Color(r / 255.0, g / 255.0, b / 255.0, a / 255.0);

        public static Color FromHex(string hex)
        {
            hex = hex.TrimStart('#');
            // Only the three-digit form is expanded. A four-digit #argb is read as AARRGGBB, so
            // F00F gives R 0, G 240, B 15 and alpha 0, while Xamarin.Forms expands it.
            if (hex.Length == 3) hex = string.Concat(hex[0], hex[0], hex[1], hex[1], hex[2], hex[2]);
            uint v = uint.Parse(hex, NumberStyles.HexNumber);
            if (hex.Length == 6) return FromRgb((int)(v >> 16) & 255, (int)(v >> 8) & 255, (int)v & 255);
            return FromRgba((int)(v >> 16) & 255, (int)(v >> 8) & 255, (int)v & 255, (int)(v >> 24) & 255);
        }

        public static Color FromName(string name)
        {
            var c = System.Drawing.Color.FromName(name);
            if (!c.IsKnownColor) throw new FormatException("Renk bilinmiyor: " + name);
            return FromRgba(c.R, c.G, c.B, c.A);
        }

        public bool Equals(Color o) => tanimli == o.tanimli && R == o.R && G == o.G && B == o.B && A == o.A;
        public override bool Equals(object obj) => obj is Color c && Equals(c);
        public override int GetHashCode() => HashCode.Combine(R, G, B, A);
        public static bool operator ==(Color a, Color b) => a.Equals(b);
        public static bool operator !=(Color a, Color b) => !a.Equals(b);
        /// <summary>
        /// Gives #AARRGGBB or Default, while Xamarin.Forms prints a bracketed list of A, R, G, B,
        /// hue, saturation and luminosity.
        /// </summary>
        public override string ToString() => tanimli ? $"#{(int)(A * 255):X2}{(int)(R * 255):X2}{(int)(G * 255):X2}{(int)(B * 255):X2}" : "Default";
    }

    public struct Thickness
    {
        public double Left, Top, Right, Bottom;
        public Thickness(double uniformSize) : this(uniformSize, uniformSize, uniformSize, uniformSize) { }
        public Thickness(double horizontalSize, double verticalSize) : this(horizontalSize, verticalSize, horizontalSize, verticalSize) { }
        public Thickness(double left, double top, double right, double bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
    }

    public enum GridUnitType { Absolute, Star, Auto }

    public struct GridLength
    {
        public double Value { get; }
        public GridUnitType GridUnitType { get; }
        public GridLength(double value, GridUnitType type = GridUnitType.Absolute) { Value = value; GridUnitType = type; }
        public static GridLength Auto => new GridLength(1, GridUnitType.Auto);
        public static GridLength Star => new GridLength(1, GridUnitType.Star);
        public static implicit operator GridLength(double absoluteValue) => new GridLength(absoluteValue);
    }

    public enum LayoutAlignment { Start, Center, End, Fill }

    public struct LayoutOptions
    {
        public LayoutAlignment Alignment { get; }
        public bool Expands { get; }
        public LayoutOptions(LayoutAlignment alignment, bool expands) { Alignment = alignment; Expands = expands; }
        public static readonly LayoutOptions Start = new LayoutOptions(LayoutAlignment.Start, false);
        public static readonly LayoutOptions Center = new LayoutOptions(LayoutAlignment.Center, false);
        public static readonly LayoutOptions End = new LayoutOptions(LayoutAlignment.End, false);
        public static readonly LayoutOptions Fill = new LayoutOptions(LayoutAlignment.Fill, false);
        public static readonly LayoutOptions StartAndExpand = new LayoutOptions(LayoutAlignment.Start, true);
        public static readonly LayoutOptions CenterAndExpand = new LayoutOptions(LayoutAlignment.Center, true);
        public static readonly LayoutOptions EndAndExpand = new LayoutOptions(LayoutAlignment.End, true);
        public static readonly LayoutOptions FillAndExpand = new LayoutOptions(LayoutAlignment.Fill, true);
    }

    public struct Point
    {
        public double X { get; set; }
        public double Y { get; set; }
        public Point(double x, double y) { X = x; Y = y; }
    }

    public struct Size
    {
        public double Width { get; set; }
        public double Height { get; set; }
        public Size(double width, double height) { Width = width; Height = height; }
    }

    public struct Rectangle
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public Rectangle(double x, double y, double width, double height) { X = x; Y = y; Width = width; Height = height; }
        public Rectangle(Point loc, Size sz) : this(loc.X, loc.Y, sz.Width, sz.Height) { }
    }
}
