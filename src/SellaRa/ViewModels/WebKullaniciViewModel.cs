/*
 * Looks up student accounts on the web service whose e-mail or parent phone number equals the
 * given text, and turns each returned row into a KullaniciModel_ in a bindable collection. With no
 * connection it shows a short message and returns before the collection is created, so Kullanici
 * stays null in that case.
 */
using SellaRa.Model;
using SellaRa.util;
using Plugin.Connectivity;
using SQLite;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace SellaRa.ViewModels
{
    class WebKullaniciViewModel
    {
        ObservableCollection<KullaniciModel_> _kullanici;
        public ObservableCollection<KullaniciModel_> Kullanici
        {
            get { return _kullanici; }
            set { _kullanici = value; }
        }
        public WebKullaniciViewModel(string epostaYadaTelefonNo)
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                DependencyService.Get<Mesaj.IMessage>().KisaMesaj("İnternet bağlantısı bulunamadı!");
                return;
            }
            // The search text is escaped with SqlKacis.Metin because it is placed inside quoted
            // literals; the same value is matched against both eposta and velitelefonno.
            string aranan = SqlKacis.Metin(epostaYadaTelefonNo);
            string[] Sonuc = webservis.Destek88Mobil("select ogrenciid, kurumid, ogretmenid, telefonid, ogrencikodu, ogrencikullaniciadi, eposta, '', il, ilce, kurumadi, ogretmenadisoyadi, sinifi, ogrenciadisoyadi, cinsiyet, ogrenciseviye, cevapsuresi, veliadisoyadi, velitelefonno from mobil_jaldeno_ogrenci where eposta='" + aranan + "' or velitelefonno='" + aranan + "'").Split('\n');
            Kullanici = new ObservableCollection<KullaniciModel_>();
            // Only lines containing '|' are parsed, which skips empty lines such as a trailing one
            // or an empty reply. Columns follow the select list order, so s[5] is
            // ogrencikullaniciadi and s[18] is velitelefonno.
            foreach (string Satir in Sonuc.Where(satir => satir.Contains("|")))
            {
                string[] s = Satir.Split('|');
                Kullanici.Add(new KullaniciModel_()
                {
                    Id = Convert.ToInt32(s[0]),
                    TelefonId = Convert.ToInt64(s[3]),
                    KullaniciCesidi = _App.KullaniciCesidi,
                    KullaniciAdi = s[5],
                    EPosta = s[6],
                    AdSoyad = s[13],
                    VeliAdSoyad = s[17],
                    Sifre = s[7],
                    TelefonNo = s[18],
                });
            }
        }
    }
}
