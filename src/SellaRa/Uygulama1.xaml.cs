/*
 * Runs a timed, spoken multiple-choice quiz page with three tap areas (A, B, C) laid over a
 * question image. Each question is one pipe-separated record. Basla loads the first record, places
 * the tap areas with SecenekOlcekle and starts a one-second timer. The timer moves the string
 * state Durum through "Soru" (question audio playing), "Cevap" (countdown of _App.AnlikSüre) and
 * "Bitti" (answer given, short pause); YeniSoru then loads the next record. Cevap scores a tap and
 * stores a per-question row. UygulamaKayitAsync sends or stores the test summary, opens the result
 * page and resets the shared _App counters.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Media;
using SellaRa.Model;
using SellaRa.util;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Connectivity;
using Plugin.LocalNotifications;
using Mesaj;

namespace SellaRa
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Uygulama1 : ContentPage
    {
        /// <summary>
        /// Set by the constructor. UygulamaKayitAsync uses it to choose between fixed
        /// "RastgeleSorular" labels and fields taken from the record.
        /// </summary>
        public static bool RastgeleUygulama;
        /// <summary>
        /// Static, so the list stays until the next page replaces it. In each record, field 6 names
        /// the .jpg/.mp3 files, field 7 is the correct option, fields 9–11 are the A/B/C rectangles
        /// and field 12 is coordinate text.
        /// </summary>
        public static List<string> UygulanacakSorular = new List<string>();
        /// <summary>
        /// Sorular holds the split first record and _Sorular holds the current one after YeniSoru.
        /// Code picks between them with resimData == 0.
        /// </summary>
        private string[] Sorular, _Sorular;
        int ToplamData;

        string KoordinatBilgisi = "";
        /// <summary>
        /// Returned by OnBackButtonPressed: true consumes the hardware back press. It becomes true
        /// only after Basla finishes without error and false again when the test ends or is left.
        /// </summary>
        public bool GeriTusu;
        /// <summary>
        /// Gold total taken at construction. Gold rises by exactly one per correct answer, so
        /// UygulamaKayitAsync can detect an all-correct test by comparing the current total with
        /// this value plus the question count.
        /// </summary>
        int TesttenOncekiOdulMiktari = _App.AnaVTGelenToplamAltin;
        /// <summary>
        /// Holds the most recent question-audio player created by Play, so the catch block there
        /// can release it.
        /// </summary>
        MediaPlayer player; //Sesi oynatmak için gerekli sınıf oluşturuldu

        #region Gerekli değişken atamaları
        /// <summary>
        /// Lets the first timer tick bind the image and play the first question's audio exactly
        /// once.
        /// </summary>
        bool BirinciSoruSor = true;
        /// <summary>
        /// "Soru" while audio plays, "Cevap" while the answer countdown runs and the replay button
        /// works, "Bitti" after an answer or at the end. Timer ticks, taps and audio completion all
        /// branch on this value.
        /// </summary>
        string Durum = "";
        /// <summary>
        /// Returned from the timer callback. Setting it to false makes Device.StartTimer stop after
        /// the current tick.
        /// </summary>
        bool timerCalissin = true;
        /// <summary>
        /// Ticks to wait in "Bitti" before moving on. From 4 it counts down 4→3→2→1→0 and advances
        /// on the tick that finds 0, which is five ticks (about five seconds) after an answer.
        /// </summary>
        int durumBittiSuresi = 4;
        /// <summary>
        /// GorunenData is the 1-based number shown as "n/N". resimData is the 0-based index into
        /// UygulanacakSorular. YeniSoru increments both together, so resimData stays equal to
        /// GorunenData - 1.
        /// </summary>
        int GorunenData = 1;
        int resimData = 0;
        public bool TestBasla = false;
        string SoruIlerlemeDurumu = "";
        /// <summary>
        /// Counts accepted taps. It is the divisor for the average answer time and is reported as
        /// the number of answered questions.
        /// </summary>
        int CevaplananSoruSayisi = 0;
        /// <summary>
        /// True allows one tap through. Each tap handler sets it to false, and only the timer's
        /// "Bitti" countdown sets it back to true, so a question can be scored once.
        /// </summary>
        bool SoruCevaplamaKilidi = true;
        /// <summary>
        /// Gates the replay button. OnSoruSorTapped takes it, and it is reopened only when an audio
        /// player completes or fails.
        /// </summary>
        bool SoruSesiOkutmaKilidi = true;
        string soruno = "";
        #endregion

        /// <summary>
        /// Builds a new shuffled list and leaves the input unchanged. Each pass picks a random
        /// index among the items still remaining, moves that item to the result and removes it. For
        /// 3 items the picks come from 0..2, then 0..1, then 0. An empty list returns an empty
        /// list.
        /// </summary>
        static public List<string> ListeyiKaristir(List<string> liste)
        {
            List<String> sonliste = new List<string>();
            List<string> kalanlar = new List<string>(liste);

            Random random = new Random();

            int listeninBoyutu = liste.Count;

            while (listeninBoyutu > 0)
            {

                listeninBoyutu--;

                int rnd = random.Next(listeninBoyutu + 1);
                sonliste.Add(kalanlar[rnd]);
                kalanlar.RemoveAt(rnd);

            }

            return sonliste;
        }

        public Uygulama1(List<string> TestyadaSorular, bool rastgeleUygulama = false)
        {
            // The XAML controls must exist before any of the DebugTool, label or layout references
            // below are used.
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);//Sayfanın üst kısmındaki beyaz boşluğu kaldırdık "NavBar"

            //Hata Kontrol gizleyelim
            DebugTool1.IsVisible = false;
            DebugTool2.IsVisible = false;

            // Must be assigned before Basla, which reads element 0 straight away.
            UygulanacakSorular = TestyadaSorular;
            RastgeleUygulama = rastgeleUygulama;
            lblOdul.Text = _App.AnaVTGelenToplamAltin.ToString();//Ana Menüdeki Ödülü Çekerek Test Ekranındaki Altına Yazdır.
            
            _App.TestBaslamaKorumasi = true;
            Basla();
        }

        /// <summary>
        /// The whole body runs inside a try with an empty catch. A missing first record, a record
        /// with fewer than 13 fields or a non-numeric rectangle value stops setup silently. The
        /// timer then never starts, TestBasla stays false and GeriTusu stays false.
        /// </summary>
        private void Basla()
        {
            // TestTarihi is taken before setup. TestBaslangicZamani is taken again at the end of
            // setup, so the two can differ by the setup time.
            DateTime testTarihi = DateTime.Now;
            _App.TestTarihi = testTarihi;

            try
            {
                Sorular = UygulanacakSorular[0].Split('|');
               
                // Each option string is comma-separated as x,width,y,height in the 427×333
                // reference image space that SecenekOlcekle uses.
                string[] ASecenekOlcek = Sorular[9].Split(','); // dizedeki soruların her birini açmak için array olarak tanımladık
                string[] BSecenekOlcek = Sorular[10].Split(',');
                string[] CSecenekOlcek = Sorular[11].Split(',');

                KoordinatBilgisi = Sorular[12];

                ResmiYerlestir();
                
                //Görseli Gösteriyoruz
                if (System.IO.File.Exists(_App.SoruResim + "/" + Sorular[6] + ".jpg"))
                    ImgSoru.BindingContext =  _App.SoruResim + "/" + Sorular[6] + ".jpg";
                else
                   DependencyService.Get<IMessage>().KisaMesaj("Anlık internet kesintisi nedeniyle Görsel yüklenemedi!");

                //Soru Derecesi ve Sayısı
                ToplamData = UygulanacakSorular.Count;
                // Shows "1/N" at this point. YeniSoru rewrites the label as GorunenData grows.
                lblSoruAdedi.Text = GorunenData.ToString() + "/" + ToplamData.ToString();

                // The tap areas are placed before the timer starts, so the first question is
                // answerable as soon as its audio ends.
                SecenekOlcekle(ASecenekOlcek, BSecenekOlcek, CSecenekOlcek, Sorular, _App.SoruResim + "/" + Sorular[6] + ".jpg");


                #region BaşlangıçAlanı - Boş bir şekilde alt kenarları boşluk bırakıyoruz ve Soru resimleri kırpılmıyor. 
                // Adds a bottom grid row whose height is one twenty-fifth of the screen width (400
                // wide gives 16), keeping the image from being cropped at the edge.
                AnaEkran.RowDefinitions.Add(new RowDefinition { Height = new GridLength(_App.ScreenWidth / 25) });
                #endregion



                #region Hata Kontrol
                // The two report buttons and the question/answer label appear only when both debug
                // settings have these exact values.
                if (_App.HataKontrolOnay == "var" && _App.HataKontrolDurum == "aktif")
                {
                    DebugTool1.IsVisible = true;
                    DebugTool2.IsVisible = true;
                    SoruNo.Text = Sorular[6] + " " + Sorular[7];
                }
                #endregion

                // Sets the expected answer for question one. Cevap reassigns it from the current
                // record in any case.
                _App.DogruCevap = Sorular[7];
                // "Soru" keeps the timer from counting down until the first audio completes and
                // Beep_Durdur switches to "Cevap".
                Durum = "Soru";//İlk soru okunma durumu

                // Started only after Durum and DogruCevap are set, because the first tick already
                // plays audio and reads state.
                timers();//Zaman ayarlarını yaptırıyoruz (0 dan başlıyor ölçüm)
 
                testTarihi = DateTime.Now;
                _App.TestBaslangicZamani = testTarihi;
                // Arms the single-run guard in UygulamaKayitAsync.
                TestBasla = true;
                GeriTusu = true;

            }
            catch { }
        }

        #region Resim - A - B - C Ölçekleme döngü
        /// <summary>
        /// The image height is ScreenHeight / 1.15 (800 gives about 695.7). SecenekOlcekle's phone
        /// branch scales Y offsets by the same expression, so the two must change together.
        /// </summary>
        private void ResmiYerlestir()
        {
            ImgSoru.HeightRequest = _App.ScreenHeight / 1.15;          //Anaekran yüksekliği 1.15 bol kadar kadar yer aldı
            ImgSoru.WidthRequest = _App.ScreenWidth;                   //Anaekran genişlik
        }

        /// <summary>
        /// Maps each option rectangle from the 427×333 reference image to screen units. Position
        /// scale = reference size / value, offset = screen size / scale. With ScreenWidth 400 and x
        /// = 100: 427/100 = 4.27, 400/4.27 ≈ 93.7. An x or y of 0 throws DivideByZeroException from
        /// decimal division.
        /// </summary>
        private void SecenekOlcekle(string[] _ASecenek, string[] _BSecenek, string[] _CSecenek, string[] Sorular, string imageAdı)
        {
            decimal oranA = 0, kaymaXA = 0, oranAy = 0, kaymaYA = 0;
            decimal oranB = 0, kaymaXB = 0, oranBy = 0, kaymaYB = 0;
            decimal oranC = 0, kaymaXC = 0, oranCy = 0, kaymaYC = 0;

            double ASecenekGenislik = Convert.ToDouble(_ASecenek[1]);
            double ASecenekYukseklik = Convert.ToDouble(_ASecenek[3]);
            double BSecenekGenislik = Convert.ToDouble(_BSecenek[1]);
            double BSecenekYukseklik = Convert.ToDouble(_BSecenek[3]);
            double CSecenekGenislik = Convert.ToDouble(_CSecenek[1]);
            double CSecenekYukseklik = Convert.ToDouble(_CSecenek[3]);

            //Sorumuzun Resim Çözünürlük Boyutları
            int esasGenislik = 427;
            // Together with esasGenislik, the pixel size of the question images that the stored
            // rectangles refer to.
            int esasYukseklik = 333;

            //A - B - C şıklarının yeri Y
            if (_App.Idiom.ToString() == "Phone")
            {
                decimal ScreenWidth = Convert.ToDecimal(_App.ScreenWidth);
                decimal ImgSoruHeightReques = Convert.ToDecimal(_App.ScreenHeight / 1.15);

                // Phone: X offsets are scaled by screen width and Y offsets by image height
                // (ScreenHeight / 1.15). Option C is moved 40 units left.
                oranA = esasGenislik / Convert.ToDecimal(_ASecenek[0]);
                kaymaXA = _App.ScreenWidth / oranA;
                oranAy = esasYukseklik / Convert.ToDecimal(_ASecenek[2]);
                kaymaYA = ImgSoruHeightReques / oranAy;
                oranB = esasGenislik / Convert.ToDecimal(_BSecenek[0]);
                kaymaXB = _App.ScreenWidth / oranB;
                oranBy = esasYukseklik / Convert.ToDecimal(_BSecenek[2]);
                kaymaYB = ImgSoruHeightReques / oranBy;
                oranC = esasGenislik / Convert.ToDecimal(_CSecenek[0]);
                kaymaXC = _App.ScreenWidth / oranC - 40;
                oranCy = esasYukseklik / Convert.ToDecimal(_CSecenek[2]);
                kaymaYC = ImgSoruHeightReques / oranCy;


                // Sizes are scaled against the full ScreenWidth/ScreenHeight. A width of 50 on a
                // 400-wide screen gives 400/(427/50) ≈ 46.8, plus 60 for A gives about 106.8.
                double deASecenekGenislik = esasGenislik / ASecenekGenislik;
                ASecenekGenislik = _App.ScreenWidth / deASecenekGenislik + 60;
                double deASecenekYukseklik = esasYukseklik / ASecenekYukseklik;
                ASecenekYukseklik = _App.ScreenHeight / deASecenekYukseklik;
                double deBSecenekGenislik = esasGenislik / BSecenekGenislik;
                BSecenekGenislik = _App.ScreenWidth / deBSecenekGenislik;
                double deBSecenekYukseklik = esasYukseklik / BSecenekYukseklik;
                BSecenekYukseklik = _App.ScreenHeight / deBSecenekYukseklik;
                double deCSecenekGenislik = esasGenislik / CSecenekGenislik;
                CSecenekGenislik = _App.ScreenWidth / deCSecenekGenislik + 40;
                double deCSecenekYukseklik = esasYukseklik / CSecenekYukseklik;
                CSecenekYukseklik = _App.ScreenHeight / deCSecenekYukseklik;
            }
            // Tablet: Y offsets use ScreenHeight / 1.2, held in a local named ScreenWidth. Every
            // offset is shifted by -40 and every size is padded by +80.
            if (_App.Idiom.ToString() == "Tablet")
            {

                decimal ScreenWidth = Convert.ToDecimal(_App.ScreenHeight / 1.2);
                oranA = esasGenislik / Convert.ToDecimal(_ASecenek[0]);
                kaymaXA = _App.ScreenWidth / oranA - 40;
                oranAy = esasYukseklik / Convert.ToDecimal(_ASecenek[2]);
                kaymaYA = ScreenWidth / oranAy - 40;
                oranB = esasGenislik / Convert.ToDecimal(_BSecenek[0]);
                kaymaXB = _App.ScreenWidth / oranB - 40;
                oranBy = esasYukseklik / Convert.ToDecimal(_BSecenek[2]);
                kaymaYB = ScreenWidth / oranBy - 40;
                oranC = esasGenislik / Convert.ToDecimal(_CSecenek[0]);
                kaymaXC = _App.ScreenWidth / oranC - 40;
                oranCy = esasYukseklik / Convert.ToDecimal(_CSecenek[2]);
                kaymaYC = ScreenWidth / oranCy - 40;


                double deASecenekGenislik = esasGenislik / ASecenekGenislik;
                ASecenekGenislik = _App.ScreenWidth / deASecenekGenislik + 80;
                double deASecenekYukseklik = esasYukseklik / ASecenekYukseklik;
                ASecenekYukseklik = _App.ScreenHeight / deASecenekYukseklik + 80;
                double deBSecenekGenislik = esasGenislik / BSecenekGenislik;
                BSecenekGenislik = _App.ScreenWidth / deBSecenekGenislik + 80;
                double deBSecenekYukseklik = esasYukseklik / BSecenekYukseklik;
                BSecenekYukseklik = _App.ScreenHeight / deBSecenekYukseklik + 80;
                double deCSecenekGenislik = esasGenislik / CSecenekGenislik;
                CSecenekGenislik = _App.ScreenWidth / deCSecenekGenislik + 80;
                double deCSecenekYukseklik = esasYukseklik / CSecenekYukseklik;
                CSecenekYukseklik = _App.ScreenHeight / deCSecenekYukseklik + 80;
            }

            // TV: only the widths are scaled. Offsets stay 0 and heights stay at their reference
            // values.
            if (_App.Idiom.ToString() == "Tv")
            {
                double deASecenekGenislik = esasGenislik / ASecenekGenislik;
                ASecenekGenislik = _App.ScreenWidth / deASecenekGenislik;
                double deBSecenekGenislik = esasGenislik / BSecenekGenislik;
                BSecenekGenislik = _App.ScreenWidth / deBSecenekGenislik;
                double deCSecenekGenislik = esasGenislik / CSecenekGenislik;
                CSecenekGenislik = _App.ScreenWidth / deCSecenekGenislik;
            }
            // AbsoluteLayoutFlags.None makes the bounds absolute device-independent units rather
            // than proportions of the layout.
            AbsoluteLayout.SetLayoutBounds(ASecenek, new Rectangle(new Point(Convert.ToDouble(kaymaXA), Convert.ToDouble(kaymaYA)), new Size(ASecenekGenislik, ASecenekYukseklik)));
            AbsoluteLayout.SetLayoutFlags(ASecenek, AbsoluteLayoutFlags.None);

            AbsoluteLayout.SetLayoutBounds(BSecenek, new Rectangle(new Point(Convert.ToDouble(kaymaXB), Convert.ToDouble(kaymaYB)), new Size(BSecenekGenislik, BSecenekYukseklik)));
            AbsoluteLayout.SetLayoutFlags(BSecenek, AbsoluteLayoutFlags.None);

            AbsoluteLayout.SetLayoutBounds(CSecenek, new Rectangle(new Point(Convert.ToDouble(kaymaXC), Convert.ToDouble(kaymaYC)), new Size(CSecenekGenislik, CSecenekYukseklik)));
            AbsoluteLayout.SetLayoutFlags(CSecenek, AbsoluteLayoutFlags.None);

            #region Hata Kontrol
            // Runs for every question, so the debug label follows the current record's file key
            // and correct option.
            if (_App.HataKontrolOnay == "var" && _App.HataKontrolDurum == "aktif")
            {
                DebugTool1.IsVisible = true;
                DebugTool2.IsVisible = true;
                SoruNo.Text = Sorular[6] + " " + Sorular[7];
            }
            #endregion
        }
        #endregion

        #region Sesler - CevapHata - Test_Success

        /// <summary>
        /// Each one-second tick does four steps in order: first-question audio, the "Bitti" pause,
        /// the answer countdown, and handling of a countdown that reached zero. The callback keeps
        /// repeating while timerCalissin is true.
        /// </summary>
        private void timers()
        {
            var durum = 1000;//1000 milisaniye (1 saniye)
            Device.StartTimer(TimeSpan.FromMilliseconds(durum), () =>
            {
                if (BirinciSoruSor)
                {
                    ImgSoru.BindingContext =  _App.SoruResim + "/" + Sorular[6] + ".jpg";
                    Play(_App.SoruSes + "/" + Sorular[6] + ".mp3");
                    BirinciSoruSor = false;
                }

                    // "Bitti" is set by Cevap. When the pause ends, SoruCevaplamaKilidi is
                    // reopened and YeniSoru("otomatik") plays the next question.
                    if (Durum == "Bitti") // Yanlış cevabın arkasından doğru cevap soruluyor bu durum
                {
                    if (durumBittiSuresi == 0) // Sayaç bitti
                    {
                        SoruCevaplamaKilidi = true; // İkinci soruda soru cevaplanabilsin diye eklenildi.
                        Durum = "Soru";
                        durumBittiSuresi = 4;
                        YeniSoru("otomatik");
                    }
                    else
                        durumBittiSuresi--;
                }
                //Test sayaç
                if (_App.AnlikSüre > 0 && Durum != "Bitti")
                {
                    Device.BeginInvokeOnMainThread(() => //İçerideki komut çalıştır.
                    {
                        //Zamanlayıcı (1 saniye süre) - 1 eksilerek devam ediyor
                        lblSayacCevap.Text = (_App.AnlikSüre--).ToString() + " Saniye";
                    }
                    );
                }

                // Acts only in "Cevap", meaning the audio ended and nobody tapped. A tap would
                // have set "Bitti" already.
                if (_App.AnlikSüre == 0)//AynıAnda iki kere aynı soruda 0 yapma hatası veriyordu
                {
                    // Last question unanswered: count it blank and save. UygulamaKayitAsync sets
                    // Durum to "Bitti" before its first await, so the next block does not count
                    // the blank a second time.
                    if (GorunenData == ToplamData && Durum == "Cevap")//Son soruya ulaşmak
                    {
                        _App.BosCevapSayisi++;
                        UygulamaKayitAsync();//Kaydetmek
                    }


                    // Timeout on an earlier question: count it blank and move on. YeniSoru("elle")
                    // sets "Soru", and Play resets AnlikSüre.
                    if (Durum == "Cevap")// Sayaç bitti ya da okunurken otomatik geçmek - ilk soru hariç
                    {
                        _App.BosCevapSayisi++;

                        YeniSoru("elle");
                    }
                }
                return timerCalissin;//Timer bitsin mi? Eğer true ise döngüye sokar sonu false ise durur
            });
        }
        #endregion



        #region Veritabanı tüm soru kayıt ekleme kodu
        /// <summary>
        /// Overwrites every field of the single shared _App.SoruVeritabani object and then inserts
        /// it. Parameters left at their defaults store null and 0, not earlier values.
        /// </summary>
        private void VTSoruVerisiEkle(double IdTarih, string SoruSeviye, string SoruDers, string SoruUnite, string SoruNo, string DogruSecenek, string TestSiraNo, string KullaniciSecilenSecenek = null, int KullaniciCevapSuresi = 0)
        {
            _App.SoruVeritabani.IdTarih = IdTarih;
            _App.SoruVeritabani.SoruSeviye = SoruSeviye;
            _App.SoruVeritabani.SoruDers = SoruDers;
            _App.SoruVeritabani.SoruUnite = SoruUnite;
            _App.SoruVeritabani.SoruNo = SoruNo;
            _App.SoruVeritabani.DogruSecenek = DogruSecenek;
            _App.SoruVeritabani.TestSiraNo = TestSiraNo;
            _App.SoruVeritabani.KullaniciSecilenSecenek = KullaniciSecilenSecenek;
            _App.SoruVeritabani.KullaniciCevapSuresi = KullaniciCevapSuresi;
            _App.YapilanUygulamalarVerisi.InsertSoruModel(_App.SoruVeritabani);//Veritabana soru halde kaydeder
        }

        /// <summary>
        /// Fills and inserts the shared _App.TestVeritabani object. The user name comes from _App,
        /// not from a parameter.
        /// </summary>
        private void VTTestVerisiEkle(double idTarih,string TestNo, string TestAdi, string TestHazirlayan, string TestSeviye, string TestDers, string TestUnite, int DogruCevapSayisi, int YanlisCevapSayisi, int BosCevapSayisi, int OdulToplam, DateTime TestTarihi, DateTime TestBaslangicZamani, DateTime TestBitisZamani, string OrtalamaCevapSuresi, string ToplamCevapSuresi)
        {
            _App.TestVeritabani.IdTarih = idTarih;
            _App.TestVeritabani.KullaniciAdi = _App.KullanıcıAdı;
            _App.TestVeritabani.TestNo = TestNo;
            _App.TestVeritabani.TestAdi = TestAdi;
            _App.TestVeritabani.TestHazirlayan = TestHazirlayan;
            _App.TestVeritabani.TestSeviye = TestSeviye;
            _App.TestVeritabani.TestDers = TestDers;
            _App.TestVeritabani.TestUnite = TestUnite;
            _App.TestVeritabani.DogruCevapSayisi = DogruCevapSayisi;
            _App.TestVeritabani.YanlisCevapSayisi = YanlisCevapSayisi;
            _App.TestVeritabani.BosCevapSayisi = BosCevapSayisi;
            _App.TestVeritabani.Odul = OdulToplam;
            _App.TestVeritabani.TestTarihi = TestTarihi;
            _App.TestVeritabani.TestBaslangicZamani = TestBaslangicZamani;
            _App.TestVeritabani.TestBitisZamani = TestBitisZamani;
            _App.TestVeritabani.ToplamCevapSuresi = ToplamCevapSuresi;
            _App.TestVeritabani.OrtalamaCevapSuresi = OrtalamaCevapSuresi;
            _App.YapilanUygulamalarVerisi.InsertTestModel(_App.TestVeritabani);//Veritabana test halde kaydeder
        }
        #endregion

        #region Sol üste basıldığında soruna gönderiyor

        /// <summary>
        /// Leaves only after confirmation. "Bitti" stops a pending audio completion from reopening
        /// the answer window, and timerCalissin ends the timer. The start button on the test
        /// selection page is re-enabled before the modal page is popped. No summary is saved on
        /// this path.
        /// </summary>
        async void ClickGeri(object sender, EventArgs e)
        {
            bool sonuc = await DisplayAlert("", "Uygulama sonlanacak?", "Tamam", "Vazgeç");
            if (sonuc)
            {
                lblOdul.Text = _App.AnaVTGelenToplamAltin.ToString();
                Durum = "Bitti";
                timerCalissin = false;
                GeriTusu = false;
                JaldeNo.TestSec.btntestbasla.IsEnabled = true;
                await Navigation.PopModalAsync();
            }
        }
        #endregion

        #region Uygulama soruları tükendiğinde puan hesaplayıp gönderiyor *
        /// <summary>
        /// Increments both indexes before reading, so the record at the new resimData is loaded.
        /// When the last question is already shown, it only stops the timer and releases the back
        /// button.
        /// </summary>
        private void YeniSoru(string İlerlemeDurumu)//Bir sonraki sorunun, resmin ve şıkların bilgilerini gösteriyor.
        {
            SoruIlerlemeDurumu = İlerlemeDurumu;

            if (GorunenData != ToplamData)
            {
                resimData++;
                GorunenData++;//2. Soru 6.satır formatında olduğu için once +1 sonra data sorgusuna gönderiliyor"ilk kelime 0"
                _Sorular = UygulanacakSorular[resimData].Split('|');

                System.IO.FileInfo dosyaBilgisi = new System.IO.FileInfo(_App.SoruResim + "/" + _Sorular[6] + ".jpg");
                System.IO.FileInfo dosyaBilgisiMp3 = new System.IO.FileInfo(_App.SoruSes + "/" + _Sorular[6] + ".mp3");
                // Alerts only when both the image and the audio file are missing. The indexes have
                // already moved, so the next advance continues from this record.
                if (!dosyaBilgisi.Exists && !dosyaBilgisiMp3.Exists)
                {
                    DisplayAlert("", "Dosyalarda hata meydana geldi!", "Tamam");
                }
                else
                {
                    lblSoruAdedi.Text = GorunenData.ToString() + "/" + ToplamData.ToString();
                    ResmiYerlestir();

                    //Görseli gösteriyoruz
                    Device.BeginInvokeOnMainThread(() => ImgSoru.Source = _App.SoruResim + "/" + _Sorular[6] + ".jpg");

                    //Sesi Okutmak için
                    if (İlerlemeDurumu == "otomatik")
                    {
                        Play(_App.SoruSes + "/" + _Sorular[6] + ".mp3");
                    }
                    else
                    {
                        Durum = "Soru";
                        Play(_App.SoruSes + "/" + _Sorular[6] + ".mp3");
                    }

                    _App.DogruCevap = _Sorular[7];

                    string[] ASecenek = _Sorular[9].Split(',');
                    string[] BSecenek = _Sorular[10].Split(',');
                    string[] CSecenek = _Sorular[11].Split(',');

                    // Repositions the tap areas for this record's rectangles. A zero x or y throws
                    // here, outside any try.
                    SecenekOlcekle(ASecenek, BSecenek, CSecenek, _Sorular, _App.SoruResim + "/" + _Sorular[6] + ".jpg");
                }
            }
            else
            {
                // Ending the timer here leaves the save to the caller (the timer's zero branch or
                // ClickIleri).
                timerCalissin = false;//timer döngüyü kırmak için değeri false oluyor
                GeriTusu = false;
            }
        }
        #endregion

        #region SoruSurekliOku
        /// <summary>
        /// Skips only while the answer window is open and counts a blank. With 5 questions at 4/5:
        /// YeniSoru moves to 5/5 and sets "Soru", so no save yet. At 5/5: YeniSoru stops the timer,
        /// Durum stays "Cevap" and the second check saves.
        /// </summary>
        private void ClickIleri(object sender, EventArgs e)
        {
            if (Durum == "Cevap")// Sayaç bitti ya da okunurken otomatik geçmek - ilk soru hariç
            {
                _App.BosCevapSayisi++;

                YeniSoru("elle");
            }
            
            if (GorunenData == ToplamData && Durum == "Cevap")//Son soruya ulaşmak
            {
                UygulamaKayitAsync();//Kaydetmek
            }
        }
        #endregion

        /// <summary>
        /// Doubles each backslash and each single quote before text is placed inside quoted SQL
        /// literals. For example, a'b\c becomes a''b\\c. A null input returns null through the ?.
        /// operator.
        /// </summary>
        private static string SqlKacis(string deger)
        {
            return deger?.Replace("\\", "\\\\").Replace("'", "''");
        }

        #region Uygulama Bitti
        /// <summary>
        /// The stop flags are set on every call. The TestBasla check lets the summary, bonus and
        /// result page run only once per test, even though several paths call this method.
        /// </summary>
        private async void UygulamaKayitAsync()
        {
            timerCalissin = false;//timer döngüyü kırmak için değeri false oluyor
            Durum = "Bitti";
            GeriTusu = false;

            if (!TestBasla) return;
            TestBasla = false;
            // All correct means gold grew by one per question. For example, 50 before and 8
            // questions gives 58, then the 10 bonus makes 68. Otherwise _10AltinÖdül keeps the
            // value reset at the end of the previous test.
            if (TesttenOncekiOdulMiktari + UygulanacakSorular.Count == _App.AnaVTGelenToplamAltin)
            {
                _App._10AltinÖdül = 10;
                _App.AnaVTGelenToplamAltin = _App.AnaVTGelenToplamAltin + _App._10AltinÖdül;
                lblOdul.Text = _App.AnaVTGelenToplamAltin.ToString();
            }
            
            #region Test Bilgileri ve Mevcut Puanların gösterildiği kod
            // Test-level fields are read from the record at the current index. Field 0 is the test
            // number, field 1 the name, and fields 2–5 are passed on in that order.
            string[] _Test = UygulanacakSorular[resimData].Split('|');//Web De sütun hangisinde burda belirlenir

            string _TestSeviye = Seviye.TumSeviye();

            _App.UygulananTestAdi = _Test[1];

            DateTime testBitisZamani = DateTime.Now;
            _App.TestBitisZamani = testBitisZamani;
            // Online, one INSERT statement is sent as text through the web service. Offline, the
            // same summary goes to the local store. Averages use "," replaced by "." so the server
            // receives a dot decimal separator.
            if (CrossConnectivity.Current.IsConnected)
            {
                if (RastgeleUygulama)
                {
                    // Random tests use fixed "RastgeleSorular" labels and test type 'rastgele'.
                    // Ordered tests take fields from the record and 'sirali'. In both,
                    // kazanilanaltin is the correct-answer count.
                    webservis.Destek88Mobil("insert into `mobil_jaldeno_test_rapor`(`kurumid`, `ogretmenid`, `ogrenciid`, `testno`, `testtarihi`, `testadi`, `testseviye`,  `testtekitoplamsoru`, `cevaplanansorusayisi`, `dogrucevap`, `yanliscevap`, `boscevap`, `cevaplarintoplamsuresi`, `ortalamacevapsuresi`, `kazanilanaltin`, `ekstraodul`, `testtipi`) VALUES ('" + _App.Kurumid.ToString() + "','" + _App.Ogretmenid.ToString() + "', '" + _App.Ogrenciid.ToString() + "', 'RastgeleSorular' ,'" + _App.TestTarihi.ToString("yyyy-MM-dd HH:mm:ss") + "', 'RastgeleSorular', '" + SqlKacis(_TestSeviye) + "','" + ToplamData.ToString() + "', '" + CevaplananSoruSayisi.ToString() + "', '" + _App.DogruCevapSayisi.ToString() + "', '" + _App.YanlisCevapSayisi.ToString() + "', '" + _App.BosCevapSayisi.ToString() + "', '" + _App.VerilenCevaplarinToplamSuresi.ToString() + "', '" + _App.OrtalamaCevapSuresi.Replace(",", ".") + "', '" + _App.DogruCevapSayisi.ToString() + "', '" + _App._10AltinÖdül.ToString() + "','rastgele' )");
                }
                else
                {
                    webservis.Destek88Mobil("insert into `mobil_jaldeno_test_rapor`(`kurumid`, `ogretmenid`, `ogrenciid`, `testno`, `testtarihi`, `testadi`, `testseviye`,  `testtekitoplamsoru`, `cevaplanansorusayisi`, `dogrucevap`, `yanliscevap`, `boscevap`, `cevaplarintoplamsuresi`, `ortalamacevapsuresi`, `kazanilanaltin`, `ekstraodul`, `testtipi`) VALUES ('" + _App.Kurumid.ToString() + "','" + _App.Ogretmenid.ToString() + "', '" + _App.Ogrenciid.ToString() + "', '" + SqlKacis(_Test[0]) + "' ,'" + _App.TestTarihi.ToString("yyyy-MM-dd HH:mm:ss") + "', '" + SqlKacis(_App.UygulananTestAdi) + "', '" + SqlKacis(_Test[3]) + "','" + ToplamData.ToString() + "', '" + CevaplananSoruSayisi.ToString() + "', '" + _App.DogruCevapSayisi.ToString() + "', '" + _App.YanlisCevapSayisi.ToString() + "', '" + _App.BosCevapSayisi.ToString() + "', '" + _App.VerilenCevaplarinToplamSuresi.ToString() + "', '" + _App.OrtalamaCevapSuresi.Replace(",", ".") + "', '" + _App.DogruCevapSayisi.ToString() + "', '" + _App._10AltinÖdül.ToString() + "','sirali' )");
                }
            }

           if (!CrossConnectivity.Current.IsConnected)
            {
                if (RastgeleUygulama)
                {
                    // Offline rows store the running gold total as Odul, not the correct count.
                    VTTestVerisiEkle(_App.IDTarih, "RastgeleSorular", "RastgeleSorular", "RastgeleSorular", _TestSeviye, "RastgeleSorular", "RastgeleSorular", _App.DogruCevapSayisi, _App.YanlisCevapSayisi, _App.BosCevapSayisi, _App.AnaVTGelenToplamAltin, _App.TestTarihi, _App.TestBaslangicZamani, _App.TestBitisZamani,_App.OrtalamaCevapSuresi , _App.VerilenCevaplarinToplamSuresi.ToString());//Veritabana test halde kaydeder
                }
                else
                {
                    VTTestVerisiEkle(_App.IDTarih, _Test[0], _Test[1], _Test[2], _Test[3], _Test[4], _Test[5], _App.DogruCevapSayisi, _App.YanlisCevapSayisi, _App.BosCevapSayisi, _App.AnaVTGelenToplamAltin, _App.TestTarihi, _App.TestBaslangicZamani, _App.TestBitisZamani, _App.OrtalamaCevapSuresi, _App.VerilenCevaplarinToplamSuresi.ToString());//Veritabana test halde kaydeder
                }
            }


            // The result page receives the counters before they are cleared below. The clearing
            // runs only after the push has completed.
            await Navigation.PushModalAsync(
                new NavigationPage(new View.YapilanUygulamaSonucu(_App.TestTarihi.ToString(), _App.UygulananTestAdi, ToplamData, CevaplananSoruSayisi, _App.DogruCevapSayisi, _App.YanlisCevapSayisi, _App.BosCevapSayisi, _App.VerilenCevaplarinToplamSuresi.ToString(), _App.OrtalamaCevapSuresi, 0, _App.AnaVTGelenToplamAltin, 0,true))); // 0-> ödül,0->hataCozum

            // Cleared so the next test starts from zero, because these totals live in static _App
            // fields shared between pages.
            _App.DogruCevapSayisi = 0;
            _App.YanlisCevapSayisi = 0;
            _App.BosCevapSayisi = 0;
            _App.OrtalamaCevapSuresi = "";
            _App.VerilenCevapSuresi = 0;
            _App.VerilenCevaplarinToplamSuresi = 0;

            CevaplananSoruSayisi = 0;
            _App._10AltinÖdül = 0;
            
            
            #endregion
        }

        #endregion

        #region A-B-C Tıklanan cevapları kontrol ediyor (Puan)
        /// <summary>
        /// The lock admits only the first tap per question. The counter rises before Cevap so it is
        /// already the divisor for this answer.
        /// </summary>
        private void OnASecenekTapped(object sender, EventArgs e)
        {
            if (SoruCevaplamaKilidi)
            {
                SoruCevaplamaKilidi = false;
                CevaplananSoruSayisi++;

                Cevap("A");
            }


        }

        private void OnBSecenekTapped(object sender, EventArgs e)
        {
            if (SoruCevaplamaKilidi)
            {
                SoruCevaplamaKilidi = false;
                CevaplananSoruSayisi++;

                Cevap("B");
            }

        }

        private void OnCSecenekTapped(object sender, EventArgs e)
        {
            if (SoruCevaplamaKilidi)
            {
                SoruCevaplamaKilidi = false;
                CevaplananSoruSayisi++;

                Cevap("C");
            }
        }

        /// <summary>
        /// Elapsed time is CevapSuresi - AnlikSüre, so 10 - 7 gives 3 seconds. It is added to the
        /// running total, and the average is that total divided by the taps so far, rounded to two
        /// places.
        /// </summary>
        private void Cevap(string KullaniciCevap)
        {
            _App.VerilenCevapSuresi = _App.CevapSuresi - _App.AnlikSüre; //(İLK DEĞER - SON DEĞER)
            _App.VerilenCevaplarinToplamSuresi = _App.VerilenCevaplarinToplamSuresi + _App.VerilenCevapSuresi;
            _App.OrtalamaCevapSuresi = string.Format("{0:0.00}", Math.Round((_App.VerilenCevaplarinToplamSuresi / CevaplananSoruSayisi), 2).ToString());

            // Question one lives in Sorular and later questions in _Sorular, so resimData selects
            // the array holding field 7.
            if (resimData == 0)
            {
                _App.DogruCevap = Sorular[7];
            }
            else
                _App.DogruCevap = _Sorular[7];
        
            
            string[] Test = UygulanacakSorular[resimData].Split('|');

            // Record fields 3–8 fill level, lesson, unit, question number, correct option and test
            // order in that order.
            VTSoruVerisiEkle(_App.IDTarih, Test[3], Test[4], Test[5], Test[6], Test[7], Test[8], KullaniciCevap, _App.CevapSuresi - _App.AnlikSüre);

            var result =  _App.YapilanUygulamalarVerisi.GetAllSorular();//Toplam Soru Sayısı
            int AltinHesap = result.Result.Count;

            // Re-enables both report buttons after every answer, so each question can be reported
            // again.
            DebugTool1.IsEnabled = true;
            DebugTool2.IsEnabled = true;

            // Each correct answer adds exactly one gold. The all-correct bonus check in
            // UygulamaKayitAsync depends on this.
            if (KullaniciCevap == _App.DogruCevap)
            {
                _App.DogruCevapSayisi++;
                _App.AnaVTGelenToplamAltin++;
                lblOdul.Text = _App.AnaVTGelenToplamAltin.ToString();

                Android.Content.Res.AssetFileDescriptor dogruses = Android.App.Application.Context.Assets.OpenFd("1.mp3");
                PlayFd(dogruses);
                // Both branches set "Bitti", which starts the timer's pause and later the
                // automatic advance.
                Durum = "Bitti";
                KullaniciCevap = "";
            }
            else
            {
                _App.YanlisCevapSayisi++;

                Android.Content.Res.AssetFileDescriptor yanlisses = Android.App.Application.Context.Assets.OpenFd("bilemedin.mp3");
                PlayFd(yanlisses);

                Durum = "Bitti";
                KullaniciCevap = "";
            }



            // On the last question the save happens at once, without waiting for the pause.
            if (GorunenData == ToplamData)//Son soruya ulaşmak
            {
                UygulamaKayitAsync();//Kaydetmek
            }
        }
        #endregion

        #region Sesler - PlayFd 
        /// <summary>
        /// Plays a packaged sound from an asset descriptor on a fresh player. Prepared starts it
        /// and Completion releases it. The finally block closes the descriptor after SetDataSource
        /// or after a failure.
        /// </summary>
        void PlayFd(Android.Content.Res.AssetFileDescriptor path)
        {
            try
            {//Doğru ses
                MediaPlayer player = new MediaPlayer
                {
                    Looping = false
                };
                player.SetVolume(2f, 2f);//Seslendirme Yüksekliği
                player.SetDataSource(path.FileDescriptor, path.StartOffset, path.Length);
                player.Prepared += Beep_Hazirla;
                player.PrepareAsync();//Hizmeti hazırlayın (zaman uyumsuz).
                // These sounds play while Durum is "Bitti", so Beep_Durdur releases the player
                // without reopening the answer window.
                player.Completion += Beep_Durdur;
            }
            catch
            {

            }
            finally
            {
                path.Close();
            }
        }

        /// <summary>
        /// By default it resets the countdown to CevapSuresi. Replay passes false so the remaining
        /// time is kept. If setup throws, the player is released and the state jumps to "Cevap" so
        /// the countdown still runs.
        /// </summary>
        void Play(string path, bool AnlikSüreSıfırlama=true)
        {
            if (AnlikSüreSıfırlama)
            {
                _App.AnlikSüre = _App.CevapSuresi;
            }

            try
            {
                 // The field is overwritten on each call. Each earlier player is released by its
                 // own Completion handler.
                 player = new MediaPlayer
                {
                    Looping = false
                };
                player.SetVolume(1f, 1f);//Ses Yüksekliği
                player.SetDataSource(path);
                player.Prepared += Beep_Hazirla;
                player.PrepareAsync();//Hizmeti hazırlayın (zaman uyumsuz).
                player.Completion += Beep_Durdur;
            }
            catch
            {
                player?.Release();
                if (Durum != "Bitti")
                {
                    SoruSesiOkutmaKilidi = true;
                    Durum = "Cevap";
                }
            }
        }

        /// <summary>
        /// Shared by both play methods. Starting from position 0 once preparation has finished.
        /// </summary>
        private void Beep_Hazirla(object sender, EventArgs e)
        {
            MediaPlayer player = (MediaPlayer)sender;
            player.SeekTo(0);
            player.Start();
        }

        /// <summary>
        /// Unhooks and releases the finished player. For question audio this is what opens the
        /// answer window ("Cevap") and unlocks replay, unless the test is already in "Bitti".
        /// </summary>
        private void Beep_Durdur(object sender, EventArgs e)
        {
            MediaPlayer player = (MediaPlayer)sender;

            player.Completion -= Beep_Durdur;
            player.Stop();
            player.Release();

            if (Durum != "Bitti")
            {
                SoruSesiOkutmaKilidi = true;
                Durum = "Cevap";
            }
        }

        /// <summary>
        /// Replays the current question's audio only in "Cevap" and keeps the remaining countdown.
        /// The lock reopens when that playback completes.
        /// </summary>
        private void OnSoruSorTapped(object sender, EventArgs e)
        {
            if (SoruSesiOkutmaKilidi)
            {
                SoruSesiOkutmaKilidi = false;

                if (resimData == 0)
                {
                    if (Durum == "Cevap")
                    {
                        Play(_App.SoruSes + "/" + Sorular[6] + ".mp3", false);
                    }
                }
                else
                {
                    if (Durum == "Cevap")
                    {
                        Play(_App.SoruSes + "/" + _Sorular[6] + ".mp3", false);
                    }
                }
            }
        }
        #endregion

        protected override bool OnBackButtonPressed()
        {
            // Returning true tells the platform the press was handled, so the hardware back button
            // cannot leave a running test.
            return GeriTusu;
        }

        /// <summary>
        /// Marks the current question's image as faulty on the server through a text UPDATE keyed
        /// by the escaped question number. A "0" reply is shown as already reported. The button
        /// stays disabled until the next answer re-enables it.
        /// </summary>
        private void GorselHatasi(object sender, EventArgs e)
        {
            try
            {
                if (resimData == 0)
                {
                    soruno = Sorular[6];
                }
                else
                {
                    soruno = _Sorular[6];
                }

                string hatabildirme = webservis.Destek88Mobil("update TableSoru set GorselHatasi='var' where SORUNO='" + SqlKacis(soruno) + "'");

                DependencyService.Get<IMessage>().KisaMesaj("Görsel Hata Bilgisi Gönderildi!");

                DebugTool2.IsEnabled = false;

                if (hatabildirme == "0")
                {
                    DisplayAlert("", "Bu hata bildirilmiş!", "Tamam");
                }
            }
            catch
            {
                DisplayAlert("", "Beklenmeyen bir hata meydana geldi!", "Tamam");
            }
        }
        /// <summary>
        /// Same as GorselHatasi, but for the audio. It sets SesHatasi and disables DebugTool1
        /// instead.
        /// </summary>
        private void SesHatasi(object sender, EventArgs e)
        {
            try
            {
                if (resimData == 0)
                {
                    soruno = Sorular[6];
                }
                else
                {
                    soruno = _Sorular[6];
                }

                string hatabildirme = webservis.Destek88Mobil("update TableSoru set SesHatasi='var' where SORUNO='" + SqlKacis(soruno) + "'");

                DependencyService.Get<IMessage>().KisaMesaj("Ses Hata Bilgisi Gönderildi!");

                DebugTool1.IsEnabled = false;

                if (hatabildirme == "0")
                {
                    DisplayAlert("", "Bu hata bildirilmiş!", "Tamam");
                }
            }
            catch
            {
                DisplayAlert("", "Beklenmeyen bir hata meydana geldi!", "Tamam");
            }
        }
    }
}
