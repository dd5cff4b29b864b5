/*
 * Startup page that loads the user's saved state, checks it against the server and then opens
 * either the main menu or the login page. The constructor checks connectivity and server status,
 * reads two SecureStorage keys, shows the loading indicator and starts a one-shot timer. When the
 * timer fires it reads a server switch and, if that switch is nonzero, runs Basla. Basla gathers
 * device data, reads local SQLite rows, checks free space, fetches the student row and general
 * settings as '|'-separated strings, sets the license and ad flags, and then navigates away. Most
 * results go into static properties that other pages read afterwards.
 */
using Android.Graphics;
using Android.Telephony;
using SellaRa.Model;
using SellaRa.util;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Data;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using MessagingCenter = Xamarin.Forms.MessagingCenter;
using Path = System.IO.Path;

namespace SellaRa
{
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class _App : ContentPage
    {
        /// <summary>
        /// Threshold in dp that GetIdiom uses: a smallest screen width of 600dp or more counts as
        /// Tablet, and 599dp counts as Phone.
        /// </summary>
        public const int tabletCrossover = 600;

        public static string PromosyonSistemi { get; set; }
        public static Android.Graphics.Color Sarı { get; set; }
        public static bool TEST { get; set; } = true;
        public static int ScreenHeight { get; set; }
        public static int ScreenWidth { get; set; }
        public static string SatinAlmaId { get; set; } = "YOUR_PURCHASE_PRODUCT_ID";
        public static string smsBaslik { get; set; } = "JALDENO";
        /// <summary>
        /// Basla fills this from field 27 of the student row, then sets it to "var" when Eposta
        /// matches an entry of the TestPersonel list.
        /// </summary>
        public static string HataKontrolOnay { get; set; }
        public static string AdSoyad { get; set; }
        public static string varsayilan_sms_operator { get; set; }
        public static string KayıtAdSoyad { get; set; } // Kayıtolma sayfasında kullanıldı.
        public static string KayıtEPosta { get; set; }// Kayıtolma sayfasında kullanıldı.
        public static string KayıtKullaniciAdi { get; set; }// Kayıtolma sayfasında kullanıldı.
        public static string KayıtOgrenciSeviyesi { get; set; }// Kayıtolma sayfasında kullanıldı.
        public static string KayıtTelefonNo { get; set; }// Kayıtolma sayfasında kullanıldı.
        public static string Kayitil { get; set; }// Kayıtolma sayfasında kullanıldı.
        public static string Kayitilce { get; set; }// Kayıtolma sayfasında kullanıldı.
        public static string OgrenciSeviyesi { get; set; }
        /// <summary>
        /// Basla sets this from field 16 of the student row after it has already logged the value,
        /// so the log line shows the previous value (0 on a cold start).
        /// </summary>
        public static int CevapSuresi { get; set; }
        public static string KullaniciCesidi { get; set; }
        public static string VeliAdSoyad { get; set; }
        public static string TelefonNo { get; set; }
        public static string il { get; set; }
        public static string ilce { get; set; }
        public static string Kurumadi { get; set; }
        public static string Eposta { get; set; }
        public static string KullanıcıAdı { get; set; }
        /// <summary>
        /// Basla sets these three paths under Xamarin.Essentials AppDataDirectory; they stay null
        /// until then.
        /// </summary>
        public static string LogKlasor { get; set; }
        public static string SoruResim { get; set; }
        public static string SoruSes { get; set; }
        public static string DogruCevap { get; set; }
        public static string SoruYILIGenel { get; set; }
        public static string SoruYILIKullanici { get; set; }
        /// <summary>
        /// Basla reads this from field 25 of the student row, and only in the "kart" license
        /// branch; a value of "yok" there turns off all three ad flags.
        /// </summary>
        public static string TumReklamlar { get; set; }

        /// <summary>
        /// Both are expression-bodied, so every read queries Android again and no result is cached.
        /// </summary>
        public static DeviceIdiom Idiom => GetIdiom();
        public static DeviceType DeviceType => GetDeviceType();

        /// <summary>
        /// These hold tasks rather than lists; callers read them through .Result, which waits for
        /// the task to finish.
        /// </summary>
        public static Task<System.Collections.Generic.List<TestModel_>> TestBilgileri { get; set; }
        /// <summary>
        /// Basla stores every local user here first and then replaces it with the active users
        /// only, so readers after Basla see the active-user list.
        /// </summary>
        public static Task<System.Collections.Generic.List<KullaniciModel_>> KullaniciBilgileri { get; set; }
        public static Task<System.Collections.Generic.List<KullaniciModel_>> TopluKullaniciBilgileri { get; set; }
        public static Task<System.Collections.Generic.List<SoruModel_>> SoruBilgileri { get; set; }
        public static KullaniciModel_ KullaniciVeritabani { get; set; }
        public static Task<System.Collections.Generic.List<MobilModel_>> MobilBilgileri { get; set; }
        public static MobilModel_ MobilVeritabani { get; set; }
 
        /// <summary>
        /// Created on first use by YapilanUygulamalarVerisi and reused after that.
        /// </summary>
        public static SQLiteManager veritabanı { get; set; }
        public static SQLiteManager veritabanı1 { get; set; }

        public static string mobilMarka { get; set; }
        public static string mobilModel { get; set; }
        public static string osVersion { get; set; }//İşletim Sistemi
        public static string appVersion { get; set; }//Uygulama Versiyonu
        public static string buildNumber { get; set; }//yapı no

        /// <summary>
        /// Set to true only when the student query reply contains '|', which means the reply held
        /// more than one field; a single-value reply leaves it false.
        /// </summary>
        private bool sunucuSorgusu { get; set; } = false;
        /// <summary>
        /// Fields follow the column order of the student select in Basla: 0 ogrenciid, 5
        /// ogrencikullaniciadi, 7 ogrenciparola, 16 cevapsuresi, 23 lisansdurumu, 24
        /// lisanslanmatarihi, 25 reklam, 27 hatakontrolonay.
        /// </summary>
        public static string[] ogrenciSorgusu { get; set; }
        public static string[] ogretmenSorgusu { get; set; }
        public static string[] kurumSorgusu { get; set; }
        public string _ogrenciSorgusu { get; set; } = "";
        public string ogrenciTestSoruSonucBilgisi { get; set; } = "";
        private string _kontrol { get; set; } = "";
        public static string OgrenciTestSoruBilgisi { get; set; }
        public static string GeciciTestSeviye { get; set; }

        /// <summary>
        /// Fields follow the column order of the mobilJaldenoIslem select: 3 SoruYILI, 6 Raporlama,
        /// 9–12 the four ad switches, 13 BedavaTestAdet, 14 PromosyonSistemi, 15 logAktif, 16
        /// LogTelefonNo.
        /// </summary>
        public static string[] JaldenoIslem { get; set; }

        /// <summary>
        /// Both values are in bytes, read from Android's data directory; Basla stops startup when
        /// the usable space is below 500000000.
        /// </summary>
        public static long ToplamBosAlan { get; set; }
        public static long KullanilabilirBosAlan { get; set; }

        public static DateTime TestTarihi { get; set; }
        public static DateTime TestBaslangicZamani { get; set; }
        public static DateTime TestBitisZamani { get; set; }
        public static DateTime KullanimBaslangic { get; set; }
        public static DateTime KullanimBitis { get; set; }
        public static DateTime ServerZaman { get; set; }
        public static int AnlikSüre { get; set; }
        public static int KullaniciCevapSüresi { get; set; }
       

        public static INativeHelper helper { get; set; }

        public static float ScreenDensity { get; set; }

        public static decimal VerilenCevapSuresi { get; set; } = 0m;
        public static decimal VerilenCevaplarinToplamSuresi { get; set; } = 0m;

        public static string UygulananTestAdi { get; set; }
        public static string OrtalamaCevapSuresi { get; set; } = "0";
        public static string SmsDogrulamaZamani { get; set; }

        #region TestSonucu

        public static int _YapilanTestAdedi { get; set; }
        public static int _DogruCevap { get; set; }
        public static int _YanlisCevap { get; set; }
        public static int _BosCevap { get; set; }
        public static decimal _ToplamCevaplamaSuresi { get; set; }
        public static decimal _OrtalamaCevaplamaSuresi { get; set; }


        #endregion

        public static int _10AltinÖdül { get; set; } = 0;
        public static int _ToplamAltin { get; set; }



        #region AnaVeritabanınıaGetirilenSonuc
        public static int AnaVTGelenYapilanTestAdedi { get; set; }
        public static int AnaVTGelenDogruCevap { get; set; }
        public static int AnaVTGelenYanlisCevap { get; set; }
        public static int AnaVTGelenBosCevap { get; set; }
        /// <summary>
        /// The time totals from the server are kept as the raw strings from the reply, so their
        /// defaults are "0" and not numbers.
        /// </summary>
        public static string AnaVTGelenToplamCevaplamaSuresi { get; set; } = "0";
        public static string AnaVTGelenOrtalamaCevaplamaSuresi { get; set; } = "0";
        public static int AnaVTGelenToplamAltin { get; set; }
        public static string AnaVTGelenSonYapilanTest { get; set; } = "";
        #endregion

        public static string PlayStoreVersiyon { get; set; }

        [Obsolete]
        public _App()
        {
            // The constructor only prepares state and schedules work; all server-dependent startup
            // runs later through timer and Basla.
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            try
            {
                // testlerdt is static, so building the page a second time would add columns whose
                // names already exist; DataTable throws on that, and the empty catch absorbs it.
                testlerdt.Columns.Add("testno");
                testlerdt.Columns.Add("testadi");
                testlerdt.Columns.Add("testsayisi");
            }
            catch
            {

            }

            try
            {
                // The server is asked only when App.InternetBaglantisi is true; .Result makes the
                // constructor wait for Kontrol.Sunucu to finish.
                if (App.InternetBaglantisi == true)
                {
                    App.SunucuAktif = Kontrol.Sunucu().Result;
                    // Only a server status of exactly 1 loads the two SMS credential pairs into
                    // the static id and secret properties.
                    if (App.SunucuAktif == 1)
                    {
                        (string kobikomid, string kobikomsecret) kobikom = SMS.GetSecretKobikom();
                        (string evyapanid, string evyapansecret) evyapan = SMS.GetSecretEvyapan();
                        kobikomid = kobikom.kobikomid;
                        kobikomsecret = kobikom.kobikomsecret;
                        evyapanid = evyapan.evyapanid;
                        evyapansecret = evyapan.evyapansecret;
                    }
                }
                else
                {
                    // If any call in this block throws, the empty catch leaves SunucuAktif at
                    // whatever value it held before.
                    App.SunucuAktif = 0;
                }
                
            }
            catch
            {

            }

            // SecureStorage returns null for a missing key, so on a fresh install both token and
            // lisanstarihi stay null.
            token = SecureStorage.GetAsync("token").Result;
            lisanstarihi = SecureStorage.GetAsync("lisans_tarihi").Result;

            // The logo, label and spinner stay visible until the timer callback hides them.
            UpdateUiState(true);

            // With an argument of 1 the callback runs its body on the first tick, one second after
            // construction.
            timer(1);
        }

        /// <summary>
        /// Shows or hides the three loading elements together: true during startup and false once
        /// the timer callback has finished its check.
        /// </summary>
        private void UpdateUiState(bool indicator)
        {
            logo.IsVisible = indicator;
            lblYukleniyor.IsVisible = indicator;
            styledActivityIndicator.IsRunning = indicator;
        }

        /// <summary>
        /// Device.StartTimer repeats the callback while it returns true. The interval is fixed from
        /// the starting value, and the callback counts that value down by 1 on each tick. For
        /// timer(3), ticks come at 3, 6 and 9 seconds and the body runs at 9 seconds. For timer(1)
        /// it runs once, at 1 second.
        /// </summary>
        [Obsolete]
        private void timer(double time)
        {
            Device.StartTimer(TimeSpan.FromSeconds(time), () =>
            {
                time = time - 1;
                if (time == 0)
                {
                    try
                    {
                        // This reads the server-side switch before anything else. The reply
                        // "InternetYok" goes straight to the error page and Basla is never called.
                        _kontrol = webservis.Destek88("select deger from AnonsYonetimOrtakAyar where anahtar='JaldenoAndroidSunucuAktif'");
                        if (_kontrol == "InternetYok")
                        {
                            Navigation.PushModalAsync(new NavigationPage(new Hata("İnternet bağlantısı bulunamadı! \nLütfan daha sonra tekrar deneyiniz!\n" + _kontrol, "", false)));
                        }
                        else
                        {
                            // bir başka kontrol daha.
                            int.TryParse(_kontrol, out SunucuKontrol);
                            // TryParse writes into the static SunucuKontrol field, and non-numeric
                            // text gives 0. Only a nonzero value starts Basla; 0 shows the retry
                            // message.
                            if (SunucuKontrol != 0)
                            {
                                Basla();
                            }
                            else Navigation.PushModalAsync(new NavigationPage(new Hata("Lütfan daha sonra tekrar deneyiniz!\n" + SunucuKontrol.ToString(), "", false)));

                        }
                    }
                    catch
                    {

                    }

                    // Basla is async void, so this line runs as soon as Basla reaches its first
                    // await that does not complete at once. It also runs after any swallowed
                    // exception.
                    UpdateUiState(false);

                    // Returning false stops the timer, so the check runs only once.
                    return false; // runs again, or false to stop
                }
                else return true;

            });


        }

        /// <summary>
        /// Runs the whole startup sequence in one outer try. Any exception it does not catch itself
        /// shows a Hata page, either the no-internet text or the general error with the exception
        /// message.
        /// </summary>
        [Obsolete]
        private async void Basla()
        {
            try
            {
                // If no INativeHelper is registered, the five device fields stay null and appear
                // that way in later log lines.
                helper = DependencyService.Get<INativeHelper>();
                if (helper != null)
                {
                    SellaRa.util.LogIslemleri.SistemLog("Telefon özellikleri kontrol edilecek.");
                    mobilMarka = helper.CihazMarka();
                    mobilModel = helper.CihazModel();
                    osVersion = helper.GetOsVersion();
                    appVersion = helper.GetAppVersion();
                    buildNumber = helper.buildNumber();
                }

                string _JaldenoIslem = "";


                // Read before the local database work because the space check further down depends
                // on it.
                KullanilabilirBosAlan = Android.OS.Environment.DataDirectory.UsableSpace;
                ToplamBosAlan = Android.OS.Environment.DataDirectory.TotalSpace;

                try
                {
                    // An empty local mobile table makes Result[0] throw; the catch then leaves
                    // MobilVeritabani unchanged, which is null on a first run.
                    MobilBilgileri = YapilanUygulamalarVerisi.MobilBilgisi();
                    MobilVeritabani = MobilBilgileri.Result[0];
                }
                catch
                {

                }

                try
                {
                    // Path.Combine with one element returns AppDataDirectory itself, and the three
                    // folders are placed under it.
                    string finalPath = System.IO.Path.Combine(new string[] { Xamarin.Essentials.FileSystem.AppDataDirectory });
                    SoruResim = System.IO.Path.Combine(finalPath, "SoruResim");
                    SoruSes = System.IO.Path.Combine(finalPath, "SoruSes");
                    LogKlasor = System.IO.Path.Combine(finalPath, "log");
                }
                catch
                {

                }

                // Toplam alan ve kullanılabilir alan
                SellaRa.util.LogIslemleri.Mesaj(helper);
                SellaRa.util.LogIslemleri.SistemLog("Toplam alan : " + ToplamBosAlan.ToString() + " byte");
                // Toplam alan ve kullanılabilir alan
                SellaRa.util.LogIslemleri.SistemLog("Kullanılabilir alan : " + KullanilabilirBosAlan.ToString() + " byte");
                SellaRa.util.LogIslemleri.SistemLog("Uygulama cevap süresi : " + CevapSuresi.ToString());
                Sarı = Android.Graphics.Color.Yellow;

                /* Yapılan Uygulamalar Veritabanı Bilgileri Al Başlagıç*/

                try
                {
                    // With MobilVeritabani still null this throws, and the catch keeps TelefonId
                    // at 0, which leads into the next block.
                    TelefonId = MobilVeritabani.TelefonId;
                }
                catch
                {
                        
                }
                try
                {
                    // A TelefonId of 0 means no phone record exists yet. A new one is stored with
                    // IDTarih, the launch time as a long; for example a launch at 14:05:09 gives a
                    // number ending in 140509.
                    if (TelefonId == 0)
                    {
                        MobilVeritabani = new MobilModel_();
                        TelefonId = IDTarih;
                        MobilVeritabani.TelefonId = TelefonId;
                        await YapilanUygulamalarVerisi.InsertMobilModel(MobilVeritabani);
                    }
                }
                catch
                {

                }
                


                try
                {
                    // Result[0] throws when the local user table is empty, and the catch logs the
                    // "veritabanı bulunamadı!" message. With exactly one stored user whose Aktif
                    // is null, that user is marked "1" and saved. An update count other than 1
                    // shows an error page, but startup still continues.
                    KullaniciBilgileri = YapilanUygulamalarVerisi.TopluKullaniciBilgisi();
                    KullaniciVeritabani = KullaniciBilgileri.Result[0];
                    EskiKullanici = KullaniciBilgileri.Result.Count;
                    if (EskiKullanici == 1)
                    {
                        if (KullaniciVeritabani.Aktif == null)
                        {
                            KullaniciVeritabani.Aktif = "1"; // Aktif kullanici
                            int update = await YapilanUygulamalarVerisi.UpdateKullaniciModel(KullaniciVeritabani);
                            if (update != 1)
                            {
                                await Navigation.PushModalAsync(new NavigationPage(new Hata("Telefon Kaydı Eklenemedi!", "", true)));
                            }

                        }
                    }


                }
                catch // kullanıcı bilgileri al
                {
                    LogIslemleri.SistemLog("veritabanı bulunamadı!");
                }

                try
                {
                    // The first active user's fields are copied before AktifKullanici is set. When
                    // there is no active row, Result[0] throws first, AktifKullanici stays 0, and
                    // the later check sends the user to login.
                    KullaniciBilgileri = YapilanUygulamalarVerisi.AktifKullaniciBilgisi();
                    KullanıcıAdı = KullaniciBilgileri.Result[0].KullaniciAdi;
                    Sifre = KullaniciBilgileri.Result[0].Sifre;
                    TelefonNo = KullaniciBilgileri.Result[0].TelefonNo;
                    benihatirla = KullaniciBilgileri.Result[0].BeniHatirla;
                    Eposta = KullaniciBilgileri.Result[0].EPosta;
                    AktifKullanici = KullaniciBilgileri.Result.Count;

                    // Test and question lists are loaded only for the two log lines. Reading
                    // Result[0].Id throws when there are no test rows, so both counts go unlogged
                    // in that case.
                    TestBilgileri = YapilanUygulamalarVerisi.OgrenciTumTestler(KullanıcıAdı);
                    SoruBilgileri = YapilanUygulamalarVerisi.GetAllSorular();

                    int x = TestBilgileri.Result[0].Id; // testbilgileri

                    int TestSatırAdedi = TestBilgileri.Result.Count;
                    int SoruSatırAdedi = SoruBilgileri.Result.Count;

                    SellaRa.util.LogIslemleri.SistemLog("Yapılan uygulama adedi: " + TestSatırAdedi.ToString());
                    SellaRa.util.LogIslemleri.SistemLog("Cevaplanan soru adedi: " + SoruSatırAdedi.ToString());

                }
                catch
                {
                }
                /* Yapılan Uygulamalar Veritabanı Bilgileri Al Bitiş*/

                /* Sunucu kontrolü Başlangıç*/

                if (KullanilabilirBosAlan < 500000000)
                {
                    // The limit is 500000000 bytes, and the message shows the value in MB by
                    // integer division. For example, 320500000 bytes shows "320Mb." Startup stops
                    // here and no server query runs.
                    await Navigation.PushModalAsync(new NavigationPage(new Hata("Yeterli kullanılabilir alan olmadığı tesbit edilmiştir!", "Kullanılabilir boş alan : " + (KullanilabilirBosAlan / 1000000).ToString() + "Mb.", true)));
                }
                else
                {
                    SellaRa.util.LogIslemleri.SistemLog("sunucu.example'a user sorgusu gönderilecek.");
                    // This is a second connectivity check, this time through the Connectivity
                    // plugin, made just before the server queries.
                    if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected == false)
                    {
                        await Navigation.PushModalAsync(new NavigationPage(new Hata("İnternet bağlantısı bulunamadı!", "", true)));

                    }
                    else
                    {
                        /* ÖğrenciBilgisi Sunucudan Alınıyor */
                        try
                        {
                            // Every user value goes through SqlKacis before being placed in the
                            // query. The student row must match username, password and parent
                            // phone together, and LIMIT 1 keeps the first match.
                            _ogrenciSorgusu = webservis.Destek88Mobil("select ogrenciid, kurumid, ogretmenid, telefonid, ogrencikodu, ogrencikullaniciadi, eposta, ogrenciparola, il, ilce, kurumadi, ogretmenadisoyadi, sinifi, ogrenciadisoyadi, cinsiyet, ogrenciseviye, cevapsuresi, veliadisoyadi, velitelefonno, testseviye, sonyapilantest, yapilantestadedi, onay, lisansdurumu, lisanslanmatarihi, reklam, toplamaltin, hatakontrolonay, hatakontroldurum from mobil_jaldeno_ogrenci where ogrencikullaniciadi='" + SqlKacis(KullanıcıAdı) + "' and ogrenciparola='" + SqlKacis(Sifre) + "' and velitelefonno='" + SqlKacis(TelefonNo) + "' LIMIT 1");
                            ogrenciSorgusu = _ogrenciSorgusu.Split(new char[] { '|' });
                            if (_ogrenciSorgusu.Contains("|"))
                            {
                                sunucuSorgusu = true;
                            }

                            // The general settings row with id 'Android' is split on '|'. The
                            // fixed index reads below depend on that column order.
                            _JaldenoIslem = webservis.Destek88Mobil("select Telefon, Tablet, Tv, SoruYILI, Yas34Test, Yas56Test, Raporlama, Test1Kisilik, Test2Kisilik, GirisReklam, OdulluReklam, GecisReklam, BannerReklam, BedavaTestAdet, PromosyonSistemi,   logAktif,  LogTelefonNo   from mobilJaldenoIslem where id='Android'");
                            JaldenoIslem = _JaldenoIslem.Split(new char[] { '|' });
                        }
                        catch
                        {

                        }

                        // Log alınıyor kontrolü Başlangıç
                        try
                        {
                            // Logging is turned on only when logAktif parses to 1 and LogTelefonNo
                            // equals this user's TelefonNo. In that case the web log is reset, and
                            // Thread.Sleep then holds this thread for one second.
                            int.TryParse(JaldenoIslem[15], out WebLogAktif);
                            if (WebLogAktif == 1)
                            {
                                WebLogTelefonNo = JaldenoIslem[16];
                                if (WebLogTelefonNo == TelefonNo)
                                {
                                    WebLogGonder = true;
                                    SellaRa.util.LogIslemleri.WebLogSıfırla();
                                    Thread.Sleep(1000);
                                }
                                else
                                    WebLogGonder = false;
                            }
                        }
                        catch { }
                        // Log alınıyor kontrolü Bitiş

                        // Varsayılan sms operatör alınıyor Başlangıç
                        try
                        {
                            // The raw reply is stored as it comes, with no splitting.
                            string varsayilansms = webservis.Destek88Mobil("select sms from mobilJaldenoIslem where id='Android'");
                            varsayilan_sms_operator = varsayilansms; 
                        }
                        catch
                        { }
                        // Varsayılan sms operatör alınıyor Bitiş

                        // sms operatörler Alınıyor Başlangıç
                        try
                        {
                            // A new table is built on every run. The reply is split on '\n' into
                            // rows and each row on '|' into three columns. A row with fewer than
                            // three fields throws, which drops it and all rows after it, while
                            // rows already added stay.
                            smsoperator = new DataTable();
                            smsoperator.Columns.Add("operator");
                            smsoperator.Columns.Add("kullanici");
                            smsoperator.Columns.Add("parola");

                            string[] ArrSmsoperator = webservis.Destek88("select operator, kullanici, parola from smsoperatorleri where tanim='sms'").Split(new char[] { '\n' });
                            foreach (var item in ArrSmsoperator)
                            {
                                string[] smsoperators = item.Split(new char[] { '|' });

                                // DataRow and add it once
                                DataRow sms = smsoperator.NewRow();
                                sms["operator"] = smsoperators[0];
                                sms["kullanici"] = smsoperators[1];
                                sms["parola"] = smsoperators[2];
                                smsoperator.Rows.Add(sms);
                            }
                        }
                        catch { }
                        // sms operatörler Alınıyor Bitiş


                        if (AktifKullanici > 0 && sunucuSorgusu == true && Sifre == ogrenciSorgusu[7])
                        {
                            // This block is reached only when there is at least one active local
                            // user, the server returned a multi-field row, and the stored password
                            // equals field 7 of that row. A failed Convert below skips the rest of
                            // these assignments.
                            try
                            {
                                Ogrenciid = System.Convert.ToInt32(ogrenciSorgusu[0]);
                                Kurumid = System.Convert.ToInt32(ogrenciSorgusu[1]);
                                Ogretmenid = System.Convert.ToInt32(ogrenciSorgusu[2]);
                                KullanıcıAdı = ogrenciSorgusu[5];
                                Eposta = ogrenciSorgusu[6];
                                il = ogrenciSorgusu[8];
                                ilce = ogrenciSorgusu[9];
                                Kurumadi = ogrenciSorgusu[10];
                                AdSoyad = ogrenciSorgusu[13];
                                CevapSuresi = System.Convert.ToInt32(ogrenciSorgusu[16]);
                                VeliAdSoyad = ogrenciSorgusu[17];
                                TelefonNo = ogrenciSorgusu[18];
                                HataKontrolOnay = ogrenciSorgusu[27];

                                SoruYILIKullanici = "2021";

                                // Only the exact values "var" and "yok" are kept. Anything else,
                                // including an empty field, becomes "kart". If this try throws
                                // earlier, _Lisans keeps its previous value, "yok" by default.
                                _Lisans = ogrenciSorgusu[23] == "var" ? "var" : ogrenciSorgusu[23] == "yok" ? "yok" : "kart";

                            }
                            catch
                            {

                            }

                            // JaldenoIslem Alınıyor 
                            try
                            {
                                // If any field here fails to read, the catch sets BedavaTestAdedi
                                // to 15, and the assignments after the failing one are skipped.
                                BedavaTestAdedi = System.Convert.ToInt32(JaldenoIslem[13]);
                                PromosyonSistemi = JaldenoIslem[14];
                                RaporlamaIzin = JaldenoIslem[6];
                                SoruYILIGenel = JaldenoIslem[3];
                            }
                            catch
                            {
                                BedavaTestAdedi = 15; // eğer sunucuya bağlanamaz ise 15
                            }
                            try
                            {
                                // ogrenciTestSoruBilgisi  alınıyor
                                ogrenciTestSoruSonucBilgisi = webservis.Destek88Mobil("select yapilantestadedi, dogrucevap, yanliscevap, boscevap, toplamcevapsuresi, ortalamacevapsuresi, toplamaltin, sonyapilantest from mobil_jaldeno_ogrenci where ogrencikullaniciadi='" + SqlKacis(KullanıcıAdı) + "'");
                                string[] _ogrenciTestSoruBilgisi = ogrenciTestSoruSonucBilgisi.Split(new char[] { '|' });
                                AnaVTGelenYapilanTestAdedi = int.Parse(_ogrenciTestSoruBilgisi[0]);
                                AnaVTGelenDogruCevap = int.Parse(_ogrenciTestSoruBilgisi[1]);
                                AnaVTGelenYanlisCevap = int.Parse(_ogrenciTestSoruBilgisi[2]);
                                AnaVTGelenBosCevap = int.Parse(_ogrenciTestSoruBilgisi[3]);
                                AnaVTGelenToplamCevaplamaSuresi = _ogrenciTestSoruBilgisi[4];
                                AnaVTGelenOrtalamaCevaplamaSuresi = _ogrenciTestSoruBilgisi[5];
                                AnaVTGelenToplamAltin = int.Parse(_ogrenciTestSoruBilgisi[6]);
                                AnaVTGelenSonYapilanTest = _ogrenciTestSoruBilgisi[7];
                                YapilanTestAdedi = AnaVTGelenYapilanTestAdedi;
                            }
                            catch
                            {

                            }
                            try
                            {
                                // The start date must match "yyyy-MM-dd HH:mm:ss" exactly,
                                // otherwise the catch leaves both dates unchanged. The end is one
                                // calendar year later, so 2 March 10:00 ends on 2 March of the
                                // next year at 10:00.
                                if (_Lisans != "yok")
                                {
                                    KullanimBaslangic = DateTime.ParseExact(ogrenciSorgusu[24], "yyyy-MM-dd HH:mm:ss", null);
                                    KullanimBitis = KullanimBaslangic.AddYears(1);
                                }
                            }
                            catch
                            {

                            }

                            // In the "kart" case only the banner starts on. Each server ad switch
                            // set to "yok" forces its flag off, and a per-user reklam value of
                            // "yok" turns all three off.
                            if (_Lisans == "kart")
                            {
                                BannerReklamGoster = true;
                                ÖdüllüReklamGoster = false;
                                GecisReklamGoster = false;
                                if (JaldenoIslem[9] == "yok")
                                {
                                }
                                if (JaldenoIslem[10] == "yok")
                                {
                                    ÖdüllüReklamGoster = false;
                                }
                                if (JaldenoIslem[11] == "yok")
                                {
                                    GecisReklamGoster = false;
                                }
                                if (JaldenoIslem[12] == "yok")
                                {
                                    BannerReklamGoster = false;
                                }
                                TumReklamlar = ogrenciSorgusu[25];
                                if (TumReklamlar == "yok")
                                {
                                    BannerReklamGoster = false;
                                    ÖdüllüReklamGoster = false;
                                    GecisReklamGoster = false;
                                }

                                Abonelik.ReferansKontrol();
                            }
                            else if (_Lisans == "var")
                            {
                                // A "var" license turns off every ad type.
                                BannerReklamGoster = false;
                                ÖdüllüReklamGoster = false;
                                GecisReklamGoster = false;
                            }
                            else if (_Lisans == "yok")
                            {
                                // The free limit is exceeded only when the count is strictly
                                // larger. With the default limit of 15, a count of 16 sets
                                // BedavaKullanim false and shows the subscription message, while
                                // 15 does not. Ads are on in every case here.
                                if (YapilanTestAdedi > BedavaTestAdedi)
                                {
                                    BedavaKullanim = false;
                                    DependencyService.Get<Mesaj.IMessage>().KisaMesaj("Abonelik gerekiyor!");
                                }
                                BannerReklamGoster = true;
                                ÖdüllüReklamGoster = true;
                                GecisReklamGoster = true;
                            }

                            // These records hold the final license state and ad flags, so the log
                            // reflects the decisions made above.
                            SellaRa.util.LogIslemleri.WebLog("Lisans:" + _Lisans);
                            SellaRa.util.LogIslemleri.WebLog("LisansSüresi:" + KullanimBaslangic.ToString() + " - " + KullanimBitis.ToString());
                            SellaRa.util.LogIslemleri.WebLog("Reklam: Banner:" + BannerReklamGoster.ToString() + " Ödüllü:" + ÖdüllüReklamGoster.ToString() + " Geçiş:" + GecisReklamGoster.ToString());

                            // The match is exact and case-sensitive. An Eposta equal to any entry
                            // overrides the server's hatakontrolonay value with "var".
                            string[] TestPersonel = { "personel01@posta.example", "personel02@posta.example", "personel03@posta.example", "personel04@posta.example", "personel05@posta.example", "personel06@posta.example", "personel07@posta.example", "personel08@posta.example", "personel09@posta.example", "personel10@posta.example", "personel11@posta.example", "personel12@posta.example", "personel13@posta.example", "personel14@posta.example", "personel15@posta.example", "personel16.posta.example" };

                            foreach (var item in TestPersonel)
                            {
                                if (Eposta == item)
                                {
                                    HataKontrolOnay = "var";
                                }
                            }

                            // sunucuya son girişi aktarma Başlangıç
                            string result = webservis.Destek88Mobil("update mobil_jaldeno_ogrenci set sonuygulamagiristarihi='" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "', OSVersion='" + SqlKacis(osVersion) + "', APPVersion='" + SqlKacis(appVersion) + "', mobilkalanbosalan='" + KullanilabilirBosAlan.ToString() + "' where ogrencikullaniciadi='" + SqlKacis(KullanıcıAdı) + "'");
                            // sunucuya son girişi aktarma Bitiş

                            // Hatalılar için web log Başlangıç
                            SellaRa.util.LogIslemleri.WebLog("Telefon:" + mobilMarka + "-" + mobilModel + "- OS:" + osVersion+ " Bulid:"+ appVersion + " Ver" + buildNumber);
                            // The raw server replies are logged in full, except that SifreGizle
                            // masks the password inside the student row.
                            SellaRa.util.LogIslemleri.WebLog("BasariSonuclari: " + ogrenciTestSoruSonucBilgisi);
                            SellaRa.util.LogIslemleri.WebLog("GenelAyarlar: " + _JaldenoIslem);
                            SellaRa.util.LogIslemleri.WebLog("ÖğrenciBilgisi: " + SifreGizle(_ogrenciSorgusu));
                            SellaRa.util.LogIslemleri.WebLog("Telefon ID: " + TelefonId.ToString());
                            SellaRa.util.LogIslemleri.WebLog("Telefon No: " + TelefonNo);
                            SellaRa.util.LogIslemleri.WebLog("AnaMenu:");
                            // Sends the "Yan" message from this page to any MessagingCenter
                            // subscribers before navigating.
                            MessagingCenter.Send<_App>(this, "Yan");

                            // Izınler is async void and is not awaited, so the permission check
                            // runs alongside the navigation. Aktar starts only after the main menu
                            // push has completed.
                            Izınler();
                            await Navigation.PushModalAsync(new NavigationPage(new AnaMenu(false)));
                            Aktar();
                        }
                        else
                        {
                            // This else branch covers a missing active user, a reply without '|',
                            // and a password mismatch. The extra account details are logged only
                            // when a local active user exists but the server returned no
                            // multi-field row.
                            if(AktifKullanici > 0 && sunucuSorgusu == false)
                            {
                                
                                SellaRa.util.LogIslemleri.WebLog("Mobildeki hesap sunucuda hesap bulunamadı!");
                                SellaRa.util.LogIslemleri.WebLog("Telefon ID : " + KullaniciBilgileri.Result[0].TelefonId.ToString());
                                SellaRa.util.LogIslemleri.WebLog("Öğrenci Ad Soyad: " + KullaniciBilgileri.Result[0].AdSoyad);
                                SellaRa.util.LogIslemleri.WebLog("Veli EPosta : " + KullaniciBilgileri.Result[0].EPosta);
                                SellaRa.util.LogIslemleri.WebLog("Kullanıcı : " + KullaniciBilgileri.Result[0].KullaniciAdi);
                                SellaRa.util.LogIslemleri.WebLog("Şifre : " + SifreGizle(KullaniciBilgileri.Result[0].Sifre));
                                SellaRa.util.LogIslemleri.WebLog("Kayıt Tarihi : " + KullaniciBilgileri.Result[0].SistemKayitTarihi);
                                SellaRa.util.LogIslemleri.WebLog("Son Giriş Tarihi : " + KullaniciBilgileri.Result[0].SonAktifTarihi);
                            }

                            // Hatalılar için web log Başlangıç
                            SellaRa.util.LogIslemleri.WebLog("Telefon:" + mobilMarka + "-" + mobilModel + "- OS:" + osVersion + " Bulid:" + appVersion + " Ver" + buildNumber);
                            SellaRa.util.LogIslemleri.WebLog("BasariSonuclari: " + ogrenciTestSoruSonucBilgisi);
                            SellaRa.util.LogIslemleri.WebLog("GenelAyarlar: " + _JaldenoIslem);
                            SellaRa.util.LogIslemleri.WebLog("ÖğrenciBilgisi: " + SifreGizle(_ogrenciSorgusu));
                            SellaRa.util.LogIslemleri.WebLog("Login:");
                            // Hatalılar için web log Bitiş

                            SellaRa.util.LogIslemleri.SistemLog("Giriş için bilgilerinizi gireceğiniz sayfaya yönlendirildiniz.");
                            Izınler();

                            
                            // Both login arguments are null here, and the permission check has
                            // already been started.
                            await Navigation.PushModalAsync(new NavigationPage(new SellaRa.login.Giris.Login(null, null)));
                        }
                        /* ÖğrenciBilgisi Sunucudan Alınıyor */
                    }
                }
                /* Sunucu kontrolü Bitiş*/
            }
            catch (Exception ex)
            {
                // Only the exact value "InternetYok" in WebServisDönüş selects the connection
                // message, and the value is cleared so a later error is not taken for it.
                if (WebServisDönüş == "InternetYok")
                {
                    WebServisDönüş = "";
                    await Navigation.PushModalAsync(new NavigationPage(new Hata("İnternet Bağlantısı Bulunamadı!", "", true)));
                }
                else
                    // herhangi hata olunca ve sunucu bulunamayınca Android açılışı iptal ediliyordu
                    await Navigation.PushModalAsync(new NavigationPage(new Hata("Genel hata meydana geldi!", ex.Message, true)));
            }

        }


