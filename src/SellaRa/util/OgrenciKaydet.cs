/*
 * Stores a user in the local KullaniciModel_ table. OgrenciKaydet inserts a new row and
 * OgrenciGuncelle rewrites an existing one, both through Doldur, and each returns true only when
 * exactly one row was written. When aktif is true, other users are made inactive first.
 */
using SellaRa.Model;
using System;
using System.Threading.Tasks;

namespace SellaRa.util
{
    public static class OgrenciKaydet
    {
        public static async Task<bool> OgrenciVeriKaydetAsync(string kullaniciAdi, string ePosta, string sifre, string adSoyad, string kullaniciCesidi, string telefonNo, long telefonId, bool beniHatirla, bool aktif)
        {
            // Rows sharing this user name are not touched, so an older row for the same name keeps
            // its Aktif value.
            if (aktif)
                await OgrenciGuncelle.DigerleriniPasifYap(kullaniciAdi);
            var kullanici = new KullaniciModel_ { SistemKayitTarihi = DateTime.Now };
            OgrenciGuncelle.Doldur(kullanici, kullaniciAdi, ePosta, sifre, adSoyad, kullaniciCesidi, telefonNo, telefonId, beniHatirla, aktif);
            return await SQLiteManager._sqlconnection.InsertAsync(kullanici) == 1;
        }
    }

    public static class OgrenciGuncelle
    {
        public static async Task<bool> OgrenciVeriGuncelleAsync(string kullaniciAdi, string ePosta, string sifre, string adSoyad, string kullaniciCesidi, string telefonNo, long telefonId, bool beniHatirla, bool aktif)
        {
            var kullanicilar = await _App.YapilanUygulamalarVerisi.KullaniciAdindanKullaniciBilgisi(kullaniciAdi);
            // If no row is stored for the name, the result is false and nothing is inserted in its
            // place.
            if (kullanicilar.Count == 0)
                return false;
            if (aktif)
                await DigerleriniPasifYap(kullaniciAdi);
            // Only the first match changes; it keeps its SistemKayitTarihi while SonAktifTarihi
            // moves to now.
            Doldur(kullanicilar[0], kullaniciAdi, ePosta, sifre, adSoyad, kullaniciCesidi, telefonNo, telefonId, beniHatirla, aktif);
            return await _App.YapilanUygulamalarVerisi.UpdateKullaniciModel(kullanicilar[0]) == 1;
        }

        // Only one user kept on the device is the active one, whom the splash logs in.
        internal static Task<int> DigerleriniPasifYap(string kullaniciAdi) =>
            SQLiteManager._sqlconnection.ExecuteAsync("update KullaniciModel_ set Aktif='0' where KullaniciAdi<>?", kullaniciAdi);

        /// <summary>
        /// Overwrites every field but Id and SistemKayitTarihi; aktif true is stored as "1", false
        /// as "0".
        /// </summary>
        internal static void Doldur(KullaniciModel_ k, string kullaniciAdi, string ePosta, string sifre, string adSoyad, string kullaniciCesidi, string telefonNo, long telefonId, bool beniHatirla, bool aktif)
        {
            k.KullaniciAdi = kullaniciAdi;
            k.EPosta = ePosta;
            k.Sifre = sifre;
            k.AdSoyad = adSoyad;
            k.KullaniciCesidi = kullaniciCesidi;
            k.TelefonNo = telefonNo;
            k.TelefonId = telefonId;
            k.BeniHatirla = beniHatirla;
            k.Aktif = aktif ? "1" : "0";
            k.SonAktifTarihi = DateTime.Now;
        }
    }
}
