/*
 * Registration page that sizes its views from the screen dimensions, binds a teacher list to a
 * list view, and swaps an institution panel for a teacher panel on save. A back press arms a
 * one-second window, and a second press inside it ends the process.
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
    public partial class KaydolKur : ContentPage
    {
        public class OgretmenModel
        {
            public string OgretmenAdSoyad { get; set; }
            public string OgretmenKodu { get; set; }
        }

        /// <summary>
        /// The same instance is filled by ListeDoldur and then used as the list view's binding
        /// context, so both must refer to this one list.
        /// </summary>
        private List<OgretmenModel> OgretmenBilgisi = new List<OgretmenModel>();

        /// <summary>
        /// The parameter hides the field, so items go into whichever list is passed in.
        /// </summary>
        public void ListeDoldur(List<OgretmenModel> OgretmenBilgisi)
        {
            OgretmenBilgisi.Add(new OgretmenModel { OgretmenAdSoyad = "Ali Demir", OgretmenKodu = "1234567890" });
        }

        /// <summary>
        /// True only during the one second after a back press.
        /// </summary>
        bool Çıkış = false;
        public KaydolKur()
        {
            InitializeComponent();
            // Fills the list before binding, since a plain List raises no change events and later
            // additions would not appear.
            ListeDoldur(OgretmenBilgisi);
            OgretmenList.BindingContext = OgretmenBilgisi;
            OgretmenListesi.Margin = new Thickness(0, 40, 0, 0);
            // For a screen height of 900, the list is 900 / 4.5 = 200 units tall.
            OgretmenList.HeightRequest = _App.ScreenHeight / 4.5;
            jaldenoLogo.HeightRequest = _App.ScreenWidth / 5;
            btnhakkinda.WidthRequest = _App.ScreenWidth / 4;
            btnyardim.WidthRequest = _App.ScreenWidth / 4;
            btngizlilik.WidthRequest = _App.ScreenWidth / 4;
            btniletisim.WidthRequest = _App.ScreenWidth / 4;
            bilgilendirme.HeightRequest = _App.ScreenWidth / 13;
            copyright.WidthRequest = _App.ScreenWidth / 10;
            BilgiGiris.Margin = new Thickness(0, 65, 0, 0);
            BilgiGiris.HeightRequest = _App.ScreenHeight / 1.8;
        }

        private void Click_Kaydet(object sender, EventArgs e)
        {
            Kurum.IsVisible = false;
            Ogretmen.IsVisible = true;
        }

        private void Click_Hakkinda(object sender, EventArgs e)
        {

        }

        private void Click_Yardim(object sender, EventArgs e)
        {

        }

        private void Click_Gizlilik(object sender, EventArgs e)
        {

        }

        private void Click_iletisim(object sender, EventArgs e)
        {

        }

        private async void GeriDon(object sender, EventArgs e)
        {
            // Only works when this page was pushed modally.
            await Navigation.PopModalAsync();
        }
        protected override bool OnBackButtonPressed()
        {
            if (Çıkış == true)
            {
                Process.GetCurrentProcess().Kill();
            }
            // Returning false from the timer callback makes it fire once, and returning true below
            // keeps the page from closing.
            Device.BeginInvokeOnMainThread(() =>
            {
                DependencyService.Get<IMessage>().KisaMesaj("Çıkışa tekrar bas");
                Çıkış = true;
                Device.StartTimer(TimeSpan.FromMilliseconds(1000), () =>
                {
                    Çıkış = false;
                    return false;
                });
            });
            return true;
        }

        private void Click_OgretmenKaydet(object sender, EventArgs e)
        {

        }

        private void OgretmenList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
        }
    }
}
