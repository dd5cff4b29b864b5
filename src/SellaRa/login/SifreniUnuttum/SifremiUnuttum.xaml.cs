/*
 * Runs a password-reset page in stages. The user enters a mobile number, picks one of the accounts
 * linked to it, types a new password twice and confirms an SMS code. The new password is then
 * written to the remote table and the local user store. Button handlers show the loading overlay
 * and defer the real work through one-shot timers, so SifremiUnuttumGonder leads to
 * SifreUnuttumEPostaGiris and SifreKaydet leads to SifreyiKaydet. The selected account, the
 * validated number and the server row carry state between steps, so a list selection must precede
 * SifreyiKaydet, which must precede Kaydet.
 */
using SellaRa.util;
using Plugin.Connectivity;
using System;
using System.Diagnostics;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SellaRa.login.SifreniUnuttum
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SifremiUnuttum : ContentPage
    {
        /// <summary>
        /// Set from the tapped list item in SecilenKullanici; null until the user picks an account,
        /// which KullaniciOnayla checks before moving on.
        /// </summary>
        private string SecilenKullaniciAdi { get; set; } = null;
        private string SecilenEPosta { get; set; } = null;
        private string SecilenTelefonNo { get; set; } = null;
        /// <summary>
        /// Holds field 7 of the server row, which is the stored password only when it matches the
        /// newly typed one, otherwise empty.
        /// </summary>
        public static string kayitlieskisifre { get; set; } = "";
        public static string kullanicibilgileri { get; set; }
        string sifre1 = "";
        /// <summary>
        /// The server row split on '|': index 5 is the username, 6 the e-mail, 7 the matched
        /// password, 13 the student's name and 18 the guardian phone, following the column order of
        /// the select in SifreyiKaydet.
        /// </summary>
        private string[] _kullanicibilgileri;
        /// <summary>
        /// Static, so the last validated number is shared by every instance of this page; it is the
        /// digits without the leading 0.
        /// </summary>
        public static string GirilenTelefonNo = "";
        public SifremiUnuttum()
        {

            InitializeComponent();
            Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);
            // The logo takes a quarter of the screen height, e.g. 800 gives 200.
            jaldenoLogo.HeightRequest = _App.ScreenHeight / 4;
            // Starts with the loading overlay hidden.
            UpdateUiState(false);
        }

        /// <summary>
        /// Shows or hides the loading label, frame and spinner together.
        /// </summary>
        private void UpdateUiState(bool isTaskRunning)
        {
            lblYukleniyor.IsVisible = isTaskRunning;
            FrameYukleniyor.IsVisible = isTaskRunning;
            styledActivityIndicator.IsRunning = isTaskRunning;
        }

        [Obsolete]
        private void KaydetTimer(double time)
        {
            // The interval and the countdown share the same value, so with time 1 the first tick
            // after one second brings it to 0 and the work runs once; with 2 it would tick twice,
            // two seconds apart, and run after four seconds.
            Device.StartTimer(TimeSpan.FromSeconds(time), () =>
            {
                time--;

                if (time == 0)
                {
                    SifreyiKaydet();
                    UpdateUiState(false);

                    // Stopping here makes the save run only once per call.
                    return false; // True = Repeat again, False = Stop the timer
                }

                return true; // True = Repeat again, False = Stop the timer
            });
        }

        private void timer(double time)
        {
            // Same countdown pattern as KaydetTimer, but it ends in the phone lookup instead of
            // the save.
            Device.StartTimer(TimeSpan.FromSeconds(time), () =>
            {
                time--;

                if (time == 0)
                {
                    SifreUnuttumEPostaGiris();
                    UpdateUiState(false);

                    return false; // True = Repeat again, False = Stop the timer
                }

                return true; // True = Repeat again, False = Stop the timer
            });
        }


        /// <summary>
        /// Hides the logo to make room for the overlay, then defers the lookup by one second so the
        /// spinner can show first.
        /// </summary>
        private void SifremiUnuttumGonder(object sender, EventArgs e)
        {
            jaldenoLogo.IsVisible = false;

            UpdateUiState(true);
            timer(1);

        }

        /// <summary>
        /// Guards the lookup against re-entry; every exit path past the first check sets it back to
        /// true.
        /// </summary>
        bool İşlemTetik = true;

        private async void SifreUnuttumEPostaGiris()
        {

            // A failed connection check returns before the guard is taken, so the guard needs no
            // reset here.
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("", "İnternet bağlantısı bulunamadı!", "Tamam");
                return;
            }

            if (İşlemTetik)
            {

                İşlemTetik = false;
                if (CrossConnectivity.Current.IsConnected)
                {
                    if (txtKullaniciGirisBilgisi.Text == null)
                    {
                        _ = DisplayAlert("", "Kullanıcı bilgisi boş bırakılamaz!", "Tamam");
                        İşlemTetik = true;
                        return;
                    }

                    string TelefonNo = "";
                    double OnaylıTelefonNo = 0;
                    // Entries containing "@" fall to the else branch and are rejected, so only
                    // phone numbers pass.
                    if ((txtKullaniciGirisBilgisi.Text != null || txtKullaniciGirisBilgisi.Text != "") && !txtKullaniciGirisBilgisi.Text.Contains("@"))
                    {
                        // Brackets and spaces are stripped, e.g. "0(532) 123 45 67" becomes
                        // "05321234567".
                        var telefonNoTemizleme = txtKullaniciGirisBilgisi.Text.Replace("(", "").Replace(")", "").Replace(" ", "");
                        if (telefonNoTemizleme.StartsWith("0"))
                        {
                            // Drops the leading 0, giving "5321234567" in the example above.
                            TelefonNo = telefonNoTemizleme.Substring(1, telefonNoTemizleme.Length - 1);
                            var cepTelefonOnay = double.TryParse(TelefonNo, out OnaylıTelefonNo);
                            // The parsed number is accepted only if its text form has exactly 10
                            // digits and starts with 5; "5321234567" passes, while "4321234567" or
                            // a 9-digit number gets the check-your-input message.
                            if (OnaylıTelefonNo.ToString().StartsWith("5") && OnaylıTelefonNo.ToString().Length == 10 && cepTelefonOnay)
                            {
                                GirilenTelefonNo = OnaylıTelefonNo.ToString();
                            }
                            else
                            {
                                DependencyService.Get<Mesaj.IMessage>().UzunMesaj("Lütfen girdiğiniz bilgileri kontrol ediniz!");
                                UpdateUiState(false);
                                İşlemTetik = true;
                                return;
                            }
                        }
                        else
                        {
                            // Same validation for numbers typed without the leading 0.
                            var cepTelefonOnay = double.TryParse(telefonNoTemizleme, out OnaylıTelefonNo);
                            if (OnaylıTelefonNo.ToString().StartsWith("5") && OnaylıTelefonNo.ToString().Length == 10 && cepTelefonOnay)
                            {
                                GirilenTelefonNo = OnaylıTelefonNo.ToString();
                            }
                            else
                            {
                                DependencyService.Get<Mesaj.IMessage>().UzunMesaj("Lütfen girdiğiniz bilgileri kontrol ediniz!");
                                UpdateUiState(false);
                                İşlemTetik = true;
                                return;
                            }
                        }
                    }
                    else
                    {
                        UpdateUiState(false);
                        DependencyService.Get<Mesaj.IMessage>().UzunMesaj("Lütfen girdiğiniz bilgileri kontrol ediniz!");
                        İşlemTetik = true;
                        return;
                    }

                    // CONCAT joins the phone and e-mail with '|', so the reply contains '|' only
                    // when a matching row exists.
                    kullanicibilgileri = webservis.SyrivikMobil("select CONCAT(velitelefonno,'|',eposta) from mobil_jaldeno_ogrenci where velitelefonno='" + SqlDegeri(GirilenTelefonNo) + "' LIMIT 1");

                    if (kullanicibilgileri.Contains("|"))
                    {
                        Giris.IsVisible = false;
                        KullaniciSec.IsVisible = true;
                        // Switches from the entry panel to the account list, bound to the accounts
                        // found for the validated number.
                        KullaniciListesi.BindingContext = new ViewModels.WebKullaniciViewModel(GirilenTelefonNo).Kullanici;
                        Dogrulama.IsVisible = false;
                        İşlemTetik = true;
                    }
                    else
                    {
                        await DisplayAlert("", "Bilgilerinizi kontrol ediniz!", "Tamam");
                        İşlemTetik = true;
                        return;
                    }
                }
                else
                {
                    await DisplayAlert("", "İnternet Bağlantısı bulunamadı!", "Tamam");
                    İşlemTetik = true;
                    return;
                }
            }
        }

        private void YeniHesapOlustur(object sender, EventArgs e)
        {
            // Chooses the sign-up page matching whichever grid of the login page is currently
            // visible; if none is visible, nothing opens.
            if (login.Giris.Login.GridContent1.IsVisible)
            {
                Navigation.PushModalAsync(new KaydolOgr(false, null));
            }
            else if (login.Giris.Login.GridContent2.IsVisible)
            {
                Navigation.PushModalAsync(new login.Kaydol.KaydolOgt());
            }
            else if (login.Giris.Login.GridContent3.IsVisible)
            {
                Navigation.PushModalAsync(new login.Kaydol.KaydolKur());
            }
        }

        private async void GeriDon(object sender, EventArgs e)
        {
            // Sets the verification page's static flag before closing this modal.
            login.HesapDogrulama.HesapDogrulamak.onaylandi = true;
            await Navigation.PopModalAsync();
        }

        bool Çıkış = false;
        /// <summary>
        /// A first back press shows a hint and arms exit for 1500 ms; a second press inside that
        /// window kills the process. Returning true keeps the platform from handling back itself.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (Çıkış)
            {
                Process.GetCurrentProcess().Kill();
            }
            Device.BeginInvokeOnMainThread(() =>
            {
                DependencyService.Get<Mesaj.IMessage>().KisaMesaj("Çıkışa tekrar bas");
                Çıkış = true;
                Device.StartTimer(TimeSpan.FromMilliseconds(1500), () =>
                {
                    Çıkış = false;
                    return false;
                });
            });
            return true;
        }

        /// <summary>
        /// Blocks repeated save taps until SifreyiKaydet finishes or bails out.
        /// </summary>
        bool Kilit = true;

        [Obsolete]
        private async void SifreKaydet(object sender, EventArgs e)
        {

            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("", "İnternet bağlantısı bulunamadı!", "Tamam");
                return;
            }

            if (Kilit)
            {
                Kilit = false;
                UpdateUiState(true);
                KaydetTimer(1);
            }
        }

        [Obsolete]
        private async void SifreyiKaydet()
        {


            string _ogrenciSorgusu = "";
            try
            {
                // The IF column returns the stored password only when it equals the new entry, so
                // the comparison below can detect reuse without fetching a differing password. The
                // row must match both the number and the chosen username.
                _ogrenciSorgusu = webservis.SyrivikMobil("select ogrenciid, kurumid, ogretmenid, telefonid, ogrencikodu, ogrencikullaniciadi, eposta, IF(ogrenciparola='" + SqlDegeri(txtsifre1.Text) + "', ogrenciparola, ''), il, ilce, kurumadi, ogretmenadisoyadi, sinifi, ogrenciadisoyadi, cinsiyet, ogrenciseviye, cevapsuresi, veliadisoyadi, velitelefonno, testseviye, sonyapilantest, yapilantestadedi, onay, lisansdurumu, lisanslanmatarihi, reklam, toplamaltin, hatakontrolonay, hatakontroldurum from mobil_jaldeno_ogrenci where ( eposta='" + SqlDegeri(GirilenTelefonNo) + "' or velitelefonno='" + SqlDegeri(GirilenTelefonNo) + "') and ogrencikullaniciadi='" + SqlDegeri(SecilenKullaniciAdi) + "'");
            }
            catch (Exception) { }
            // No '|' means no row came back or the call threw, which leaves the string empty.
            if (!_ogrenciSorgusu.Contains("|"))
            {
                _ = DisplayAlert("", "Bilgilerinizi kontrol ediniz!", "Tamam");
                Kilit = true;
                return;
            }
            _kullanicibilgileri = _ogrenciSorgusu.Split(new[] { '|' });
            kayitlieskisifre = _kullanicibilgileri[7];
            sifre1 = txtsifre1.Text;
            string sifre2 = txtsifre2.Text;
            // The two password boxes must match before any code is sent.
            if (sifre1 != sifre2)
            {
                _ = DisplayAlert("", "Şifreler aynı değil!", "Tamam");
                Kilit = true;
                return;
            }
            if (sifre1 == kayitlieskisifre)
            {
                _ = DisplayAlert("", "Giriş yaptığınız şifre, geçerli şifreniz ile aynı!", "Tamam");
                Kilit = true;
                return;
            }

            // The generated code is recorded with the send time and the selected account's phone,
            // then texted to the validated number.
            string UretilenKod = login.HesapDogrulama.KodUret.dogrulama(SecilenTelefonNo);
            var GonderimZamani = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
            var dogrulamasonucu = webservis.SyrivikMobil("insert into mobil_jaldeno_dogrulama(zaman,telefon,kod,aciklama) values('" + GonderimZamani + "','" + SqlDegeri(SecilenTelefonNo) + "','" + SqlDegeri(UretilenKod) + "','Öğrenci Kayıt')");
            string mesaj = UretilenKod + " Tek kullanımlık kodunuzu kimseyle paylaşmayınız!";


            // The SMS route is chosen by the configured default operator, and the matching
            // credentials are passed along.
            if (_App.varsayilan_sms_operator == "kobikom")
            {
                SMS.Kobikom(GirilenTelefonNo, mesaj, "JALDENO", _App.kobikomid, _App.kobikomsecret);
            }
            else
            {
                SMS.EvYapan(GirilenTelefonNo, mesaj, "JALDENO", _App.evyapanid, _App.evyapansecret);
            }




            login.HesapDogrulama.HesapDogrulamak hesapdogrula = new login.HesapDogrulama.HesapDogrulamak(SecilenTelefonNo, "", SecilenKullaniciAdi, sifre1);
            // Kaydet runs only when the verification page raises KodOnayli, so the password is
            // changed only after the code is confirmed.
            hesapdogrula.KodOnayli += new EventHandler(Kaydet);
            await Navigation.PushModalAsync(new NavigationPage(hesapdogrula));
            Kilit = true;
        }
        [Obsolete]
        private async void Kaydet(object sender, EventArgs e)
        {

            // Counts local records for the selected username; exactly one means update, and any
            // other count inserts a new local record from the server row.
            int EskiKullanici = 0;
            try
            {
                _App.KullaniciBilgileri = _App.YapilanUygulamalarVerisi.KullaniciAdindanKullaniciBilgisi(SecilenKullaniciAdi);

                if (_App.KullaniciBilgileri.Result.Count > 0)
                {
                    _App.KullaniciVeritabani = _App.KullaniciBilgileri.Result[0];
                    EskiKullanici = _App.KullaniciBilgileri.Result.Count;
                }

                if (EskiKullanici == 1)
                {


                    bool sonuc = await OgrenciGuncelle.OgrenciVeriGuncelleAsync(_App.KullaniciVeritabani.KullaniciAdi, _App.KullaniciVeritabani.EPosta, txtsifre1.Text, _App.KullaniciVeritabani.AdSoyad, _App.KullaniciVeritabani.KullaniciCesidi, _App.KullaniciVeritabani.TelefonNo, _App.KullaniciVeritabani.TelefonId, _App.KullaniciVeritabani.BeniHatirla, false);
                    if (!sonuc)
                    {
                        UpdateUiState(false);
                        _ = DisplayAlert("", "Şifreniz Değiştirilemedi!", "Tamam");
                    }
                }
                else
                {
                    // Builds the local record from server fields 5, 6, 13 and 18, together with
                    // app-wide user type and device id.
                    bool sonuc = await OgrenciKaydet.OgrenciVeriKaydetAsync(_kullanicibilgileri[5], _kullanicibilgileri[6], txtsifre1.Text, _kullanicibilgileri[13], _App.KullaniciCesidi, _kullanicibilgileri[18], _App.TelefonId, true, false);
                    if (!sonuc)
                    {
                        UpdateUiState(false);
                        _ = DisplayAlert("", "Kullanıcı Eklenemedi!", "Tamam");
                    }
                }

            }
            catch (Exception) { }
            // The remote update runs whether or not the local step succeeded, because exceptions
            // above are swallowed. A reply of "1" is taken as success.
            string sifresonuc = webservis.SyrivikMobil("update mobil_jaldeno_ogrenci set ogrenciparola='" + SqlDegeri(txtsifre1.Text) + "' where ogrencikullaniciadi='" + SqlDegeri(SecilenKullaniciAdi) + "' and eposta='" + SqlDegeri(SecilenEPosta) + "'");
            if (sifresonuc == "1")
            {
                UpdateUiState(false);
                _ = DisplayAlert("", "Şifreniz Değiştirildi!", "Tamam");
                // Reloads the local user record so app-wide state reflects the new password,
                // falling back to an empty model when none is found.
                _App.KullaniciBilgileri = _App.YapilanUygulamalarVerisi.KullaniciAdindanKullaniciBilgisi(SecilenKullaniciAdi);
                _App.KullaniciVeritabani = new Model.KullaniciModel_();
                if (_App.KullaniciBilgileri.Result.Count > 0)
                {
                    _App.KullaniciVeritabani = _App.KullaniciBilgileri.Result[0];
                }

                // Opens the login page prefilled with the selected username and the new password.
                _ = Navigation.PushModalAsync(new NavigationPage(new login.Giris.Login(SecilenKullaniciAdi, sifre1)));
            }
            else
            {
                UpdateUiState(false);
                _ = DisplayAlert("", "Şifreniz Değiştirilemedi!", "Tamam");
            }

        }
        private void SecilenKullanici(object sender, SelectedItemChangedEventArgs e)
        {
            // Selection becomes null when the list is cleared, which must not overwrite the chosen
            // account.
            if (e.SelectedItem == null) return;
            var p = e.SelectedItem as Model.KullaniciModel_;
            SecilenKullaniciAdi = p.KullaniciAdi;
            SecilenEPosta = p.EPosta;
            SecilenTelefonNo = p.TelefonNo;
        }

        private void KullaniciOnayla(object sender, EventArgs e)
        {
            if (SecilenKullaniciAdi != null)
            {
                KullaniciSec.IsVisible = false;
                Dogrulama.IsVisible = true;
            }
        }

        /// <summary>
        /// Prepares a value for a single-quoted SQL literal by doubling backslashes and single
        /// quotes, e.g. O'Neil becomes O''Neil; null comes back as null.
        /// </summary>
        private static string SqlDegeri(string deger)
        {
            return deger?.Replace("\\", "\\\\").Replace("'", "''");
        }
    }
}
