/*
 * Builds an in-memory student list, binds it to a list view and sizes the page's controls as
 * fractions of the screen dimensions held in _App. The save button swaps the visible input
 * section, the back control pops this page off the modal stack, and the hardware back button exits
 * the app only when pressed twice within one second.
 */
using Mesaj;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SellaRa.login.Kaydol
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class KaydolOgt : ContentPage
    {
        List<OgrenciModel> OgrenciBilgisi = new List<OgrenciModel>();

        //Listeyi Doldur
        public void ListeDoldur(List<OgrenciModel> OgrenciBilgisi)
        {
            // The parameter is the same list the constructor passes in, so this single entry lands
            // in the bound field.
            OgrenciBilgisi.Add(new OgrenciModel { OgrenciAdSoyad = "Deniz Örnek", OgrenciKodu = "1234567890" });
        }

        public class OgrenciModel
        {
            public string OgrenciAdSoyad { get; set; }
            public string OgrenciKodu { get; set; }
        }
        public KaydolOgt()
        {
            InitializeComponent();

            // Temel Atamalar //
            ListeDoldur(OgrenciBilgisi);
            // Bound after filling; a plain List does not notify the view of items added later.
            OgrenciList.BindingContext = OgrenciBilgisi;
            OgrenciListesi.Margin = new Thickness(0, 40, 0, 0);
            // For a screen height of 900 the list requests 200 units.
            OgrenciList.HeightRequest = _App.ScreenHeight / 4.5;

            // Temel ayarlar //
            jaldenoLogo.HeightRequest = _App.ScreenWidth / 5;
            // Four menu buttons at a quarter width each fill the full screen width.
            btnhakkinda.WidthRequest = _App.ScreenWidth / 4;
            btnyardim.WidthRequest = _App.ScreenWidth / 4;
            btngizlilik.WidthRequest = _App.ScreenWidth / 4;
            btniletisim.WidthRequest = _App.ScreenWidth / 4;
            bilgilendirme.HeightRequest = _App.ScreenWidth / 13;
            copyright.WidthRequest = _App.ScreenWidth / 10;

            BilgiGiris.Margin = new Thickness(0, 65, 0, 0);
            BilgiGiris.HeightRequest = _App.ScreenHeight / 1.8;
        }

        // Veri Girişi //
        void Click_Kaydet(Object sender, EventArgs e)
        {
            // Hides the teacher section and shows the student section.
            Ogretmen.IsVisible = false;
            Ogrenci.IsVisible = true;
        }

        //Alt Menü Butonları//
        void Click_Hakkinda(Object sender, EventArgs e)
        {
        }
        void Click_Yardim(Object sender, EventArgs e)
        {
        }
        void Click_Gizlilik(Object sender, EventArgs e)
        {
        }
        void Click_iletisim(Object sender, EventArgs e)
        {
        }

        // Geri Dön Butonu //
        async void GeriDon(System.Object sender, System.EventArgs e)
        {
            await Navigation.PopModalAsync();
        }

        //çıkışa basıldığı yer
        bool Çıkış = false;
        protected override bool OnBackButtonPressed()
        {
            // A second press while the flag is still set ends the process.
            if (Çıkış) { Process.GetCurrentProcess().Kill(); }
            Device.BeginInvokeOnMainThread(() =>
            {
                DependencyService.Get<IMessage>().KisaMesaj("Çıkışa tekrar bas");
                Çıkış = true;
                // Returning false makes the timer fire once, clearing the flag after 1000 ms.
                Device.StartTimer(TimeSpan.FromMilliseconds(1000), () => { Çıkış =false; return false; });
            });
            // Returning true consumes the press, so the default back navigation does not run.
            return true;


        }

        // Liste Tıklanınca //
        private void OgrenciList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
        }
    }
}
