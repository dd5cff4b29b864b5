/*
 * Shows a finished test's results in labels. When the efekt flag is set, it also plays a sound on
 * a perfect score, adds this test's correct, wrong, blank and time figures to running totals on
 * _App, and combines them with the AnaVTGelen values. It then passes an update statement carrying
 * the new totals to Destek88Mobil. SayfaTuru keeps the flag so TestBitirAsync can choose how to
 * leave the page. PlayFd and Play create a MediaPlayer that starts itself in Beep_Hazirla once
 * prepared and releases itself in Beep_Durdur when playback completes.
 */
using System;
using System.Globalization;
using Android.App;
using Android.Content.Res;
using Android.Media;
using static SellaRa.util.webservis;
using Forms = Xamarin.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace SellaRa.View
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class YapilanUygulamaSonucu : ContentPage
    {
        /// <summary>
        /// Holds the constructor's efekt flag; TestBitirAsync reads it to pick the navigation.
        /// </summary>
        bool SayfaTuru = false;
        public YapilanUygulamaSonucu (string TestTarihi,string TestAdı,int ToplamSoruSayisi,int CevaplananSoruSayisi,int DogruSayisi,int YanlisSayisi,int BosSayisi,string ToplamCevaplamaSuresi,string OrtalamaCevaplamaSuresi,int KazanilanGumus, int KazanilanAltin, int KazanilanElmas, bool efekt=true)
        {	try{
            InitializeComponent ();
            SayfaTuru = efekt;
            lblTestAdi.Text =TestAdı;
                lblSorusayisiSonuc.Text =ToplamSoruSayisi.ToString();
                lblCevaplananSoruSayisiSonuc.Text =CevaplananSoruSayisi.ToString();
                lblCevaplamaSuresiSonuc.Text =ToplamCevaplamaSuresi + " sn.";
                lblOrtalamaCevaplamaSuresiSonuc.Text =OrtalamaCevaplamaSuresi + " sn.";
                lblDogruSayisiSonuc.Text =DogruSayisi.ToString();
                lblYanlisSayisiSonuc.Text =YanlisSayisi.ToString();
                lblBosSayisiSonuc.Text =BosSayisi.ToString();

                // With efekt false only the labels are filled, so the sound, the totals and the
                // update are all skipped.
                if (efekt)
                {

                    // The sound plays only when every question was answered correctly, e.g. 10
                    // correct out of 10.
                    if (ToplamSoruSayisi == DogruSayisi)
                    {
                        AssetFileDescriptor player2 = Android.App.Application.Context.Assets.OpenFd("TestRapor.mp3");
                        this.PlayFd(player2);
                    }
                    _App.YapilanTestAdedi++;
                    _App._DogruCevap += DogruSayisi;
                    // The combined total is AnaVTGelenDogruCevap plus every correct answer added
                    // to _App so far, including this test's; wrong and blank totals below follow
                    // the same pattern.
                    int AnaVtdekiToplamDogru = _App.AnaVTGelenDogruCevap + _App._DogruCevap;

                    _App._YanlisCevap += YanlisSayisi;
                    int AnaVtdekiToplamYanlis = _App.AnaVTGelenYanlisCevap + _App._YanlisCevap;

                    _App._BosCevap += BosSayisi;
                    int AnaVtdekiToplamBos = _App.AnaVTGelenBosCevap + _App._BosCevap;

                    decimal _Toplam_Cevaplamasure = 0;
                    decimal Ortalama_Cevaplama_Suresi = 0;
                    try {
                        // Commas become dots before invariant parsing, so "12,5" and "12.5" both
                        // give 12.5. A parse error or a zero divisor jumps to the empty catch, and
                        // any local not yet assigned stays 0.
                        _App._ToplamCevaplamaSuresi += Decimal.Parse(ToplamCevaplamaSuresi.Replace(",", "."), CultureInfo.InvariantCulture);
                        _Toplam_Cevaplamasure = Decimal.Parse(_App.AnaVTGelenToplamCevaplamaSuresi.Replace(",", "."), CultureInfo.InvariantCulture) + _App._ToplamCevaplamaSuresi;
                        // The average is total seconds over all correct, wrong and blank answers,
                        // e.g. 120 over 8+3+1 = 12 gives 10.
                        Ortalama_Cevaplama_Suresi = _Toplam_Cevaplamasure / (AnaVtdekiToplamDogru + AnaVtdekiToplamYanlis + AnaVtdekiToplamBos);
                }
                    catch
                    {}
                    Anasayfa.imgAkce_.Text = KazanilanAltin.ToString();

                    // Single quotes in the test name, e-mail and user name are doubled before they
                    // go inside the quoted literals, and commas in the decimal text become dots.
                    Destek88Mobil($"update mobil_jaldeno_ogrenci set yapilantestadedi='{_App.YapilanTestAdedi.ToString()}', dogrucevap='{AnaVtdekiToplamDogru.ToString()}', yanliscevap='{AnaVtdekiToplamYanlis.ToString()}', boscevap='{AnaVtdekiToplamBos.ToString()}', toplamcevapsuresi='{_Toplam_Cevaplamasure.ToString().Replace(",", ".")}', ortalamacevapsuresi='{Ortalama_Cevaplama_Suresi.ToString().Replace(",", ".")}', toplamaltin='{KazanilanAltin.ToString()}', sonyapilantest='{TestAdı?.Replace("'", "''")}' where eposta='{_App.Eposta?.Replace("'", "''")}' and ogrencikullaniciadi='{_App.KullanıcıAdı?.Replace("'", "''")}'");


                }
            }
            catch
            { }
        }

        void animasyonFinish(object sender, EventArgs e)
        {

        }



        [Obsolete]
        async void TestBitirAsync(object sender,EventArgs e)
        {
            // With efekt true a new AnaMenu wrapped in a NavigationPage is pushed modally;
            // otherwise this modal page is popped.
            if (SayfaTuru) {
                await Navigation.PushModalAsync(new NavigationPage(new AnaMenu(true)));
            }
            else await Navigation.PopModalAsync();
        }
        /// <summary>
        /// The descriptor is closed in finally whether or not player setup throws.
        /// </summary>
        private void PlayFd(AssetFileDescriptor path)
        {
            try
            {
                player = new MediaPlayer
                {
                    Looping = false
                };
                player.SetVolume(2, 2);
                player.SetDataSource(path);
                // Playback starts in Beep_Hazirla only after the asynchronous prepare finishes;
                // any setup error releases the player.
                player.Prepared += Beep_Hazirla;
                player.PrepareAsync();
                player.Completion += Beep_Durdur;
            }
            catch
            { player?.Release(); }
            finally
            { path.Close(); }
        }

        MediaPlayer player;
        /// <summary>
        /// Follows the same steps as PlayFd, but takes a path instead of a descriptor.
        /// </summary>
        private void Play(string path,bool AnlikSüreSıfırlama=true)
        {
            try
            {
                player = new MediaPlayer
                {
                    Looping = false
                };
                player.SetVolume(1, 1);
                player.SetDataSource(path);
                player.Prepared += Beep_Hazirla;
                player.PrepareAsync();
                player.Completion += Beep_Durdur;
            }
            catch
            { player?.Release(); }
        }
        private void Beep_Hazirla(object sender, EventArgs e)
        {
            var p = (MediaPlayer)sender;
            // Rewinds to the start before playing.
            p.SeekTo(0);
            p.Start();
        }
        private void Beep_Durdur(object sender, EventArgs e)
        {
            var p = (MediaPlayer)sender;
            // Detaches its own handler, then stops and releases the player, so each player plays
            // once.
            p.Completion -= Beep_Durdur;
            p.Stop();
            p.Release();
        }

        void AnimasyonClick(object sender, EventArgs e)
        {

        }
    }
}
