// Stand-in for Xamarin.Forms layouts: no measuring or drawing, only the tree and the attached values.
using System;
using System.Collections.Generic;
using System.Linq;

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
    }

    public class RelativeLayout : Layout<View> { }

    public enum AbsoluteLayoutFlags { None = 0, XProportional = 1, YProportional = 2, WidthProportional = 4, HeightProportional = 8, PositionProportional = 3, SizeProportional = 12, All = 15 }

    // Positions only: the stand-in lays nothing out, so the values are accepted and dropped.
    public class AbsoluteLayout : Layout<View>
    {
        public static void SetLayoutBounds(BindableObject bindable, Rectangle bounds) { }
        public static void SetLayoutFlags(BindableObject bindable, AbsoluteLayoutFlags flags) { }
    }

    public class Grid : Layout<View>
    {
        public RowDefinitionCollection RowDefinitions { get; set; } = new RowDefinitionCollection();
        public ColumnDefinitionCollection ColumnDefinitions { get; set; } = new ColumnDefinitionCollection();
        public new IGridList<View> Children => (IGridList<View>)base.Children;

        internal override IList<View> YeniListe() => new GridListesi(this);

        // Cells only place a view: accepted and dropped, as nothing is laid out.
        public static void SetRow(BindableObject bindable, int value) { }
        public static void SetColumn(BindableObject bindable, int value) { }
        public static void SetColumnSpan(BindableObject bindable, int value) { }

        public interface IGridList<T> : IList<T> where T : View
        {
            void Add(View view, int left, int top);
        }

        class GridListesi : ElementListesi<View>, IGridList<View>
        {
            public GridListesi(Element sahip) : base(sahip) { }
            /// <summary>
            /// Left and top are ignored, so the view is only appended; Forms' Grid would also set
            /// its column and row.
            /// </summary>
            public void Add(View view, int left, int top) => Add(view);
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
