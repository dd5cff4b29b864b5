/*
 * Copies each KullaniciModel_ record returned by TopluKullaniciBilgisi on the shared _App data
 * object into an ObservableCollection that views can bind to, field by field, when the view model
 * is built.
 */
using SellaRa.Model;
using SellaRa.util;
using SQLite;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace SellaRa.ViewModels
{
    class KullaniciViewModel
    {

        ObservableCollection<KullaniciModel_> _kullanici;
        public ObservableCollection<KullaniciModel_> Kullanici
        {
            get { return _kullanici; }
            set { _kullanici = value; }
        }
        /// <summary>
        /// The query is called during field initialization, which runs before the constructor body,
        /// so listKullanici is already set when the loop below reads it.
        /// </summary>
        Task<List<KullaniciModel_>> listKullanici = _App.YapilanUygulamalarVerisi.TopluKullaniciBilgisi();
        public KullaniciViewModel()
        {
            Kullanici = new ObservableCollection<KullaniciModel_>();
            // Result blocks the calling thread until the task completes; an exception from the
            // query surfaces here wrapped in an AggregateException, and the constructor fails.
            foreach (var item in listKullanici.Result)
            {
                Kullanici.Add(new KullaniciModel_()
                {
                    Id = item.Id,
                    TelefonId = item.TelefonId,
                    KullaniciCesidi = item.KullaniciCesidi,
                    KullaniciAdi = item.KullaniciAdi,
                    AdSoyad = item.AdSoyad,
                    VeliAdSoyad = item.VeliAdSoyad,
                    Sifre = item.Sifre,
                    TelefonNo = item.TelefonNo,
                    GirisReklam = item.GirisReklam,
                    GecisReklam = item.GecisReklam,
                    BannerReklam = item.BannerReklam,
                    OdulluReklam = item.OdulluReklam,
                    BeniHatirla = item.BeniHatirla,
                    SistemKayitTarihi = item.SistemKayitTarihi,
                    SonAktifTarihi = item.SonAktifTarihi,
                    Aktif = item.Aktif
                });
            }
        }
    }
}