        /// <summary>
        /// Uploads each stored test result, newest first, as a report row built from the Kurumid,
        /// Ogretmenid and Ogrenciid values that Basla filled in. A row is deleted locally only when
        /// the server replies "1". The test and question tables are cleared only when every row
        /// succeeded; one failure keeps all rows that were not deleted.
        /// </summary>
        private async void Aktar()
        {
            var mobilsorted = SQLiteManager._sqlconnection.Table<TestModel_>().OrderByDescending(t => t.TestTarihi).ToListAsync();
            if (mobilsorted.Result.Count > 0)
            {
                bool hepsiAktarildi = true;
                foreach (TestModel_ _testler in mobilsorted.Result)
                {
                    // The answered count is correct plus wrong answers. The average has commas
                    // replaced with dots, so 3,5 is sent as 3.5 in cultures that write decimals
                    // with a comma.
                    if (webservis.Destek88Mobil("insert into `mobil_jaldeno_test_rapor`(`kurumid`, `ogretmenid`, `ogrenciid`, `testno`, `testtarihi`, `testadi`, `testseviye`,  `testtekitoplamsoru`, `cevaplanansorusayisi`, `dogrucevap`, `yanliscevap`, `boscevap`, `cevaplarintoplamsuresi`, `ortalamacevapsuresi`, `kazanilanaltin`, `ekstraodul`, `aktarim`) VALUES ('" + Kurumid.ToString() + "','" + Ogretmenid.ToString() + "', '" + Ogrenciid.ToString() + "', '" + SqlKacis(_testler.TestNo) + "' ,'" + _testler.TestTarihi.ToString("yyyy-MM-dd HH:mm:ss") + "', '" + SqlKacis(_testler.TestAdi) + "', '" + SqlKacis(_testler.TestSeviye) + "','" + _testler.SoruSayisi.ToString() + "', '" + (_testler.DogruCevapSayisi + _testler.YanlisCevapSayisi).ToString() + "', '" + _testler.DogruCevapSayisi.ToString() + "', '" + _testler.YanlisCevapSayisi.ToString() + "', '" + _testler.BosCevapSayisi.ToString() + "', '" + _testler.ToplamCevapSuresi.ToString() + "', '" + _testler.OrtalamaCevapSuresi.ToString().Replace(",",".") + "', '" + _testler.Odul.ToString() + "', '0','1')") == "1")
                        await SQLiteManager._sqlconnection.DeleteAsync(_testler);
                    else
                        hepsiAktarildi = false;
                }
                if (hepsiAktarildi)
                {
                    await YapilanUygulamalarVerisi.DeleteTestModel();
                    await YapilanUygulamalarVerisi.DeleteSoruModel();
                }
            }
        }


