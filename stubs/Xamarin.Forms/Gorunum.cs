// Stand-in for Xamarin.Forms: VisualElement, View and the controls that JaldeNo Mobil's pages use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Xamarin.Forms
{
    public class VisualElement : Element
    {
        bool gorunur = true, etkin = true;
        Color arkaPlan = Color.Default;
        public bool IsVisible { get => gorunur; set => Ata(ref gorunur, value); }
        public bool IsEnabled { get => etkin; set => Ata(ref etkin, value); }
        public Color BackgroundColor { get => arkaPlan; set => Ata(ref arkaPlan, value); }
        public double WidthRequest { get; set; } = -1;
        public double HeightRequest { get; set; } = -1;
        public ResourceDictionary Resources { get; set; } = new ResourceDictionary();
        public IList<Behavior> Behaviors { get; }

        public VisualElement()
        {
            Behaviors = new DavranisListesi(this);
        }

        class DavranisListesi : System.Collections.ObjectModel.Collection<Behavior>
        {
            readonly BindableObject sahip;
            public DavranisListesi(BindableObject sahip) { this.sahip = sahip; }
            /// <summary>
            /// Only insertion is hooked, handing the owner to Bagla, so removing or clearing a
            /// behavior detaches nothing, unlike Forms, which calls OnDetachingFrom when a behavior
            /// leaves the list.
            /// </summary>
            protected override void InsertItem(int index, Behavior item) { base.InsertItem(index, item); item.Bagla(sahip); }
        }
    }

    public class View : VisualElement
    {
        public LayoutOptions HorizontalOptions { get; set; } = LayoutOptions.Fill;
        public LayoutOptions VerticalOptions { get; set; } = LayoutOptions.Fill;
        public Thickness Margin { get; set; }
        public IList<IGestureRecognizer> GestureRecognizers { get; } = new List<IGestureRecognizer>();
    }

    public interface IGestureRecognizer { }

    public sealed class TapGestureRecognizer : BindableObject, IGestureRecognizer
    {
        public int NumberOfTapsRequired { get; set; } = 1;
        public event EventHandler Tapped;
        public void SendTapped(View sender) => Tapped?.Invoke(sender, EventArgs.Empty);
    }

    public enum FontAttributes { None = 0, Bold = 1, Italic = 2 }
    public enum TextAlignment { Start, Center, End }
    public enum LineBreakMode { NoWrap, WordWrap, CharacterWrap, HeadTruncation, TailTruncation, MiddleTruncation }
    public enum TextTransform { None, Default, Lowercase, Uppercase }
    public enum ClearButtonVisibility { Never, WhileEditing }
    public enum ReturnType { Default, Done, Go, Next, Search, Send }
    public enum Aspect { AspectFit, AspectFill, Fill }
    public enum StackOrientation { Vertical, Horizontal }

    public class Keyboard
    {
        readonly string ad;
        Keyboard(string ad) { this.ad = ad; }
        public static Keyboard Default { get; } = new Keyboard("Default");
        public static Keyboard Plain { get; } = new Keyboard("Plain");
        public static Keyboard Text { get; } = new Keyboard("Text");
        public static Keyboard Email { get; } = new Keyboard("Email");
        public static Keyboard Numeric { get; } = new Keyboard("Numeric");
        public static Keyboard Telephone { get; } = new Keyboard("Telephone");
        public override string ToString() => ad;
    }

    public static class Device
    {
        public static TargetIdiom Idiom { get; set; } = TargetIdiom.Phone;
        public static void StartTimer(TimeSpan interval, Func<bool> callback) => Internals.MainLoop.Current.StartTimer(interval, callback);
        public static void BeginInvokeOnMainThread(Action action) => Internals.MainLoop.Current.Post(_ => action(), null);
    }

    public enum TargetIdiom { Unsupported, Phone, Tablet, Desktop, TV, Watch }

    public class Label : View
    {
        string yazi;
        public string Text { get => yazi; set => Ata(ref yazi, value); }
        public Color TextColor { get; set; } = Color.Default;
        public double FontSize { get; set; }
        public FontAttributes FontAttributes { get; set; }
        public TextAlignment HorizontalTextAlignment { get; set; }
        public TextAlignment VerticalTextAlignment { get; set; }
        public Thickness Padding { get; set; }
    }

    public class Button : View
    {
        string yazi;
        public string Text { get => yazi; set => Ata(ref yazi, value); }
        public Color TextColor { get; set; } = Color.Default;
        public Color BorderColor { get; set; } = Color.Default;
        public double FontSize { get; set; }
        public int CornerRadius { get; set; }
        public Thickness Padding { get; set; }
        public event EventHandler Clicked;
        public void SendClicked() { if (IsEnabled) Clicked?.Invoke(this, EventArgs.Empty); }
    }

    public class InputView : View
    {
        string yazi;
        public string Text
        {
            get => yazi;
            set
            {
                var eski = yazi;
                if (!Ata(ref yazi, value)) return;
                TextChanged?.Invoke(this, new TextChangedEventArgs(eski, value));
            }
        }
        public Color TextColor { get; set; } = Color.Default;
        public Keyboard Keyboard { get; set; } = Keyboard.Default;
        public int MaxLength { get; set; } = int.MaxValue;
        public bool IsReadOnly { get; set; }
        public string Placeholder { get; set; }
        public double FontSize { get; set; }
        public event EventHandler<TextChangedEventArgs> TextChanged;
    }

    public class Entry : InputView
    {
        public bool IsPassword { get; set; }
        public TextAlignment HorizontalTextAlignment { get; set; }
        public TextAlignment VerticalTextAlignment { get; set; }
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(string oldTextValue, string newTextValue) { OldTextValue = oldTextValue; NewTextValue = newTextValue; }
        public string OldTextValue { get; }
        public string NewTextValue { get; }
    }

    public class Switch : View
    {
        bool acik;
        public bool IsToggled
        {
            get => acik;
            set { if (Ata(ref acik, value)) Toggled?.Invoke(this, new ToggledEventArgs(value)); }
        }
        public event EventHandler<ToggledEventArgs> Toggled;
    }

    public class ToggledEventArgs : EventArgs
    {
        public ToggledEventArgs(bool value) { Value = value; }
        public bool Value { get; }
    }

    public class CheckBox : View
    {
        bool secili;
        public bool IsChecked
        {
            get => secili;
            set { if (Ata(ref secili, value)) CheckedChanged?.Invoke(this, new CheckedChangedEventArgs(value)); }
        }
        public Color Color { get; set; }
        public event EventHandler<CheckedChangedEventArgs> CheckedChanged;
    }

    public class CheckedChangedEventArgs : EventArgs
    {
        public CheckedChangedEventArgs(bool value) { Value = value; }
        public bool Value { get; }
    }

    public class Image : View
    {
        ImageSource kaynak;
        public ImageSource Source { get => kaynak; set => Ata(ref kaynak, value); }
        public Aspect Aspect { get; set; }
    }

    public class ImageSource
    {
        public string Dosya { get; private set; }
        public static ImageSource FromFile(string file) => new FileImageSource { Dosya = file };
        /// <summary>
        /// Every non-null string becomes a file source here, even an absolute http address, where
        /// Forms turns an absolute non-file URI into a UriImageSource and only other strings into a
        /// FileImageSource.
        /// </summary>
        public static implicit operator ImageSource(string file) => file == null ? null : FromFile(file);
        public override string ToString() => Dosya;
    }

    public sealed class FileImageSource : ImageSource
    {
        public string File => Dosya;
        public static implicit operator FileImageSource(string file) => file == null ? null : (FileImageSource)FromFile(file);
    }

    public class BoxView : View
    {
        public Color Color { get; set; }
    }

    public class ActivityIndicator : View
    {
        bool calisiyor;
        public bool IsRunning { get => calisiyor; set => Ata(ref calisiyor, value); }
        public Color Color { get; set; }
    }

    public class Picker : View
    {
        IList kaynak;
        int sira = -1;
        public string Title { get; set; }
        public double FontSize { get; set; }
        public FontAttributes FontAttributes { get; set; }
        public Color TextColor { get; set; }
        public BindingBase ItemDisplayBinding { get; set; }

        public IList ItemsSource
        {
            get => kaynak;
            set { kaynak = value; SelectedIndex = -1; }
        }

        public int SelectedIndex
        {
            get => sira;
            set
            {
                if (!Ata(ref sira, value)) return;
                OnPropertyChanged(nameof(SelectedItem));
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public object SelectedItem
        {
            get { var l = Ogeler(); return sira >= 0 && sira < l.Count ? l[sira] : null; }
            set => SelectedIndex = Ogeler().IndexOf(value);
        }

        public IList Ogeler() => kaynak ?? new object[0];

        public string Gosterim(object oge)
        {
            if (ItemDisplayBinding is Binding b && b.TryRead(oge, out var v)) return v?.ToString();
            return oge?.ToString();
        }

        public event EventHandler SelectedIndexChanged;
    }

    public class ListView : View
    {
        IEnumerable kaynak;
        object secili;
        public bool HasUnevenRows { get; set; }
        public DataTemplate ItemTemplate { get; set; }
        public object Header { get; set; }

        public IEnumerable ItemsSource
        {
            get => kaynak;
            set { kaynak = value; OnPropertyChanged(); }
        }

        public object SelectedItem
        {
            get => secili;
            set
            {
                if (Equals(secili, value)) return;
                secili = value;
                OnPropertyChanged();
                ItemSelected?.Invoke(this, new SelectedItemChangedEventArgs(value, value == null || kaynak == null ? -1 : kaynak.Cast<object>().ToList().IndexOf(value)));
            }
        }

        public override IEnumerable<Element> Cocuklar => Header is Element e ? new[] { e } : Enumerable.Empty<Element>();

        // Each item made from the template, bound to the item, as the list shows it.
        public IEnumerable<(object oge, Element gorunum)> Satirlar()
        {
            if (kaynak == null) yield break;
            foreach (var oge in kaynak)
            {
                Element g = null;
                if (ItemTemplate != null)
                {
                    g = (Element)ItemTemplate.CreateContent();
                    g.Parent = this;
                    g.BindingContext = oge;
                }
                yield return (oge, g);
            }
        }

        public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;
    }

    public class SelectedItemChangedEventArgs : EventArgs
    {
        public SelectedItemChangedEventArgs(object selectedItem, int selectedItemIndex) { SelectedItem = selectedItem; SelectedItemIndex = selectedItemIndex; }
        public object SelectedItem { get; }
        public int SelectedItemIndex { get; }
    }

    public class Cell : Element { }

    [ContentProperty("View")]
    public class ViewCell : Cell
    {
        View gorunum;
        public View View { get => gorunum; set { gorunum = value; value.Parent = this; } }
        public override IEnumerable<Element> Cocuklar => gorunum == null ? Enumerable.Empty<Element>() : new Element[] { gorunum };
    }
}
