/*
 * A Xamarin.Forms page that lists the tests available for the user's level and lets the user
 * filter them, pick one, and start it or start a random set of questions. The constructor loads
 * the list through TestListesi into Testler, which is bound to TestSecView; typing in the search
 * box re-filters it through TestFiltreleme. Both start handlers check the license reply from the
 * web service and the shared _App.TestBaslamaKorumasi flag, then show the loading overlay and let
 * timer call DuzTest or Rastgele one second later. Those methods fetch question rows, store them
 * in UygulanacakSorular, request media through MedyaIndir and open Uygulama1 modally.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SellaRa;
using SellaRa.Model;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Mesaj;
using Plugin.Connectivity;
using System.Collections.ObjectModel;
using Xamarin.Essentials;
using util = SellaRa.util;

namespace JaldeNo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TestSec : ContentPage
    {
        /// <summary>
        /// Parsed tests bound to TestSecView. TestFiltreleme builds its results from this
        /// collection, and DuzTest removes a test from it once that test has started.
        /// </summary>
        private ObservableCollection<TestModel_> Testler;

        /// <summary>
        /// Either a comma-separated list of test numbers used inside a DataTable IN(...) filter, or
        /// the marker "sorunluTestler", which switches the page to unapproved tests.
        /// </summary>
        private string uygulananTestler { get; set; } = "";
        private string TestTipi { get; set; }
        /// <summary>
        /// Static handle to the start button. Each constructor call reassigns it, so it points at
        /// the button of the most recently built page.
        /// </summary>
        public static Button btntestbasla;

        /// <summary>
        /// Reused for every random run: Rastgele clears it and refills it with the number of rows
        /// set by _App.RastGeleTestSoruSayisi in the query.
        /// </summary>
        private readonly List<string> Rasgele10Soru = new List<string>();
        private string[] testsatirlari;
        /// <summary>
        /// SecilenTestNo stays null until an item is selected, and DuzTest does nothing while it is
        /// null. SilmekIcinSecilenTest is the same selected item, kept so it can be removed from
        /// Testler after the test starts.
        /// </summary>
        private string SecilenTestNo; private TestModel_ SilmekIcinSecilenTest;
        /// <summary>
        /// Question rows of the chosen test, one '|'-separated row per entry.
        /// </summary>
        private readonly List<string> SecilenTest = new List<string>();

        /// <summary>
        /// In the unapproved-test path this text is placed unchanged inside "DERS IN (...)", so it
        /// must already be a valid comma-separated value list.
        /// </summary>
        private string _secilenUniteler { get; set; } = "";
        /// <summary>
        /// Toggled rather than assigned: each start flips it to true and the fetch method flips it
        /// back. UpdateUiState copies it onto the overlay and the spinner.
        /// </summary>
        private bool isTaskRunning;
        private bool uygulananTest { get; set; } = false;
        /// <summary>
        /// When true, the list shows tests not in uygulananTestler; when false, it shows only tests
        /// in that list.
        /// </summary>
        private bool uygulanmayanTest { get; set; } = true;

        /// <summary>
        /// Set by MedyaIndir so that only the first download-finished event after it reports a
        /// result.
        /// </summary>
        private bool kilit;

        /// <summary>
        /// Static so other pages can read the rows of the current run; it is assigned the same list
        /// instance that is passed to Uygulama1.
        /// </summary>
        public static List<string> UygulanacakSorular = new List<string>();
        /// <summary>
        /// Sizes the controls relative to the screen, refreshes _App.TestBilgileri and
        /// _App.SoruBilgileri, then loads the list. A failure while loading those _App values is
        /// swallowed, and the previous values are kept.
        /// </summary>
        public TestSec(string TestTipi, string secilenUniteler, bool uygulanmayanTest, string uygulananTestler = null)
        {
            InitializeComponent();
            btntestbasla = this.FindByName<Button>("btnTestBasla");
            this.TestTipi = TestTipi;
            FrameYukleniyor.IsVisible = false;
            lblYukleniyor.IsVisible = false;
            _secilenUniteler = secilenUniteler;
            this.uygulanmayanTest = uygulanmayanTest;
            this.uygulananTestler = uygulananTestler;
            styledActivityIndicator.HeightRequest = _App.ScreenHeight / 10;
            styledActivityIndicator.WidthRequest = _App.ScreenWidth / 10;
            FrameFiltre.HeightRequest = 50;
            btnTestBasla.TextColor = Color.White;
            btnTestBasla.HeightRequest = _App.ScreenHeight / 80;
            btnTestBasla.WidthRequest = _App.ScreenWidth / 7;
            btnGeri1.TextColor = Color.White;
            btnGeri1.HeightRequest = _App.ScreenHeight / 80;
            btnGeri1.WidthRequest = _App.ScreenWidth / 7;
            EntryAra.WidthRequest = _App.ScreenWidth / 2;
            try
            {
                _App.TestBilgileri = _App.YapilanUygulamalarVerisi.OgrenciTumTestler(_App.KullanıcıAdı);
                _App.SoruBilgileri = _App.YapilanUygulamalarVerisi.GetAllSorular();
            }
            catch { }
            NavigationPage.SetHasNavigationBar(this, false);
            // Both branches make the same call; the "sorunluTestler" distinction is handled inside
            // TestListesi.
            if (uygulananTestler != "sorunluTestler")
            {
                TestListesi(_secilenUniteler, uygulananTestler);
            }
            else
            {
                TestListesi(_secilenUniteler, uygulananTestler);
            }
        }

        /// <summary>
        /// Doubles backslashes and single quotes so a value can sit inside a single-quoted literal
        /// in query text; for example, O'Neil becomes O''Neil and a\b becomes a\\b. A null value
        /// returns null, which concatenates as empty text.
        /// </summary>
        private static string SqlMetin(string deger)
        {
            return deger?.Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// Handler for the random-questions button. It acts only while _App.TestBaslamaKorumasi is
        /// true and clears that flag at once, so a second tap is ignored until Geri or a failure
        /// path sets it back.
        /// </summary>
        private async void RasgeleSorularAsync(object sender, EventArgs e)
        {
            if (_App.TestBaslamaKorumasi)
            {
                _App.TestBaslamaKorumasi = false;
                string _Lisans = util.webservis.SyrivikMobil("select lisansdurumu from mobil_jaldeno_ogrenci where ogrencikullaniciadi='" + SqlMetin(_App.KullanıcıAdı) + "' and eposta='" + SqlMetin(_App.Eposta) + "'");
                // Only the replies "var" and "yok" are kept as they are; any other reply,
                // including an error text, is stored as "kart" and follows the licensed branch.
                _App._Lisans = _Lisans == "var" ? "var" : _Lisans == "yok" ? "yok" : "kart";
                if (_App._Lisans == "yok")
                {
                    _App.BedavaKullanim = false;
                    // Free use holds while the tests taken are fewer than the free allowance: with
                    // an allowance of 3, counts 0 to 2 pass and a count of 3 opens AbonelikTalep
                    // instead.
                    if (_App.YapilanTestAdedi < _App.BedavaTestAdedi)
                    {
                        _App.BedavaKullanim = true;
                    }
                    if (_App.BedavaKullanim)
                    {
                        // The overlay is made visible before the timer is started, so the blocking
                        // web calls run on the timer callback after this handler has already
                        // returned.
                        isTaskRunning = !isTaskRunning;
                        lblYukleniyor.IsVisible = true;
                        FrameYukleniyor.IsVisible = true;
                        UpdateUiState();
                        timer(1, "rastgele");
                    }
                    else await Navigation.PushAsync(new AbonelikTalep());
                }
                else
                {
                    isTaskRunning = !isTaskRunning;
                    lblYukleniyor.IsVisible = true;
                    FrameYukleniyor.IsVisible = true;
                    UpdateUiState();
                    timer(1, "rastgele");
                }
            }
            else DependencyService.Get<IMessage>().UzunMesaj("Uygulama seçmediniz!");
        }
        /// <summary>
        /// Fetches a random set of questions for the user's level and opens them. It stops with a
        /// message when there is no connection.
        /// </summary>
        private async void Rastgele()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                DependencyService.Get<IMessage>().KisaMesaj("İnternet bağlantısı bulunamadı!");
                return;
            }
            string _TestSeviye = util.Seviye.TumSeviye();
            Rasgele10Soru.Clear();
            DateTime zaman = DateTime.Now;
            // Encodes the current local time as a 14-digit number (year, month, day, hour, minute,
            // second), which is used as the run identifier.
            _App.IDTarih = Convert.ToInt64(zaman.ToString("yyyyMMddHHmmss"));
            // The first three columns are constant literals that take the places TESTNO, TESTADI
            // and HAZIRLAYAN have in DuzTest, so index 6 is SORUNO in both row shapes. The
            // subquery picks random question numbers from approved tests of this level. Joining
            // TableTestSoru again on SORUNO yields one row per test that contains the question.
            Rasgele10Soru.AddRange(util.webservis.SyrivikMobil("select 'Rastgele0', 'Karışık Sorular', 'Rastgele2', ts.SEVIYE, ts.DERS, ts.UNITE, ts.SORUNO, ts.DOGRUSIK, tts.TESTSIRANO, ts.ASecenek, ts.BSecenek, ts.CSecenek, ts.SecenekKoordinat from TableSoru ts INNER JOIN(SELECT tts.SORUNO FROM TableTestSoru tts WHERE tts.Onay='var' and TESTNO IN(SELECT TESTNO FROM TableTest WHERE SEVIYE = '" + _TestSeviye + "') ORDER BY RAND() LIMIT " + _App.RastGeleTestSoruSayisi + ") rs ON ts.SORUNO = rs.SORUNO INNER JOIN TableTestSoru tts ON tts.SORUNO = rs.SORUNO").Split('\n'));
            UygulanacakSorular = Rasgele10Soru;
            // The result of MedyaIndir is not checked; the page opens whether or not the media
            // requests succeed.
            MedyaIndir();
            // Flips the flag set by RasgeleSorularAsync back to false, which hides the overlay.
            isTaskRunning = !isTaskRunning;
            UpdateUiState();
            await Navigation.PushModalAsync(new Uygulama1(Rasgele10Soru, false));
        }
        /// <summary>
        /// Filtering starts at three characters. Clearing the box restores the full sorted list,
        /// while one or two characters leave the current list as it is.
        /// </summary>
        private void AraEntry(object sender, TextChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.NewTextValue)
                && e.NewTextValue.Length > 2)
                TestSecView.ItemsSource = TestFiltreleme(e.NewTextValue);
            else if (string.IsNullOrEmpty(e.NewTextValue))
                TestSecView.ItemsSource = TestFiltreleme();
        }

        /// <summary>
        /// Returns a new collection built from Testler: a case-insensitive substring match on
        /// TestAdi when the search text is longer than two characters, otherwise every test sorted
        /// by name. If filtering throws, the unfiltered, unsorted copy taken first is returned. It
        /// also rewrites the random button's caption with the resulting count.
        /// </summary>
        public ObservableCollection<TestModel_> TestFiltreleme(string testAdı = null)
        {
            var Filtrelenmis = Testler.ToList();
            try
            {
                var _testAdi = testAdı?.ToLower();
                if (!string.IsNullOrEmpty(_testAdi)
                    && testAdı.Length > 2)
                    Filtrelenmis = Testler
                        .Where(x => x.TestAdi.ToLower()
                        .Contains(_testAdi)).ToList();

                else
                    Filtrelenmis = Testler
                        .OrderBy(t=>t.TestAdi).ToList();
            }
            catch { }
            var collection = new
            ObservableCollection<TestModel_>(Filtrelenmis);
            btnRasgeleSoru.Text = "Aşağıda " + collection.Count + " adet oyundan birini seçebilir yada buradan şansını deneyebilirsin.";
            return collection;
        }
        /// <summary>
        /// Builds Testler in one of two modes. In normal mode, approved tests for the level are
        /// loaded into _App.testlerdt with their question counts and filtered by uygulanmayanTest.
        /// In "sorunluTestler" mode, unapproved tests limited to the chosen DERS values are used
        /// directly. Any exception abandons the update silently.
        /// </summary>
        private void TestListesi(string _uniteler, string UygulananTestler)
        {
            try
            {
                var BulunanTestler = new List<string>();
                string _TestSeviye = util.Seviye.TumSeviye();
                if (UygulananTestler != "sorunluTestler")
                {
                    // The service returns rows separated by '\n', with columns separated by '|':
                    // test number, name, and question count from the GROUP BY.
                    string[] veri = util.webservis.SyrivikMobil("select tt.TESTNO, tt.TESTADI, COUNT(*) from TableTest tt INNER JOIN TableTestSoru tts ON tts.TESTNO=tt.TESTNO where tt.Onay='var' and tt.SEVIYE='" + _TestSeviye.TrimEnd('\n') + "' GROUP by tt.TESTNO order by tt.TESTNO ASC").Split('\n');
                    // The shared table is cleared first so rows from an earlier page do not
                    // accumulate.
                    _App.testlerdt.Rows.Clear();
                    foreach (string test in veri)
                    {
                        string[] arr = test.Split('|');
                        DataRow r = _App.testlerdt.NewRow();
                        r["testno"] = arr[0];
                        r["testadi"] = arr[1];
                        r["testsayisi"] = arr[2];
                        _App.testlerdt.Rows.Add(r);
                    }
                    DataRow[] Testler = null;
                    string secilenTestler = "";

                    // Example: with "3,7", the filter is "TESTNO NOT IN(3,7)". With an empty list,
                    // the filter is empty and Select returns every row.
                    if (uygulanmayanTest)
                    {
                        if (UygulananTestler != "")
                        {
                            secilenTestler = "TESTNO NOT IN(" + UygulananTestler + ")";
                        }
                        else
                        {
                            secilenTestler = "";
                        }
                        Testler = _App.testlerdt.Select(secilenTestler);
                    }
                    if (!uygulanmayanTest)
                    {
                        if (UygulananTestler != "")
                        {
                            secilenTestler = "TESTNO IN(" + UygulananTestler + ")";
                        }
                        else
                        {
                            // With no list given, only the row whose test number is 1 can match.
                            secilenTestler = "TESTNO IN('1')";
                        }
                        Testler = _App.testlerdt.Select(secilenTestler);
                    }
                    BulunanTestler.Clear();
                    foreach (DataRow tk in Testler)
                    {
                        // Rebuilds the same "number|name|count" shape that the other mode receives
                        // from the service, so the parser below handles both modes.
                        BulunanTestler.Add(tk[0] + "|" + tk[1]+"|"+tk[2]);
                    }
                }
                else
                {
                    BulunanTestler.AddRange(util.webservis.SyrivikMobil("select tt.TESTNO, tt.TESTADI, COUNT(*) from TableTest tt INNER JOIN TableTestSoru tts ON tts.TESTNO=tt.TESTNO where tt.Onay='yok' and tt.SEVIYE='" + _TestSeviye.TrimEnd('\n') + "' AND tt.DERS IN (" + _uniteler + ") GROUP by tt.TESTNO order by tt.TESTNO ASC").Split('\n'));
                }
                Testler = new ObservableCollection<TestModel_>();
                // An empty service reply splits into a single empty string, which is what this
                // check detects.
                if (BulunanTestler.Count > 0 && BulunanTestler[0] != "")
                {
                    Testler.Clear();
                    foreach (string test in BulunanTestler)
                    {
                        testsatirlari = test.Split('|');
                        // Blank rows are skipped. Rows with too few fields or a non-integer count
                        // are dropped through the catch.
                        if (testsatirlari[0] != "")
                            try { Testler.Add(new TestModel_ { TestAdi = testsatirlari[1], TestNo = testsatirlari[0], SoruSayisi = Convert.ToInt32(testsatirlari[2]) }); }
                            catch { continue; }
                    }
                    // This count is BulunanTestler.Count, so it includes rows skipped above,
                    // whereas TestFiltreleme counts the built collection.
                    btnRasgeleSoru.Text = "Aşağıda " + BulunanTestler.Count + " adet oyundan birini seçebilir yada buradan şansını deneyebilirsin.";
                    // Preselecting the first test raises ItemSelected, which sets SecilenTestNo,
                    // so the start button works without a tap.
                    TestSecView.ItemsSource = Testler; TestSecView.SelectedItem = Testler[0];
                }
                else
                {
                    btnRasgeleSoru.Text = "Rastgele seçim yaparak şansını deneyebilirsin.";
                    TestSecView.ItemsSource = null;
                    DisplayAlert("", "Uygulama Bulunamadı!\nv." + _App.appVersion, "Tamam");
                }

            }
            catch { }
        }

        /// <summary>
        /// A null selection, raised when the selection is cleared, is ignored and the previous
        /// choice is kept.
        /// </summary>
        private void TestView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem == null)
                return;
            TestModel_ secim = e.SelectedItem as TestModel_;
            SilmekIcinSecilenTest = e.SelectedItem as TestModel_;
            SecilenTestNo = secim.TestNo;
        }
        /// <summary>
        /// Re-enables the previous page's search button and sets the start guard back to true
        /// before leaving this page.
        /// </summary>
        private void Geri(object sender, EventArgs e)
        {
            UniteSec.btnSecilenUnitedeTestAra.IsEnabled = true;
            _App.TestBaslamaKorumasi = true;
            Navigation.PopAsync();
        }
        private void UpdateUiState()
        {
            lblYukleniyor.IsVisible = isTaskRunning;
            FrameYukleniyor.IsVisible = isTaskRunning;
            styledActivityIndicator.IsRunning = isTaskRunning;
        }
        /// <summary>
        /// Counts down once per second. Called with 1, the first tick brings time to 0, starts the
        /// fetch and returns false to stop the timer; called with 2, it would fire after two ticks.
        /// "duz" runs DuzTest and any other value runs Rastgele.
        /// </summary>
        private void timer(double time, string testtipi)
        {
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                time--;
                if (time == 0)
                {
                    if (testtipi == "duz")
                    {
                        if (uygulananTestler != "sorunluTestler")
                            DuzTest();
                        else
                            DuzTest(true);
                    }
                    else
                    {
                        Rastgele();
                    }
                    return false;
                }
                else
                    return true;
            });
        }
        /// <summary>
        /// Loads every question of the selected test that has SecenekKoordinat='var', with question
        /// Onay 'yok' in "sorunluTestler" mode and 'var' otherwise. The rows use the same column
        /// layout as Rastgele's rows.
        /// </summary>
        private async void DuzTest(bool sorunluTestler = false)
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                DependencyService.Get<IMessage>().KisaMesaj("İnternet bağlantısı bulunamadı!");
                return;
            }
            if (SecilenTestNo != null)
            {
                SecilenTest.Clear();
                if (sorunluTestler)
                {
                    SecilenTest.AddRange(util.webservis.SyrivikMobil("select tt.TESTNO, tt.TESTADI, tt.HAZIRLAYAN, ts.SEVIYE, ts.DERS, ts.UNITE, ts.SORUNO, ts.DOGRUSIK, tts.TESTSIRANO, ts.ASecenek, ts.BSecenek, ts.CSecenek, ts.SecenekKoordinat from TableTest tt INNER JOIN TableTestSoru tts ON tts.TESTNO=tt.TESTNO INNER JOIN TableSoru ts ON ts.SORUNO=tts.SORUNO where ts.SecenekKoordinat='var' and ts.Onay='yok' and tts.TESTNO='" + SqlMetin(SecilenTestNo) + "'").Split('\n'));
                }
                else
                {
                    SecilenTest.AddRange(util.webservis.SyrivikMobil("select tt.TESTNO, tt.TESTADI, tt.HAZIRLAYAN, ts.SEVIYE, ts.DERS, ts.UNITE, ts.SORUNO, ts.DOGRUSIK, tts.TESTSIRANO, ts.ASecenek, ts.BSecenek, ts.CSecenek, ts.SecenekKoordinat from TableTest tt INNER JOIN TableTestSoru tts ON tts.TESTNO=tt.TESTNO INNER JOIN TableSoru ts ON ts.SORUNO=tts.SORUNO where ts.SecenekKoordinat='var' and ts.Onay='var' and tts.TESTNO='" + SqlMetin(SecilenTestNo) + "'").Split('\n'));
                }
                // No questions means the reply split into one empty string. In that case the guard
                // is reset and this page is popped.
                if (SecilenTest[0] != "")
                {
                    DateTime zaman = DateTime.Now;
                    UygulanacakSorular = SecilenTest;
                    _App.IDTarih = Convert.ToInt64(zaman.ToString("yyyyMMddHHmmss"));
                    MedyaIndir();
                    isTaskRunning = !isTaskRunning;
                    UpdateUiState();
                    await Navigation.PushModalAsync(new Uygulama1(SecilenTest, false));
                    // Runs once the modal push completes, so the started test can no longer be
                    // picked from this list.
                    Testler.Remove(SilmekIcinSecilenTest);
                }
                else
                {
                    DependencyService.Get<IMessage>().KisaMesaj("Seçilen Test");
                    _App.TestBaslamaKorumasi = true;
                    await Navigation.PopAsync();
                }
            }
        }
        /// <summary>
        /// Handler for the start button. It disables the button at once; the button is re-enabled
        /// on the offline path, when nothing is selected, on an "InternetYok" reply, and on an
        /// exception. On success, or when the guard is already false, the button stays disabled.
        /// </summary>
        private async void TestBaslaAsync(object sender, EventArgs e)
        {
            btnTestBasla.IsEnabled = false;
            if (!CrossConnectivity.Current.IsConnected)
            {
                DependencyService.Get<IMessage>().KisaMesaj("İnternet bağlantısı bulunamadı!");
                btnTestBasla.IsEnabled = true;
                return;
            }
            _App.OyunaGirisKorumasi = true;
            try
            {
                if (!string.IsNullOrEmpty(SecilenTestNo))
                {
                    if (_App.TestBaslamaKorumasi)
                    {
                        _App.TestBaslamaKorumasi = false;
                        string _Lisans = util.webservis.SyrivikMobil("select lisansdurumu from mobil_jaldeno_ogrenci where ogrencikullaniciadi='" + SqlMetin(_App.KullanıcıAdı) + "' and eposta='" + SqlMetin(_App.Eposta) + "'");
                        // The "InternetYok" reply is handled as a connection failure, and the
                        // guard is reset so the user can try again.
                        if (_Lisans != "InternetYok")
                        {
                            _App._Lisans = _Lisans == "var" ? "var" : _Lisans == "yok" ? "yok" : "kart";
                            if (_App._Lisans == "yok")
                            {
                                _App.BedavaKullanim = false;
                                if (_App.YapilanTestAdedi < _App.BedavaTestAdedi)
                                {
                                    _App.BedavaKullanim = true;
                                }
                                if (_App.BedavaKullanim)
                                {
                                    isTaskRunning = !isTaskRunning;
                                    lblYukleniyor.IsVisible = true;
                                    FrameYukleniyor.IsVisible = true;
                                    UpdateUiState();
                                    timer(1, "duz");
                                }
                                else await Navigation.PushAsync(new AbonelikTalep());
                            }
                            else
                            {
                                isTaskRunning = !isTaskRunning;
                                lblYukleniyor.IsVisible = true;
                                FrameYukleniyor.IsVisible = true;
                                UpdateUiState();
                                timer(1, "duz");
                            }
                        }
                        else
                        {
                            DependencyService.Get<IMessage>().UzunMesaj("İnternet bağlantısını kontrol ediniz!");
                            _App.TestBaslamaKorumasi = true;
                            btnTestBasla.IsEnabled = true;
                        }
                    }
                }
                else
                {
                    DependencyService.Get<IMessage>().UzunMesaj("Uygulama seçmediniz!");
                    btnTestBasla.IsEnabled = true;
                }

            }
            catch
            {
                _App.TestBaslamaKorumasi = true;
                btnTestBasla.IsEnabled = true;
            }
        }
        /// <summary>
        /// Base address for question media, taken from the SELLARA_MEDYA environment variable when
        /// it is set. The folder names are appended to it at each call.
        /// </summary>
        static string Medya => Environment.GetEnvironmentVariable("SELLARA_MEDYA") ?? "http://www.soru-medya.example/mobil/";
        public IDownloader downloader { get; set; }
        /// <summary>
        /// Resolves the downloader, subscribes OnFileDownloaded and sets kilit. It then requests
        /// any missing image or sound file for each row in UygulanacakSorular, naming the files by
        /// SORUNO (index 6). It returns false with a message when there are no rows, false on an
        /// exception, and true otherwise; the handler is unsubscribed in every case.
        /// </summary>
        private bool MedyaIndir()
        {
            downloader = DependencyService.Get<IDownloader>();
            downloader.OnFileDownloaded += OnFileDownloaded;
            kilit = true;
            string[] veriler = null;
            try
            {
                if (UygulanacakSorular.Count > 0)
                {
                    Directory.CreateDirectory(_App.SoruResim);
                    Directory.CreateDirectory(_App.SoruSes);
                    int bekle;
                    // The whole pass runs three times. Whether a later pass requests a file again
                    // depends on whether the earlier download has already written it.
                    for (bekle = 0; bekle < 3; ++bekle)
                    {
                        for (int i = 0; i < UygulanacakSorular.Count; ++i)
                        {
                                veriler = UygulanacakSorular[i].Split('|');
                                if (!File.Exists(_App.SoruResim + "/" + veriler[6] + ".jpg"))
                                {
                                    if (!CrossConnectivity.Current.IsConnected)
                                    {
                                        // Going offline only changes the label; the request below
                                        // is still issued.
                                        lblYukleniyor.Text = "İnternet bekleniyor!";
                                    }
                                    ResimSesDownload(Medya + "AnaokuluSoruGorsel/", _App.SoruResim, veriler[6] + ".jpg");
                                }
                                if (!File.Exists(_App.SoruSes + "/" + veriler[6] + ".mp3"))
                                {
                                    // The sound is requested under a .gif remote name but saved
                                    // under the local .mp3 name, which is the name the existence
                                    // check above looks for.
                                    ResimSesDownload(Medya + "AnaokuluSoruSes/", _App.SoruSes, veriler[6] + ".gif", veriler[6] + ".mp3");
                                }
                        }
                    }
                    return true;
                }
                DependencyService.Get<IMessage>().UzunMesaj("Hata oluştu!");
                return false;
            }
            catch
            {
                return false;
            }
            finally
            {
                downloader.OnFileDownloaded -= OnFileDownloaded;
            }
        }
        /// <summary>
        /// An empty save name is passed through to the downloader when none is given.
        /// </summary>
        private void ResimSesDownload(string url, string yol, string dosyaadi, string KaydedilecekDosyaAdi = "")
        {
            downloader.DownloadFile(url, dosyaadi, yol, KaydedilecekDosyaAdi);
        }
        /// <summary>
        /// Only the first event after MedyaIndir sets kilit is acted on. A failed save shows a
        /// message, and later events are ignored until the next MedyaIndir call.
        /// </summary>
        private void OnFileDownloaded(object sender, DownloadEventArgs e)
        {
            if (kilit)
            {
                if (e.FileSaved)
                {
                }
                else
                {
                    DependencyService.Get<IMessage>().UzunMesaj("Hazırlık Tamamlanamadı!");
                }
                kilit = false;
            }
        }
        
    }
}
