// Stand-in for Xamarin.Forms layouts: no measuring or drawing, only the tree and the attached values.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Xamarin.Forms
{
    [ContentProperty("Content")]
    public class ContentView : View
    {
        View icerik;
        public View Content { get => icerik; set { icerik = value; if (value != null) value.Parent = this; } }
        public Thickness Padding { get; set; }
        public override IEnumerable<Element> Cocuklar => icerik == null ? Enumerable.Empty<Element>() : new Element[] { icerik };
    }

    public class Frame : ContentView
    {
        public Color BorderColor { get; set; }
        public float CornerRadius { get; set; }
        public bool HasShadow { get; set; }
    }

    public class ScrollView : ContentView
    {
        public ScrollOrientation Orientation { get; set; }
    }

    public enum ScrollOrientation { Vertical, Horizontal, Both, Neither }

    public abstract class Layout : View
    {
        public Thickness Padding { get; set; }
    }

    [ContentProperty("Children")]
    public class Layout<T> : Layout where T : View
    {
        public IList<T> Children { get; }
        public Layout() { Children = YeniListe(); }
        internal virtual IList<T> YeniListe() => new ElementListesi<T>(this);
        public override IEnumerable<Element> Cocuklar => Children;
    }

    public class StackLayout : Layout<View>
    {
        public StackOrientation Orientation { get; set; }
        public double Spacing { get; set; } = 6;
    }

    public class RelativeLayout : Layout<View> { }

    public enum AbsoluteLayoutFlags { None = 0, XProportional = 1, YProportional = 2, WidthProportional = 4, HeightProportional = 8, PositionProportional = 3, SizeProportional = 12, All = 15 }

    public class AbsoluteLayout : Layout<View>
    {
        public const double AutoSize = -1;
        static readonly ConditionalWeakTable<BindableObject, Tuple<Rectangle>> sinirlar = new ConditionalWeakTable<BindableObject, Tuple<Rectangle>>();
        static readonly ConditionalWeakTable<BindableObject, Tuple<AbsoluteLayoutFlags>> bayraklar = new ConditionalWeakTable<BindableObject, Tuple<AbsoluteLayoutFlags>>();

        public static void SetLayoutBounds(BindableObject bindable, Rectangle bounds) { sinirlar.AddOrUpdate(bindable, Tuple.Create(bounds)); }
        public static Rectangle GetLayoutBounds(BindableObject bindable) => sinirlar.TryGetValue(bindable, out var r) ? r.Item1 : new Rectangle(0, 0, AutoSize, AutoSize);
        public static void SetLayoutFlags(BindableObject bindable, AbsoluteLayoutFlags flags) { bayraklar.AddOrUpdate(bindable, Tuple.Create(flags)); }
        public static AbsoluteLayoutFlags GetLayoutFlags(BindableObject bindable) => bayraklar.TryGetValue(bindable, out var f) ? f.Item1 : AbsoluteLayoutFlags.None;
    }

    public class Grid : Layout<View>
    {
        static readonly ConditionalWeakTable<BindableObject, int[]> konumlar = new ConditionalWeakTable<BindableObject, int[]>();

        public RowDefinitionCollection RowDefinitions { get; set; } = new RowDefinitionCollection();
        public ColumnDefinitionCollection ColumnDefinitions { get; set; } = new ColumnDefinitionCollection();
        public double RowSpacing { get; set; } = 6;
        public double ColumnSpacing { get; set; } = 6;
        public new IGridList<View> Children => (IGridList<View>)base.Children;

        internal override IList<View> YeniListe() => new GridListesi(this);

        static int[] Konum(BindableObject b) => konumlar.GetValue(b, _ => new[] { 0, 0, 1, 1 });
        public static void SetRow(BindableObject bindable, int value) => Konum(bindable)[0] = value;
        public static int GetRow(BindableObject bindable) => Konum(bindable)[0];
        public static void SetColumn(BindableObject bindable, int value) => Konum(bindable)[1] = value;
        public static int GetColumn(BindableObject bindable) => Konum(bindable)[1];
        public static void SetRowSpan(BindableObject bindable, int value) => Konum(bindable)[2] = value;
        public static void SetColumnSpan(BindableObject bindable, int value) => Konum(bindable)[3] = value;

        public interface IGridList<T> : IList<T> where T : View
        {
            void Add(View view, int left, int top);
        }

        class GridListesi : ElementListesi<View>, IGridList<View>
        {
            public GridListesi(Element sahip) : base(sahip) { }
            public void Add(View view, int left, int top)
            {
                SetColumn(view, left);
                SetRow(view, top);
                Add(view);
            }
        }
    }

    public sealed class RowDefinition
    {
        public GridLength Height { get; set; } = GridLength.Star;
    }

    public sealed class ColumnDefinition
    {
        public GridLength Width { get; set; } = GridLength.Star;
    }

    public sealed class RowDefinitionCollection : List<RowDefinition> { }
    public sealed class ColumnDefinitionCollection : List<ColumnDefinition> { }
}
