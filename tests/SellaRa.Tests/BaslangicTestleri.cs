/*
 * Starts the app with no reachable server and checks that the splash screen comes first and the
 * run ends on the error page.
 */
using Xunit;

namespace SellaRa.Tests
{
    public class BaslangicTestleri
    {
        [Fact]
        public void SunucuYokkenAcilisHataSayfasindaBiter()
        {
            var t = new Telefon().Calistir();

            Assert.StartsWith("=== ekran: _App", t.Ekranlar[0]);
            Assert.Contains("Jaldeno Yükleniyor", t.Ekranlar[0]);
            Assert.StartsWith("=== ekran: Hata", t.SonEkran);
            Assert.Contains("İnternet bağlantısı bulunamadı!", t.SonEkran);
        }
    }
}
