// Stand-in for Xamarin.Forms.Xaml: LoadFromXaml builds a page's element tree from its embedded .xaml at run time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Xamarin.Forms.Xaml
{
    public enum XamlCompilationOptions { Skip = 1, Compile = 2 }

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class, Inherited = false)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions) { XamlCompilationOptions = xamlCompilationOptions; }
        public XamlCompilationOptions XamlCompilationOptions { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class XamlFilePathAttribute : Attribute
    {
        public XamlFilePathAttribute(string filePath = "") { FilePath = filePath; }
        public string FilePath { get; }
    }

    public class XamlParseException : Exception
    {
        public XamlParseException(string message) : base(message) { }
    }

    public static class Extensions
    {
        public static TXaml LoadFromXaml<TXaml>(this TXaml view, Type callingType)
        {
            new XamlYukleyici(view, callingType).Yukle();
            return view;
        }
    }

    sealed class XamlYukleyici
    {
        const string FormsNs = "http://xamarin.com/schemas/2014/forms";
        const string XNs = "http://schemas.microsoft.com/winfx/2009/xaml";
        static readonly Dictionary<string, XDocument> belgeler = new Dictionary<string, XDocument>();

        // Style-only attributes: accepted and ignored where the stand-in has no such property.
        static readonly HashSet<string> susuz = new HashSet<string> {
            "FontSize", "FontAttributes", "TextColor", "PlaceholderColor", "HorizontalTextAlignment", "VerticalTextAlignment",
            "XAlign", "YAlign", "ClearButtonVisibility", "ReturnType", "CornerRadius", "BorderColor", "HasShadow", "Aspect",
            "LineBreakMode", "TextTransform", "OnColor", "ThumbColor", "Color", "Padding", "Margin", "Spacing",
            "ClockFontSize", "ClockFontAttributes", "Keyboard" };

        readonly object kok;
        readonly Type tip;
        readonly Dictionary<string, object> kaynaklar = new Dictionary<string, object>();

        public XamlYukleyici(object kok, Type tip) { this.kok = kok; this.tip = tip; }

        static XDocument Belge(Type tip)
        {
            lock (belgeler)
            {
                if (!belgeler.ContainsKey(tip.FullName))
                    foreach (var ad in tip.Assembly.GetManifestResourceNames().Where(n => n.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase)))
                    {
                        using var s = tip.Assembly.GetManifestResourceStream(ad);
                        var d = XDocument.Load(s);
                        var sinif = (string)d.Root.Attribute(XName.Get("Class", XNs));
                        if (sinif != null) belgeler[sinif] = d;
                    }
                return belgeler.TryGetValue(tip.FullName, out var b) ? b : throw new XamlParseException("XAML bulunamadı: " + tip.FullName);
            }
        }

        public void Yukle()
        {
            var adlar = new Dictionary<string, object>();
            if (kok is Element e) e.Adlar = adlar;
            Doldur(kok, Belge(tip).Root, adlar);
        }

        Type TipBul(XNamespace ns, string ad)
        {
            string clr;
            if (ns == FormsNs) clr = "Xamarin.Forms";
            else if (ns.NamespaceName.StartsWith("clr-namespace:")) clr = ns.NamespaceName.Substring(14).Split(';')[0];
            else throw new XamlParseException("Bilinmeyen XAML ad alanı: " + ns);
            var tam = clr + "." + ad;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies().Prepend(tip.Assembly))
            {
                var t = asm.GetType(tam);
                if (t != null) return t;
            }
            throw new XamlParseException("XAML öğesinin tipi yok: " + tam);
        }

        object Yarat(XElement el, Dictionary<string, object> adlar)
        {
            if (el.Name.Namespace == XNs)
            {
                switch (el.Name.LocalName)
                {
                    case "String": return el.Value;
                    case "Array":
                        var ogeTip = (Type)Isaret((string)el.Attribute("Type"), typeof(Type), el, null, null);
                        var ogeler = el.Elements().Select(c => Yarat(c, adlar)).ToList();
                        var dizi = Array.CreateInstance(ogeTip, ogeler.Count);
                        for (int i = 0; i < ogeler.Count; i++) dizi.SetValue(ogeler[i], i);
                        return dizi;
                    default: throw new XamlParseException("Desteklenmeyen x: öğesi: " + el.Name.LocalName);
                }
            }
            var t = TipBul(el.Name.Namespace, el.Name.LocalName);
            if (t == typeof(DataTemplate))
            {
                var icerik = el.Elements().Single();
                return new DataTemplate(() => Yarat(icerik, new Dictionary<string, object>()));
            }
            var o = Activator.CreateInstance(t);
            Doldur(o, el, adlar);
            return o;
        }

        void Doldur(object o, XElement el, Dictionary<string, object> adlar)
        {
            foreach (var a in el.Attributes())
            {
                if (a.IsNamespaceDeclaration) continue;
                var ns = a.Name.Namespace;
                if (ns == XNs)
                {
                    if (a.Name.LocalName == "Name")
                    {
                        adlar[a.Value] = o;
                        if (o is Element e) e.StyleId = a.Value;
                    }
                    continue;
                }
                if (ns != XNamespace.None && ns != FormsNs && !ns.NamespaceName.StartsWith("clr-namespace:")) continue; // d:, mc:
                if (a.Name.LocalName.Contains('.'))
                {
                    Ekli(o, a, el);
                    continue;
                }
                Ata(o, a.Name.LocalName, a.Value, el);
            }

            foreach (var c in el.Elements())
            {
                if (c.Name.LocalName.Contains('.'))
                {
                    var ad = c.Name.LocalName.Substring(c.Name.LocalName.IndexOf('.') + 1);
                    OzellikOgesi(o, ad, c.Elements().ToList(), adlar);
                }
                else
                {
                    var ca = o.GetType().GetCustomAttribute<ContentPropertyAttribute>(true)
                        ?? throw new XamlParseException(o.GetType().Name + " içerik almaz: " + c.Name.LocalName);
                    OzellikOgesi(o, ca.Name, new List<XElement> { c }, adlar);
                }
            }
        }

        void OzellikOgesi(object o, string ad, List<XElement> cocuklar, Dictionary<string, object> adlar)
        {
            var p = Ozellik(o.GetType(), ad) ?? throw new XamlParseException(o.GetType().Name + " tipinde özellik yok: " + ad);
            var mevcut = p.GetValue(o);
            if (mevcut is ResourceDictionary rd && !(cocuklar.Count == 1 && cocuklar[0].Name.LocalName == "ResourceDictionary"))
            {
                KaynakEkle(rd, cocuklar, adlar);
                return;
            }
            if (mevcut is IList liste && !(mevcut is Array))
            {
                foreach (var c in cocuklar) liste.Add(Yarat(c, adlar));
                return;
            }
            if (cocuklar.Count == 1 && cocuklar[0].Name.LocalName == "ResourceDictionary" && p.PropertyType == typeof(ResourceDictionary))
            {
                var yeni = new ResourceDictionary();
                KaynakEkle(yeni, cocuklar[0].Elements().ToList(), adlar);
                p.SetValue(o, yeni);
                return;
            }
            p.SetValue(o, Yarat(cocuklar.Single(), adlar));
        }

        void KaynakEkle(ResourceDictionary rd, List<XElement> cocuklar, Dictionary<string, object> adlar)
        {
            foreach (var c in cocuklar)
            {
                var deger = Yarat(c, adlar);
                var anahtar = (string)c.Attribute(XName.Get("Key", XNs));
                if (anahtar != null) { rd[anahtar] = deger; kaynaklar[anahtar] = deger; }
                else if (deger is Style s) rd.Add(s);
                else throw new XamlParseException("Kaynak için x:Key gerekli: " + c.Name.LocalName);
            }
        }

        static PropertyInfo Ozellik(Type t, string ad) => t.GetProperties().FirstOrDefault(p => p.Name == ad);

        void Ekli(object o, XAttribute a, XElement el)
        {
            var parca = a.Name.LocalName.Split('.');
            var sahip = TipBul(a.Name.Namespace == XNamespace.None ? el.GetDefaultNamespace() : a.Name.Namespace, parca[0]);
            var m = sahip.GetMethod("Set" + parca[1], BindingFlags.Public | BindingFlags.Static)
                ?? throw new XamlParseException("Ekli özellik yok: " + a.Name.LocalName);
            var hedef = m.GetParameters()[1].ParameterType;
            m.Invoke(null, new[] { o, Deger(a.Value, hedef, el, o, null) });
        }

        void Ata(object o, string ad, string metin, XElement el)
        {
            var t = o.GetType();
            var olay = t.GetEvent(ad);
            if (olay != null)
            {
                var yontem = kok.GetType().GetMethod(metin, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                    ?? throw new XamlParseException(kok.GetType().Name + " sayfasında işleyici yok: " + metin);
                olay.AddEventHandler(o, yontem.IsStatic ? Delegate.CreateDelegate(olay.EventHandlerType, yontem) : Delegate.CreateDelegate(olay.EventHandlerType, kok, yontem));
                return;
            }
            var p = Ozellik(t, ad);
            if (p == null || !p.CanWrite)
            {
                // Listed style attributes that have no writable property here are skipped
                // silently, whereas Forms reports an unknown property in XAML as a parse error.
                if (susuz.Contains(ad)) return;
                throw new XamlParseException(t.Name + " tipinde özellik yok: " + ad);
            }
            var deger = Deger(metin, p.PropertyType, el, o, ad);
            if (deger is Binding b && !typeof(BindingBase).IsAssignableFrom(p.PropertyType)) ((BindableObject)o).SetBinding(ad, b);
            else p.SetValue(o, deger);
        }

        object Deger(string metin, Type hedef, XElement el, object o, string ad)
        {
            if (metin.StartsWith("{") && !metin.StartsWith("{}")) return Isaret(metin, hedef, el, o, ad);
            return XamlDonusum.Cevir(metin, hedef, ad);
        }

        // Markup extensions: Binding, StaticResource, OnIdiom, OnPlatform, x:Type.
        object Isaret(string metin, Type hedef, XElement el, object o, string ad)
        {
            var ic = metin.Trim().TrimStart('{').TrimEnd('}').Trim();
            var bosluk = ic.IndexOf(' ');
            var tur = bosluk < 0 ? ic : ic.Substring(0, bosluk);
            var arg = bosluk < 0 ? "" : ic.Substring(bosluk + 1).Trim();
            var ozellikler = new Dictionary<string, string>();
            string konumlu = null;
            foreach (var parca in BolArgumanlar(arg))
            {
                var esit = parca.IndexOf('=');
                if (esit < 0) konumlu = parca.Trim();
                else ozellikler[parca.Substring(0, esit).Trim()] = parca.Substring(esit + 1).Trim().Trim('\'');
            }
            switch (tur)
            {
                case "Binding":
                    // Only the path, from the positional argument or Path=, and StringFormat are
                    // read; Mode, Converter, Source and the other Binding options are dropped,
                    // unlike Forms.
                    var b = new Binding(konumlu ?? (ozellikler.TryGetValue("Path", out var yol) ? yol : "."));
                    if (ozellikler.TryGetValue("StringFormat", out var bicim)) b.StringFormat = bicim;
                    return b;
                case "StaticResource":
                    // Only keys declared in this page's own XAML resources are found; Forms would
                    // also search parent elements and the application's resources.
                    return kaynaklar.TryGetValue(konumlu, out var k) ? k : throw new XamlParseException("Kaynak yok: " + konumlu);
                case "OnIdiom":
                    // Any idiom other than Tablet is treated as Phone, and with no value for it
                    // the result is null, where Forms would fall back to the Default value.
                    var deyim = Device.Idiom == TargetIdiom.Tablet ? "Tablet" : "Phone";
                    return ozellikler.TryGetValue(deyim, out var d) ? XamlDonusum.Cevir(d, hedef, ad) : null;
                case "OnPlatform":
                    // The Android value is always taken, whatever the device, and null if there is
                    // none; Forms picks the value by Device.RuntimePlatform.
                    return ozellikler.TryGetValue("Android", out var p) ? XamlDonusum.Cevir(p, hedef, ad) : null;
                case "x:Type":
                    var ikiNokta = konumlu.IndexOf(':');
                    if (ikiNokta < 0) return TipBul(FormsNs, konumlu);
                    var on = konumlu.Substring(0, ikiNokta);
                    var yerel = konumlu.Substring(ikiNokta + 1);
                    var ns = el.GetNamespaceOfPrefix(on);
                    if (ns == XNs) return yerel == "String" ? typeof(string) : yerel == "Int32" ? typeof(int) : yerel == "Object" ? typeof(object) : throw new XamlParseException("x:Type " + yerel);
                    return TipBul(ns, yerel);
                default:
                    throw new XamlParseException("Desteklenmeyen işaretleme: " + tur);
            }
        }

        static IEnumerable<string> BolArgumanlar(string arg)
        {
            int derinlik = 0, bas = 0;
            bool tirnak = false;
            for (int i = 0; i < arg.Length; i++)
            {
                var c = arg[i];
                if (c == '\'') tirnak = !tirnak;
                else if (c == '{') derinlik++;
                else if (c == '}') derinlik--;
                else if (c == ',' && derinlik == 0 && !tirnak) { yield return arg.Substring(bas, i - bas); bas = i + 1; }
            }
            if (arg.Length > bas) yield return arg.Substring(bas);
        }
    }
}

