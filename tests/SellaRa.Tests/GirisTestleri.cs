/*
 * Checks student login against the shared server. A login with empty fields is refused. A correct
 * login then goes through the Login page to the main menu, which shows the student's name and gold
 * total and records the login on the server.
 */
using Xunit;

namespace SellaRa.Tests
{
    [Collection("Sunucu")]
    public class GirisTestleri
    {
        readonly SunucuOrtami sunucu;
        public GirisTestleri(SunucuOrtami sunucu) { this.sunucu = sunucu; }

        [Fact]
        public void KayitliOgrenciGirisYapincaAnaMenuAdiniVeAltininiGosterir()
        {
            // With nothing typed in, the login button gets the check-your-details warning and no
            // menu.
            Assert.Contains("Uyarı:  | Bilgilerinizi kontrol ediniz! [Tamam]", new Telefon().Calistir("dokun Giriş Yap").SonEkran);

            // Both columns are cleared first, so the assertion on the last line proves that this
            // login filled them in again.
            sunucu.Sql("update mobil_jaldeno_ogrenci set sonuygulamagiristarihi=NULL, OSVersion=NULL where ogrencikullaniciadi='ali'");
            var t = new Telefon().Calistir("yaz txtKullaniciAdiOgr ali", "yaz txtParolaOgr ali123", "dokun Giriş Yap");

            Assert.Contains(t.Ekranlar, e => e.StartsWith("=== ekran: Login"));
            Assert.StartsWith("=== ekran: Anasayfa", t.SonEkran);
            Assert.Contains("Label OgrenciAdi: Ali Yılmaz (ali)", t.SonEkran);
            Assert.Contains("Label imgAkce: " + sunucu.Sql("select toplamaltin from mobil_jaldeno_ogrenci where ogrencikullaniciadi='ali'"), t.SonEkran);
            // Sql returns the two columns joined by '|'. Splitting them lets each value be checked
            // separately, and each must be non-empty.
            Assert.All(sunucu.Sql("select sonuygulamagiristarihi, OSVersion from mobil_jaldeno_ogrenci where ogrencikullaniciadi='ali'").Split('|'), Assert.NotEmpty);
        }
    }
}
