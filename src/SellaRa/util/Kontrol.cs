/*
 * Groups connection and server checks: a constructor that looks up a phone number in a web-service
 * table and reports through a ref flag, a static connectivity test, and a static read of a numeric
 * server setting.
 */
using SellaRa;
using SellaRa.util;
using Plugin.Connectivity;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SellaRa.util
{
    public class Kontrol
    {
        public static string width { get; private set; }
        public static string height { get; private set; }
        private string telefonno = "0";
        /// <summary>
        /// onay is written only when telefonno is not blank: a matching row sets it false and no
        /// row sets it true; for a blank number the caller's value is left unchanged.
        /// </summary>
        public Kontrol(ref bool onay, string telefonno)
        {
            this.telefonno = telefonno;
            if (!string.IsNullOrWhiteSpace(telefonno))
            {
                string Sonuc = webservis.Destek88Mobil("select TelefonNo from KarekodMobilTelefonlar where TelefonNo = '" + SqlKacis.Metin(telefonno) + "'");
                if (Sonuc != "")
                {
                    onay = false;
                }
                else
                {
                    onay = true;
                }
            }
        }
        public static bool internet()
        {
            try
            {
                return CrossConnectivity.Current.IsConnected;
            }
            catch
            {
                return false;
            }


        }
        public async static Task<int> Sunucu()
        {
            try
            {
                var result = webservis.Destek88("select deger from AnonsYonetimOrtakAyar WHERE anahtar='JaldenoAndroidSunucuAktif'");
                // Dots are removed before parsing, so "1.0" becomes 10; a reply that still fails
                // to parse, or a failing call, is written to the console and yields 0.
                return int.Parse(result.Replace(".", ""));
            }
            catch (Exception ex)
            {
                Console.WriteLine("Hata oluştu: " + ex.Message);
                return 0;
            }



        }
    }
}