        /// <summary>
        /// Writes the current time and the message into the hata column of the row matching both
        /// username and email. A call at 14:05 stores the date, then "-14:05-", then the message.
        /// </summary>
        private void HataGönder(string mesaj)
        {
            DateTime simdikizaman = DateTime.Now;
            webservis.Destek88Mobil("update mobil_jaldeno_ogrenci set hata='" + simdikizaman.ToString("dd.MM.yyyy-HH:mm") + "-" + SqlKacis(mesaj) + "' where ogrencikullaniciadi='" + SqlKacis(KullanıcıAdı) + "' and eposta='" + SqlKacis(Eposta) + "'");

        }


        /// <summary>
        /// Converts any value to a string and doubles backslashes and single quotes; for example
        /// a'b\c becomes a''b\\c. Convert.ToString turns a null object into an empty string.
        /// </summary>
        private static string SqlKacis(object deger)
        {
            return System.Convert.ToString(deger).Replace("\\", "\\\\").Replace("'", "''");
        }


        /// <summary>
        /// Returns the text unchanged when either the text or Sifre is empty or null. Otherwise
        /// every occurrence of the password is replaced, so with Sifre "abc" the text "x|abc|y"
        /// becomes "x|***|y".
        /// </summary>
        private static string SifreGizle(string metin)
        {
            if (string.IsNullOrEmpty(metin) || string.IsNullOrEmpty(Sifre))
                return metin;
            return metin.Replace(Sifre, "***");
        }


