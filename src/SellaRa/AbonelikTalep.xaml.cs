/*
 * Runs the subscription and activation-code page, showing a loading overlay while either path runs
 * after a short timer delay. For activation, it asks a web service whether the entered code is
 * still unclaimed. If so, it ties the code to the user's email and device, sets the license and ad
 * flags in `_App`, sends a confirmation SMS and opens the main menu. The activation section is
 * shown only when a promotion system is configured. `isTaskRunning` drives the overlay through
 * `UpdateUiState` and is flipped by both button handlers and the activation failure paths.
 */
using System;
using System.Linq;
using System.Threading;
using SellaRa.util;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.InAppBilling;


namespace SellaRa
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AbonelikTalep : ContentPage
    {
     /// <summary>
     /// Static handles let other code reach this page's loading frame and label; they are assigned
     /// in the constructor, so they stay null until a page has been built.
     /// </summary>
     public static Frame FrmYukleniyor { get; set; }
        public static Label LblYukleniyor { get; set; }
        public AbonelikTalep()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            _App.TestBaslamaKorumasi = true;

            FrmYukleniyor = this.FindByName<Frame>("FrameYukleniyor");
            LblYukleniyor = this.FindByName<Label>("lblYukleniyor");
            lblYukleniyor.IsVisible = false; FrameYukleniyor.IsVisible = false;

            btnGoogleAbonelik.Text = "Yıllık Reklamsız Abonelik Oluştur";
            btnReferansAbonelik.Text = "Yıllık Reklamlı Aktivasyon Onayla";

            // A promotion system value of "yok" means only the paid subscription is offered, so
            // the activation-code section is hidden.
            if (_App.PromosyonSistemi == "yok")
            {//eğer promosyonsistemi yoksa
                txtmesaj1.Text = "JaldeNo Mobil'i, reklamsız kullanmak için abonelik gereklidir.";
                FrmReferansBolum.IsVisible = false;
            }
            else
            {
                txtmesaj1.Text = "JaldeNo Mobil'i kullanmak için abonelik yada aktivasyon kodu gereklidir.";
                FrmReferansBolum.IsVisible = true;
            }
        } // sayfa yapısı

        /// <summary>
        /// Handlers flip this flag instead of setting it, so a start and its matching failure path
        /// must pair up for the overlay to end hidden.
        /// </summary>
        private bool isTaskRunning;

        private void UpdateUiState()
        {
            lblYukleniyor.IsVisible = isTaskRunning;
            FrameYukleniyor.IsVisible = isTaskRunning;
            styledActivityIndicator.IsRunning= isTaskRunning;
        }

        /// <summary>
        /// Doubles backslashes and single quotes before text goes into a quoted SQL literal, for
        /// example O'Ne\l becomes O''Ne\\l. Null is returned unchanged.
        /// </summary>
        private static string SqlDeger(string deger)
        {
            return deger == null ? deger : deger.Replace("\\", "\\\\").Replace("'", "''");
        }

        [Obsolete]
        private void Timer(double time)
        {
            // The interval is fixed at the first value of time, and each tick lowers time by one.
            // With time 3 the callback runs every 3 seconds and calls Kayit on the third tick,
            // about 9 seconds in; returning false stops the timer.
            Xamarin.Forms.Device.StartTimer(TimeSpan.FromSeconds(time), () =>
            {
                time--;
             
                if (time == 0)
                {
                    SellaRa.util.Abonelik.Kayit();
                    return false;
                }
                else
                    return true;
            });
        }

        [Obsolete]
        private void AktivasyonTimer(double time)
        {
            // Same countdown as Timer: with time 2 it ticks every 2 seconds and starts the
            // activation check on the second tick, about 4 seconds after the button press.
            Xamarin.Forms.Device.StartTimer(TimeSpan.FromSeconds(time), () =>
            {
                time--;

                if (time == 0)
                {
                    ReferansAbonelikAsync();
                    return false;
                }
                else
                    return true;
            });
        }

        [Obsolete]
        private async void AbonelikYapAsync()
        { 
            try
            {
                //Mevcut abonelik var mı?
                await CrossInAppBilling.Current.ConnectAsync();
                var items = await CrossInAppBilling.Current.GetPurchasesAsync(ItemType.Subscription);


                //Eğer Satın alınan varsa ve pending (bekleniyor) değilse (Geçersizse)
                if (items.FirstOrDefault() == null)
                {
                    //Abonelik Yapılmamış
                    //Yakala ve Abonelik Al
                    var onay = await SellaRa.util.Abonelik.Kayit();
                }
                else
                {
                    // Only the first returned subscription is checked. If it is not pending the
                    // user is told the license is still running; a pending one gets no message.
                    if (!items.FirstOrDefault().State.ToString().Contains("PaymentPending"))
                    {
                        await DisplayAlert("", "Lisans Devam Etmekte!", "Tamam");
                    }
                }
            }
            catch { }
        }

        [Obsolete]
        private void ReferansAbonelik(object sender, EventArgs e)
        {
            // Only null is rejected here; any non-null text, even empty, starts the overlay and
            // the delayed check.
            var kod = txtReferans.Text;

            if (kod != null)
            {
                isTaskRunning = !isTaskRunning;
                lblYukleniyor.Text = "Aktivasyon Bekleniyor...";
                lblYukleniyor.IsVisible = true; FrameYukleniyor.IsVisible = true;
                UpdateUiState();
                AktivasyonTimer(2);
            }
            else
            {
                DependencyService.Get<Mesaj.IMessage>().UzunMesaj("Geçerli bir Aktivasyon Kodu Giriniz!");
            }
        }

        [Obsolete]
        private async void ReferansAbonelikAsync()
        {
            try
            {
                var _referansKod = txtReferans.Text;
                if (_referansKod != null)
                {
                    try
                    {
                        //Kodun geçerliliği kontrol edilmeli
                        string KodKontrol = webservis.Destek88Mobil("select aktivasyonKodu from aktivasyon_kodlari " +
                                "where aktivasyonKodu='" + SqlDeger(_referansKod) + "' and " +
                                "kullaniciEposta IS NULL and " +
                                "mobilId IS NULL");

                        if (KodKontrol != "")
                        {
                            var zaman = DateTime.Now;
                            // The license is written to the student row matched by email first,
                            // then the code row is bound to this device and email, which is what
                            // makes the code fail the unclaimed check next time.
                            string sonuc = webservis.Destek88Mobil(
                              "update mobil_jaldeno_ogrenci set " +
                              "lisansdurumu='" + SqlDeger(_referansKod) + "', lisanslanmatarihi='" + zaman.ToString("yyyy-MM-dd HH:mm") + "'" +
                              " where eposta='" + SqlDeger(_App.Eposta) + "'");

                            string sonuc1 = webservis.Destek88Mobil(
                              "update aktivasyon_kodlari set mobilId='" + SqlDeger(_App.TelefonId.ToString()) + "', " +
                              "kullaniciEposta='" + SqlDeger(_App.Eposta) + "'" +
                              " where aktivasyonKodu='" + SqlDeger(KodKontrol) + "'");

                            // An activation-code license keeps banner ads on and turns off
                            // rewarded and interstitial ads.
                            _App._Lisans = "kart";

                            _App.BannerReklamGoster = true;
                            _App.ÖdüllüReklamGoster = false;
                            _App.GecisReklamGoster = false;

                            string mesaj = "";

                            // The confirmation SMS states a validity window running from now to
                            // the same day one year later.
                            zaman = DateTime.Now;
                            mesaj = "JaldeNo Mobil'e Tekrar Hoşgeldiniz..\n" +
                                        "\nJaldeNo Mobil'i " + zaman.ToString("dd MMMM yyyy") + " tarihinden " +
                                        zaman.AddYears(1).ToString("dd MMMM yyyy") + " tarihine kadar 1 yıl boyunca kullanabilirsiniz." +
                                        "\n\nDestek Ekibi:\nSellevio Anaokulu Eğitim Teknolojileri" +
                                        "\nTelefon: 0(000)000 00 00 & 0(000)000 00 01";

                            // The SMS goes through the operator named in
                            // `varsayilan_sms_operator`; any value other than "kobikom" uses the
                            // `EvYapan` sender.
                            if (_App.varsayilan_sms_operator == "kobikom")
                            {
                                SMS.Kobikom(_App.KayıtTelefonNo, mesaj, "JALDENO", _App.kobikomid, _App.kobikomsecret);
                            }
                            else
                            {
                                SMS.EvYapan(_App.KayıtTelefonNo, mesaj, "JALDENO", _App.evyapanid, _App.evyapansecret);
                            }


                            // The help page's activation label is updated with the same one-year
                            // window as the SMS.
                            Yardim.aktivasyon.Text = "JaldeNo Mobil'i " + zaman.ToString("dd MMMM yyyy") + " tarihinden " +
                                                    zaman.AddYears(1).ToString("dd MMMM yyyy") + " tarihine kadar 1 yıl sınırsız kullanabilirsiniz.";
                            DependencyService.Get<Mesaj.IMessage>().UzunMesaj("JaldeNo Mobil Aktivasyon kabul edildi.");

                            await Navigation.PushAsync(new AnaMenu(false));
                        }
                        else
                        {
                            // Failure paths hide the overlay and flip `isTaskRunning` back so a
                            // later button press starts from the idle state again.
                            lblYukleniyor.IsVisible = false; FrameYukleniyor.IsVisible = false;
                            isTaskRunning = !isTaskRunning;
                            DependencyService.Get<Mesaj.IMessage>().UzunMesaj("Kod daha önce kullanılmış!");
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    lblYukleniyor.IsVisible = false; FrameYukleniyor.IsVisible = false;
                    isTaskRunning = !isTaskRunning;
                    DependencyService.Get<Mesaj.IMessage>().UzunMesaj("Kod bulunamadı!");
                }
            }
            catch { }
        }

        [Obsolete]
        private void AbonelikYap(object sender, EventArgs e)
        {
            // Shows the overlay with the subscription message, then calls `Abonelik.Kayit` after
            // the 9 second countdown from `Timer(3)`.
            isTaskRunning = !isTaskRunning;
            lblYukleniyor.Text = "Abonelik Bekleniyor...";
            lblYukleniyor.IsVisible = true; FrameYukleniyor.IsVisible = true;
            UpdateUiState();
            Timer(3);
        }

        [Obsolete]
        private void GeriButon(object sender, EventArgs e)
        {
            // With no license ("yok") the back button does not open the main menu; any other
            // license value returns there.
            if (_App._Lisans == "yok")
                Thread.CurrentThread.Abort();
            else
                Navigation.PushAsync(new AnaMenu(false));
        }

    }
}
