/*
 * Lets the user confirm a phone number with an SMS code, then routes to the page named by the
 * caller. The constructor shows a masked number and starts the frtTimer3 countdown. Tapping
 * Dogrula runs DogrulamaIslemi, which looks up an unused code for this phone from the last four
 * minutes through webservis.Destek88Mobil. On a match, it marks the phone verified, raises
 * KodOnayli and navigates. When the countdown ends unverified, TimerStop offers to quit or to send
 * a fresh code, switching SMS providers on each resend.
 */
using SellaRa.login.Giris;
using SellaRa.Renderer;
using SellaRa.util;
using FrameTimerX;
using Plugin.Connectivity;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SellaRa.login.HesapDogrulama
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HesapDogrulamak : ContentPage
    {
        /// <summary>
        /// Static, so it holds the Dogrula button of the most recently built page and is shared by
        /// all instances.
        /// </summary>
        public static Button _dogrula;
        /// <summary>
        /// Static flag set after a match; it stays true for later instances, and TimerStop does
        /// nothing once it is set.
        /// </summary>
        public static bool onaylandi { get; set; } = false;
        string kullaniciadi = null;
        string sifre = null;
        string telefonno = "";
        string yonleneceksayfa = "";
        /// <summary>
        /// Guards TimerStop so a second timer event is ignored while its alert is still open.
        /// </summary>
        public bool tetik { get; set; } = true;
        public HesapDogrulamak(string telefonno, string yonleneceksayfa, string kullaniciadi = null, string sifre = null)
        {
            InitializeComponent();
            this.kullaniciadi = kullaniciadi;
            this.sifre = sifre;
            NavigationPage.SetHasNavigationBar(this, false);
            _dogrula = this.FindByName<Button>("Dogrula");
            UpdateUiState(false);
            // The phone number needs at least 10 characters or Substring throws; for example,
            // "05321234567" is shown as "05321...56".
            DogrulamaMesaj.Text = "İşlemin tamamlanması için " + telefonno.Substring(0, 5) + "..." + telefonno.Substring(8, 2) + " nolu telefona SMS ile gönderilen doğrulama kodunu giriniz!";
            this.telefonno = telefonno;
            this.yonleneceksayfa = yonleneceksayfa;
            frtTimer3.Start();
        }
        /// <summary>
        /// KodOnayli stops the countdown before it fires; KodOnaysiz leaves the countdown running.
        /// </summary>
        public event EventHandler KodOnayli;
        public event EventHandler KodOnaysiz;
        
        void KodOnaylandi()
        {
            frtTimer3.Stop();
            if (KodOnayli != null)
            {
                this.KodOnayli(this, EventArgs.Empty);
            }
        }
        void KodOnaylanmadi()
        {

            if (KodOnaysiz != null)
            {
                this.KodOnaysiz(this, EventArgs.Empty);
            }
        }
        private void Dogrula(object sender, EventArgs e)
        {
            UpdateUiState(true);

            DogrulamaIslemi();
        }

        /// <summary>
        /// Doubles each backslash and single quote so the value can sit inside a quoted SQL
        /// literal; null returns null.
        /// </summary>
        static string SqlMetni(string deger)
        {
            return deger?.Replace("\\", "\\\\").Replace("'", "''");
        }

        async void DogrulamaIslemi()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                UpdateUiState(false);
                await DisplayAlert("", "İnternet bağlantısı bulunamadı!", "Tamam");
                return;
            }
            // A code matches only if it is unverified, belongs to this phone and is at most four
            // minutes old.
            string hesapdogrulamasorgusonucu = webservis.Destek88Mobil("SELECT " +
                "zaman, telefon, eposta, kod, aciklama, dogrulamayapildimi from mobil_jaldeno_dogrulama where " +
                "dogrulamayapildimi IS NULL and kod='" + SqlMetni(txtdogrulamakodu.Text) + "'and telefon='" + SqlMetni(telefonno) + "'" +
                "" +
                " AND zaman >= NOW() - INTERVAL 4 minute");
            // An empty reply means no row matched, and "InternetYok" is the service's
            // no-connection reply, so any other reply counts as a match.
            if (hesapdogrulamasorgusonucu != "" && hesapdogrulamasorgusonucu != "InternetYok")
                {
                DateTime zaman = DateTime.Now;
                // Written as a "yyyy-MM-dd HH:mm:ss" text one second before now, for example
                // "2000-01-01 12:00:09" when the current time is 12:00:10.
                string dogrulamazamani = zaman.AddSeconds(-1).ToString("yyyy-MM-dd HH:mm:ss");
                // Marks every row for this phone as verified, not only the row with the matched
                // code.
                webservis.Destek88Mobil("update mobil_jaldeno_dogrulama set koddogrulayan='kullanici', " +
                    "dogrulamayapildimi='1', dogrulamazamani='" + dogrulamazamani + "' where telefon='" + SqlMetni(telefonno) + "'");
                onaylandi = true;
                KodOnaylandi();


                // For "login" and "geridik" a Login page is pushed with the stored credentials,
                // and for "geri" this modal is popped. Any other value leaves the page in place.
                if (yonleneceksayfa == "login")
                {

                    await Navigation.PushModalAsync(new SellaRa.login.Giris.Login(kullaniciadi, sifre));
                }
                else if (yonleneceksayfa == "geri")
                {
                    await Navigation.PopModalAsync();
                }
                else if (yonleneceksayfa == "geridik")
                {
                    await Navigation.PushModalAsync(new Login(kullaniciadi, sifre));
                }

            }
            else
            {
                // Not awaited, so KodOnaysiz fires and the spinner hides while the alert is still
                // on screen.
                DisplayAlert("", "Onaylanmadı!", "Tamam");
                KodOnaylanmadi();
                UpdateUiState(false);
            }
        }

        private void UpdateUiState(bool isTaskRunning)
        {
            lblYukleniyor.IsVisible = isTaskRunning;
            FrameYukleniyor.IsVisible = isTaskRunning;
            styledActivityIndicator.IsRunning = isTaskRunning;
        }
        void KaydetTimer(double time)
        {
            Device.StartTimer(TimeSpan.FromSeconds(time), () =>
            {
                time--;
                if (time == 0)
                {
                    DogrulamaIslemi();
                    UpdateUiState(false);

                    return false;
                }
                else
                    return true;
            });
        }
        /// <summary>
        /// Stops the countdown before leaving so TimerStop cannot fire on a page that has been
        /// popped. Resets Ayarlar.SifirlamaKilidi and KaydolOgr.KaydetButonIzin.
        /// </summary>
        private async void GeriDon(object sender, EventArgs e)
        {

            frtTimer3.Stop();

            Ayarlar.SifirlamaKilidi = false;
            KaydolOgr.KaydetButonIzin = true;
            await Navigation.PopModalAsync();
        }

        void Click_Hakkinda(object sender, EventArgs e)
        {
        }

        void Click_Yardim(object sender, EventArgs e)
        {
        }

        void Click_Gizlilik(object sender, EventArgs e)
        {
        }

        void Click_iletisim(object sender, EventArgs e)
        {
        }
        public string uretilenkod { get; set; }

        static bool toggleServis = true;
        async void TimerStop(object sender, FrameTimerEventArgs args)
        {
            if (onaylandi)
                return;
            if (tetik)
            {
                tetik = false;
                // The first button returns true and ends the process; the second returns false and
                // triggers a resend.
                bool result = await DisplayAlert("", "Kod Doğrulanmadı!", "Uygulamadan Çıkış", "Tekrar Kod Gönder");
                if (result)
                {
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                }
                else
                {
                    tetik = true;
                    uretilenkod = LongRandom(100000, 999999).ToString();
                    string GonderimZamani = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                    // Rearms the countdown at two minutes for the new code.
                    frtTimer3.StartingHour = 0;
                    frtTimer3.StartingMinute = 2;
                    frtTimer3.StartingSecond = 0;
                    frtTimer3.Start();
                    // The row is stored with minute precision, and DogrulamaIslemi's four-minute
                    // window is measured from it.
                    webservis.Destek88Mobil("insert into " +
                   "mobil_jaldeno_dogrulama(zaman,telefon,kod,aciklama) " +
                   "values('" + GonderimZamani + "','" + SqlMetni(telefonno) + "','" + uretilenkod + "','" + "ZamanıGecenAktivasyon" + "')");

                    // With EvYapan credentials missing, no SMS goes out on this turn, but the
                    // provider flag still flips.
                    if (toggleServis == true) {
                        if (_App.evyapanid != null && _App.evyapansecret != null)
                        {
                            SMS.EvYapan(telefonno, uretilenkod + " Tek kullanımlık aktivasyon kodunuzu giriş yapınız!", "ZALSAVIK", _App.evyapanid, _App.evyapansecret);
                        }
                            
                    }
                    else
                    {
                        SMS.Kobikom(telefonno, uretilenkod + " Tek kullanımlık aktivasyon kodunuzu giriş yapınız!", "ZALSAVIK", _App.kobikomid, _App.kobikomsecret);
                    }
                    // Static, so the alternation carries on across page instances.
                    toggleServis = !toggleServis;
                    tetik = true;
                }
            }



        }
        long LongRandom(long min, long max)
        {
            byte[] buf = new byte[8];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(buf);
            }
            long longRand = BitConverter.ToInt64(buf, 0);

            // The result lies in [min, max). For 100000 and 999999, the remainder's absolute value
            // is 0 to 899998, giving codes 100000 to 999998, so the code always has six digits.
            return (Math.Abs(longRand % (max - min)) + min);
        }
    }


}
