/*
 * Plays tests on the device against the shared server. It checks the answer counts, gold and
 * reports the app shows, and the report rows and totals on the server. Most tests log in with
 * TestSec, which opens the test page. Some change server rows first, through Sql, so a later
 * assertion can trace those values into the uploaded report. Where a test changes shared data that
 * others rely on, it restores the data in a finally block.
 */
using System.IO;
using Xunit;

namespace SellaRa.Tests
{
    [Collection("Sunucu")]
    public class UygulamaTestleri
    {
        readonly SunucuOrtami sunucu;
        public UygulamaTestleri(SunucuOrtami sunucu) { this.sunucu = sunucu; }

        /// <summary>
        /// Reads the given columns of one student row. Several columns come back joined by '|'.
        /// </summary>
        string Ogrenci(string kullanici, string sutunlar) =>
            sunucu.Sql("select " + sutunlar + " from mobil_jaldeno_ogrenci where ogrencikullaniciadi='" + kullanici + "'");

        /// <summary>
        /// Logs in and taps the test tile. A prepared Telefon can be passed in so the caller can
        /// set Medya before the app starts.
        /// </summary>
        static Telefon TestSec(string kullanici, string sifre, Telefon telefon = null)
        {
            var t = (telefon ?? new Telefon()).Giris(kullanici, sifre);
            t.Komut("dokun imgTest1");
            return t;
        }

        [Fact]
        public void TestCozulurSonucuSunucuyaVeToplamlaraGider()
        {
            // Setting these ids lets the report row check below confirm that they are copied into
            // the uploaded result.
            sunucu.Sql("update mobil_jaldeno_ogrenci set kurumid=1, ogretmenid=3 where ogrencikullaniciadi='ali'");
            var once = Ogrenci("ali", "yapilantestadedi");
            var t = TestSec("ali", "ali123");
            Assert.Contains("- [0] TÜMÜ", t.SonEkran);
            Assert.Contains("[0] Sayıları Tanıyalım | 3", t.Komut("dokun Ara"));
            Assert.Contains("Label lblSoruAdedi: 1/3", t.Komut("dokun Başla"));
            // Starting the test downloads the question image and sound into the device data
            // folder.
            Assert.True(File.Exists(Path.Combine(t.Veri, "files/SoruResim/5011.jpg")) && File.Exists(Path.Combine(t.Veri, "files/SoruSes/5013.mp3")));

            var altin = int.Parse(Ogrenci("ali", "toplamaltin"));
            // Option A is the correct answer to question 1, and the reward label shows the gold
            // total plus one straight away.
            Assert.Contains("Label lblOdul: " + (altin + 1), t.Komut("dokun ASecenek"));
            // Five seconds after the answer the app moves on. The next 35 seconds let question 2
            // run out unanswered, so it counts as blank, and the counter reaches 3/3.
            t.Komut("bekle 5");
            Assert.Contains("Label lblSoruAdedi: 3/3", t.Komut("bekle 35"));
            var sonuc = t.Komut("dokun CSecenek");
            Assert.Contains("Label lblDogruSayisiSonuc: 2", sonuc);
            Assert.Contains("Label lblBosSayisiSonuc: 1", sonuc);
            // The trace gives 2 correct, 0 wrong and 1 blank: A for question 1, the timed-out
            // question 2, and C for question 3. It is stored with ids 1 and 3 from the update
            // above.
            Assert.Equal("1|3|501|2|0|1", sunucu.Sql("select kurumid, ogretmenid, testno, dogrucevap, yanliscevap, boscevap from mobil_jaldeno_test_rapor order by id desc limit 1"));
            Assert.Equal(int.Parse(once) + 1, int.Parse(Ogrenci("ali", "yapilantestadedi")));

            var menu = t.Komut("dokun Tamam");
            t.Kapat();
            Assert.StartsWith("=== ekran: Anasayfa", menu);
            // Back on the main menu, the gold shown matches the server total after the test.
            Assert.Contains("Label imgAkce: " + Ogrenci("ali", "toplamaltin"), menu);
        }

        [Fact]
        public void RastgeleSorularSeviyedenGelir()
        {
            var t = TestSec("ali", "ali123");
            t.Komut("dokun Ara");
            // The random-question button starts six questions drawn from the student's level.
            Assert.Contains("Label lblSoruAdedi: 1/6", t.Komut("dokun btnRasgeleSoru"));
            for (int i = 1; i <= 6; i++)
            {
                t.Komut("dokun ASecenek");
                // each pause after an answer is as long as the first
                if (i < 6) Assert.Contains("Label lblSoruAdedi: " + i + "/6", t.Komut("bekle 3"));
                t.Komut("bekle 2");
            }
            t.Kapat();
            Assert.Contains("=== ekran: YapilanUygulamaSonucu", t.Cikti);
            // The random run is stored with its own test number, the student's level and six
            // questions.
            Assert.StartsWith("Rastgele0|OKUL ÖNCESİ 5 YAŞ|6", sunucu.Sql("select testno, testseviye, testtekitoplamsoru from mobil_jaldeno_test_rapor order by id desc limit 1"));
        }

