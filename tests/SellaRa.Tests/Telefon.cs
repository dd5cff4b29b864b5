using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace SellaRa.Tests
{
    // Runs the device program on a fresh data folder (or a given one) with a script of commands and keeps what it printed.
    public sealed class Telefon
    {
        public string Veri { get; } = Path.Combine(Path.GetTempPath(), "sellara-test-" + Guid.NewGuid().ToString("N"));
        public string Cikti { get; private set; }

        public static string Sunucu { get; set; } = "http://127.0.0.1:9";

        public Telefon Calistir(params string[] komutlar)
        {
            var bilgi = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Cihaz.dll") + "\" --veri \"" + Veri + "\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            bilgi.Environment["SELLARA_SUNUCU"] = Sunucu;
            bilgi.Environment["SELLARA_MEDYA"] = Sunucu + "/mobil/";
            bilgi.Environment["SELLARA_SMS"] = "127.0.0.1";
            using var p = Process.Start(bilgi);
            p.StandardInput.Write(string.Join("\n", komutlar) + "\n");
            p.StandardInput.Close();
            Cikti = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return this;
        }

        // The screens printed, the last one last.
        public string[] Ekranlar => Cikti.Split("=== ekran: ").Skip(1).Select(e => "=== ekran: " + e).ToArray();
        public string SonEkran => Ekranlar.Last();
    }
}
