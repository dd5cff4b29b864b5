/*
 * A Xamarin.Forms page where a user picks courses ("ünite") and a filter, then opens a TestSec
 * test list. The constructor checks connectivity and free storage, and lays out the grid according
 * to _App.HataKontrolOnay. It then loads the course list for the user's level from the web service
 * into statusRecords and records the last entry time. Taps on ListView1 update SecilenUniteler and
 * rebuild _SecilenUniteler, a quoted, comma-separated string. AraButon passes that string, the
 * checkbox state and, when needed, the already-applied test list to TestSec.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Plugin.Connectivity;
using SellaRa;
using SellaRa.util;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SellaRa.Model;
using Rg.Plugins.Popup.Services;

namespace JaldeNo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UniteSec : ContentPage
    {
        /// <summary>
        /// Backing list for ListView1. Item 0 is always "TÜMÜ", followed by the courses. It is
        /// assigned only in the constructor, when the service returns at least one course.
        /// </summary>
        readonly ObservableCollection<HelperModel> statusRecords;
        /// <summary>
        /// True while the selection holds the "all courses" set or nothing yet. The next tap on a
        /// single course then replaces the whole selection instead of adding to it.
        /// </summary>
        bool Clear = true;
        /// <summary>
        /// Static handle to the search button, so code outside this page can reach it; AraButon
        /// disables it and this class never re-enables it.
        /// </summary>
        public static Button btnSecilenUnitedeTestAra;

        string _SecilenUniteler = "";
        readonly List<string> SecilenUniteler = new List<string>();
        string[] sorted;

        /// <summary>
        /// sonuc is set to true only when the connected path runs to the end; with no connection it
        /// is left as the caller passed it.
        /// </summary>
        public UniteSec(ref bool sonuc)
        {
            InitializeComponent();

            btnSecilenUnitedeTestAra = this.FindByName<Button>("btnAra");

            /*** İNTERNET YOKSA ***/
            if (CrossConnectivity.Current.IsConnected == false)
            {
                _App.WebServisDönüş = "InternetYok";
                Navigation.PushModalAsync(new NavigationPage(new Hata("İnternet bağlantısı bulunamadı!", "", true)));
            }
            else
            {
                var datapath=Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                // UsableSpace is in bytes, so the check below requires about 500 MB free.
                _App.KullanilabilirBosAlan = Android.OS.Environment.DataDirectory.UsableSpace;
                if (_App.KullanilabilirBosAlan < 500000000)
                {
                    Navigation.PushModalAsync(new NavigationPage(new Hata("Cihazınızda, yeterli boş alan olmadığı tesbit edilmiştir!", "", true)));
                    _App.TestBaslamaKorumasi = true;
                    Navigation.PopAsync();
                }

                FrameDersler.IsVisible = true;
                FrameUygulanan.IsVisible = true;

                // With HataKontrolOnay "var", eight columns leave room for the "sorunlu" checkbox
                // and the button goes in the last column (7). Otherwise six columns are built and
                // the button sits in column 5.
                if (_App.HataKontrolOnay == "var")
                {
                        uniteGrid.ColumnDefinitions.Add(new ColumnDefinition {Width = new GridLength(20, GridUnitType.Star)});
                        uniteGrid.ColumnDefinitions.Add(new ColumnDefinition {Width = new GridLength(10, GridUnitType.Star)});
                        uniteGrid.ColumnDefinitions.Add(new ColumnDefinition {Width = new GridLength(10, GridUnitType.Star)});
                        uniteGrid.ColumnDefinitions.Add(new ColumnDefinition {Width = new GridLength(10, GridUnitType.Star)});
                        uniteGrid.ColumnDefinitions.Add(new ColumnDefinition {Width = new GridLength(10, GridUnitType.Star)});
                        uniteGrid.ColumnDefinitions.Add(new ColumnDefinition {Width = new GridLength(10, GridUnitType.Star)});
                        uniteGrid.ColumnDefinitions.Add(new ColumnDefinition {Width = new GridLength(10, GridUnitType.Star)});
                        uniteGrid.ColumnDefinitions.Add(new ColumnDefinition {Width = new GridLength(20, GridUnitType.Star)});
                        this.uniteGrid.Children.Add(btnAra, 7, 0);

                }
                else
                {
                    uniteGrid.ColumnDefinitions.Add(new ColumnDefinition {Width = new GridLength(20, GridUnitType.Star)});
                    uniteGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
                    uniteGrid.ColumnDefinitions.Add(new ColumnDefinition {Width = new GridLength(20, GridUnitType.Star)});
                    uniteGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
                    uniteGrid.ColumnDefinitions.Add(new ColumnDefinition {Width = new GridLength(20, GridUnitType.Star)});
                    uniteGrid.ColumnDefinitions.Add(new ColumnDefinition {Width = new GridLength(20, GridUnitType.Star)});

                    this.uniteGrid.Children.Add(btnAra, 5, 0);
                }

                if (_App.HataKontrolOnay == "var")
                {
                    lblSorunlu.IsVisible = true;
                    chckSorunlu.IsVisible = true;
                    // Three option labels share the row in this mode, so each is shrunk to size
                    // 10.
                    lblUygulanan.FontSize = 10;
                    lblUygulanmayan.FontSize = 10;
                    lblSorunlu.FontSize = 10;
                }
                else
                {
                    lblSorunlu.IsVisible = false;
                    chckSorunlu.IsVisible = false;
                }

                // Load failures are ignored; TestBilgileri and SoruBilgileri keep whatever they
                // held before.
                try
                {
                    _App.TestBilgileri = _App.YapilanUygulamalarVerisi.OgrenciTumTestler(_App.KullanıcıAdı);
                    _App.SoruBilgileri = _App.YapilanUygulamalarVerisi.GetAllSorular();
                }
                catch
                {                         
                }
                
                NavigationPage.SetHasNavigationBar(this, false);

                List<string> dersler = new List<string>();
                List<string> derslerListesi = new List<string>();

                // The level comes from ogrenciSorgusu[19] unless GeciciTestSeviye is set. The 3-
                // and 4-year levels both map to "OKUL ÖNCESİ 4 YAŞ", and every other value maps to
                // "OKUL ÖNCESİ 5 YAŞ". For example, GeciciTestSeviye "OKUL ÖNCESİ 3 YAŞ" queries
                // with the 4-year level.
                var seviye = _App.ogrenciSorgusu != null&&_App.GeciciTestSeviye==null? (_App.ogrenciSorgusu[19] == "OKUL ÖNCESİ 3 YAŞ" || _App.ogrenciSorgusu[19] == "OKUL ÖNCESİ 4 YAŞ" ? "OKUL ÖNCESİ 4 YAŞ": "OKUL ÖNCESİ 5 YAŞ"): (_App.GeciciTestSeviye == "OKUL ÖNCESİ 3 YAŞ" || _App.GeciciTestSeviye == "OKUL ÖNCESİ 4 YAŞ"? "OKUL ÖNCESİ 4 YAŞ": "OKUL ÖNCESİ 5 YAŞ");

                lblDersler.Text = _App.ogrenciSorgusu != null && _App.GeciciTestSeviye == null? _App.ogrenciSorgusu[19] + " DÜNYASI":_App.GeciciTestSeviye + " DÜNYASI";
                // The service answers with one row per line. An empty answer splits into a single
                // "" entry, which the check below treats as "no courses".
                dersler.AddRange(webservis.Destek88Mobil("select DISTINCT DERS" +
                    " from TableTest where SEVIYE='" +seviye+ "' and Onay='var' order by DERS ASC").Split('\n'));

                    if (dersler[0] != "")
                    {
                        var sonuygulamagiristarihi = DateTime.Now;
                        var sayac = 0;
                        // Both branches store the current time as the last entry date. User name
                        // and e-mail go through SqlMetni so embedded quotes are doubled.
                        webservis.Destek88Mobil("update mobil_jaldeno_ogrenci set sonuygulamagiristarihi='" +
                                        sonuygulamagiristarihi.ToString("yyyy-MM-dd HH:mm:ss") +
                                        "' where ogrencikullaniciadi='" + SqlMetni(_App.KullanıcıAdı) + "' and eposta='" + SqlMetni(_App.Eposta) + "'");

                        derslerListesi.Add("TÜMÜ");
                        derslerListesi.AddRange(dersler);

                        statusRecords = new ObservableCollection<HelperModel>();

                        foreach (var r in derslerListesi)
                        {
                            statusRecords.Add(new HelperModel { Name = r });
                            // Row font size scales with screen height; for example, a height of
                            // 800 gives 40.
                            statusRecords[sayac].fontsize=_App.ScreenHeight/ 20;
                            sayac += 1;
                        }

                        ListView1.SelectedItem = statusRecords[0];

                        // The "not yet applied" filter starts checked, matching the one-of-two
                        // rule kept by chck_Uygulanan and chck_Uygulanmayan.
                        chckUygulanmayan.IsChecked = true;
                        btnAra.IsEnabled = true;

                        ListView1.ItemsSource = statusRecords;
                    }
                    else
                    {
                        var sonuygulamagiristarihi = DateTime.Now;
                        btnAra.IsEnabled = false;
                        // No courses came back, so searching is disabled and the user is told the
                        // service is unavailable.
                        DisplayAlert("", "Şuan hizmet veremiyoruz, daha sonra tekrar deneyiniz!"+"\nv."+_App.appVersion, "Tamam");                        
                        webservis.Destek88Mobil("update mobil_jaldeno_ogrenci set sonuygulamagiristarihi='" +
                                        sonuygulamagiristarihi.ToString("yyyy-MM-dd HH:mm:ss") +
                                        "' where ogrencikullaniciadi='" + SqlMetni(_App.KullanıcıAdı) + "' and eposta='" + SqlMetni(_App.Eposta) + "'");
                    }

                sonuc = true;
            }
        }

        void ListView1_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {           
            // Returns early on the second event raised when the selection is reset to null below.
            if (e.SelectedItem == null)
                return;
            var statusData = e.SelectedItem as HelperModel;
            ((ListView)sender).SelectedItem = null;

            // "TÜMÜ" resets every highlight and fills the selection with all course names. Clear
            // is set so a later single tap starts a fresh selection. For example, courses A and B
            // give "'A','B'"; tapping B afterwards yields just "'B'".
            if (statusData.Name == "TÜMÜ")
            {
                Clear = true;
                SecilenUniteler.Clear();

                statusRecords.ToList().ForEach(x => x.IsSelected = false);

                foreach (var r in statusRecords)
                {
                    if (r.Name != "TÜMÜ")
                    {
                        SecilenUniteler.Add(r.Name);
                    }
                }
            }
            else
            {
                if (Clear)
                {
                    SecilenUniteler.Clear();
                    Clear = false;
                }
                // Picking a single course drops the "TÜMÜ" entry and its highlight.
                SecilenUniteler.Remove("TÜMÜ");
                statusRecords[0].IsSelected = false;

                // A second tap on a course removes it, so each tap toggles membership.
                if (SecilenUniteler.Contains(statusData.Name))
                {
                    SecilenUniteler.Remove(statusData.Name);
                }
                else
                {
                    SecilenUniteler.Add(statusData.Name);
                }
            }

            var item = statusRecords.Where(x => x.Name == statusData.Name).FirstOrDefault();


            // For "TÜMÜ" this turns its highlight on after the reset above; for a course it flips
            // the course's highlight.
            if (item != null) item.IsSelected = !item.IsSelected;

            // Rebuilt from scratch on each tap, e.g. ["A","B"] gives "'A','B'". An empty selection
            // gives "".
            _SecilenUniteler = "";
            foreach (var ag in SecilenUniteler)
            {
                _SecilenUniteler += ("'" + ag + "'" + ",");
            }

            _SecilenUniteler = _SecilenUniteler.TrimEnd(',');
        }

        void chck_Uygulanan(object sender, CheckedChangedEventArgs e)
        {
            // While "sorunlu" is off, exactly one of the two boxes stays checked: checking one
            // unchecks the other, and unchecking the last one rechecks the other. The handler
            // raised by that change then finds one box checked and does nothing. While "sorunlu"
            // is on, this box is forced off.
            if (chckSorunlu.IsChecked==false)
            {
                if (chckUygulanan.IsChecked && chckUygulanmayan.IsChecked)
                {
                    chckUygulanmayan.IsChecked = false;
                }

                if (chckUygulanan.IsChecked == false && chckUygulanmayan.IsChecked == false)
                {
                    chckUygulanmayan.IsChecked = true;
                }
            }
            else
                chckUygulanan.IsChecked = false;
        }

        void chck_Uygulanmayan(object sender, CheckedChangedEventArgs e)
        {
            // Mirror of chck_Uygulanan with the roles of the two boxes swapped.
            if (chckSorunlu.IsChecked == false)
            {
                if (chckUygulanan.IsChecked && chckUygulanmayan.IsChecked)
                {
                    chckUygulanan.IsChecked = false;
                }

                if (chckUygulanan.IsChecked == false && chckUygulanmayan.IsChecked == false)
                {
                    chckUygulanan.IsChecked = true;
                }
            }
            else
                chckUygulanmayan.IsChecked = false;
        }

        async void AraButon(object sender, EventArgs e)
        {
            // Blocks repeat taps while the report is fetched and the next page is pushed.
            btnAra.IsEnabled = false;

            if (chckSorunlu.IsChecked==false)
            {
                try
                {
                    // Fetches this student's report rows. A failed call leaves sorted null, and
                    // the list of applied tests stays "".
                    sorted = webservis.Destek88Mobil("select * from mobil_jaldeno_test_rapor where ogrenciid='" + _App.Ogrenciid + "'").Split('\n');
                }
                catch
                {
                    sorted = null;
                }

                var UygulananTestler = "";

                // An empty reply or the "InternetYok" marker also means there are no applied
                // tests.
                if (sorted != null && sorted[0] != "" && sorted[0] != "InternetYok")
                {
                    if (sorted != null)
                    {
                        foreach (var uygulananTest in sorted)
                        {
                            // Rows are '|'-separated, and field 4 is collected into a quoted,
                            // comma-separated list like the course string.
                            var _uygulanantest = uygulananTest.Split('|');

                            UygulananTestler += ("'" + _uygulanantest[4] + "'" + ",");
                        }

                        UygulananTestler = UygulananTestler.TrimEnd(',');
                    }
                }

                // The flag passed is whether "not yet applied" is checked; false means "applied"
                // is the active choice.
                await Navigation.PushAsync(new TestSec("düz", _SecilenUniteler, chckUygulanmayan.IsChecked, UygulananTestler));
            }
            else
            {
                // In "sorunlu" mode the literal "sorunluTestler" takes the place of the
                // applied-test list.
                await Navigation.PushAsync(new TestSec("düz", _SecilenUniteler, chckSorunlu.IsChecked, "sorunluTestler"));
            }
        }

        void Geri2(object sender, EventArgs e)
        {
            // Sets the shared OyunaGirisKorumasi flag before leaving the page.
            _App.OyunaGirisKorumasi = true;
            Navigation.PopAsync();
        }

        void chck_Sorunlu(object sender, CheckedChangedEventArgs e)
        {
            // Turning "sorunlu" on disables both other boxes and unchecks them; their handlers see
            // "sorunlu" checked and keep them off. Turning it off restores "not yet applied" as
            // the default choice.
            if (chckSorunlu.IsChecked)
            {
                chckUygulanan.IsEnabled = false;
                chckUygulanmayan.IsEnabled = false;

                chckUygulanan.IsChecked = false;
                chckUygulanmayan.IsChecked = false;
            }
            else
            {
                chckUygulanan.IsEnabled = true;
                chckUygulanmayan.IsEnabled = true;

                chckUygulanmayan.IsChecked = true;
            }
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal; null stays
        /// null.
        /// </summary>
        static string SqlMetni(string deger)
        {
            return deger?.Replace("'", "''");
        }
    }
}
