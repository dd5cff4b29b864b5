using System.IO;
using Xunit;

namespace SellaRa.Tests
{
    /// <summary>
    /// Tests in one xUnit collection run one after another and share one SunucuOrtami, so no two of
    /// them change the database rows at once.
    /// </summary>
    [Collection("Sunucu")]
    public class AnaMenuTestleri
    {
        readonly SunucuOrtami sunucu;
        public AnaMenuTestleri(SunucuOrtami sunucu) { this.sunucu = sunucu; }

        [Fact]
        public void AcilisKayitliAktifKullaniciyiDogrudanAnaMenuyeGoturur()
        {
            var t = new Telefon().Ac();
            Assert.StartsWith("=== ekran: Login", t.SonEkran);
            t.Komut("yaz txtKullaniciAdiOgr ali");
            t.Komut("yaz txtParolaOgr yanlis");
            Assert.Contains("Toast: Bilgilerinizi kontrol ediniz!", t.Komut("dokun Giriş Yap"));
            t.Komut("yaz txtParolaOgr ali123");
            Assert.StartsWith("=== ekran: Anasayfa", t.Komut("dokun Giriş Yap"));
            t.Kapat();

            // This starts the app again with no command. Its last two screens are _App and then
            // Anasayfa, so the user saved by the earlier login is taken past Login straight to the
            // main menu.
            var ekranlar = t.Calistir().Ekranlar;
            Assert.StartsWith("=== ekran: Anasayfa", ekranlar[ekranlar.Length - 1]);
            Assert.StartsWith("=== ekran: _App", ekranlar[ekranlar.Length - 2]);
        }

        [Fact]
        public void LoginHatirlananKullaniciylaDolarSifreGosterilipGizlenir()
        {
            var t = new Telefon().Ac();
            foreach (var k in new[] { "yaz txtKullaniciAdiOgr ali", "yaz txtParolaOgr ali123", "ac BeniHatirlaOgr", "dokun Giriş Yap", "dokun loginImg" }) t.Komut(k);
            var login = t.Komut("dokun Kullanıcı Giriş");
            Assert.Contains("Entry txtKullaniciAdiOgr: \"ali\"", login);
            // The masked field shows one dot per character: six dots for the six characters of
            // ali123.
            Assert.Contains("Entry txtParolaOgr: ●●●●●●", login);
            var acik = t.Komut("dokun Göster");
            Assert.Contains("Entry txtParolaOgr: \"ali123\"", acik);
            Assert.Contains("Button btnGoster1: [Gizle]", acik);
            Assert.Contains("Entry txtParolaOgr: ●●●●●●", t.Komut("dokun Gizle"));
            // The first back press on Login only warns. The second closes the app, so the device
            // stops without printing another screen and no screen header comes back.
            Assert.Contains("Toast: Çıkışa tekrar bas", t.Komut("geri"));
            Assert.DoesNotContain("=== ekran: ", t.Komut("geri"));
            t.Kapat();
        }

        [Fact]
        public void SunucuKapaliyskenAcilisHataSayfasiniGosterir()
        {
            // Turning the server's active flag off before the phone starts makes the opening check
            // show the error page; the finally block turns it back on for the other tests.
            sunucu.Sql("update AnonsYonetimOrtakAyar set deger='0' where anahtar='JaldenoAndroidSunucuAktif'");
            try
            {
                var ekran = new Telefon().Calistir().SonEkran;
                Assert.StartsWith("=== ekran: Hata", ekran);
                Assert.Contains("Label lblMesaj: Lütfan daha sonra tekrar deneyiniz! / 0", ekran);
            }
            finally
            {
                sunucu.Sql("update AnonsYonetimOrtakAyar set deger='1' where anahtar='JaldenoAndroidSunucuAktif'");
            }
        }

        [Fact]
        public void AyarlarBilgileriDuzeltipSunucuyaVeCihazaKaydeder()
        {
            var t = new Telefon().Giris("selin", "selin123");
            Assert.Contains("Toast: Çıkışa tekrar bas", t.Komut("geri"));
            foreach (var k in new[] { "sekme Ayarlar", "dokun btnKaydet", "dokun btnKaydet", "cevap Tamam" })
                t.Komut(k);
            var ayarlar = t.Komut("sekme Ayarlar");
            foreach (var beklenen in new[] { "Entry txtOgrenciAdi: \"Selin Aydın\"", "Entry txtEmail: \"selin.veli@posta.example\"", "Entry txtTelefon: \"(555)777 88 99\"",
                "Label lblSehir: İstanbul", "Label lblIlce: Kadıköy", "Label lblOkul: Gökkuşağı Anaokulu", "SeviyeSecim: 3 YAŞ; [4 YAŞ]", "CinsiyetSecim: [KIZ]", "SliderTestSuresi (Uygulama Süresi Seçiniz): 30 (pasif)" })
                Assert.Contains(beklenen, ayarlar);

            // The trailing newline checks that the slider line ends at 30, with no " (pasif)"
            // after it, so this tap has made the slider editable.
            Assert.Contains("Slider SliderTestSuresi (Uygulama Süresi Seçiniz): 30\n", t.Komut("dokun btnKaydet"));
            // Choosing a city fills the district picker with that city's districts and leaves none
            // chosen, shown as -; choosing a district then fills the school list.
            Assert.Contains("Picker IlcePicker (İlçe): - ; seçenekler: Çankaya; Keçiören", t.Komut("sec SehirPicker Ankara"));
            Assert.Contains("seçenekler: Kardelen Anaokulu", t.Komut("sec IlcePicker Keçiören"));
            t.Komut("sec OkulPicker Kardelen Anaokulu");
            t.Komut("yaz SliderTestSuresi 45");
            Assert.Contains("Uyarı:  | Bilgileri kaydediyorum? [Tamam] [Vazgeç]", t.Komut("dokun btnKaydet"));
            var sonra = t.Komut("cevap Tamam");
            t.Kapat();

            Assert.StartsWith("=== ekran: Anasayfa", sonra);
            Assert.Contains("Toast: Kayıt Yapılmıştır.", sonra);
            // The phone number shown as (555)777 88 99 is stored as its ten digits, 5557778899,
            // next to the new city, district, school and test time of 45.
            Assert.Equal("Ankara|Keçiören|Kardelen Anaokulu|45|5557778899", sunucu.Sql("select il, ilce, kurumadi, cevapsuresi, velitelefonno from mobil_jaldeno_ogrenci where ogrencikullaniciadi='selin'"));
        }