        [Fact]
        public void IndirilemeyenMedyaBildirilirSesiAcilamayanSoruSuresiBitinceGecilir()
        {
            // Media pointed at a path the server lacks makes preparation fail with a toast instead
            // of starting the test.
            var t = TestSec("selin", "selin123", new Telefon { Medya = sunucu.Adres + "/yok/" });
            t.Komut("dokun Ara");
            Assert.Contains("Toast: Hazırlık Tamamlanamadı!", t.Komut("dokun Başla"));
            t.Kapat();

            t = TestSec("selin", "selin123");
            t.Komut("dokun Ara");
            t.Komut("dokun Başla");
            // The sound file is removed after the test starts, so the app meets a missing file
            // later in the run.
            File.Delete(Path.Combine(t.Veri, "files/SoruSes/4012.mp3"));
            t.Komut("dokun ASecenek");
            Assert.Contains("Label lblSoruAdedi: 2/3", t.Komut("bekle 5"));
            // The run still reaches the third question once the time runs out.
            Assert.Contains("Label lblSoruAdedi: 3/3", t.Komut("bekle 35"));
            t.Kapat();
        }

        [Fact]
        public void TestListesiAramasiTemizleninceAdaGoreSiralanirUygulananYoksaUyarir()
        {
            var t = TestSec("selin", "selin123");
            // Ticking the checkbox limits the list to applied tests. This student has none, so
            // searching gives the not-found warning.
            t.Komut("ac chckUygulanan");
            Assert.Contains("Uyarı:  | Uygulama Bulunamadı!", t.Komut("dokun Ara"));
            t.Komut("cevap Tamam");
            t.Komut("dokun btnGeri1");
            t.Komut("kapat chckUygulanan");
            Assert.Contains("[0] Renkleri Tanıyalım", t.Komut("dokun Ara"));
            t.Komut("yaz EntryAra Ren");
            // Clearing the search text brings the full list back in name order.
            Assert.Contains("[0] Hayvanları Tanıyalım", t.Komut("yaz EntryAra"));
            t.Kapat();
        }

        [Fact]
        public void RaporlarBitenTestleriGosterirToplamlariDegistirmez()
        {
            var t = new Telefon().Giris("ayse", "ayse123");
            // A student with no finished tests gets the not-found warning on the reports page.
            Assert.Contains("Uyarı:  | Test Bulunamadı! [Tamam]", t.Komut("dokun imgRapor"));
            t.Kapat();

            var id = Ogrenci("mert", "ogrenciid");
            // A finished test is added straight to the server, so the reports page has a row to
            // list.
            sunucu.Sql("insert into mobil_jaldeno_test_rapor(ogrenciid, testno, testtarihi, testadi, testseviye, testtekitoplamsoru, cevaplanansorusayisi, dogrucevap, yanliscevap, boscevap, cevaplarintoplamsuresi, ortalamacevapsuresi, kazanilanaltin, ekstraodul) values(" + id + ", '502', '2026-11-02 10:00:00', 'Şekilleri Tanıyalım', 'OKUL ÖNCESİ 5 YAŞ', 3, 2, 1, 1, 1, '9', '4.5', 1, 0)");
            var once = Ogrenci("mert", "yapilantestadedi, toplamaltin");
            t = new Telefon().Giris("mert", "mert123");
            // The row shows the time, the test name and the correct, wrong and blank counts.
            Assert.Contains("- [0] 2.11.2026 10:00:00 | Şekilleri Tanıyalım | 1 | 1 | 1", t.Komut("dokun imgRapor"));
            var sonuc = t.Komut("dokun Şekilleri Tanıyalım");
            t.Kapat();
            Assert.Contains("Label lblDogruSayisiSonuc: 1", sonuc);
            Assert.Contains("Label lblSorusayisiSonuc: 3", sonuc);
            // Opening a report leaves the student's test count and gold unchanged.
            Assert.Equal(once, Ogrenci("mert", "yapilantestadedi, toplamaltin"));
        }

