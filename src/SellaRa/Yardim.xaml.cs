/*
 * Shows the help screen, sized to the device, with version, build, email and phone ID, and sets
 * the activation button from the subscription check. The constructor starts kontrol without
 * awaiting it, so the button's text and enabled state change after the page appears. Back presses
 * use a one-second window: the first shows a message, a second inside it ends the process.
 */
using SellaRa.util;
using Mesaj;
using Plugin.InAppBilling;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SellaRa
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Yardim : ContentPage
    {
        /// <summary>
        /// Set by the first back press and cleared by a one-second timer; a back press while it is
        /// true kills the process.
        /// </summary>
        private bool Çıkış = false;
        /// <summary>
        /// Static, so it holds the button of the page built most recently.
        /// </summary>
        public static Button aktivasyon;
        public static AdBanner banner_;
        [Obsolete]
        public Yardim()
        {
            InitializeComponent();
            IconImageSource = "yardim.png";
            aktivasyon = (Button)FindByName("btnAktivasyon");
            kontrol();
            Yardım.HeightRequest = _App.ScreenHeight;
            Yardım.WidthRequest = _App.ScreenWidth;
            versiyon.Text = "v." + _App.appVersion;
            TelefonId.Text = _App.Eposta + " - " + _App.TelefonId;
            // Replaces the version text set just above, adding the build number in parentheses.
            versiyon.Text = "v." + _App.appVersion + "(" + _App.buildNumber + ")";
        }
        private async void kontrol()
        {
            Boolean AboneKontrol = await Abonelik.Kontrol();
            try
            {
                if (AboneKontrol == false)
                {
                    // Without a subscription the button is enabled either way; only a false result
                    // also relabels it.
                    bool contkontrol = Abonelik.ReferansKontrol();
                    if (contkontrol == true)
                    {
                        btnAktivasyon.IsEnabled = true;
                    }
                    else
                    {
                        btnAktivasyon.IsEnabled = true;
                        btnAktivasyon.Text = "Aktivasyon İşlemleri";
                    }
                }
                else
                {
                    // .Result blocks until the stored license date is read, and that date goes
                    // into the button label.
                    _App.lisanstarihi = SecureStorage.GetAsync("lisans_tarihi").Result;
                    btnAktivasyon.Text = "Ürün " + _App.lisanstarihi + " tarihine kadar lisanslıdır.";
                    btnAktivasyon.IsEnabled = false;
                }
            }
            catch
            {

            }
            finally
            {
                // Runs after the branch code even if it throws, because the empty catch swallows
                // that exception.
                await CrossInAppBilling.Current.DisconnectAsync();
            }
        }
        private async void Aktivasyon(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new AbonelikTalep());
        }
        protected override bool OnBackButtonPressed()
        {
            if (Çıkış)
            {
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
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
            // Returning true stops the default back navigation on every press that does not kill
            // the process.
            return true;
        }
    }
}