        /// <summary>
        /// Uses the UI mode first, which can only yield TV or Desktop. Any other mode falls back to
        /// a size check against tabletCrossover. If both Configuration and DisplayMetrics are null,
        /// the result stays Unknown.
        /// </summary>
        public static DeviceIdiom GetIdiom()
        {
            var idiom = DeviceIdiom.Unknown;


            // Xamarin.Essentials does not always return Tablet for some tabs, so doing an additional check
            Android.App.UiModeManager manager = Android.App.UiModeManager.FromContext(Android.App.Application.Context);
            try
            {
                // A null UiModeManager is treated as TypeUndefined, which DetectIdiom maps to
                // Unknown so the size checks run.
                var currentMode = manager?.CurrentModeType ?? Android.Content.Res.UiMode.TypeUndefined;
                idiom = DetectIdiom(currentMode);
            }
            catch (Exception ex)
            {
                Debug.WriteLine("Unable to detect using UiModeManager: " + ex.Message);
            }

            // Hit the last case of a non-idiom
            if (idiom == DeviceIdiom.Unknown)
            {
                var config = Android.App.Application.Context.Resources?.Configuration;

                if (config != null)
                {
                    if (config.SmallestScreenWidthDp >= tabletCrossover)
                    {
                        idiom = DeviceIdiom.Tablet;
                    }
                    else
                    {
                        idiom = DeviceIdiom.Phone;
                    }
                }
                else
                {
                    var scale = Android.App.Application.Context.Resources?.DisplayMetrics;
                    if (scale != null)
                    {
                        // This path uses the shorter side in dp. For example, 1200x1920 at density
                        // 2.0 gives 600, which is a tablet, and 1080x2340 at density 2.75 gives
                        // about 392.7, which is a phone.
                        var widthDp = Math.Min(scale.WidthPixels, scale.HeightPixels) / scale.Density;
                        if (widthDp >= tabletCrossover)
                        {
                            idiom = DeviceIdiom.Tablet;
                        }
                        else
                        {
                            idiom = DeviceIdiom.Phone;
                        }
                    }
                }
            }
            return idiom;
        }


