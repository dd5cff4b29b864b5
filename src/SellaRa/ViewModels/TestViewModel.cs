/*
 * Fills two bindable collections for a student's test history: Test from rows fetched through the
 * web service for the current _App.Ogrenciid, and Soru from the question records held by the
 * shared _App data object. The constructor creates both collections first and then calls Tarama,
 * which parses the pipe-separated reply row by row. Questions are copied only when the web reply
 * had at least one row.
 */
using SellaRa.Model;
using SellaRa.util;
using SQLite;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using static System.Net.Mime.MediaTypeNames;

namespace SellaRa.ViewModels
{
    public class TestViewModel
    {
        ObservableCollection<SoruModel_> _soru;
        public ObservableCollection<SoruModel_> Soru
        {
            get { return _soru; }
            set { _soru = value; }
        }

        ObservableCollection<TestModel_> _test;
        public ObservableCollection<TestModel_> Test
        {
            get { return _test; }
            set { _test = value; }
        }
        Task<List<TestModel_>> listTest = _App.YapilanUygulamalarVerisi.OgrenciTumTestler(_App.KullanıcıAdı);
        /// <summary>
        /// Both queries are called during field initialization, before the constructor runs, so
        /// Tarama can block on listSoru.Result without starting anything itself.
        /// </summary>
        Task<List<SoruModel_>> listSoru = _App.YapilanUygulamalarVerisi.GetAllSorular();

        public TestViewModel()
        {
            Test = new ObservableCollection<TestModel_>();
            Soru = new ObservableCollection<SoruModel_>();
            Tarama();
        }
        private void Tarama()
        {
            // The reply is split into rows on newline and each row into columns on '|'; an empty
            // reply yields a single empty string, which the check below uses to skip all parsing.
            string[] Sonuc = webservis.Destek88Mobil("select * from mobil_jaldeno_test_rapor where ogrenciid='" + _App.Ogrenciid + "'").Split('\n');
            if (Sonuc[0] != "")
            {
                foreach (string Satir in Sonuc)
                {
                    string[] s = Satir.Split('|');
                    // Columns are read by position: a row with s[15] = "2" and s[16] = "3" gives
                    // Odul = 5, a time of "12.5" is stored as "12,5", and s[5] must match the
                    // exact date format. A row with fewer than 17 columns or a non-numeric count
                    // throws, and the constructor fails.
                    Test.Add(new TestModel_()
                    {
                        Id = Convert.ToInt32(s[0]),
                        TestNo = s[4],
                        TestAdi = s[6],
                        TestSeviye = s[7],
                        TestTarihi = DateTime.ParseExact(s[5], "yyyy-MM-dd HH:mm:ss", null),
                        DogruCevapSayisi = Convert.ToInt32(s[10]),
                        YanlisCevapSayisi = Convert.ToInt32(s[11]),
                        BosCevapSayisi = Convert.ToInt32(s[12]),
                        Odul = Convert.ToInt32(s[15]) + Convert.ToInt32(s[16]),
                        OrtalamaCevapSuresi = s[14].Replace(".", ","),
                        ToplamCevapSuresi = s[13].Replace(".", ","),
                        SoruSayisi = Convert.ToInt32(s[8])
                    });

                }
                // Result blocks until the GetAllSorular task finishes; each question is copied
                // into a new SoruModel_, so the collection holds its own objects.
                foreach (var item in listSoru.Result)
                {
                    Soru.Add(new SoruModel_()
                    {
                        IdTarih = item.IdTarih,
                        SoruNo = item.SoruNo,
                        SoruSeviye = item.SoruSeviye,
                        SoruDers = item.SoruDers,
                        SoruUnite = item.SoruUnite,
                        TestSiraNo = item.TestSiraNo,
                        DogruSecenek = item.DogruSecenek,
                        KullaniciCevapSuresi = item.KullaniciCevapSuresi,
                        KullaniciSecilenSecenek = item.KullaniciSecilenSecenek
                    });
                }
            }

        }
    }
}
