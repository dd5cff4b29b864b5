/*
 * Row types of the local SQLite database, whose tables SQLiteManager creates: users, tests,
 * questions and the phone id. Each has an auto-increment Id primary key, so an inserted row gets
 * its Id from the database, and UpdateAsync finds the row by it.
 */
using SQLite;
using System;

namespace SellaRa.Model
{
    public class KullaniciModel_
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public long TelefonId { get; set; }
        public string KullaniciCesidi { get; set; }
        /// <summary>
        /// Not a key: lookups and OgrenciGuncelle.DigerleriniPasifYap go by this name. A name
        /// lookup returns a list, of which only the first row is updated.
        /// </summary>
        public string KullaniciAdi { get; set; }
        public string EPosta { get; set; }
        public string AdSoyad { get; set; }
        public string VeliAdSoyad { get; set; }
        public string Sifre { get; set; }
        public string TelefonNo { get; set; }
        public string GirisReklam { get; set; }
        public string GecisReklam { get; set; }
        public string BannerReklam { get; set; }
        public string OdulluReklam { get; set; }
        public bool BeniHatirla { get; set; }
        /// <summary>
        /// Set only when OgrenciKaydet inserts the row; SonAktifTarihi is reset to now by every
        /// save or update through Doldur.
        /// </summary>
        public DateTime SistemKayitTarihi { get; set; }
        public DateTime SonAktifTarihi { get; set; }
        /// <summary>
        /// Holds the text "1" or "0" rather than a bool; Doldur writes it and AktifKullaniciBilgisi
        /// selects rows holding "1".
        /// </summary>
        public string Aktif { get; set; }
    }

    public class TestModel_
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public double IdTarih { get; set; }
        /// <summary>
        /// Ties a test to its user; OgrenciTumTestler selects tests by this name.
        /// </summary>
        public string KullaniciAdi { get; set; }
        public string TestNo { get; set; }
        public string TestAdi { get; set; }
        public string TestHazirlayan { get; set; }
        public string TestSeviye { get; set; }
        public string TestDers { get; set; }
        public string TestUnite { get; set; }
        public int SoruSayisi { get; set; }
        public int DogruCevapSayisi { get; set; }
        public int YanlisCevapSayisi { get; set; }
        public int BosCevapSayisi { get; set; }
        public int Odul { get; set; }
        public DateTime TestTarihi { get; set; }
        public DateTime TestBaslangicZamani { get; set; }
        public DateTime TestBitisZamani { get; set; }
        public string OrtalamaCevapSuresi { get; set; }
        public string ToplamCevapSuresi { get; set; }
    }

    public class SoruModel_
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public double IdTarih { get; set; }
        public string SoruSeviye { get; set; }
        public string SoruDers { get; set; }
        public string SoruUnite { get; set; }
        public string SoruNo { get; set; }
        public string DogruSecenek { get; set; }
        public string TestSiraNo { get; set; }
        public string KullaniciSecilenSecenek { get; set; }
        public int KullaniciCevapSuresi { get; set; }
    }

    public class MobilModel_
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public long TelefonId { get; set; }
    }
}
