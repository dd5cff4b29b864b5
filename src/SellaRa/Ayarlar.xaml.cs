/*
 * Displays a student's stored profile read-only, switches it into an editable form, and saves the
 * edits through util.webservis.Destek88Mobil as SQL text. The save then re-reads the row into
 * _App.ogrenciSorgusu. The Kaydet button's caption is the only edit-mode flag: "Düzelt" means
 * read-only and "Kaydet" means editing. City, district and school pickers cascade, each choice
 * rebinding the next picker and filling the Secilen* fields that the save reads. A separate reset
 * flow sends a one-time code by SMS, opens a verification page, and on success deletes the cached
 * question media and reopens the app page.
 */
using System;
using System.Collections.Generic;
using SellaRa.login;
using SellaRa.login.HesapDogrulama;
using SellaRa.Model;
using SellaRa.util;
using SellaRa.ViewModels;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static SellaRa.App;

namespace SellaRa
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Ayarlar : ContentPage
    {

        /// <summary>
        /// These static properties point at the named controls of the most recently constructed
        /// page, so other code can reach them without a page reference.
        /// </summary>
        public static Renderer.MyEntry OgrenciAdi { get; set; }
        /// <summary>
        /// The Secilen* fields stay null until the matching picker fires, and they are never
        /// cleared, so a choice made in one edit session is still there in the next.
        /// </summary>
        string SecilenIlceAdı;
        string SecilenIlceId;
        string SecilenSehirAdı;
        string SecilenSehirId;
        string SecilenMusteriAdı;
        public static Label Sehir { get; set; }
        public static Label Ilce { get; set; }
        public static Label Kurum { get; set; }
        public static Renderer.MyEntry TelefonNo { get; set; }
        public static Renderer.MyEntry EPosta { get; set; }
        public static Plugin.InputKit.Shared.Controls.AdvancedSlider Slider { get; set; }
        public static Plugin.InputKit.Shared.Controls.SelectionView Cinsiyet { get; set; }
        public static Plugin.InputKit.Shared.Controls.SelectionView Seviye { get; set; }
        public static Plugin.InputKit.Shared.Controls.SelectionView debug { get; set; }
        /// <summary>
        /// Static lock that stops a second reset request while one is pending. The timer callback
        /// clears it when the verification page opens, and so does Silme.
        /// </summary>
        public static bool SifirlamaKilidi = false;

        /// <summary>
        /// Row counts filled by Silme and used only in its log lines.
        /// </summary>
        int TestSatırAdedi = 0;
        int SoruSatırAdedi = 0;
        /// <summary>
        /// Set by the first back press and cleared by a one-second timer; a second press inside
        /// that window ends the process.
        /// </summary>
        bool Çıkış = false;
        /// <summary>
        /// Finds the named controls, starts in read-only mode, fills the three selection lists,
        /// then overlays the stored values from _App. The last step is wrapped in an empty catch,
        /// so any exception silently skips the remaining assignments.
        /// </summary>
        [Obsolete]
        public Ayarlar()
        {
            InitializeComponent();
            OgrenciAdi = this.FindByName<Renderer.MyEntry>("txtOgrenciAdi");
            Sehir = this.FindByName<Label>("lblSehir");
            Ilce = this.FindByName<Label>("lblIlce");
            Kurum = this.FindByName<Label>("lblOkul");
            TelefonNo = this.FindByName<Renderer.MyEntry>("txtTelefon");
            EPosta = this.FindByName<Renderer.MyEntry>("txtEmail");
            Slider = this.FindByName<Plugin.InputKit.Shared.Controls.AdvancedSlider>("SliderTestSuresi");
            Cinsiyet = this.FindByName<Plugin.InputKit.Shared.Controls.SelectionView>("CinsiyetSecim");
            Seviye = this.FindByName<Plugin.InputKit.Shared.Controls.SelectionView>("SeviyeSecim");
            debug = this.FindByName<Plugin.InputKit.Shared.Controls.SelectionView>("debugSecim");

            // Read-only start state; the same settings are applied again after a successful save.
            btnKaydet.Text = "Düzelt";
            txtOgrenciAdi.IsEnabled = false;
            FrameSehirlbl.IsVisible = true; FrameSehirPicker.IsVisible = false;
            Frameilcelbl.IsVisible = true; FrameilcePicker.IsVisible = false;
            FrameOkullbl.IsVisible = true; FrameOkulPicker.IsVisible = false;
            txtTelefon.IsEnabled = false;
            txtEmail.IsEnabled = false;
            SliderTestSuresi.IsEnabled = false;
            CinsiyetSecim.IsEnabled = false;
            SeviyeSecim.IsEnabled = false;
            debugSecim.IsEnabled = false;
            btnSifirla.IsEnabled = false;
            lblSehir.Text = _App.il;
            lblIlce.Text = _App.ilce;
            lblOkul.Text = _App.Kurumadi;


            txtEmail.IsReadOnly = true;
            txtTelefon.IsReadOnly = true;

            // Id 0 maps to "pasif" and Id 1 to "aktif", both here and when saving.
            List<YasSecimi> debugSecimlist = new List<YasSecimi>();
            YasSecimi _debugSecim = new YasSecimi();
            _debugSecim.Yas = "Hata Kontrol Pasif";
            _debugSecim.Id = 0;

            debugSecimlist.Add(_debugSecim);

            YasSecimi _debugSecim1 = new YasSecimi();
            _debugSecim1.Yas = "Hata Kontrol Aktif";
            _debugSecim1.Id = 1;

            debugSecimlist.Add(_debugSecim1);
            debugSecim.ItemsSource = debugSecimlist;



            List<YasSecimi> Yaslist = new List<YasSecimi>();
            YasSecimi _Yas = new YasSecimi();
            _Yas.Yas = "3 YAŞ";
            _Yas.Id = 0;
            Yaslist.Add(_Yas);
            YasSecimi _Yas1 = new YasSecimi();
            _Yas1.Yas = "4 YAŞ";
            _Yas1.Id = 1;
            Yaslist.Add(_Yas1);
            YasSecimi _Yas2 = new YasSecimi();
            _Yas2.Yas = "5 YAŞ";
            _Yas2.Id = 2;
            Yaslist.Add(_Yas2);
            YasSecimi _Yas3 = new YasSecimi();
            _Yas3.Yas = "6 YAŞ";
            _Yas3.Id = 3;
            Yaslist.Add(_Yas3);
            SeviyeSecim.ItemsSource = Yaslist;

            List<YasSecimi> Cinsiyetlist = new List<YasSecimi>();
            YasSecimi _Cinsiyet1 = new YasSecimi();
            _Cinsiyet1.Yas = "KIZ";
            _Cinsiyet1.Id = 0;
            Cinsiyetlist.Add(_Cinsiyet1);
            YasSecimi _Cinsiyet2 = new YasSecimi();
            _Cinsiyet2.Yas = "ERKEK";
            _Cinsiyet2.Id = 1;

            Cinsiyetlist.Add(_Cinsiyet2);
            CinsiyetSecim.ItemsSource = Cinsiyetlist;
            lblYukleniyor.IsVisible = false;
            FrameYukleniyor.IsVisible = false;
            // Set here and again below when CevapSuresi is positive, so a zero or negative stored
            // value still reaches the slider from this line.
            SliderTestSuresi.Value = _App.CevapSuresi;

            SeviyeSecim.SelectedIndex = 0;
            CinsiyetSecim.SelectedIndex = 0;

            this.Icon = "ayarlar.png";

            // The debug selector is shown only when HataKontrolOnay is "var". Index 28, which is
            // hatakontroldurum in the select run by Kaydet, chooses the initial state, and an
            // empty string counts as "pasif".
            if (_App.HataKontrolOnay == "var")
            {
                Debug.IsVisible = true;
                var _ogrenciSorgusu = _App.ogrenciSorgusu;
                if (_ogrenciSorgusu[28] == "" || _ogrenciSorgusu[28] == "pasif")
                {
                    
                    debugSecim.SelectedIndex = 0;
                    _App.HataKontrolDurum = "pasif";
                }
                else
                {
                    debugSecim.SelectedIndex = 1;
                    _App.HataKontrolDurum = "aktif";
                }
            }
            else
                Debug.IsVisible = false;
            try
            {
                if (_App.Eposta != "")
                {
                    txtEmail.Text = _App.Eposta;
                    txtOgrenciAdi.Text = _App.AdSoyad;
                    lblSehir.Text = _App.il;
                    lblIlce.Text = _App.ilce;
                    lblOkul.Text = _App.Kurumadi;
                    // The guard checks column 0 of the query array but formats _App.TelefonNo.
                    // That value needs at least ten characters: "5551234567" becomes "(555)123 45
                    // 67", while a shorter value throws and the outer catch skips everything after
                    // this point.
                    if (_App.ogrenciSorgusu[0] != "")
                    {
                        string Tno = "";
                        Tno += "(" + _App.TelefonNo.Substring(0, 3) + ")";
                        Tno += _App.TelefonNo.Substring(3, 3) + " ";
                        Tno += _App.TelefonNo.Substring(6, 2) + " ";
                        Tno += _App.TelefonNo.Substring(8, 2);
                        txtTelefon.Text = Tno;
                    }
                    // Columns 14 and 15 hold cinsiyet and ogrenciseviye in the select's column
                    // order. A value matching none of the literals leaves the index-0 default set
                    // earlier.
                    if (_App.ogrenciSorgusu[14] == "KIZ")
                    {
                        CinsiyetSecim.SelectedIndex = 0;
                    }
                    if (_App.ogrenciSorgusu[14] == "ERKEK")
                    {
                        CinsiyetSecim.SelectedIndex = 1;
                    }
                    if (_App.ogrenciSorgusu[15] == "OKUL ÖNCESİ 3 YAŞ")
                    {
                        SeviyeSecim.SelectedIndex = 0;
                    }
                    if (_App.ogrenciSorgusu[15] == "OKUL ÖNCESİ 4 YAŞ")
                    {
                        SeviyeSecim.SelectedIndex = 1;
                    }
                    if (_App.ogrenciSorgusu[15] == "OKUL ÖNCESİ 5 YAŞ")
                    {
                        SeviyeSecim.SelectedIndex = 2;
                    }
                    if (_App.ogrenciSorgusu[15] == "OKUL ÖNCESİ 6 YAŞ")
                    {
                        SeviyeSecim.SelectedIndex = 3;
                    }
                    if (_App.CevapSuresi > 0)
                    {
                        SliderTestSuresi.Value = Convert.ToDouble(_App.CevapSuresi);
                    }

                }

            }
            catch { }
        }

        /// <summary>
        /// Doubles each backslash and each single quote so a value can sit inside a quoted SQL
        /// literal: O'Neil becomes O''Neil. Null passes through as null, and string concatenation
        /// then adds it as an empty string.
        /// </summary>
        static string SqlDegeri(string deger)
        {
            return deger?.Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// Two-state handler keyed on the button caption: the first press enables editing, the
        /// second confirms and saves. The student name stays disabled in both states.
        /// </summary>
        private async void Kaydet(object sender, EventArgs e)
        {
            if (btnKaydet.Text == "Düzelt")
            {
                btnKaydet.Text = "Kaydet";
                txtOgrenciAdi.IsEnabled = false;
                FrameSehirlbl.IsVisible = false; FrameSehirPicker.IsVisible = true;
                Frameilcelbl.IsVisible = false; FrameilcePicker.IsVisible = true;
                FrameOkullbl.IsVisible = false; FrameOkulPicker.IsVisible = true;
                txtTelefon.IsEnabled = true;
                txtEmail.IsEnabled = true;
                SliderTestSuresi.IsEnabled = true;
                debugSecim.IsEnabled = true;
                CinsiyetSecim.IsEnabled = true;
                SeviyeSecim.IsEnabled = true;
                btnSifirla.IsEnabled = true;

            }
            else if (btnKaydet.Text == "Kaydet")
            {

                // Cancelling the confirmation returns while still in edit mode, with nothing
                // written.
                bool sonuc = await DisplayAlert("", "Bilgileri kaydediyorum?", "Tamam", "Vazgeç");
                if (!sonuc) return;
                string telefonno = "";
                if (txtTelefon.Text != null)
                {
                    // Removes the mask added in the constructor, so "(555)123 45 67" becomes
                    // "5551234567".
                    telefonno = txtTelefon.Text.Replace("(", "").Replace(")", "").Replace(" ", "");
                }

                if (debugSecim.SelectedIndex == 0)
                {
                    _App.HataKontrolDurum = "pasif";
                }
                else
                {
                    _App.HataKontrolDurum = "aktif";
                }
                // Convert.ToInt32 rounds to the nearest integer with ties to even, so 12.5 is
                // stored in memory as 12. The SQL below sends the unrounded double formatted by
                // the current culture.
                _App.CevapSuresi = Convert.ToInt32(SliderTestSuresi.Value);

                string _seviye = "", _cinsiyet = "";

                // Any index outside 0 to 3 leaves _seviye empty, and an empty string is then
                // written to ogrenciseviye. The same applies to gender with indexes 0 and 1.
                if (SeviyeSecim.SelectedIndex == 0)
                {
                    _seviye = "OKUL ÖNCESİ 3 YAŞ";
                }
                if (SeviyeSecim.SelectedIndex == 1)
                {
                    _seviye = "OKUL ÖNCESİ 4 YAŞ";
                }
                if (SeviyeSecim.SelectedIndex == 2)
                {
                    _seviye = "OKUL ÖNCESİ 5 YAŞ";
                }
                if (SeviyeSecim.SelectedIndex == 3)
                {
                    _seviye = "OKUL ÖNCESİ 6 YAŞ";
                }

                if (CinsiyetSecim.SelectedIndex == 0)
                {
                    _cinsiyet = "KIZ";
                }
                if (CinsiyetSecim.SelectedIndex == 1)
                {
                    _cinsiyet = "ERKEK";
                }

                // The location columns and olusturmatarihi are written only when a city, a
                // district and a school have all been picked. Otherwise the second statement
                // updates the remaining fields and leaves the location as it is.
                if (SecilenSehirAdı != null && SecilenIlceAdı != null && SecilenMusteriAdı != null)
                {
                    // Formatted as yyyy-MM-dd HH:mm:ss in the statement.
                    DateTime zaman = DateTime.Now;
                    // The row is matched by the e-mail held before this edit, so a changed e-mail
                    // is written into the row without breaking the match.
                    util.webservis.Destek88Mobil("update mobil_jaldeno_ogrenci set velitelefonno='" + SqlDegeri(telefonno) + "', eposta='" + SqlDegeri(txtEmail.Text) + "', cevapsuresi='" + (SliderTestSuresi.Value).ToString() + "', hatakontroldurum='" + _App.HataKontrolDurum + "', olusturmatarihi='" + zaman.ToString("yyyy-MM-dd HH:mm:ss") + "', ogrenciadisoyadi='" + SqlDegeri(txtOgrenciAdi.Text) + "', cinsiyet='" + _cinsiyet + "', il='" + SqlDegeri(SecilenSehirAdı) + "', ilce='" + SqlDegeri(SecilenIlceAdı) + "', kurumadi='" + SqlDegeri(SecilenMusteriAdı) + "', ogrenciseviye='" + _seviye + "' where eposta='" + SqlDegeri(_App.Eposta) + "' and ogrencikullaniciadi='" + SqlDegeri(_App.KullanıcıAdı) + "'");
                }
                else
                {
                    util.webservis.Destek88Mobil("update mobil_jaldeno_ogrenci set velitelefonno='" + SqlDegeri(telefonno) + "', eposta='" + SqlDegeri(txtEmail.Text) + "', cevapsuresi='" + (SliderTestSuresi.Value).ToString() + "', hatakontroldurum='" + _App.HataKontrolDurum + "', ogrenciadisoyadi='" + SqlDegeri(txtOgrenciAdi.Text) + "', cinsiyet='" + _cinsiyet + "', ogrenciseviye='" + _seviye + "' where eposta='" + SqlDegeri(_App.Eposta) + "' and ogrencikullaniciadi='" + SqlDegeri(_App.KullanıcıAdı) + "'");

                }

                // Passes the edited e-mail and name together with the stored _App.TelefonNo and
                // _App.TelefonId, not the number just typed.
                await OgrenciGuncelle.OgrenciVeriGuncelleAsync(_App.KullanıcıAdı, txtEmail.Text, _App.Sifre, txtOgrenciAdi.Text, _App.KullaniciCesidi, _App.TelefonNo, _App.TelefonId, false, false);


                // The success message is shown whatever the web-service calls returned.
                DependencyService.Get<Mesaj.IMessage>().UzunMesaj("Kayıt Yapılmıştır.");
                try
                {
                    string _ogrenciSorgusu = "";
                    if (_App.KullanıcıAdı != null && _App.Sifre != null)
                    {


                        // Re-reads the profile so _App.ogrenciSorgusu matches what was written.
                        // The column order here sets the indexes the constructor reads, for
                        // example 14 for cinsiyet, 15 for ogrenciseviye and 28 for
                        // hatakontroldurum.
                        _ogrenciSorgusu = util.webservis.Destek88Mobil("select ogrenciid, kurumid, ogretmenid, telefonid, ogrencikodu, ogrencikullaniciadi, eposta, ogrenciparola, il, ilce, kurumadi, ogretmenadisoyadi, sinifi, ogrenciadisoyadi, cinsiyet, ogrenciseviye, cevapsuresi, veliadisoyadi, velitelefonno, testseviye, sonyapilantest, yapilantestadedi, onay, lisansdurumu, lisanslanmatarihi, reklam, toplamaltin, hatakontrolonay, hatakontroldurum from mobil_jaldeno_ogrenci where ogrencikullaniciadi='" + SqlDegeri(_App.KullanıcıAdı) + "' and ogrenciparola='" + SqlDegeri(_App.Sifre) + "' LIMIT 1");

                        // A reply without '|' is treated as a failed query, and the previous array
                        // is kept.
                        if (_ogrenciSorgusu.Contains("|"))
                        {
                            _App.ogrenciSorgusu = _ogrenciSorgusu.Split('|');

                        }
                    }
                }
                catch { }
                btnKaydet.Text = "Düzelt";
                txtOgrenciAdi.IsEnabled = false;
                FrameSehirlbl.IsVisible = true; FrameSehirPicker.IsVisible = false;
                Frameilcelbl.IsVisible = true; FrameilcePicker.IsVisible = false;
                FrameOkullbl.IsVisible = true; FrameOkulPicker.IsVisible = false;
                txtTelefon.IsEnabled = false;
                txtEmail.IsEnabled = false;
                SliderTestSuresi.IsEnabled = false;
                debugSecim.IsEnabled = false;
                CinsiyetSecim.IsEnabled = false;
                SeviyeSecim.IsEnabled = false;
                btnSifirla.IsEnabled = false;
                // The labels change only when all three pickers produced a value, matching the
                // condition that chose the SQL statement.
                if (SecilenSehirAdı != null && SecilenIlceAdı != null && SecilenMusteriAdı != null)
                {
                    lblIlce.Text = SecilenIlceAdı;
                    lblSehir.Text = SecilenSehirAdı;
                    lblOkul.Text = SecilenMusteriAdı;
                }
                
                ((TabbedPage)this.Parent).CurrentPage = ((TabbedPage)this.Parent).Children[0];
            }
        }
        /// <summary>
        /// Stores the chosen city, then rebinds the district picker to a view model built from that
        /// city's id. This starts the district-to-school cascade.
        /// </summary>
        void OnSelectedSehirIndexChanged(object sender, EventArgs e)
        {
            var secilenSehir = (SehirModel)SehirPicker.SelectedItem;
            SecilenSehirId = secilenSehir.ilceilid;
            SecilenSehirAdı = secilenSehir.ilceiladi;
            IlceViewModel ilcelistele = new IlceViewModel(SecilenSehirId);
            IlcePicker.BindingContext = ilcelistele;
        }

        /// <summary>
        /// Starts a reset only when no reset is pending. It sets the lock, shows the loading
        /// overlay, and runs timer with a count of one tick.
        /// </summary>
        [Obsolete]
        void SıfırlaAsync(object sender, EventArgs e)
        {
            if (SifirlamaKilidi)
            {

            }
            else
            {
                SifirlamaKilidi = true;
                UpdateUiState(true);
                timer(1);
            }


        }
        /// <summary>
        /// Shows or hides the loading frame, its label and the activity indicator together.
        /// </summary>
        void UpdateUiState(bool state)
        {
            
            FrameYukleniyor.IsVisible = state;
            lblYukleniyor.IsVisible = state;
            styledActivityIndicator.IsRunning = state;

        }
        /// <summary>
        /// Sends the verification code, records it, and after a countdown opens the verification
        /// page.
        /// </summary>
        [Obsolete]
        void timer(double time)
        {

            // Strips the display mask, so the code, the SMS and the record all use the bare
            // digits.
            string telefonNo = _App.TelefonNo.Replace("(", "").Replace(")", "").Replace(" ", "");
            // The code comes from KodUret.dogrulama; it is stored with minute-resolution time and
            // then sent by SMS.
            string Kod = KodUret.dogrulama(telefonNo);

            string zaman = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
            util.webservis.Destek88Mobil("insert into mobil_jaldeno_dogrulama(zaman,telefon,kod,aciklama) values('" + zaman + "','" + SqlDegeri(telefonNo) + "','" + SqlDegeri(Kod) + "','Bilgileri Sıfırlama')");
            string SmsMesajı = Kod + " Tek kullanımlık kodunuzu kimseyle paylaşmayınız!";
            // Chooses the SMS sender from _App.varsayilan_sms_operator; any value other than
            // "kobikom" uses EvYapan.
            if (_App.varsayilan_sms_operator == "kobikom")
                util.SMS.Kobikom(telefonNo, SmsMesajı, "JALDENO", _App.kobikomid, _App.kobikomsecret);
            else
                util.SMS.EvYapan(telefonNo, SmsMesajı, "JALDENO", _App.evyapanid, _App.evyapansecret);

            // Ticks every two seconds and counts time down. With time = 1 the first tick reaches
            // 0, so the verification page opens after about two seconds. Returning false stops the
            // timer.
            Xamarin.Forms.Device.StartTimer(TimeSpan.FromSeconds(2), () =>
            {
                time--;

                if (time == 0)
                {
                    UpdateUiState(false);
                    // Silme runs only when the verification page raises KodOnayli. The lock is
                    // released here whether or not that ever happens.
                    var hesapdogrula = new HesapDogrulamak(telefonNo, "geridik", null, null);
                    hesapdogrula.KodOnayli += Silme;
                    Navigation.PushModalAsync(new NavigationPage(hesapdogrula));
                    SifirlamaKilidi = false;

                    return false;

                }
                else
                    return true;
            });
        }
        /// <summary>
        /// Reads the test and question sets, logs their counts, and deletes the cached media. The
        /// empty catch means the lock is still cleared and the app page still opens, even if any
        /// step throws.
        /// </summary>
        [Obsolete]
        async void Silme(object sender, EventArgs e)
        {
            try
            {
                _App.TestBilgileri = _App.YapilanUygulamalarVerisi.OgrenciTumTestler(_App.KullanıcıAdı);
                _App.SoruBilgileri = _App.YapilanUygulamalarVerisi.GetAllSorular();
                // .Result blocks until the queries finish, since this handler does not await them.
                TestSatırAdedi = _App.TestBilgileri.Result.Count;
                SoruSatırAdedi = _App.SoruBilgileri.Result.Count;



                LogIslemleri.SistemLog("Yapılan uygulama adedi: " + TestSatırAdedi.ToString());
                LogIslemleri.SistemLog("Cevaplanan soru adedi: " + SoruSatırAdedi.ToString());
                // The success flag returned by MedyaSil is ignored here.
                MedyaSil();
            }
            catch { }
            SifirlamaKilidi = false;
            await Navigation.PushModalAsync(new NavigationPage(new _App()));
        }

        /// <summary>
        /// Deletes the question image and sound directories recursively when they exist. Missing
        /// directories count as success; any exception returns false, and a directory deleted
        /// before the failure stays deleted.
        /// </summary>
        public bool MedyaSil()
        {
            try
            {
                if (System.IO.Directory.Exists(_App.SoruResim))
                {

                    System.IO.Directory.Delete(_App.SoruResim, true);
                }
                if (System.IO.Directory.Exists(_App.SoruSes))
                {
                    System.IO.Directory.Delete(_App.SoruSes, true);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Null is skipped because rebinding the picker clears its selection and fires this handler
        /// with no item.
        /// </summary>
        void OnSelectedIlceIndexChanged(object sender, EventArgs e)
        {
            var secilenIlce = (IlceModel)IlcePicker.SelectedItem;
            if (secilenIlce != null)
            {
                SecilenIlceId = secilenIlce.IlceId;
                SecilenIlceAdı = secilenIlce.Ilceadi;
                OkulViewModel okullistele = new OkulViewModel(SecilenIlceId);

                OkulPicker.BindingContext = okullistele;
            }

        }
        /// <summary>
        /// Keeps only the school name; the save needs nothing else from the chosen item.
        /// </summary>
        void OnSelectedOkulIndexChanged(object sender, EventArgs e)
        {
            var secilenOkul = (OkulModel)OkulPicker.SelectedItem;
            if (secilenOkul != null)
            {
                SecilenMusteriAdı = secilenOkul.MusteriAdi;

            }
        }
        /// <summary>
        /// Always returns true, so the platform never handles back itself. The page is either kept
        /// or the process is ended.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {

            if (Çıkış)
            {
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }

            // The toast, the flag and the one-second reset timer are scheduled on the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                DependencyService.Get<Mesaj.IMessage>().KisaMesaj("Çıkışa tekrar bas");
                Çıkış = true;
                Device.StartTimer(new TimeSpan(0, 0, 0, 0, 1000), () =>
                {
                    Çıkış = false;
                    return false; // True = Repeat again, False = Stop the timer
                });
            });
            return true;
        }

    }
}
