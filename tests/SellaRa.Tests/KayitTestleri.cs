/*
 * Drives the registration and forgotten-password flows through the device program. It reads the
 * SMS codes the server sent and checks the rows written with direct SQL. Most tests fill the form
 * with KayitFormu, give one command at a time and inspect the screen each command returns. The
 * last test calls the SMS client directly against the local operator endpoint.
 */
using DallaTor.Util;
using Xunit;

namespace SellaRa.Tests
{
    [Collection("Sunucu")]
    public class KayitTestleri
    {
        readonly SunucuOrtami sunucu;
        public KayitTestleri(SunucuOrtami sunucu) { this.sunucu = sunucu; }

        /// <summary>
        /// Opens the app, goes to the sign-up page and fills every field. It returns the running
        /// Telefon without pressing Kaydet, so each caller chooses the next step and must call
        /// Kapat itself.
        /// </summary>
        static Telefon KayitFormu(string kullanici, string telefon)
        {
            var t = new Telefon().Ac();
            foreach (var k in new[] { "dokun Kaydol", "yaz txtAdSoyad zeynep ak", "sec OgrenciSeviye OKUL ÖNCESİ 4 YAŞ", "sec SehirPicker Ankara",
                "sec IlcePicker Çankaya", "yaz txtTel " + telefon, "yaz txtkullaniciadi " + kullanici, "yaz txteposta " + kullanici + "@posta.test",
                "yaz sifre1 gizli\\1", "yaz sifre2 gizli\\1" })
                t.Komut(k);
            return t;
        }

        [Fact]
        public void KayitSmsKoduylaDogrulanincaOgrenciSunucuyaVeCihazaEklenir()
        {
            // The number is typed with a leading zero, but the SMS log is searched without it, as
            // in the SonKod call below.
            var t = KayitFormu("zeynep", "05557654321");
            Assert.StartsWith("=== ekran: HesapDogrulamak", t.Komut("dokun Kaydet"));
            t.Komut("yaz txtdogrulamakodu " + sunucu.SonKod("5557654321"));
            var ekran = t.Komut("dokun Doğrula");
            // Kapat reads the rest of the output, so the notification and toast printed after the
            // last screen are in Cikti before they are checked.
            t.Kapat();

            Assert.StartsWith("=== ekran: Login", ekran);
            Assert.Contains("Entry txtKullaniciAdiOgr: \"zeynep\"", ekran);
            Assert.Contains("Bildirim: JaldeNo Mobil: JaldeNo Mobil'e Hoşgeldiniz", t.Cikti);
            Assert.Contains("Toast: JaldeNo Mobil'e Kaydınız Yapılmıştır.", t.Cikti);
            // Sql joins columns with '|'. The stored name comes back capitalised as "Zeynep Ak "
            // with a trailing space, and the password keeps its backslash exactly as typed.
            Assert.Equal("Zeynep Ak |gizli\\1", sunucu.Sql("select ogrenciadisoyadi, ogrenciparola from mobil_jaldeno_ogrenci where ogrencikullaniciadi='zeynep'"));
            // kept on the device as the active user: the next start logs in straight to the main menu
            Assert.Contains("Label OgrenciAdi: Zeynep Ak", t.Calistir().SonEkran);
        }

        [Fact]
        public void EksikAlanVeAlinmisKullaniciAdiKaydedilmez()
        {
            var t = new Telefon().Ac();
            t.Komut("dokun Kaydol");
            // An empty form gets the fill-the-coloured-fields warning before anything is sent.
            Assert.Contains("Uyarı:  | Renkli alanları doldurunuz! [Tamam]", t.Komut("dokun Kaydet"));
            t.Komut("cevap Tamam");
            t.Kapat();

            // A username containing Ç is refused on the device by the character check.
            t = KayitFormu("Çaglar", "05557654329");
            Assert.Contains("Uyarı:  | Lütfen boşluk, alfanumerik karakter ve türkçe karakter kullanmayınız! [Tamam]", t.Komut("dokun Kaydet"));
            t.Kapat();

            // A username already taken is refused with a toast after the server is asked.
            t = KayitFormu("ali", "05557654329");
            Assert.Contains("Toast: Kullanıcı adı daha önce kullanılmış!", t.Komut("dokun Kaydet"));
            // ucak takes the device offline, so the next Kaydet gets the no-internet warning
            // instead of reaching the server.
            t.Komut("ucak");
            Assert.Contains("Uyarı:  | İnternet Bağlantısı Yok! [Tamam]", t.Komut("dokun Kaydet"));
            // Dismissing the warning must not leave a loading indicator on screen.
            Assert.DoesNotContain("Yükleniyor", t.Komut("cevap Tamam"));
            // The app stays on the sign-up page after all the refusals.
            Assert.StartsWith("=== ekran: KaydolOgr", t.Kapat().SonEkran);
        }

