/*
 * Shows an error page with a subject and detail text and, unless the flag is false, stores a
 * timestamp and the detail text in the remote row that matches the current user name and e-mail.
 * The retry handler ends the app's process.
 */
using SellaRa.util;

using Rg.Plugins.Popup.Services;

using System;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SellaRa
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Hata : ContentPage
    {
        public Hata(string konu, string mesaj = "",bool HataGonder = true)
        {
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
            lblMesaj.Text = konu;
            lblMesaj1.Text = mesaj;
            // The default flag is true, so each page built without it sends the detail text.
            HataGönder(mesaj, HataGonder);
        }

        private void HataGönder(string mesaj, bool HataGonder)
        {
            if(HataGonder)
            {
                DateTime now = DateTime.Now;
                // The stored value is the local time as day.month.year-hour:minute, a hyphen, then
                // the message.
                webservis.Destek88Mobil("update mobil_jaldeno_ogrenci set hata='" + now.ToString("dd.MM.yyyy-HH:mm") + "-" + Kacis(mesaj) + "' where ogrencikullaniciadi='" + Kacis(_App.KullanıcıAdı) + "' and eposta='" + Kacis(_App.Eposta) + "'");
            }
        }

        private static string Kacis(string deger)
        {
            // Doubling quotes turns it's into it''s so the quote stays inside the SQL text
            // literal; null stays null.
            return deger?.Replace("'", "''");
        }

        [Obsolete]
        private void TekrarDene(object sender, EventArgs e)
        {
            try
            {
            // Any exception from ending the process is ignored.
            System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
            catch { }
        }
    }
}