        /// <summary>
        /// Maps TypeNormal and every unlisted mode to Unknown on purpose, so that the size checks
        /// in GetIdiom decide between Phone and Tablet.
        /// </summary>
        public static DeviceIdiom DetectIdiom(Android.Content.Res.UiMode uiMode)
        {
            if (uiMode == Android.Content.Res.UiMode.TypeNormal)
                return DeviceIdiom.Unknown;
            else if (uiMode == Android.Content.Res.UiMode.TypeTelevision)
                return DeviceIdiom.TV;
            else if (uiMode == Android.Content.Res.UiMode.TypeDesk)
                return DeviceIdiom.Desktop;
            else
                return DeviceIdiom.Unknown;
        }


        /// <summary>
        /// Returns Virtual when any Build field matches one of the emulator markers; for example, a
        /// Fingerprint starting with "generic" is enough. The Contains checks are case-sensitive.
        /// </summary>
        private static DeviceType GetDeviceType()
        {
            // I don't like this, but it may work
            var deviceType = Android.OS.Build.Fingerprint.StartsWith("generic", StringComparison.InvariantCulture)
                || Android.OS.Build.Fingerprint.StartsWith("unknown", StringComparison.InvariantCulture)
                || Android.OS.Build.Model.Contains("google_sdk")
                || Android.OS.Build.Model.Contains("Emulator")
                || Android.OS.Build.Model.Contains("Android SDK built for x86")
                || Android.OS.Build.Manufacturer.Contains("Genymotion")
                || Android.OS.Build.Manufacturer.Contains("VS Emulator")
                || (Android.OS.Build.Brand.StartsWith("generic", StringComparison.InvariantCulture) && Android.OS.Build.Device.StartsWith("generic", StringComparison.InvariantCulture))
                || Android.OS.Build.Product.Equals("google_sdk", StringComparison.InvariantCulture);
            if (deviceType)
                return DeviceType.Virtual;
            return DeviceType.Physical;
        }


        

