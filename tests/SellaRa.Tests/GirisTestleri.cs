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
            var t = new Telefon().Calistir("yaz txtKullaniciAdiOgr ali", "yaz txtParolaOgr ali123", "dokun Giriş Yap");

            Assert.Contains(t.Ekranlar, e => e.StartsWith("=== ekran: Login"));
            Assert.StartsWith("=== ekran: Anasayfa", t.SonEkran);
            Assert.Contains("Label OgrenciAdi: Ali Yılmaz (ali)", t.SonEkran);
            Assert.Contains("Label imgAkce: " + sunucu.Sql("select toplamaltin from mobil_jaldeno_ogrenci where ogrencikullaniciadi='ali'"), t.SonEkran);
        }
    }
}
