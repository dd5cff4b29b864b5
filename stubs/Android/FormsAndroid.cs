// Stand-in for the Android-only parts of the packages: Xamarin.Forms.Platform.Android (the activity that hosts
// the app and the renderers), Xamarin.Essentials.Platform, Rg.Plugins.Popup.Popup, Google Ads and Plugin.CurrentActivity.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.OS;
using Xamarin.Forms;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }
        public static void Init(Context activity, Bundle bundle) { IsInitialized = true; }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color self) =>
            self.IsDefault ? global::Android.Graphics.Color.Transparent
            : new global::Android.Graphics.Color((int)(self.R * 255), (int)(self.G * 255), (int)(self.B * 255), (int)(self.A * 255));
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement) { OldElement = oldElement; NewElement = newElement; }
        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public interface IVisualElementRenderer
    {
        void SetElement(VisualElement element);
    }

    public abstract class ViewRenderer<TView, TNativeView> : IVisualElementRenderer where TView : View where TNativeView : global::Android.Views.View, new()
    {
        protected ViewRenderer(Context context) { Context = context; }
        public Context Context { get; }
        public TView Element { get; private set; }
        public TNativeView Control { get; private set; }

        public void SetElement(VisualElement element)
        {
            var eski = Element;
            Element = (TView)element;
            // The native control exists before OnElementChanged runs, while in Xamarin.Forms
            // Control stays null until the renderer sets its own.
            Control = new TNativeView();
            Element.Renderer = this;
            Element.PropertyChanged += (s, e) => OnElementPropertyChanged(s, e);
            OnElementChanged(new ElementChangedEventArgs<TView>(eski, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e) { }
        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { }
    }

    public class LabelRenderer : ViewRenderer<Label, global::Android.Views.View>
    {
        public LabelRenderer(Context context) : base(context) { }
    }

    public class ButtonRenderer : ViewRenderer<Button, global::Android.Views.View>
    {
        public ButtonRenderer(Context context) : base(context) { }
        [Obsolete("This constructor is obsolete as of version 2.5. Please use ButtonRenderer(Context) instead.")]
        public ButtonRenderer() : base(global::Android.App.Application.Context) { }
    }

    public class EntryRenderer : ViewRenderer<Entry, global::Android.Views.View>
    {
        public EntryRenderer(Context context) : base(context) { }
    }

    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        Dictionary<Type, Type> cizerler;

        protected override void OnCreate(Bundle savedInstanceState) { }

        // Shows the app's MainPage on the device; each page shown gets the renderers its elements are exported for.
        protected void LoadApplication(Application application)
        {
            cizerler = new Dictionary<Type, Type>();
            // Only renderers exported by the activity's own assembly are found.
            foreach (var a in GetType().Assembly.GetCustomAttributes<ExportRendererAttribute>()) cizerler[a.Handler] = a.Target;
            Application.Gosterildi += Ciz;
            Application.Current = application;
            if (application.MainPage != null) Ciz(application.MainPage);
        }

        void Ciz(Element e)
        {
            if (e is VisualElement v && v.Renderer == null)
            {
                Type tip = null;
                for (var t = e.GetType(); t != null && tip == null; t = t.BaseType) cizerler.TryGetValue(t, out tip);
                // An element with no exported renderer in its type chain gets none in this stub,
                // while Xamarin.Forms gives it a default renderer.
                if (tip != null)
                {
                    var ctor = tip.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, new[] { typeof(Context) });
                    var r = (IVisualElementRenderer)(ctor != null ? ctor.Invoke(new object[] { this }) : Activator.CreateInstance(tip, true));
                    r.SetElement(v);
                }
            }
            foreach (var c in e.Cocuklar.ToList()) Ciz(c);
        }
    }
}

namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static void Init(global::Android.App.Activity activity, Bundle bundle) { }
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, global::Android.Content.PM.Permission[] grantResults) { }
    }
}

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        public static void Init(Context context, Bundle bundle) { }
    }
}

namespace Android.Gms.Ads
{
    // Google Mobile Ads: no ad service here, so nothing is loaded.
    public static class MobileAds
    {
        public static void Initialize(Context context) { }
    }
}

namespace Plugin.CurrentActivity
{
    public class CurrentActivity
    {
        public global::Android.App.Activity Activity { get; set; }
    }

    public static class CrossCurrentActivity
    {
        public static CurrentActivity Current { get; } = new CurrentActivity();
    }
}
