/*
 * Checks a student's username and password against a remote table and, on a match, loads the
 * result into the shared static _App state. The remote reply is one pipe-separated row whose
 * fields follow the SELECT column order. The matched student is then kept in step with local user
 * records through update or save calls that are not awaited. OgrenciGiris then runs, and it
 * depends on the row already stored in _App.ogrenciSorgusu. It loads test statistics, works out
 * the licence period and which ads to show, and writes the last-login details back to the server.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using SellaRa.util;

namespace SellaRa.login.Giris
{
    class OgrenciBilgisiDogrulaveGiris
    {
        /// <summary>
        /// Set to true only after a local record is updated or saved. If the local lookup finds two
        /// or more records, no branch sets it, so it keeps its previous value (false on a new
        /// instance) and the login fails.
        /// </summary>
        bool KayıtVarmı = false;



        [Obsolete]
        public OgrenciBilgisiDogrulaveGiris(out bool sonuc, string kullaniciadi, string parola)
        {
            // The whole check runs inside the constructor, and its result comes back through the
            // out parameter.
            sonuc = OgrenciGiriskontrol(kullaniciadi, parola);
        }

        static string SqlIcinKacis(string deger)
        {
            if (deger == null)
            {
                return null;
            }

            // Doubles each backslash and each single quote, so O'Ne\il becomes O''Ne\\il. A null
            // input returns null, which concatenates as empty text.
            return deger.Replace("\\", "\\\\").Replace("'", "''");
        }

        [Obsolete]
        public bool OgrenciGiriskontrol(string kullaniciadi, string parola)
        {
            string gelendurumcevap = "";

            // If either value is null, the reply stays empty and the method falls through to the
            // failure message.
            if (kullaniciadi != null && parola != null)
            {
                gelendurumcevap = webservis.Destek88Mobil("select ogrenciid, kurumid, ogretmenid, telefonid, ogrencikodu, ogrencikullaniciadi, eposta, ogrenciparola, il, ilce, kurumadi, ogretmenadisoyadi, sinifi, ogrenciadisoyadi, cinsiyet, ogrenciseviye, cevapsuresi, veliadisoyadi, velitelefonno, testseviye, sonyapilantest, yapilantestadedi, onay, lisansdurumu, lisanslanmatarihi, reklam, toplamaltin, hatakontrolonay, hatakontroldurum from mobil_jaldeno_ogrenci where ogrencikullaniciadi='" + SqlIcinKacis(kullaniciadi) + "' and ogrenciparola='" + SqlIcinKacis(parola) + "' LIMIT 1");
            }

            // A reply is treated as a match only if it contains a pipe, so an empty reply, or one
            // without a pipe, counts as a failed login.
            if (gelendurumcevap.Contains("|"))
            {
                _App.ogrenciSorgusu = gelendurumcevap.Split('|');

                // The first field that fails to convert stops the remaining assignments without
                // any error. Those fields keep whatever values they held before.
                try
                {
                    _App.Ogrenciid = Convert.ToInt32(_App.ogrenciSorgusu[0]);
                    _App.Kurumid = Convert.ToInt32(_App.ogrenciSorgusu[1]);
                    _App.Ogretmenid = Convert.ToInt32(_App.ogrenciSorgusu[2]);

                    _App.KullanıcıAdı = _App.ogrenciSorgusu[5];
                    _App.Eposta = _App.ogrenciSorgusu[6];

                    _App.il = _App.ogrenciSorgusu[8];
                    _App.ilce = _App.ogrenciSorgusu[9];
                    _App.Kurumadi = _App.ogrenciSorgusu[10];
                    _App.AdSoyad = _App.ogrenciSorgusu[13];

                    _App.CevapSuresi = Convert.ToInt32(_App.ogrenciSorgusu[16]);
                    _App.VeliAdSoyad = _App.ogrenciSorgusu[17];
                    _App.TelefonNo = _App.ogrenciSorgusu[18];

                    _App.HataKontrolOnay = _App.ogrenciSorgusu[27];

                    _App.SoruYILIKullanici = "tum";
                    // At this point AnaVTGelenYapilanTestAdedi still holds the value from before
                    // this login. OgrenciGiris refreshes it later.
                    _App.YapilanTestAdedi = _App.AnaVTGelenYapilanTestAdedi;

                    // The exact values "var" and "yok" are kept as they are. Any other value,
                    // including an empty one, becomes "kart".
                    _App._Lisans = _App.ogrenciSorgusu[23] == "var" ? "var" : _App.ogrenciSorgusu[23] == "yok" ? "yok" : "kart";

                    Anasayfa.OgrenciAdiGoster.Text = _App.AdSoyad;
                }
                catch
                {

                }

                // Starts KullaniciVeritabani as an empty model, replaced by the first local record
                // found for this username, if there is one.
                _App.KullaniciBilgileri = _App.YapilanUygulamalarVerisi.KullaniciAdindanKullaniciBilgisi(kullaniciadi);
                _App.KullaniciVeritabani = new Model.KullaniciModel_();
                if (_App.KullaniciBilgileri.Result.Count > 0)
                {
                    _App.KullaniciVeritabani = _App.KullaniciBilgileri.Result[0];
                }

                _App.TopluKullaniciBilgileri = _App.YapilanUygulamalarVerisi.TopluKullaniciBilgisi();
                // Index 0 is the student id column. The sync loop runs only when it is non-empty
                // and local records exist.
                if (_App.ogrenciSorgusu[0] != "" && _App.TopluKullaniciBilgileri.Result.Count > 0)
                {
                    for (int i = 0; i < _App.TopluKullaniciBilgileri.Result.Count; i++)
                    {
                        _App.KullaniciVeritabani = new Model.KullaniciModel_();
                        _App.KullaniciVeritabani = _App.TopluKullaniciBilgileri.Result[i];
                        // Each stored record is pushed with its own local values and a final
                        // argument of false. The returned task is discarded, so the loop does not
                        // wait for any update.
                        _ = OgrenciGuncelle.OgrenciVeriGuncelleAsync(_App.KullaniciVeritabani.KullaniciAdi, _App.KullaniciVeritabani.EPosta, _App.KullaniciVeritabani.Sifre, _App.KullaniciVeritabani.AdSoyad, _App.KullaniciCesidi, _App.KullaniciVeritabani.TelefonNo, 0, _App.benihatirla, false);
                    }
                }

                _App.KullaniciBilgileri = _App.YapilanUygulamalarVerisi.KullaniciAdindanKullaniciBilgisi(kullaniciadi);
                if (_App.KullaniciBilgileri.Result.Count > 0)
                {
                    _App.KullaniciVeritabani = new Model.KullaniciModel_();
                    _App.KullaniciVeritabani = _App.KullaniciBilgileri.Result[0];

                    // Only exactly one local match triggers the update. It uses the server's
                    // username, email, password, name and parent phone (indices 5, 6, 7, 13, 18)
                    // with true as the final argument.
                    switch (_App.KullaniciBilgileri.Result.Count)
                    {
                        case 1:
                            _ = OgrenciGuncelle.OgrenciVeriGuncelleAsync(_App.ogrenciSorgusu[5], _App.ogrenciSorgusu[6], _App.ogrenciSorgusu[7], _App.ogrenciSorgusu[13], _App.KullaniciCesidi, _App.ogrenciSorgusu[18], 0, _App.benihatirla, true);
                            KayıtVarmı = true;
                            break;
                    }
                }
                else
                {
                    // No local record exists, so one is saved from the server row, provided the id
                    // field is non-empty.
                    if (_App.ogrenciSorgusu[0] != "")
                    {
                        _ = OgrenciKaydet.OgrenciVeriKaydetAsync(_App.ogrenciSorgusu[5], _App.ogrenciSorgusu[6], _App.ogrenciSorgusu[7], _App.ogrenciSorgusu[13], _App.KullaniciCesidi, _App.ogrenciSorgusu[18], 0, _App.benihatirla, true);
                        KayıtVarmı = true;
                    }
                    else
                    {
                        KayıtVarmı = false;
                    }
                }

                // Re-reads the records so KullaniciVeritabani ends as the first match, or as an
                // empty model if there is none.
                _App.KullaniciBilgileri = _App.YapilanUygulamalarVerisi.KullaniciAdindanKullaniciBilgisi(kullaniciadi);
                _App.KullaniciVeritabani = new Model.KullaniciModel_();
                if (_App.KullaniciBilgileri.Result.Count > 0)
                {
                    _App.KullaniciVeritabani = _App.KullaniciBilgileri.Result[0];
                }

                return OgrenciGiris(KayıtVarmı);
            }
            else
            {
                // The platform's IMessage implementation shows the long message, and the login
                // reports false.
                DependencyService.Get<Mesaj.IMessage>().UzunMesaj("Bilgilerinizi kontrol ediniz!");
                return false;
            }
        }

        [Obsolete]
        bool OgrenciGiris(bool KayıtVarmı)
        {
            // Without a local record the method returns false and shows no message.
            if (KayıtVarmı)
            {
                try
                {
                    // If index 13 fails to parse, the free test count falls back to 50 and
                    // PromosyonSistemi is left unchanged. This line and the other JaldenoIslem
                    // reads need that array to be filled already.
                    _App.BedavaTestAdedi = Convert.ToInt32(_App.JaldenoIslem[13]);
                    _App.PromosyonSistemi = _App.JaldenoIslem[14];
                }
                catch
                {
                    _App.BedavaTestAdedi = 50;
                }

                // This read sits outside any try, so a JaldenoIslem with fewer than four entries
                // throws here.
                _App.SoruYILIGenel = _App.JaldenoIslem[3];

                try
                {
                    // The stats query looks the student up by the username stored from index 5.
                    // Any failure skips the remaining fields and the coin label update.
                    String[] temp = util.webservis.Destek88Mobil("select yapilantestadedi, dogrucevap, yanliscevap, boscevap, toplamcevapsuresi, ortalamacevapsuresi, toplamaltin, sonyapilantest from mobil_jaldeno_ogrenci where ogrencikullaniciadi='" + SqlIcinKacis(_App.KullanıcıAdı) + "'").Split('|');
                    _App.AnaVTGelenYapilanTestAdedi = int.Parse(temp[0]);
                    // Replaces the older count, so the check in the "yok" branch compares the
                    // fresh server value.
                    _App.YapilanTestAdedi = _App.AnaVTGelenYapilanTestAdedi;
                    _App.AnaVTGelenDogruCevap = int.Parse(temp[1]);
                    _App.AnaVTGelenYanlisCevap = int.Parse(temp[2]);
                    _App.AnaVTGelenBosCevap = int.Parse(temp[3]);
                    _App.AnaVTGelenToplamCevaplamaSuresi = temp[4];
                    _App.AnaVTGelenOrtalamaCevaplamaSuresi = temp[5];

                    _App.AnaVTGelenToplamAltin = int.Parse(temp[6]);
                    _App.AnaVTGelenSonYapilanTest = temp[7];
                    Anasayfa.imgAkce_.Text = _App.AnaVTGelenToplamAltin.ToString();
                }
                catch
                {

                }

                //Kullanım Süresi Ayarı
                try
                {
                    if (_App._Lisans != "yok")
                    {
                        // The start date must match this exact format. The end date is one
                        // calendar year later, by AddYears. A parse failure leaves both dates
                        // unchanged.
                        _App.KullanimBaslangic = DateTime.ParseExact(_App.ogrenciSorgusu[24], "yyyy-MM-dd HH:mm:ss", null);
                        _App.KullanimBitis = _App.KullanimBaslangic.AddYears(1);
                    }
                }
                catch
                {

                }

                // Card licence: the banner starts on and the other two ad types start off. A "yok"
                // at JaldenoIslem 10–12 only turns a type off.
                if (_App._Lisans == "kart")
                {
                    _App.BannerReklamGoster = true;
                    _App.ÖdüllüReklamGoster = false;
                    _App.GecisReklamGoster = false;

                    if (_App.JaldenoIslem[9] == "yok")
                    {
                    }
                    if (_App.JaldenoIslem[10] == "yok")
                    {
                        _App.ÖdüllüReklamGoster = false;
                    }
                    if (_App.JaldenoIslem[11] == "yok")
                    {
                        _App.GecisReklamGoster = false;
                    }
                    if (_App.JaldenoIslem[12] == "yok")
                    {
                        _App.BannerReklamGoster = false;
                    }

                    // Index 25 is the student's own ad setting. A value of "yok" turns every ad
                    // type off, whatever the switches above set.
                    _App.TumReklamlar = _App.ogrenciSorgusu[25];
                    if (_App.TumReklamlar == "yok")
                    {
                        _App.BannerReklamGoster = false;
                        _App.ÖdüllüReklamGoster = false;
                        _App.GecisReklamGoster = false;
                    }
                }
                else if (_App._Lisans == "var")
                {
                    _App.BannerReklamGoster = false;
                    _App.ÖdüllüReklamGoster = false;
                    _App.GecisReklamGoster = false;
                }
                else if (_App._Lisans == "yok")
                {
                    // The free limit is exceeded only when the count is strictly greater. For
                    // example, 51 tests against a limit of 50 marks free use as over and shows a
                    // short notice, while exactly 50 passes. In both cases all three ad types are
                    // turned on.
                    if (_App.YapilanTestAdedi > _App.BedavaTestAdedi)
                    {
                        _App.BedavaKullanim = false;
                        DependencyService.Get<Mesaj.IMessage>().KisaMesaj("Abonelik gerekiyor!");
                    }

                    _App.BannerReklamGoster = true;
                    _App.ÖdüllüReklamGoster = true;
                    _App.GecisReklamGoster = true;
                }

                string[] Adminler = { "yonetici01@posta.example", "yonetici02@posta.example", "yonetici03@posta.example", "yonetici04@posta.example", "yonetici05@posta.example", "yonetici06@posta.example",
                                    "yonetici07@posta.example", "yonetici08@posta.example", "yonetici09@posta.example", "yonetici10@posta.example", "yonetici11@posta.example", "yonetici12@posta.example",
                                    "yonetici13@posta.example", "yonetici14@posta.example", "yonetici15@kurum.example", "yonetici16@posta.example" };
                // A case-sensitive exact match on the email sets HataKontrolOnay to "var". This
                // overrides the value loaded from index 27.
                foreach (string eposta in Adminler)
                {
                    if (_App.Eposta == eposta)
                    {
                        _App.HataKontrolOnay = "var";
                    }
                }

                //Son Giriş Tarihi Ayarı
                DateTime simdikitarih = DateTime.Now;
                // The last-login time is written in the same format the licence date is parsed
                // with, together with the OS version, app version and free space. The reply is not
                // checked.
                webservis.Destek88Mobil("update mobil_jaldeno_ogrenci set sonuygulamagiristarihi='" + simdikitarih.ToString("yyyy-MM-dd HH:mm:ss") + "', OSVersion='" + _App.osVersion + "', APPVersion='" + _App.appVersion + "', mobilkalanbosalan='" + _App.KullanilabilirBosAlan + "' where ogrencikullaniciadi='" + SqlIcinKacis(_App.KullanıcıAdı) + "'");

                // Returns true even if the statistics or the update above failed.
                return true;
            }

            return false;
        }

    }
}