        [Fact]
        public void YanlisKodOnaylanmazSureBitinceYeniKodGonderilir()
        {
            var t = KayitFormu("deniz", "05557654322");
            t.Komut("dokun Kaydet");
            var ilkKod = sunucu.SonKod("5557654322");
            t.Komut("yaz txtdogrulamakodu 000000");
            // 000000 is not the code the server sent, so verification is refused.
            Assert.Contains("Uyarı:  | Onaylanmadı! [Tamam]", t.Komut("dokun Doğrula"));
            t.Komut("cevap Tamam");
            t.Komut("ucak");
            // While offline, the verify button warns about the connection instead of checking the
            // code.
            Assert.Contains("Uyarı:  | İnternet bağlantısı bulunamadı! [Tamam]", t.Komut("dokun Doğrula"));
            Assert.DoesNotContain("Yükleniyor", t.Komut("cevap Tamam"));
            // A second ucak brings the device back online before the timer runs out.
            t.Komut("ucak");

            // Waiting 120 seconds lets the verification timer expire, and the app offers to quit
            // or to send a new code.
            Assert.Contains("Uyarı:  | Kod Doğrulanmadı! [Uygulamadan Çıkış] [Tekrar Kod Gönder]", t.Komut("bekle 120"));
            // Asking for a new code restarts the countdown just under two minutes.
            Assert.Contains("Sayaç frtTimer3: 01:59", t.Komut("cevap Tekrar Kod Gönder"));
            var yeniKod = sunucu.SonKod("5557654322");
            // The resent code differs from the first, and only the newer one is typed in.
            Assert.NotEqual(ilkKod, yeniKod);
            t.Komut("yaz txtdogrulamakodu " + yeniKod);
            Assert.StartsWith("=== ekran: Login", t.Komut("dokun Doğrula"));
            t.Kapat();

            t = KayitFormu("deniz2", "05557654323");
            t.Komut("dokun Kaydet");
            t.Komut("bekle 120");
            // Choosing to quit after the timer expires prints no further screen.
            Assert.DoesNotContain("=== ekran: ", t.Komut("cevap Uygulamadan Çıkış"));
            t.Kapat();
        }

        [Fact]
        public void SifremiUnuttumSmsKoduylaSifreyiDegistirir()
        {
            var t = new Telefon().Ac();
            t.Komut("dokun SifremiUnuttum");
            t.Komut("yaz txtKullaniciGirisBilgisi 05559998877");
            // A number with no student behind it is refused with the check-your-details warning.
            Assert.Contains("Uyarı:  | Bilgilerinizi kontrol ediniz! [Tamam]", t.Komut("dokun SMS Doğrulaması Gönder"));
            t.Komut("cevap Tamam");
            t.Komut("yaz txtKullaniciGirisBilgisi 05554445566");
            // A known number lists the matching accounts so one can be chosen.
            Assert.Contains("- [0] Ece Şahin | ece", t.Komut("dokun SMS Doğrulaması Gönder"));
            foreach (var k in new[] { "dokun ece", "dokun btnKullaniciSec", "yaz txtsifre1 ece123", "yaz txtsifre2 ece123" })
                t.Komut(k);
            // A new password equal to the current one is refused before any SMS step.
            Assert.Contains("Uyarı:  | Giriş yaptığınız şifre, geçerli şifreniz ile aynı! [Tamam]", t.Komut("dokun Şifreyi Doğrula ve Kaydet"));
            // The list goes back from the verification page with geri. Pressing save again must
            // still open verification, and SonKod then picks the newest code sent.
            foreach (var k in new[] { "cevap Tamam", "yaz txtsifre1 yeni456", "yaz txtsifre2 yeni456", "dokun Şifreyi Doğrula ve Kaydet", "geri" })
                t.Komut(k);
            Assert.StartsWith("=== ekran: HesapDogrulamak", t.Komut("dokun Şifreyi Doğrula ve Kaydet"));
            t.Komut("yaz txtdogrulamakodu " + sunucu.SonKod("5554445566"));
            var ekran = t.Komut("dokun Doğrula");
            t.Kapat();

            // The success alert and the Login page with the username filled in are in the same
            // returned output.
            Assert.Contains("Uyarı:  | Şifreniz Değiştirildi! [Tamam]", ekran);
            Assert.Contains("Entry txtKullaniciAdiOgr: \"ece\"", ekran);
            Assert.Equal("yeni456", sunucu.Sql("select ogrenciparola from mobil_jaldeno_ogrenci where ogrencikullaniciadi='ece'"));
        }

        [Fact]
        public void SmsOperatoruYanitiOkunur()
        {
            SendSingleSms Sms() => new SendSingleSms { Number = 5550000001, Content = "deneme", Title = "JALDENO" };
            // With the right credentials the operator response carries no error. With a wrong
            // password, Err holds status 401.
            Assert.Null(new Messenger("127.0.0.1", "kobikom_kullanici", "kobikom_parola").SendSingleSms(Sms()).Err);
            Assert.Equal(401, new Messenger("127.0.0.1", "kobikom_kullanici", "yanlis").SendSingleSms(Sms()).Err.Status);
        }
    }
}
