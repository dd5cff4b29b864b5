/*
 * Runs a student sign-up page. Click_Kaydet shows a loading overlay and, one second later through
 * a timer, runs KayıtOncesi. KayıtOncesi checks the form, normalizes the name, phone and e-mail,
 * asks a web service whether the username is taken, stores a verification code and sends it by
 * SMS, then opens a verification page. When that page raises KodOnayli, Kaydet and KaydetIslemi
 * insert the student row through the same service and, on a reply of "1", save the data locally
 * and greet the user. Values pass between these steps through static _App properties, and the
 * static KaydetButonIzin flag keeps runs from overlapping.
 */
using SellaRa.login;
using SellaRa.login.HesapDogrulama;
using SellaRa.Model;
using SellaRa.util;
using SellaRa.ViewModels;
using Mesaj;
using Plugin.Connectivity;
using Plugin.LocalNotifications;
using SQLite;
using System;
using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SellaRa.login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class KaydolOgr : ContentPage
    {
        /// <summary>
        /// Set from the constructor argument; GeriDon reads it to decide whether to send the "Yan"
        /// message before closing the page.
        /// </summary>
        bool sayfayiCevir;
        /// <summary>
        /// Holds the TryParse result for a phone number that starts with 0; the check for numbers
        /// without a leading 0 uses a local instead.
        /// </summary>
        Boolean cepTelefonOnay { get; set; } = false;
        String email { get; set; } = "";
        /// <summary>
        /// Set by any empty or mismatched field during validation, and reset to false before
        /// returning so the next attempt starts clean.
        /// </summary>
        bool EksikAlanKontrol = false;
        /// <summary>
        /// Becomes true only when the e-mail matches the regex in KayıtOncesi; on a failed match
        /// the method returns early instead.
        /// </summary>
        Boolean emailonay { get; set; } = false;


        //kayıt butonunun tekrar çalışma engelleyicisi
        public static bool KaydetButonIzin { get; set; } = true;

        /// <summary>
        /// Reply of the student insert in KaydetIslemi; only "1" counts as success.
        /// </summary>
        String sonuc;
        string AdSoyad = "";
        string[] oncekiBilgiler { get; set; } = null;

        //selectedindexchange olayında değer alma
        String SecilenSehirId;
        /// <summary>
        /// Filled by the city picker handler and written as the il column in KaydetIslemi; stays
        /// null if no city was picked.
        /// </summary>
        String SecilenSehirAdı;
        String SecilenIlceId;
        /// <summary>
        /// Written as the ilce column; it keeps its previous value when the district picker reports
        /// no selection.
        /// </summary>
        String SecilenIlceAdı;
        /// <summary>
        /// Both parameters are optional, so the page can be built with no arguments; then
        /// sayfayiCevir is false.
        /// </summary>
        public KaydolOgr(bool SayfayiCevir = false, string[] oncekiBilgiler = null)
        {
            InitializeComponent();
            // Hides the navigation bar, so GeriDon and OnBackButtonPressed are the page's own ways
            // back.
            NavigationPage.SetHasNavigationBar(this, false);

            sayfayiCevir = SayfayiCevir;
     
            // The loading label and frame start hidden; UpdateUiState(true, ...) shows them while
            // registration runs.
            lblYukleniyor.IsVisible = false;
            FrameYukleniyor.IsVisible = false;
            
            // Sizes the form from the screen height: on an 800-unit screen the form asks for 500
            // (800 / 1.6) and the logo below for 80.
            BilgiGiris.HeightRequest = _App.ScreenHeight / 1.6;
            // The student code box cannot be edited on this page, although KaydetIslemi still
            // writes _App.KayıtOgrenciCodu's value, as set elsewhere, into ogrencikodu.
            txtOgrenciKodu.IsEnabled = false;
            jaldenoLogo.HeightRequest = _App.ScreenHeight / 10;
        }
        /// <summary>
        /// Shows or hides the label, frame and spinner together, so every exit path of registration
        /// can clear the overlay with one call (false, "").
        /// </summary>
        void UpdateUiState(bool state = true,string mesaj="")
        {
            lblYukleniyor.IsVisible = state;
            lblYukleniyor.Text = mesaj;
            FrameYukleniyor.IsVisible = state;
            styledActivityIndicator.IsRunning = state;
        }
        /// <summary>
        /// Doubles backslashes and single quotes so a value can sit inside a single-quoted SQL
        /// literal, for example O'Neil becomes O''Neil. A null input returns null, which string
        /// concatenation then writes as nothing between the quotes.
        /// </summary>
        static string SqlMetin(string deger)
        {
            return deger?.Replace("\\", "\\\\").Replace("'", "''");
        }
        //Button click işlemleri
        //Kaydet buton işlemi
        [Obsolete]
        private void Click_Kaydet(System.Object sender, System.EventArgs e)
        {
            // The overlay appears first; the validation and network work starts on the timer
            // callback one second later.
            UpdateUiState(true, "Lütfen bekleyiniz!");

            KayıtOncesiTimer(1);

        }
        [Obsolete]
        void KayıtOncesiTimer(double time)
        {
            // The callback runs once per interval and repeats while it returns true. With time = 1
            // it fires after one second, time drops to 0, KayıtOncesi runs and false stops the
            // timer. With time = 2 the first tick only counts down and the second runs
            // KayıtOncesi.
            Device.StartTimer(TimeSpan.FromSeconds(time), () => {

                time--;
                if (time == 0)
                {

                    KayıtOncesi();
                    return false;
                }

                return true; // True degeri birden fazla dönmesini sağlar 
            });
        }

        //kayıt işlemi
        [Obsolete]
        async void KayıtOncesi()
        {
         
            // Any exception not caught by the inner block ends up here, where the overlay is
            // cleared and the button flag restored.
            try
            {
                // Work runs only when the device is online and no earlier run holds the flag. If
                // it is online but the flag is false, neither branch below runs.
                if (CrossConnectivity.Current.IsConnected && KaydetButonIzin == true)
                {
                    Double girilentelefonNo = 0;
                    String telefonnoyedegerat = "";
                    #region ad soyadı ilk harfleri büyük yapma
                    try
                    {
                        // Rejects usernames with a space, an @ or a Turkish letter before any
                        // empty-field check; a null username skips this test and is caught just
                        // below.
                        if (txtkullaniciadi.Text != null &&
                            (txtkullaniciadi.Text.Contains(" ") == true || txtkullaniciadi.Text.Contains("@") ||
                            txtkullaniciadi.Text.Contains("ğ") || txtkullaniciadi.Text.Contains("ü") ||
                            txtkullaniciadi.Text.Contains("ş") || txtkullaniciadi.Text.Contains("ö") ||
                            txtkullaniciadi.Text.Contains("ç") || txtkullaniciadi.Text.Contains("ı") ||
                            txtkullaniciadi.Text.Contains("Ğ") || txtkullaniciadi.Text.Contains("Ü") ||
                            txtkullaniciadi.Text.Contains("Ş") || txtkullaniciadi.Text.Contains("Ö") ||
                            txtkullaniciadi.Text.Contains("Ç") || txtkullaniciadi.Text.Contains("İ")))
                        {
                            DisplayAlert("", "Lütfen boşluk, alfanumerik karakter ve türkçe karakter kullanmayınız!", "Tamam");
                            UpdateUiState(false ,"");
                            lblYukleniyor.IsVisible = false;
                            FrameYukleniyor.IsVisible = false;
                            styledActivityIndicator.IsRunning = false;
                            // Every early return sets the flag back to true so the next tap can
                            // start a new attempt.
                            KaydetButonIzin = true;
                            return;
                        }
                        // The following checks do not return at once; each empty field is tinted
                        // pink, so a single alert can point at all of them.
                        if (txtkullaniciadi.Text == null || txtkullaniciadi.Text == "")
                        {
                            EksikAlanKontrol = true;
                            txtkullaniciadi.BackgroundColor = Xamarin.Forms.Color.LightPink;
                        }
                        if (txteposta.Text == null || txteposta.Text == "")
                        {
                            EksikAlanKontrol = true;
                            txteposta.BackgroundColor = Xamarin.Forms.Color.LightPink;
                        }
                        if (txtAdSoyad.Text == null || txtAdSoyad.Text == "")
                        {
                            EksikAlanKontrol = true;
                            txtAdSoyad.BackgroundColor = Xamarin.Forms.Color.LightPink;
                        }
                        // The two password boxes must be equal and non-empty; on failure both are
                        // tinted, since either could be the wrong one.
                        if (sifre1.Text != sifre2.Text || sifre1.Text == null || sifre2.Text == null || sifre1.Text == "" || sifre2.Text == "")
                        {
                            EksikAlanKontrol = true;
                            sifre1.BackgroundColor = Xamarin.Forms.Color.LightPink;
                            sifre2.BackgroundColor = Xamarin.Forms.Color.LightPink;
                        }
                        if (txtTel.Text == null || txtTel.Text == "")
                        {
                            EksikAlanKontrol = true;
                            txtTel.BackgroundColor = Xamarin.Forms.Color.LightPink;
                        }
                        // All missing fields have been marked by now; the flag is cleared here and
                        // the method stops before any server call.
                        if (EksikAlanKontrol == true)
                        {//Eksik Alan Kontrol
                            EksikAlanKontrol = false;
                            KaydetButonIzin = true;
                            UpdateUiState(false,"");
                            await DisplayAlert("", "Renkli alanları doldurunuz!", "Tamam");

                            return;
                        }


                        String isim = "";
                        // Capitalizes each word of the full name: "aHMET  yILMAZ" splits into
                        // "aHMET", "", "yILMAZ". The empty piece from the double space is skipped,
                        // and the result is "Ahmet Yilmaz " with a trailing space.
                        String[] AD_SOYAD = txtAdSoyad.Text.Split(' ');
                        for (int i = 0; i < AD_SOYAD.Length; i++)
                        {

                            if (AD_SOYAD[i] != "")
                            {
                                String harf = AD_SOYAD[i].Substring(0, 1).ToUpper();
                                String harf1 = AD_SOYAD[i].Substring(1, AD_SOYAD[i].Length - 1).ToLower();
                                String harf2 = harf + harf1;
                                isim = isim + harf2 + " ";
                                harf = null;
                                harf1 = null;
                                harf2 = null;
                            }

                        }
                        // This normalized name is what KaydetIslemi later writes as
                        // ogrenciadisoyadi and passes to the local save.
                        _App.KayıtAdSoyad = isim;

                        #endregion

                        #region veli telno kontrolü
                        if (txtTel.Text != null || txtTel.Text != "")
                        {
                            //boşluk ve parantezleri sil
                            String telefonnodegeri = txtTel.Text.Replace("(", "").Replace(")", "").Replace(" ", "");

                            // Parentheses and spaces are gone, so "(0532) 123 45 67" is now
                            // "05321234567". The leading 0 is dropped, leaving "5321234567", which
                            // parses to 5321234567. That is 10 digits starting with 5, so it is
                            // accepted and stored in _App.KayıtTelefonNo.
                            if (telefonnodegeri.StartsWith("0") == true)
                            {
                                // 0 ile başladığı için 0 değerini diğer değerlere kaydırıyor
                                telefonnoyedegerat = telefonnodegeri.Substring(1, telefonnodegeri.Length - 1);

                                cepTelefonOnay = Double.TryParse(telefonnoyedegerat, out girilentelefonNo);
                                //trytryparse string içinde bozuk değer varsa çökme olmadan bunu anlaması için
                                if (girilentelefonNo.ToString().StartsWith("5") && girilentelefonNo.ToString().Length == 10 && cepTelefonOnay == true)
                                {
                                    _App.KayıtTelefonNo = girilentelefonNo.ToString();
                                }
                                else
                                {
                                    Xamarin.Forms.DependencyService.Get<IMessage>().UzunMesaj("Lütfen Telefon Numarasını kontrol ediniz!");
                                    UpdateUiState(false, "");
                                    KaydetButonIzin = true;
                                    return;
                                }

                            }
                            else
                            {
                                // Without a leading 0 the whole value must already be the 10-digit
                                // number starting with 5. A failed parse leaves 0, which fails the
                                // StartsWith("5") check.
                                Boolean state = Double.TryParse(telefonnodegeri, out girilentelefonNo);
                                if (girilentelefonNo.ToString().StartsWith("5") == true && girilentelefonNo.ToString().Length == 10 && state == true)
                                {
                                    _App.KayıtTelefonNo = girilentelefonNo.ToString();

                                }
                                else
                                {
                                    Xamarin.Forms.DependencyService.Get<IMessage>().UzunMesaj("Lütfen Telefon Numarasını kontrol ediniz!");
                                    UpdateUiState(false, "");
                                    KaydetButonIzin = true;
                                    return;
                                }


                            }
                        }
                        #endregion

                        #region veliemail kontrol kodu
                        email = txteposta.Text;
                        Regex regex = new Regex(@"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
                        Match match = regex.Match(email);
                        if (match.Success)
                            emailonay = true;
                        else
                        {
                            UpdateUiState(false,"");
                            KaydetButonIzin = true;
                            Xamarin.Forms.DependencyService.Get<IMessage>().UzunMesaj("Lütfen geçerli e-posta adresi ediniz!");
                            return;
                        }
                        _App.KayıtEPosta = email;

                        #endregion

                    }
                    catch
                    {

                    }
                    // Asks the service for rows with the same username; any non-empty reply is
                    // taken to mean the name is already used and stops registration.
                    String databaseokuma = webservis.Destek88Mobil("select ogrencikullaniciadi from mobil_jaldeno_ogrenci where ogrencikullaniciadi='" + SqlMetin(txtkullaniciadi.Text) + "'");
                    if (databaseokuma != "")
                    {
                        UpdateUiState(false, "");
                        KaydetButonIzin = true;
                        Xamarin.Forms.DependencyService.Get<IMessage>().UzunMesaj("Kullanıcı adı daha önce kullanılmış!");
                        return;
                    }
                    // The username and password are kept in _App because the verification page and
                    // KaydetIslemi both read them from there.
                    _App.KayıtKullaniciAdi = txtkullaniciadi.Text;
                    _App.KayıtSifre = sifre1.Text;
                    if (CrossConnectivity.Current.IsConnected == true && KaydetButonIzin == true)
                    {
                        DateTime bugunTarihi = DateTime.Now;

                        // The flag goes false before the code is generated and sent, so a second
                        // run starting while the SMS is going out skips the work.
                        KaydetButonIzin = false;
                        // The code is derived from the validated phone number and is both stored
                        // on the server and sent in the SMS below.
                        String UretilenKod = KodUret.dogrulama(_App.KayıtTelefonNo); //üretilen hash kodu

                        // The same minute-precision timestamp goes into the verification row and
                        // into _App.SmsDogrulamaZamani, which KaydetIslemi writes as
                        // smsdogrulamatarihi.
                        String tarihbasit1 = bugunTarihi.ToString("yyyy-MM-dd HH:mm");
                        _App.SmsDogrulamaZamani = bugunTarihi.ToString("yyyy-MM-dd HH:mm");
                        webservis.Destek88Mobil("insert into mobil_jaldeno_dogrulama(zaman," + "telefon," + "kod," + "aciklama)" + " values('" +
                                                    tarihbasit1 + "','" + _App.KayıtTelefonNo + "','" + UretilenKod + "'," +
                                                    "'Öğrenci Kayıt')");
                        String SmsMesajı = UretilenKod + " Tek kullanımlık kodunuzu kimseyle paylaşmayınız!";
                        // _App.varsayilan_sms_operator chooses the SMS helper, and each helper is
                        // given its own id and secret pair from _App.
                        if (_App.varsayilan_sms_operator == "kobikom")
                        {
                            SMS.Kobikom(_App.KayıtTelefonNo, SmsMesajı, "JALDENO", _App.kobikomid, _App.kobikomsecret);
                        }
                        else
                        {
                            SMS.EvYapan(_App.KayıtTelefonNo, SmsMesajı, "JALDENO", _App.evyapanid, _App.evyapansecret);

                        }
                        UpdateUiState(false, "");
                        // Saving does not happen here: Kaydet is subscribed to the verification
                        // page's KodOnayli event and does the insert when that event fires.
                        HesapDogrulamak hesapdogrula = new HesapDogrulamak(telefonno: _App.KayıtTelefonNo, yonleneceksayfa: "login", _App.KayıtKullaniciAdi, _App.KayıtSifre);

                        hesapdogrula.KodOnayli += Kaydet;
                        await Navigation.PushModalAsync(new NavigationPage(hesapdogrula));

                        // PushModalAsync completes once the page is shown, so the flag is restored
                        // while the verification page is still open.
                        KaydetButonIzin = true;
                    }
                    else
                    {
                        UpdateUiState(false, "");
                        await DisplayAlert("", "İnternet Bağlantısı Yok!", "Tamam");

                    }
                }
                else if(CrossConnectivity.Current.IsConnected == false)
                {
                    UpdateUiState(false, "");
                    KaydetButonIzin = true;
                    await DisplayAlert("", "İnternet Bağlantısı Yok!", "Tamam");
                }
            }
            catch(Exception ex)
            {
                UpdateUiState(false, "");
                KaydetButonIzin = true;
                await DisplayAlert("", ex.Message, "Tamam");
            }
        }
        /// <summary>
        /// Handler for KodOnayli; it marks the account type as student before running the insert.
        /// </summary>
        [Obsolete]
        void Kaydet(Object sender, EventArgs e)
        {
            _App.KullaniciCesidi = "Öğrenci";
            KaydetIslemi();
        }
        async void KaydetIslemi()
        {
           
            try
            {
                // Reads the usable bytes of the Android data directory, which is written to the
                // mobilkalanbosalan column.
                _App.KullanilabilirBosAlan = Android.OS.Environment.DataDirectory.UsableSpace;

                UpdateUiState(false, "");
                // The level picked in OgrenciSeviye fills both ogrenciseviye and testseviye.
                // toplamaltin is seeded with _App.BedavaTestAdedi, the same count the welcome
                // notification reports. Text values pass through SqlMetin, and numbers and the
                // fixed "Android" are inserted as they are.
                sonuc = webservis.Destek88Mobil("insert into mobil_jaldeno_ogrenci (telefonid, " +
                                                                        "ogrencikodu, " +
                                                                        "ogrencikullaniciadi, " +
                                                                        "eposta, " +
                                                                        "ogrenciparola, " +
                                                                        "il, " +
                                                                        "ilce, " +
                                                                        "ogrenciadisoyadi, " +
                                                                        "ogrenciseviye, " +

                                                                        "velitelefonno, " +

                                                                        "testseviye, " +
                                                                        "Platform, " +
                                                                        "CihazTipi, " +
                                                                        "Marka, " +
                                                                        "Model, " +
                                                                        "OSVersion, " +
                                                                        "APPVersion, " +

                                                                        "mobilkalanbosalan, " +
                                                                        "toplamaltin, " +
                                                                        "smsdogrulamatarihi" +



                                                                        ") values('" + _App.TelefonId.ToString() + "','" +
                                                                                        SqlMetin(_App.KayıtOgrenciKodu) + "', '" +
                                                                                        SqlMetin(_App.KayıtKullaniciAdi) + "', '" +
                                                                                        SqlMetin(_App.KayıtEPosta) + "', '" +
                                                                                        SqlMetin(_App.KayıtSifre) + "','" +
                                                                                        SqlMetin(SecilenSehirAdı) + "','" +
                                                                                        SqlMetin(SecilenIlceAdı) + "', '" +
                                                                                        SqlMetin(_App.KayıtAdSoyad) + "', '" +
                                                                                        _App.KayıtOgrenciSeviyesi + "', '" +

                                                                                        _App.KayıtTelefonNo + "', '" +
                                                                                        _App.KayıtOgrenciSeviyesi + "', '" +
                                                                                        "Android" + "', '" +
                                                                                         _App.Idiom.ToString() + "', '" +
                                                                                        SqlMetin(_App.mobilMarka) + "', '" +
                                                                                        SqlMetin(_App.mobilModel) + "', '" +
                                                                                        SqlMetin(_App.osVersion) + "', '" +
                                                                                        SqlMetin(_App.appVersion + "(" + _App.buildNumber + ")") + "', '" +
                                                                                        _App.KullanilabilirBosAlan.ToString() + "', '" +
                                                                                        _App.BedavaTestAdedi.ToString() + "', '" +
                                                                                        _App.SmsDogrulamaZamani + "')");

                



                // Only the exact reply "1" counts as success; any other reply, including an empty
                // one, shows the failure alert.
                if (sonuc == "1")
                {
                    UpdateUiState(false, "");
                    // On success the same registration values are saved on the device as well.
                    await OgrenciKaydet.OgrenciVeriKaydetAsync(_App.KayıtKullaniciAdi, _App.KayıtEPosta, _App.KayıtSifre,
                                   _App.KayıtAdSoyad, _App.KullaniciCesidi, _App.KayıtTelefonNo, _App.TelefonId, false, true);
                    // The flag is restored only on the success path of this method; failure here
                    // leaves it as KayıtOncesi last set it.
                    KaydetButonIzin = true;

                    CrossLocalNotifications.Current.Show($"JaldeNo Mobil", $"JaldeNo Mobil'e Hoşgeldiniz..\n\nJaldeNo Mobil'de başlangıç olarak "+_App.BedavaTestAdedi.ToString()+ " uygulama çözebilirsiniz.\n\n Sınırsız kullanım için okulunuzdan Aktivasyon kodu edinmeli yada Abonelik satın almalısınız.\n\nDestek Ekibi:\nSellevio Anaokulu Eğitim Teknolojileri\nTelefon: 0(212)555 01 00 & 0(555)555 01 01", 0);

                    Xamarin.Forms.DependencyService.Get<IMessage>().UzunMesaj("JaldeNo Mobil'e Kaydınız Yapılmıştır.");

                }
                else
                {
                    await DisplayAlert("", "JaldeNo Mobil'e Kaydınız Yapılamadı!", "Tamam");
                }
            }
            catch (Exception ex)
            {
                // The error alert is started but not awaited, so the method returns without
                // waiting for the user to dismiss it.
                Task.WhenAny(DisplayAlert("", ex.Message, "Tamam"));
            }

        }
        //veliihabar,Hakkında alan beyanı
        void Click_Hakkinda(System.Object sender, System.EventArgs e)
        {

        }
        void Click_Yardim(System.Object sender, System.EventArgs e)
        {

        }
        void Click_Gizlilik(System.Object sender, System.EventArgs e)
        {

        }
        void Click_iletisim(System.Object sender, System.EventArgs e)
        {

        }
        //Sayfada Geri Dön Tuşu
        async void GeriDon(System.Object sender, System.EventArgs e)
        {

            // When the page was opened with SayfayiCevir = true, a "Yan" message with this page as
            // sender goes out before the modal closes.
            if (sayfayiCevir == true)
            {
                MessagingCenter.Send<KaydolOgr>(this, "Yan");
            }
            await Navigation.PopModalAsync();

        }

        /// <summary>
        /// Returning true consumes the hardware back button; the exit question runs in the
        /// background without being awaited.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            _ = ÇıkışAsync();
            return true;
        }
        async System.Threading.Tasks.Task<bool> ÇıkışAsync()
        {
            var Cevap = await DisplayAlert("", "Uygulamadan Çıkılsın mı ?", "Evet", "Hayır");

            if (Cevap == true)
            {

                // A yes answer kills the whole app process rather than closing only this page; a
                // no answer leaves the page as it is.
                Process.GetCurrentProcess().Kill();

            }
            return true;
        }


        void OnSelectedOgrenciSeviye(object sender, EventArgs e)
        {
            // The picker's selected string is stored in _App for KaydetIslemi, which writes it
            // into both level columns.
            _App.KayıtOgrenciSeviyesi = (String)OgrenciSeviye.SelectedItem;
        }
        void OnSelectedSehirIndexChanged(object sender, EventArgs e)
        {

            SehirModel secilenSehir = (SehirModel)SehirPicker.SelectedItem;
            // The city id is used as the key for the district list, and the city name is what gets
            // saved.
            SecilenSehirId = secilenSehir.ilceilid;//Plaka olarak geçiyor da de yani
            SecilenSehirAdı = secilenSehir.ilceiladi;

            // A new IlceViewModel for the chosen city becomes the district picker's binding
            // context, so the district list changes with each city choice.
            var ilceViewModel = new IlceViewModel(SecilenSehirId);
            IlcePicker.BindingContext = ilceViewModel;
        }

        void OnSelectedIlceIndexChanged(object sender, EventArgs e)
        {

            IlceModel secilenIlce = (IlceModel)IlcePicker.SelectedItem;
            // When no district is selected, the earlier district id and name stay as they were.
            if (secilenIlce != null)
            {
                SecilenIlceId = secilenIlce.IlceId;
                SecilenIlceAdı = secilenIlce.Ilceadi;
            }
        }
	}
}
