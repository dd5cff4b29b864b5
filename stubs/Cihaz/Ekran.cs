// The phone's screen as text: the top page (popup, else modal, else main page) and each visible element on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FrameTimerX;
using Plugin.InputKit.Shared.Controls;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Cihaz
{
    public static class Ekran
    {
        // The page the user sees, and the pages it shows through (navigation, tabs).
        public static Page UstSayfa()
        {
            Page p = (Page)PopupNavigation.Instance.PopupStack.LastOrDefault() ?? Application.Current.UstSayfa;
            while (true)
            {
                if (p is NavigationPage n) p = n.CurrentPage;
                else if (p is TabbedPage t) p = t.CurrentPage;
                else return p;
            }
        }

        public static TabbedPage Sekmeler()
        {
            Page p = Application.Current.UstSayfa;
            while (p is NavigationPage n) p = n.CurrentPage;
            return p as TabbedPage;
        }

        public static string Yaz()
        {
            var sb = new StringBuilder();
            var sayfa = UstSayfa();
            sb.AppendLine("=== ekran: " + sayfa.GetType().Name + (string.IsNullOrEmpty(sayfa.Title) ? "" : " (" + sayfa.Title + ")") + " ===");
            var sekme = Sekmeler();
            if (sekme != null && PopupNavigation.Instance.PopupStack.Count == 0)
                sb.AppendLine("Sekmeler: " + string.Join(" ", sekme.Children.Select(c => c == sekme.CurrentPage ? "[" + c.Title + "]" : c.Title)));
            Ogeler(sayfa, sb, "");
            lock (Android.Widget.Toast.Gosterilenler)
            {
                foreach (var t in Android.Widget.Toast.Gosterilenler) sb.AppendLine("Toast: " + Tek(t));
                Android.Widget.Toast.Gosterilenler.Clear();
            }
            var bildirimler = Plugin.LocalNotifications.CrossLocalNotifications.Current.Gosterilenler;
            lock (bildirimler)
            {
                foreach (var b in bildirimler) sb.AppendLine("Bildirim: " + Tek(b));
                bildirimler.Clear();
            }
            foreach (var u in Application.Uyarilar)
                sb.AppendLine("Uyarı: " + Tek(u.Baslik) + " | " + Tek(u.Mesaj) + " " + (u.Kabul != null ? "[" + u.Kabul + "] " : "") + "[" + u.Iptal + "]");
            return sb.AppendLine("---").ToString();
        }

        static string Tek(string s) => (s ?? "").Replace("\r", "").Replace("\n", " / ");

        // The visible elements below one, in the order they stand.
        public static IEnumerable<Element> Gorunenler(Element e)
        {
            if (e is VisualElement v && !v.IsVisible) yield break;
            yield return e;
            foreach (var c in e.Cocuklar)
                foreach (var g in Gorunenler(c)) yield return g;
        }

        static void Ogeler(Element kok, StringBuilder sb, string girinti)
        {
            foreach (var e in Gorunenler(kok))
            {
                var satir = Tanim(e);
                if (satir != null) sb.AppendLine(girinti + satir);
                if (e is ListView l)
                {
                    int i = 0;
                    foreach (var (oge, gorunum) in l.Satirlar())
                        sb.AppendLine(girinti + "  " + (Equals(oge, l.SelectedItem) ? "*" : "-") + " [" + i++ + "] " + Yazilar(gorunum, oge));
                }
            }
        }

        // Whether one of a list row's texts is the one looked for.
        public static bool SatirdaVar(Element gorunum, object oge, string yazi) => Yazilar(gorunum, oge).Split(" | ").Contains(yazi);

        public static string Yazilar(Element gorunum, object oge) =>
            gorunum == null ? oge?.ToString() : string.Join(" | ", Gorunenler(gorunum).OfType<Label>().Select(x => Tek(x.Text)).Where(x => x != ""));

        static string Ad(Element e) => e.StyleId == null ? "" : " " + e.StyleId;
        static string Pasif(VisualElement e) => e.IsEnabled ? "" : " (pasif)";
        static bool Dokunulur(Element e) => e is View v && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

        static string Tanim(Element e)
        {
            switch (e)
            {
                case Label l:
                    return string.IsNullOrEmpty(l.Text) && !Dokunulur(l) ? null : "Label" + Ad(e) + ": " + Tek(l.Text) + (Dokunulur(l) ? " (dokunulur)" : "");
                case Button b:
                    return "Button" + Ad(e) + ": [" + Tek(b.Text) + "]" + Pasif(b);
                case Entry en:
                    var metin = string.IsNullOrEmpty(en.Text) ? "(" + en.Placeholder + ")" : en.IsPassword ? new string('●', en.Text.Length) : "\"" + en.Text + "\"";
                    return "Entry" + Ad(e) + ": " + metin + Pasif(en) + (en.IsReadOnly ? " (salt okunur)" : "");
                case Switch s:
                    return "Switch" + Ad(e) + ": " + (s.IsToggled ? "açık" : "kapalı") + Pasif(s);
                case CheckBox c:
                    return "CheckBox" + Ad(e) + ": " + (c.IsChecked ? "[x]" : "[ ]") + Pasif(c);
                case Picker p:
                    var ogeler = p.Ogeler().Cast<object>().Select(p.Gosterim).ToList();
                    return "Picker" + Ad(e) + " (" + p.Title + "): " + (p.SelectedIndex >= 0 && p.SelectedIndex < ogeler.Count ? ogeler[p.SelectedIndex] : "-") + " ; seçenekler: " + string.Join("; ", ogeler) + Pasif(p);
                case ListView lv:
                    return "ListView" + Ad(e) + ":";
                case SelectionView sv:
                    var liste = (sv.ItemsSource ?? new object[0]).Cast<object>().Select((o, i) => i == sv.SelectedIndex ? "[" + o + "]" : o?.ToString());
                    return "SelectionView" + Ad(e) + ": " + string.Join("; ", liste) + Pasif(sv);
                case AdvancedSlider a:
                    return "Slider" + Ad(e) + " (" + a.Title + "): " + a.Value + Pasif(a);
                case FrameTimer f:
                    return "Sayaç" + Ad(e) + ": " + (f.Kalan / 60).ToString("00") + ":" + (f.Kalan % 60).ToString("00");
                case ActivityIndicator ai:
                    return ai.IsRunning ? "Yükleniyor" + Ad(e) : null;
                case Image i:
                    return e.StyleId == null && !Dokunulur(i) ? null : "Image" + Ad(e) + " (" + i.Source + ")" + (Dokunulur(i) ? " (dokunulur)" : "");
                case BoxView bv:
                    return Dokunulur(bv) ? "BoxView" + Ad(e) + " (dokunulur)" : null;
                default:
                    return null;
            }
        }
    }
}