        /// <summary>
        /// Creates the SQLite manager on first access, using the LocalApplicationData folder and
        /// TestDbName, and returns that same instance after that. Changing TestDbName after the
        /// first access has no effect.
        /// </summary>
        public static SQLiteManager YapilanUygulamalarVerisi
        {
            get
            {
                if (veritabanı == null)
                {
                    veritabanı = new SellaRa.util.SQLiteManager(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), TestDbName));
                }
                return veritabanı;
            }
        }




        /// <summary>
        /// The constructor fills these only when the server status is 1; otherwise they stay null.
        /// </summary>
        public static string kobikomid { get; set; }
        public static string kobikomsecret { get; set; }
        public static string evyapanid { get; set; }
        public static string evyapansecret { get; set; }



        #region BekleyenTesler
        public static bool TestBaslamaKorumasi { get; set; } = true;

        /// <summary>
        /// Deletes both media folders with all their contents. Before Basla sets the paths they are
        /// null, Directory.Exists returns false, and nothing happens. Errors are ignored.
        /// </summary>
        public void MedyaSil()
        {
            try
            {
                if (System.IO.Directory.Exists(SoruResim))
                {
                    System.IO.Directory.Delete(SoruResim, true);
                }
                if (System.IO.Directory.Exists(SoruSes))
                {
                    System.IO.Directory.Delete(SoruSes, true);
                }
            }
            catch { }
        }
        #endregion
        #region Static Değerler
        public static string RaporlamaIzin { get; set; } = "var";
        public static bool BannerReklamGoster { get; set; } = true;
        public static bool ÖdüllüReklamGoster { get; set; } = true;
        public static bool GecisReklamGoster { get; set; } = true;
        public static bool OyunaGirisKorumasi { get; set; } = true;
        /// <summary>
        /// Evaluated once, when the class's static values are first initialized, so it holds that
        /// moment's time as a 14-digit number.
        /// </summary>
        public static long IDTarih { get; set; } = System.Convert.ToInt64(DateTime.Now.ToString("yyyyMMddHHmmss"));
        public static TestModel_ TestVeritabani { get; set; } = new TestModel_();
        public static SoruModel_ SoruVeritabani { get; set; } = new SoruModel_();
        public static bool benihatirla { get; set; } = false;

        /// <summary>
        /// A value of 0 means no phone record is known; Basla then creates one with IDTarih.
        /// </summary>
        public static long TelefonId { get; set; } = 0;
        public static int DogruCevapSayisi { get; set; } = 0;
        public static int YanlisCevapSayisi { get; set; } = 0;
        public static int BosCevapSayisi { get; set; } = 0;
        /// <summary>
        /// The busy flag makes an overlapping call return at once. The storage-write permission is
        /// requested only when it is not already granted.
        /// </summary>
        private async void Izınler()
        {
            if (busy) return;
            busy = true;


            PermissionStatus status = PermissionStatus.Unknown;
            status = await Permissions.CheckStatusAsync<Permissions.StorageWrite>();

            if (status != PermissionStatus.Granted)
            {
                await SellaRa.util.Utils.CheckPermissions();
            }

            busy = false;
        }
        private bool busy;


        #endregion

        /// <summary>
        /// Must be set before the first access to YapilanUygulamalarVerisi, because the path is
        /// fixed then.
        /// </summary>
        public static string TestDbName { get; set; } = "8DE8JALDENOMobil.db3";

        #region Lisans ve Promosyon Sistemi
        public static int Kurumid { get; set; } = 0;
        public static int Ogretmenid { get; set; } = 0;
        public static int Ogrenciid { get; set; } = 0;
        /// <summary>
        /// Stays null until Basla reads the active user; while it is null, SifreGizle masks
        /// nothing.
        /// </summary>
        public static string Sifre { get; set; } = null;
        public static string WebServisDönüş { get; set; } = "";
        public static string _Lisans { get; set; } = "yok";
        /// <summary>
        /// Matches the fallback value that Basla uses when the server limit cannot be read.
        /// </summary>
        public static int BedavaTestAdedi { get; set; } = 15;
        public static int RastGeleTestSoruSayisi { get; set; } = 10;
        public static int YapilanTestAdedi { get; set; } = 0; // Bitiş kısmında artırılıyor.
        public static string PromosyonKodu { get; internal set; } = "yok";
        public static string OgretmenKodu { get; internal set; } = "yok";
        public static string OgrenciKodu { get; internal set; } = "yok";
        public static string KayıtOgrenciKodu { get; internal set; } = "yok";
        public static string KayıtSifre { get; set; } = null;
        public static string HataKontrolDurum { get; set; } = "aktif";
        /// <summary>
        /// Basla sets this to false only in the "yok" license case when the test count exceeds
        /// BedavaTestAdedi.
        /// </summary>
        public static bool BedavaKullanim { get; set; } = true;
        public static string token { get; set; }

        public static string lisanstarihi { get; set; }
        #endregion

        #region KullanicilarSadeceOkuma

        /// <summary>
        /// This is the number of active local users; Basla opens the main menu only when it is
        /// above 0.
        /// </summary>
        public static int AktifKullanici { get; set; } = 0;
        public static int EskiKullanici { get; set; } = 0;
        #endregion

        /// <summary>
        /// Declared as a field rather than a property because int.TryParse writes into it through
        /// out; SunucuKontrol is a field for the same reason.
        /// </summary>
        public static int WebLogAktif = 0;
        public static bool WebLogGonder { get; set; } = false;
        public static string WebLogTelefonNo { get; set; }
        public static string WebLog { get; set; }
        /// <summary>
        /// This table is shared by all instances; its three columns are added in the constructor.
        /// </summary>
        public static DataTable testlerdt = new DataTable(); // deneme için


        public static int SunucuKontrol = 0;

        public bool EskiUygulamadanAktarim { get; private set; }
        /// <summary>
        /// Replaced with a new table on every Basla run, holding one row per operator line from the
        /// server.
        /// </summary>
        public static System.Data.DataTable smsoperator { get; set; }
    }
}