        [Fact]
        public void SifirlamaSmsKoduylaMedyayiSilerUygulamayiYenidenBaslatir()
        {
            var t = new Telefon();
            // A saved question image is planted in the phone's files folder before logging in, so
            // the reset has media to delete.
            Directory.CreateDirectory(Path.Combine(t.Veri, "files/SoruResim"));
            File.WriteAllText(Path.Combine(t.Veri, "files/SoruResim/5011.jpg"), "");
            t.Giris("ali", "ali123");
            t.Komut("sekme Ayarlar");
            t.Komut("dokun btnKaydet");
            t.Komut("dokun btnSifirla");
            // The verification page is checked only after bekle 2 has moved the phone's clock two
            // seconds.
            Assert.StartsWith("=== ekran: HesapDogrulamak", t.Komut("bekle 2"));
            // Going back and asking for a reset again must reach the verification page a second
            // time. The code typed is read from the server for that phone number only after this
            // second request.
            t.Komut("geri");
            t.Komut("dokun btnSifirla");
            Assert.StartsWith("=== ekran: HesapDogrulamak", t.Komut("bekle 2"));
            t.Komut("yaz txtdogrulamakodu " + sunucu.SonKod("5551112233"));
            var ekran = t.Komut("dokun Doğrula");
            t.Kapat();
            Assert.False(Directory.Exists(Path.Combine(t.Veri, "files/SoruResim")));
            Assert.StartsWith("=== ekran: Anasayfa", ekran);
        }

        [Fact]
        public void LisanssizOgrenciAbonelikAlamazTutulmayanKodReddedilir()
        {
            var t = new Telefon().Giris("ali", "ali123");
            var yardim = t.Komut("sekme Yardım");
            Assert.Contains("Label versiyon: v.1.0.0(0)", yardim);
            Assert.Contains("Label TelefonId: ali.veli@posta.example - ", yardim);
            Assert.StartsWith("=== ekran: AbonelikTalep", t.Komut("dokun Aktivasyon İşlemleri"));
            t.Komut("dokun btnGoogleAbonelik");
            Assert.Contains("Button btnReferansAbonelik: [Yıllık Reklamlı Aktivasyon Onayla]\n", t.Komut("bekle 3"));
            // An empty code is refused at once. JALDENO-2026 is refused as already used after
            // three more seconds, and the student's licence column stays yok.
            Assert.Contains("Toast: Geçerli bir Aktivasyon Kodu Giriniz!", t.Komut("dokun btnReferansAbonelik"));
            t.Komut("yaz txtReferans JALDENO-2026");
            t.Komut("dokun btnReferansAbonelik");
            Assert.Contains("Toast: Kod daha önce kullanılmış!", t.Komut("bekle 3"));
            t.Kapat();
            Assert.Equal("yok", sunucu.Sql("select lisansdurumu from mobil_jaldeno_ogrenci where ogrencikullaniciadi='ali'"));
        }

        [Fact]
        public void KullaniciDegistirCihazdakiKullanicilardanSecer()
        {
            var t = new Telefon().Giris("ali", "ali123");
            t.Komut("dokun loginImg");
            t.Komut("dokun Kullanıcı Giriş");
            t.Komut("yaz txtKullaniciAdiOgr mert");
            t.Komut("yaz txtParolaOgr mert123");
            Assert.Contains("Label imgAkce: " + sunucu.Sql("select toplamaltin from mobil_jaldeno_ogrenci where ogrencikullaniciadi='mert'"), t.Komut("dokun Giriş Yap"));
            // The list opened by loginImg holds the users saved on this phone. Tapping a name
            // switches to that student, because Komut.Dokun matches a label's text or a list row.
            Assert.Contains("- [1] Mert Kaya | mert", t.Komut("dokun loginImg"));
            var ali = t.Komut("dokun Ali Yılmaz");
            Assert.Contains("Label OgrenciAdi: Ali Yılmaz", ali);
            Assert.Contains("Label imgAkce: " + sunucu.Sql("select toplamaltin from mobil_jaldeno_ogrenci where ogrencikullaniciadi='ali'"), ali);
            t.Komut("dokun loginImg");
            Assert.StartsWith("=== ekran: KaydolOgr", t.Komut("dokun Yeni Kullanıcı"));
            t.Kapat();
        }
    }
}
