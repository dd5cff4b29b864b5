// The phone's commands, one a line: ekran, yaz, dokun, sec, ac, kapat, cevap, sekme, geri, bekle, ucak, cikis.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using Plugin.InputKit.Shared.Controls;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Cihaz
{
    public static class Komut
    {
        // Runs one command; false when the app has closed. sure: the seconds the step takes on the phone's clock.
        public static bool Calistir(string satir, ref double sure)
        {
            var parca = satir.Split(' ', 2);
            var arg = parca.Length > 1 ? parca[1].Trim() : "";
            switch (parca[0])
            {
                case "ekran": sure = 0; break;
                case "bekle": sure = double.Parse(arg, CultureInfo.InvariantCulture); break;
                case "ucak":
                    var c = Plugin.Connectivity.CrossConnectivity.Current;
                    c.UcakModu = !c.UcakModu;
                    Console.WriteLine("Uçak modu " + (c.UcakModu ? "açık" : "kapalı"));
                    break;
                case "yaz":
                    var y = arg.Split(' ', 2);
                    Yaz(Bul(y[0]), y.Length > 1 ? y[1] : "");
                    break;
                case "dokun": Dokun(arg); break;
                case "sec":
                    var s = arg.Split(' ', 2);
                    Sec(Bul(s[0]), s[1]);
                    break;
                case "ac": case "kapat":
                    var o = Bul(arg);
                    if (o is Switch sw) sw.IsToggled = parca[0] == "ac";
                    else ((CheckBox)o).IsChecked = parca[0] == "ac";
                    break;
                case "cevap":
                    var u = Application.Uyarilar.LastOrDefault() ?? throw new InvalidOperationException("Ekranda uyarı yok");
                    u.Cevapla(arg);
                    break;
                case "sekme":
                    var t = Ekran.Sekmeler() ?? throw new InvalidOperationException("Ekranda sekme yok");
                    t.CurrentPage = t.Children.First(p => p.Title == arg);
                    break;
                case "geri": return Geri();
                default: throw new InvalidOperationException("Bilinmeyen komut: " + parca[0]);
            }
            return true;
        }

        // The Android back button: the top page decides; else a popup or a modal page closes, else the app.
        static bool Geri()
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                if (!PopupNavigation.Instance.PopupStack.Last().SendBackButtonPressed()) PopupNavigation.Instance.PopAsync();
                return true;
            }
            var app = Application.Current;
            if (app.UstSayfa.SendBackButtonPressed()) return true;
            if (app.ModalStack.Count > 0) { app.UstSayfa.Navigation.PopModalAsync(); return true; }
            Console.WriteLine("Uygulama kapandı.");
            return false;
        }

        static Element Bul(string ad) =>
            Ekran.Gorunenler(Ekran.UstSayfa()).FirstOrDefault(e => e.StyleId == ad) ?? throw new InvalidOperationException("Ekranda yok: " + ad);

        static void Yaz(Element e, string metin)
        {
            if (e is AdvancedSlider a) { a.Value = double.Parse(metin, CultureInfo.InvariantCulture); return; }
            var en = (Entry)e;
            if (!en.IsEnabled || en.IsReadOnly) throw new InvalidOperationException("Yazılamaz: " + e.StyleId);
            en.Text = "";
            foreach (var harf in metin) en.Text = (en.Text ?? "") + harf;
        }

        static void Dokun(string hedef)
        {
            var sayfa = Ekran.UstSayfa();
            foreach (var e in Ekran.Gorunenler(sayfa))
            {
                if (e.StyleId != hedef && !(e is Button b0 && b0.Text == hedef) && !(e is Label l0 && l0.Text == hedef)) continue;
                if (e is VisualElement v && !v.IsEnabled) throw new InvalidOperationException("Pasif: " + hedef);
                if (e is Button b) { b.SendClicked(); return; }
                if (e is View g && g.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
                {
                    foreach (var t in g.GestureRecognizers.OfType<TapGestureRecognizer>()) t.SendTapped(g);
                    return;
                }
            }
            foreach (var l in Ekran.Gorunenler(sayfa).OfType<ListView>())
                foreach (var (oge, gorunum) in l.Satirlar())
                    if (Ekran.SatirdaVar(gorunum, oge, hedef)) { l.SelectedItem = oge; return; }
            throw new InvalidOperationException("Dokunulacak yer yok: " + hedef);
        }

        static void Sec(Element e, string secim)
        {
            bool sayi = int.TryParse(secim, out int sira);
            switch (e)
            {
                case Picker p:
                    var liste = p.Ogeler().Cast<object>().Select(p.Gosterim).ToList();
                    p.SelectedIndex = sayi ? sira : liste.IndexOf(secim) >= 0 ? liste.IndexOf(secim) : throw new InvalidOperationException("Seçenek yok: " + secim);
                    break;
                case ListView l:
                    var satirlar = l.Satirlar().ToList();
                    l.SelectedItem = sayi ? satirlar[sira].oge : satirlar.First(s => Ekran.SatirdaVar(s.gorunum, s.oge, secim)).oge;
                    break;
                case SelectionView sv:
                    var ogeler = sv.ItemsSource.Cast<object>().Select(o => o.ToString()).ToList();
                    sv.SelectedIndex = sayi ? sira : ogeler.IndexOf(secim);
                    break;
                default: throw new InvalidOperationException("Seçilemez: " + e.StyleId);
            }
        }
    }
}
