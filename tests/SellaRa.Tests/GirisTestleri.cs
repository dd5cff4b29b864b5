using Xunit;

namespace SellaRa.Tests
{
    [Collection("Sunucu")]
    public class GirisTestleri
    {
        [Fact]
        public void KayitliOgrenciGirisYapincaAnaMenuAdiniVeAltininiGosterir()
        {
            var t = new Telefon().Calistir("yaz txtKullaniciAdiOgr ali", "yaz txtParolaOgr ali123", "dokun Giriş Yap");

            Assert.Contains(t.Ekranlar, e => e.StartsWith("=== ekran: Login"));
            Assert.StartsWith("=== ekran: Anasayfa", t.SonEkran);
            Assert.Contains("Label OgrenciAdi: Ali Yılmaz (ali)", t.SonEkran);
            Assert.Contains("Label imgAkce: 15", t.SonEkran);
        }
    }
}