        [Fact]
        public void BaglantisizBitenTestCihazdaKalirSonrakiAcilistaAktarilir()
        {
            string Sayi() => sunucu.Sql("select count(*) from mobil_jaldeno_test_rapor where ogrenciid=" + Ogrenci("can", "ogrenciid"));
            sunucu.Sql("update mobil_jaldeno_ogrenci set kurumid=5, ogretmenid=9 where ogrencikullaniciadi='can'");
            var t = TestSec("can", "can123");
            t.Komut("dokun Ara");
            t.Komut("dokun Başla");
            var once = Sayi();
            t.Komut("dokun ASecenek"); t.Komut("bekle 5");
            t.Komut("dokun BSecenek"); t.Komut("bekle 5");
            t.Komut("ucak");
            // The last answer is given offline. The result page still appears, and no row reaches
            // the server.
            Assert.Contains("=== ekran: YapilanUygulamaSonucu", t.Komut("dokun CSecenek"));
            t.Kapat();
            Assert.Equal(once, Sayi());

            // a start whose upload the server refuses keeps the result on the device
            sunucu.Sql("rename table mobil_jaldeno_test_rapor to mobil_jaldeno_test_rapor_kapali");
            // Renaming the table makes the upload at start fail. The finally block renames it back
            // even if the start throws, so the later steps and tests see the table.
            try { t.Calistir(); }
            finally { sunucu.Sql("rename table mobil_jaldeno_test_rapor_kapali to mobil_jaldeno_test_rapor"); }
            Assert.Equal(once, Sayi());

            Assert.StartsWith("=== ekran: Anasayfa", t.Calistir().SonEkran);
            // The next normal start uploads the stored result exactly once, with the ids 5 and 9
            // set before the test.
            Assert.Equal(int.Parse(once) + 1, int.Parse(Sayi()));
            Assert.Equal("5|9", sunucu.Sql("select kurumid, ogretmenid from mobil_jaldeno_test_rapor where ogrenciid=" + Ogrenci("can", "ogrenciid") + " order by id desc limit 1"));
            // A further start uploads nothing more, so the stored result was removed from the
            // device after it was sent.
            t.Calistir();
            Assert.Equal(int.Parse(once) + 1, int.Parse(Sayi()));
        }

        [Fact]
        public void MedyaIndiriciIndirmeBitinceHaberVerir()
        {
            var indirici = new SellaRa.Droid.Download_Android();
            bool? kaydedildi = null;
            indirici.OnFileDownloaded += (s, e) => kaydedildi = e.FileSaved;
            var klasor = Directory.CreateTempSubdirectory().FullName;
            indirici.DownloadFile(sunucu.Adres + "/mobil/AnaokuluSoruGorsel/", "5011.jpg", klasor);
            // The event is checked as soon as DownloadFile returns. FileSaved is true for a file
            // the server has and false for one it lacks.
            Assert.True(kaydedildi);
            indirici.DownloadFile(sunucu.Adres + "/mobil/AnaokuluSoruGorsel/", "9999.jpg", klasor);
            Assert.False(kaydedildi);
        }

        [Fact]
        public void BedavaTestleriBitenLisanssizOgrenciAbonelige()
        {
            var t = TestSec("mert", "mert123");
            t.Komut("dokun Ara");
            // This student has no licence, and starting the test leads to the subscription request
            // page instead.
            Assert.StartsWith("=== ekran: AbonelikTalep", t.Komut("dokun Başla"));
            var son = t.Komut("dokun Çıkış");
            // Leaving that page ends the app with the reported exception, and no further screen is
            // printed.
            Assert.Contains("Uygulama durdu: PlatformNotSupportedException", son);
            Assert.DoesNotContain("=== ekran: ", son);
            t.Kapat();
        }

        [Fact]
        public void HataKontrolcusuSesVeGorselHatasiBildirir()
        {
            var t = TestSec("ayse", "ayse123");
            t.Komut("dokun Ara");
            t.Komut("dokun Başla");
            Assert.Contains("Toast: Ses Hata Bilgisi Gönderildi!", t.Komut("dokun DebugTool1"));
            Assert.Contains("Toast: Görsel Hata Bilgisi Gönderildi!", t.Komut("dokun DebugTool2"));
            // Both reports are stored on the question row on the server.
            Assert.Equal("var|var", sunucu.Sql("select SesHatasi, GorselHatasi from TableSoru where SORUNO='4011'"));
            t.Komut("dokun ASecenek");
            // Reporting the sound error again after answering gets the already-reported warning.
            Assert.Contains("Uyarı:  | Bu hata bildirilmiş! [Tamam]", t.Komut("dokun DebugTool1"));
            t.Kapat();

            // the admins' e-mail addresses may report errors too
            sunucu.Sql("update mobil_jaldeno_ogrenci set eposta='yonetici16@posta.example' where ogrencikullaniciadi='can'");
            try
            {
                t = TestSec("can", "can123");
                t.Komut("dokun Ara");
                // With that address set, the report button appears on the question page for this
                // student.
                Assert.Contains("Button DebugTool1", t.Komut("dokun Başla"));
                t.Kapat();
            }
            finally { sunucu.Sql("update mobil_jaldeno_ogrenci set eposta='can.veli@posta.example' where ogrencikullaniciadi='can'"); }
        }
    }
}
