/*
 * Builds the home page: the constructor publishes a few controls through static members, loads the
 * student's tests and fills the gold and name labels. Tapping the test entry opens unit selection
 * behind an entry guard, reports open only when the reporting permission is "var", and the login
 * tap re-enables the guard before showing a user popup.
 */
using JaldeNo;
using SellaRa.login;
using SellaRa.Raporlar;
using SellaRa.util;
using MarcTron.Plugin;
using Mesaj;
using Rg.Plugins.Popup.Services;
using System;
using System.Diagnostics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SellaRa
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Anasayfa : ContentPage
    {

        /// <summary>
        /// Each new Anasayfa overwrites these statics with its own controls.
        /// </summary>
        public static AdBanner banner_;

        public static Label imgAkce_
        {
            get;
            set;
        }

        public static Label OgrenciAdiGoster
        {
            get;
            set;
        }

        bool Çıkış = false;
        [Obsolete]
        public Anasayfa()
        {
            // Any failure during setup is only logged, so the page can be left partly filled.
            try
            {
                InitializeComponent();
                NavigationPage.SetHasNavigationBar(this, false);
                banner_ = this.FindByName<AdBanner>("_Banner");
                imgAkce_ = this.FindByName<Label>("imgAkce");
                OgrenciAdiGoster= this.FindByName<Label>("OgrenciAdi");
                _App.TestBilgileri = _App.YapilanUygulamalarVerisi.OgrenciTumTestler(_App.KayıtEPosta);

                // With a non-empty student code, the tests are reloaded by Eposta, replacing those
                // fetched by KayıtEPosta.
                if (_App.OgrenciKodu != "")
                {
                    _App.TestBilgileri = _App.YapilanUygulamalarVerisi.OgrenciTumTestler(_App.Eposta);
                }
                this.Icon = "anasayfa.png";
                imgAkce.TextColor = Color.Black;
                imgAkce.Text = _App.AnaVTGelenToplamAltin.ToString();
                if (!_App.BannerReklamGoster)
                {
                    _BannerReklam.IsVisible = false;
                }

                OgrenciAdi.Text = _App.AdSoyad + " (" + _App.KullanıcıAdı + ")";
            }
            catch (Exception Hata)
            {
                LogIslemleri.SistemLog("Hata oluştu!" + Hata.Message);
            }
        }
        private async void Test1(object sender, EventArgs e)
        {
            // The guard is cleared before pushing, so a second tap during navigation does nothing.
            if (_App.OyunaGirisKorumasi)
            {
                _App.OyunaGirisKorumasi = false;
                bool sonuc = false;
                await Navigation.PushAsync(new UniteSec(ref sonuc));
                // sonuc can change only inside the UniteSec constructor; if it stays false, the
                // guard is restored for the next tap.
                if (!sonuc)
                {
                    _App.OyunaGirisKorumasi = true;
                }
                
            }
        }
        protected override bool OnBackButtonPressed()
        {
            if (Çıkış)
            {
                // A second press within the one-second window ends the process.
                Process.GetCurrentProcess().Kill();
            }
            Device.BeginInvokeOnMainThread(() =>
            {
                DependencyService.Get<IMessage>().KisaMesaj("Çıkışa tekrar bas");
                Çıkış = true;
                Device.StartTimer(TimeSpan.FromMilliseconds(1000), () =>
                {
                    Çıkış = false;

                    return false; // True = Repeat again, False = Stop the timer
                });
            });


            // Returning true stops the default back navigation.
            return true;
        }

        private  async void RaporAsync(object sender, EventArgs e)
        {            if (_App.RaporlamaIzin== "var")
            {
                //Lisanslama varsa raporlar açılır
             await Navigation.PushModalAsync(new RaporAnaSayfa());
            }
            else
            DependencyService.Get<IMessage>().UzunMesaj("Raporlar bölümü yapım aşamasında!");
        }

        private async void loginTap(object sender, EventArgs e)
        {
            _App.OyunaGirisKorumasi = true;
            var page = new KullaniciEkleDegistir();


                await PopupNavigation.Instance.PushAsync(page);
        }
    }
}
