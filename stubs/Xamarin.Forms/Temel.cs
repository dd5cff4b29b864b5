// Stand-in for Xamarin.Forms: BindableObject, bindings, Element tree, name scopes, resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Xamarin.Forms
{
    public sealed class BindableProperty
    {
        public string PropertyName { get; private set; }
        public Type ReturnType { get; private set; }
        public object DefaultValue { get; private set; }

        /// <summary>
        /// Only the name, type and default are kept. defaultBindingMode, validateValue and
        /// propertyChanged are ignored, so no validation or change callback ever runs, unlike
        /// Xamarin.Forms, which calls them.
        /// </summary>
        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null,
            BindingMode defaultBindingMode = BindingMode.OneWay, object validateValue = null, object propertyChanged = null)
        {
            return new BindableProperty { PropertyName = propertyName, ReturnType = returnType, DefaultValue = defaultValue };
        }
    }

    public enum BindingMode { Default, TwoWay, OneWay, OneWayToSource, OneTime }

    public abstract class BindingBase
    {
        public string StringFormat { get; set; }
    }

    public sealed class Binding : BindingBase
    {
        public string Path { get; set; }
        public Binding() { }
        public Binding(string path) { Path = path; }

        // Reads the path from the source; false when the source lacks it (Forms only logs that).
        public bool TryRead(object source, out object value)
        {
            value = source;
            if (source == null) return false;
            if (string.IsNullOrEmpty(Path) || Path == ".") return true;
            foreach (var part in Path.Split('.'))
            {
                if (value == null) return false;
                var p = value.GetType().GetProperty(part);
                if (p == null) return false;
                value = p.GetValue(value);
            }
            if (StringFormat != null) value = string.Format(StringFormat, value);
            return true;
        }
    }

    public class BindableObject : INotifyPropertyChanged
    {
        readonly Dictionary<BindableProperty, object> degerler = new Dictionary<BindableProperty, object>();
        readonly Dictionary<string, Binding> baglar = new Dictionary<string, Binding>();
        object baglam;
        bool baglamVar;

        public event PropertyChangedEventHandler PropertyChanged;

        public object BindingContext
        {
            get => baglamVar ? baglam : UstBaglam;
            set { baglam = value; baglamVar = true; BaglamDegisti(); }
        }

        internal virtual object UstBaglam => null;
        internal virtual IEnumerable<BindableObject> BaglamCocuklari => Enumerable.Empty<BindableObject>();

        internal void BaglamDegisti()
        {
            BaglariUygula();
            OnBindingContextChanged();
            foreach (var c in BaglamCocuklari.ToList())
                if (!c.baglamVar) c.BaglamDegisti();
        }

        protected virtual void OnBindingContextChanged() { }

        public object GetValue(BindableProperty property) => degerler.TryGetValue(property, out var v) ? v : property.DefaultValue;

        /// <summary>
        /// PropertyChanged fires on every call, even for an equal value; Xamarin.Forms raises it
        /// only when the value changes.
        /// </summary>
        public void SetValue(BindableProperty property, object value)
        {
            degerler[property] = value;
            OnPropertyChanged(property.PropertyName);
        }

        public void SetBinding(BindableProperty property, BindingBase binding) => SetBinding(property.PropertyName, binding);

        public void SetBinding(string propertyName, BindingBase binding)
        {
            // Any BindingBase other than Binding fails this cast, while Xamarin.Forms also takes
            // MultiBinding and TemplateBinding.
            baglar[propertyName] = (Binding)binding;
            BaglariUygula();
        }

        /// <summary>
        /// Bindings are read once, when set or when the context changes, and flow only to the
        /// target. A later PropertyChanged on the source updates nothing, unlike Xamarin.Forms,
        /// which follows the source and honours TwoWay.
        /// </summary>
        void BaglariUygula()
        {
            foreach (var b in baglar)
            {
                if (!b.Value.TryRead(BindingContext, out var deger)) continue;
                var p = GetType().GetProperties().First(x => x.Name == b.Key);
                p.SetValue(this, XamlDonusum.Cevir(deger, p.PropertyType));
            }
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected bool Ata<T>(ref T alan, T deger, [CallerMemberName] string ad = null)
        {
            if (EqualityComparer<T>.Default.Equals(alan, deger)) return false;
            alan = deger;
            OnPropertyChanged(ad);
            return true;
        }
    }

    public class Element : BindableObject
    {
        Element ust;
        internal Dictionary<string, object> Adlar; // the name scope of a XAML root

        public Element Parent
        {
            get => ust;
            set { ust = value; if (value != null) BaglamDegisti(); }
        }

        // The platform's renderer for this element, once the page has been shown.
        public object Renderer { get; set; }

        public string StyleId { get; set; }

        internal override object UstBaglam => Parent?.BindingContext;
        internal override IEnumerable<BindableObject> BaglamCocuklari => Cocuklar;

        // The elements below this one, as the device walks them.
        public virtual IEnumerable<Element> Cocuklar => Enumerable.Empty<Element>();

        public T FindByName<T>(string name) where T : class
        {
            for (var e = this; e != null; e = e.Parent)
                if (e.Adlar != null)
                    return e.Adlar.TryGetValue(name, out var o) ? o as T : null;
            return null;
        }

        public object FindByName(string name) => FindByName<object>(name);
    }

    public static class NameScopeExtensions
    {
        public static T FindByName<T>(this Element element, string name) where T : class => element.FindByName<T>(name);
    }

    // A list whose items become children of its owner.
    public class ElementListesi<T> : ObservableCollection<T> where T : Element
    {
        readonly Element sahip;
        public ElementListesi(Element sahip) { this.sahip = sahip; }

        protected override void InsertItem(int index, T item)
        {
            if (Contains(item)) { index = Math.Min(index, Count - 1); Remove(item); }
            base.InsertItem(index, item);
            item.Parent = sahip;
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            item.Parent = sahip;
        }
    }

    public class ResourceDictionary : Dictionary<string, object>
    {
        /// <summary>
        /// Implicit styles are keyed by the short type name, or by a new Guid when there is no
        /// TargetType; Xamarin.Forms keys them by the type's full name.
        /// </summary>
        public void Add(Style style) => this[style.TargetType?.Name ?? Guid.NewGuid().ToString()] = style;
    }

    [ContentProperty("Setters")]
    public class Style
    {
        public Style() { }
        public Style(Type targetType) { TargetType = targetType; }
        public Type TargetType { get; set; }
        public IList<Setter> Setters { get; } = new List<Setter>();
    }

    public class Setter
    {
        public string Property { get; set; }
        public object Value { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public string Name { get; }
        public ContentPropertyAttribute(string name) { Name = name; }
    }

    public abstract class Behavior : BindableObject
    {
        internal abstract void Bagla(BindableObject o);
    }

    public abstract class Behavior<T> : Behavior where T : BindableObject
    {
        protected virtual void OnAttachedTo(T bindable) { }
        protected virtual void OnDetachingFrom(T bindable) { }
        internal override void Bagla(BindableObject o) => OnAttachedTo((T)o);
    }

    public class DataTemplate
    {
        readonly Func<object> yapici;
        public DataTemplate(Func<object> loadTemplate) { yapici = loadTemplate; }
        public object CreateContent() => yapici();
    }

    public static class DependencyService
    {
        static readonly Dictionary<Type, object> ornekler = new Dictionary<Type, object>();

        public static T Get<T>() where T : class
        {
            lock (ornekler)
            {
                if (ornekler.TryGetValue(typeof(T), out var o)) return (T)o;
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                    foreach (var d in asm.GetCustomAttributes<DependencyAttribute>())
                        if (typeof(T).IsAssignableFrom(d.Implementor))
                            return (T)(ornekler[typeof(T)] = Activator.CreateInstance(d.Implementor, true));
                return null;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class DependencyAttribute : Attribute
    {
        public Type Implementor { get; }
        public DependencyAttribute(Type implementorType) { Implementor = implementorType; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : Attribute
    {
        public Type Handler { get; }
        public Type Target { get; }
        public ExportRendererAttribute(Type handler, Type target) { Handler = handler; Target = target; }
    }

    public static class MessagingCenter
    {
        static readonly List<(WeakReference abone, string mesaj, Type tip, Delegate cb)> aboneler = new List<(WeakReference, string, Type, Delegate)>();

        /// <summary>
        /// source is ignored, so the callback gets the message from every sender; Xamarin.Forms
        /// delivers only the messages sent by that source.
        /// </summary>
        public static void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback, TSender source = null) where TSender : class
        {
            lock (aboneler) aboneler.Add((new WeakReference(subscriber), message, typeof(TSender), callback));
        }

        public static void Unsubscribe<TSender>(object subscriber, string message) where TSender : class
        {
            lock (aboneler) aboneler.RemoveAll(a => a.abone.Target == subscriber && a.mesaj == message && a.tip == typeof(TSender));
        }

        public static void Send<TSender>(TSender sender, string message) where TSender : class
        {
            List<Delegate> hedef;
            lock (aboneler) hedef = aboneler.Where(a => a.mesaj == message && a.tip.IsAssignableFrom(typeof(TSender)) && a.abone.IsAlive).Select(a => a.cb).ToList();
            foreach (var cb in hedef) cb.DynamicInvoke(sender);
        }
    }
}