namespace Xamarin.Forms
{
    // The string conversions that Forms' type converters make for XAML attributes and bindings.
    public static class XamlDonusum
    {
        /// <summary>
        /// Sizes are fixed for every platform and control; in Forms named font sizes depend on the
        /// platform and the element.
        /// </summary>
        public static double AdliBoyut(string ad)
        {
            switch (ad)
            {
                case "Micro": return 10;
                case "Small": return 14;
                case "Medium": return 17;
                case "Large": return 22;
                case "Default": case "Body": return 14;
                case "Title": return 24;
                default: return -1;
            }
        }

        static double[] Sayilar(string s) => s.Split(',').Select(x => x.Trim() == "AutoSize" ? -1 : double.Parse(x, CultureInfo.InvariantCulture)).ToArray();

        public static object Cevir(object deger, Type hedef, string ad = null)
        {
            if (deger == null) return hedef.IsValueType ? Activator.CreateInstance(hedef) : null;
            if (hedef.IsInstanceOfType(deger)) return deger;
            hedef = Nullable.GetUnderlyingType(hedef) ?? hedef;
            if (hedef == typeof(string)) return deger.ToString();
            if (!(deger is string s))
            {
                if (hedef == typeof(ImageSource)) return ImageSource.FromFile(deger.ToString());
                return Convert.ChangeType(deger, hedef, CultureInfo.InvariantCulture);
            }
            s = s.Trim();
            if (hedef == typeof(double) && AdliBoyut(s) >= 0) return AdliBoyut(s);
            if (hedef.IsEnum) return Enum.Parse(hedef, s.Replace('|', ','), true);
            if (hedef == typeof(Color)) return s.StartsWith("#") ? Color.FromHex(s) : Color.FromName(s);
            if (hedef == typeof(ImageSource)) return ImageSource.FromFile(s);
            if (hedef == typeof(Type)) return Type.GetType("Xamarin.Forms." + s) ?? throw new Xaml.XamlParseException("Tip yok: " + s);
            if (hedef == typeof(Keyboard)) return typeof(Keyboard).GetProperty(s).GetValue(null);
            if (hedef == typeof(LayoutOptions)) return typeof(LayoutOptions).GetField(s).GetValue(null);
            if (hedef == typeof(Thickness))
            {
                var n = Sayilar(s);
                return n.Length == 1 ? new Thickness(n[0]) : n.Length == 2 ? new Thickness(n[0], n[1]) : new Thickness(n[0], n[1], n[2], n[3]);
            }
            if (hedef == typeof(Rectangle)) { var n = Sayilar(s); return new Rectangle(n[0], n[1], n[2], n[3]); }
            if (hedef == typeof(GridLength))
            {
                if (s == "Auto") return GridLength.Auto;
                if (s.EndsWith("*")) return new GridLength(s == "*" ? 1 : double.Parse(s.TrimEnd('*'), CultureInfo.InvariantCulture), GridUnitType.Star);
                return new GridLength(double.Parse(s, CultureInfo.InvariantCulture));
            }
            if (hedef == typeof(object)) return s;
            return Convert.ChangeType(s, hedef, CultureInfo.InvariantCulture);
        }
    }
}
