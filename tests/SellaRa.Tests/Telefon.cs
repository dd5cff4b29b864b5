using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace SellaRa.Tests
{
    // Runs the device program on its own data folder and gives it commands one by one, keeping what it printed.
    public sealed class Telefon
    {
        readonly StringBuilder cikti = new StringBuilder();
        Process p;

        /// <summary>
        /// Each instance keeps one data folder across Ac and Kapat, so whatever the app stored
        /// survives a restart of the same Telefon.
        /// </summary>
        public string Veri { get; } = Path.Combine(Path.GetTempPath(), "sellara-test-" + Guid.NewGuid().ToString("N"));
        public string Cikti => cikti.ToString();

        /// <summary>
        /// Static and shared by every instance; the fixture sets it.
        /// </summary>
        public static string Sunucu { get; set; } = "http://127.0.0.1:9";
        public string Medya { get; set; }

        // Starts the app as the phone does; the splash, then the page it leads to.
        public Telefon Ac()
        {
            var bilgi = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Cihaz.dll") + "\" --veri \"" + Veri + "\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            bilgi.Environment["SELLARA_SUNUCU"] = Sunucu;
            // Without an override, media comes from the server's /mobil/ path.
            bilgi.Environment["SELLARA_MEDYA"] = Medya ?? Sunucu + "/mobil/";
            bilgi.Environment["SELLARA_SMS"] = "127.0.0.1";
            p = Process.Start(bilgi);
            // Consumes two screens: the splash and the page it leads to.
            Oku();
            Oku();
            return this;
        }

        string Oku()
        {
            var ekran = new StringBuilder();
            string satir;
            while ((satir = p.StandardOutput.ReadLine()) != null && satir != "---") ekran.AppendLine(satir);
            cikti.Append(ekran);
            return ekran.ToString();
        }

        // Gives one command and returns the screen after it.
        public string Komut(string komut)
        {
            p.StandardInput.WriteLine(komut);
            p.StandardInput.Flush();
            var ekran = Oku();
            // Drops anything printed before the screen header. With no header, the whole text is
            // returned.
            return ekran.Substring(Math.Max(0, ekran.IndexOf("=== ekran: ")));
        }

        public Telefon Kapat()
        {
            // Closing input ends the app's command loop. Its remaining output is kept before
            // waiting for exit.
            p.StandardInput.Close();
            cikti.Append(p.StandardOutput.ReadToEnd());
            p.WaitForExit();
            return this;
        }

        // Starts the app and logs in from the Login page.
        public Telefon Giris(string kullanici, string sifre)
        {
            Ac();
            foreach (var k in new[] { "yaz txtKullaniciAdiOgr " + kullanici, "yaz txtParolaOgr " + sifre, "dokun Giriş Yap" }) Komut(k);
            return this;
        }

        public Telefon Calistir(params string[] komutlar)
        {
            Ac();
            foreach (var k in komutlar) Komut(k);
            return Kapat();
        }

        // The screens printed, the last one last.
        public string[] Ekranlar => Cikti.Split("=== ekran: ").Skip(1).Select(e => "=== ekran: " + e).ToArray();
        public string SonEkran => Ekranlar.Last();
    }
}
