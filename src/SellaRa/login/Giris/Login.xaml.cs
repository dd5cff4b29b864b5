/*
 * Sets up the login page: when built, it loads the active user record and pre-fills the username
 * and password fields, either from the constructor arguments or from a stored remember-me record.
 * It also publishes its controls through static properties. The student login handler saves the
 * username to the application properties and checks the network connection. It then checks the
 * credentials with OgrenciBilgisiDogrulaveGiris and, if they pass, sends the "Yan" message and
 * opens AnaMenu as a modal page. Other handlers open the sign-up and password-reset pages, show or
 * hide the password, and show simple alerts. The back button only closes the app when it is
 * pressed twice within 1.5 seconds.
 */
using System;
using SellaRa.login.Giris;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SellaRa.Renderer;
using Xamarin.Essentials;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Rg.Plugins.Popup.Services;
using Plugin.Connectivity;
using SellaRa.login.Kaydol;
using Xamarin.Forms.PlatformConfiguration;
using SellaRa.login.SifreniUnuttum;
using SellaRa.util;

namespace SellaRa.login.Giris
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Login : ContentPage
    {
        public static Grid GridContent1 { get; set; }
        public static Grid GridContent2 { get; set; }
        public static Grid GridContent3 { get; set; }
        public static Switch __BeniHatirlaOgr { get; set; }
        /// <summary>
        /// Set by the first back press and cleared by a one-shot timer 1500 ms later; while it is
        /// true, the next back press kills the process.
        /// </summary>
        bool Çıkış = false;
        public static Entry __kullaniciadi { get; set; }
        public static Entry __parola { get; set; }
        public static string _kullaniciadi { get; set; }
        public static string _sifre{ get; set; }
        HomePageViewModel _homePageViewModel;
        /// <summary>
        /// Stops Izınler from starting a second permission check while the first is still awaiting.
        /// </summary>
        bool busy;

        public Login(string kullanici = null, string sifre = null)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            // The count and the first record of this query are read through Result below.
            _App.KullaniciBilgileri = _App.YapilanUygulamalarVerisi.AktifKullaniciBilgisi();

            // Both arguments must be non-null to be used; a stored record with BeniHatirla set
            // overwrites these values just below.
            if (kullanici != null && sifre != null)
            {
                txtKullaniciAdiOgr.Text = kullanici;
                txtParolaOgr.Text = sifre;
                BeniHatirlaOgr.IsToggled = true;
            }

            // Only the first record is used, and the fields are filled only when its BeniHatirla
            // flag is true.
            if (_App.KullaniciBilgileri.Result.Count > 0)
            {
                _App.benihatirla = _App.KullaniciBilgileri.Result[0].BeniHatirla;

                if (_App.benihatirla)
                {
                    _App.KullaniciVeritabani = _App.KullaniciBilgileri.Result[0];

                    txtKullaniciAdiOgr.Text = _App.KullaniciVeritabani.KullaniciAdi;
                    txtParolaOgr.Text = _App.KullaniciVeritabani.Sifre;
                    BeniHatirlaOgr.IsToggled = _App.benihatirla;
                }
            }

            // Every new Login replaces these static references, so other code always sees the
            // controls of the most recently built page.
            __BeniHatirlaOgr = this.FindByName<Switch>("BeniHatirlaOgr"); 
            __kullaniciadi = this.FindByName<Entry>("txtKullaniciAdiOgr");
            __parola = this.FindByName<Entry>("txtParolaOgr");
            GridContent1 = this.FindByName<Grid>("ContentView1");
            GridContent2 = this.FindByName<Grid>("ContentView2");
            GridContent3 = this.FindByName<Grid>("ContentView3");

            _homePageViewModel = new HomePageViewModel();
            BindingContext = _homePageViewModel;
        }

        private void KurumGirisYap(object sender, EventArgs e)
        {
           
            KurumGiris();
        }

        private void OgretmenGirisYap(object sender, EventArgs e)
        {
           
            OgretmenGiris();
        }

        [Obsolete]
        private async void OgrenciGirisYap(object sender, EventArgs e)
        {
            var properties = Xamarin.Forms.Application.Current.Properties;

            // Calling Add on a key that already exists would throw, so the value is added the
            // first time and overwritten after that.
            if (!properties.ContainsKey("username"))
            {
                properties.Add("username", txtKullaniciAdiOgr.Text);
            }
            else
            {
                properties["username"] = txtKullaniciAdiOgr.Text;
            }
            bool sonuc = false;
            // The username has already been saved by this point, so it is stored even when there
            // is no connection.
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("", "İnternet Bağlantısı Yok!", "Tamam");
                return;
            }

            // The constructor reports its result through the out parameter sonuc. With an empty
            // username sonuc stays false, so no navigation happens. The password is passed on even
            // if it is null or empty.
            if (!string.IsNullOrEmpty(txtKullaniciAdiOgr.Text))
            {
                OgrenciBilgisiDogrulaveGiris ogrenciBilgisi = new OgrenciBilgisiDogrulaveGiris(out sonuc, txtKullaniciAdiOgr.Text, txtParolaOgr.Text);
            }
            else
            {
                await DisplayAlert("", "Bilgilerinizi kontrol ediniz!", "Tamam");
            }
            if (sonuc)
            {
                // Anything subscribed to "Yan" from a Login sender is notified before AnaMenu is
                // pushed, which is wrapped in its own NavigationPage.
                MessagingCenter.Send<Login>(this, "Yan");
                await this.Navigation.PushModalAsync(new NavigationPage(new AnaMenu(false)));
            }

            }
        private async void Izınler()
        {
            if (busy)
            {
                return;
            }

            busy = true;

            var status = PermissionStatus.Unknown;
            status = await Permissions.CheckStatusAsync<Permissions.StorageWrite>();

            // CheckPermissions is awaited only when write-storage permission is not already
            // granted.
            if (status != PermissionStatus.Granted)
            {
                await Utils.CheckPermissions();
            }
            busy = false;

        }
        private void OgretmenGiris()
        {
        }

        private void KurumGiris()
        {
        }

        private void BeniHatirlaTapOgr(object sender, EventArgs e)
        {
        }

        private void BeniHatirlaTapOgt(object sender, EventArgs e)
        {
        }

        private void BeniHatirlaTapKur(object sender, EventArgs e)
        {
        }

        private void KaydolTapOgr(object sender, EventArgs e)
        {
            // PushModalAsync is not awaited, so this handler returns before the page appears.
            this.Navigation.PushModalAsync(new KaydolOgr(false, null));
        }

        private void KaydolTapOgt(object sender, EventArgs e)
        {
            this.Navigation.PushModalAsync(new KaydolOgt());

        }

        private void KaydolTapKur(object sender, EventArgs e)
        {
            this.Navigation.PushModalAsync(new KaydolKur());

        }


        private void SifremiUnuttumTapOgr(object sender, EventArgs e)
        {
            // Unlike the sign-up pages, the reset page gets its own NavigationPage, giving it a
            // navigation stack inside the modal.
            this.Navigation.PushModalAsync(new NavigationPage (new SifremiUnuttum()));

        }

        private void SifremiUnuttumTapOgt(object sender, EventArgs e)
        {
            this.Navigation.PushModalAsync(new NavigationPage(new SifremiUnuttum()));

        }

        private void SifremiUnuttumTapKur(object sender, EventArgs e)
        {
            this.Navigation.PushModalAsync(new NavigationPage(new SifremiUnuttum()));

        }

        private void BeniHatirlaToggleKur(object sender, ToggledEventArgs e)
        {
            // The bool's text is appended with no space, for example "Beni HatırlaTrue".
            DisplayAlert("", "Beni Hatırla" + e.Value.ToString(), "Tamam");
        }

        private void BeniHatirlaToggleOgt(object sender, ToggledEventArgs e)
        {
            DisplayAlert("", "Beni Hatırla" + e.Value.ToString(), "Tamam");
        }

        private void BeniHatirlaToggleOgr(object sender, ToggledEventArgs e)
        {
            // The toggle is ignored only when both fields are null or empty. If the username is
            // "a" and the password is empty, the flag is still updated.
            if ((txtKullaniciAdiOgr.Text == "" || txtKullaniciAdiOgr.Text == null) && (txtParolaOgr.Text == "" || txtParolaOgr.Text == null))
            {
                return;
            }
            // Only the shared remember-me flag changes here; nothing is written to storage in this
            // handler.
            _App.benihatirla = e.Value;
        }

        private void ParolaGoster(object sender, System.EventArgs e)
        {
            // Nothing happens unless ContentView1 is visible. The button text doubles as the
            // state, and any text other than "Göster" or "Gizle" leaves it unchanged.
            if (ContentView1.IsVisible)
            {
                if (btnGoster1.Text == "Göster")
                {
                    txtParolaOgr.IsPassword = false;
                    btnGoster1.Text = "Gizle";

                }
                else if (btnGoster1.Text == "Gizle")
                {
                    txtParolaOgr.IsPassword = true;
                    btnGoster1.Text = "Göster";

                }
            }
        }
        private void Click_Hakkinda(object sender, System.EventArgs e)
        {
            DisplayAlert("", "Hakkında", "Tamam");
        }

        private void Click_Yardim(object sender, System.EventArgs e)
        {
            DisplayAlert("", "Yardım", "Tamam");
        }

        private void Click_Gizlilik(object sender, System.EventArgs e)
        {
            DisplayAlert("", "Gizlilik", "Tamam");
        }

        private void Click_iletisim(object sender, System.EventArgs e)
        {
            DisplayAlert("", "iletişim", "Tamam");
        }
        /// <summary>
        /// Returning true stops the default back navigation, so the first press only shows a toast
        /// and arms the exit flag.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {

            if (Çıkış == true)
            {
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
            Device.BeginInvokeOnMainThread(() =>
            {
                DependencyService.Get<Mesaj.IMessage>().KisaMesaj("Çıkışa tekrar bas");
                Çıkış = true;
                // The callback returns false so the timer runs once, giving a 1.5-second window
                // for the second press.
                Device.StartTimer(TimeSpan.FromMilliseconds(1500), () =>
                {
                    Çıkış = false;
                    return false;
                });
            });
            return true;
        }

    }
}
