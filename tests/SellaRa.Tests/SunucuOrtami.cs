/*
 * Sets up a database and an HTTP server once for every test class in the "Sunucu" collection. The
 * constructor runs the database script on a fresh temporary folder, then starts the server pointed
 * at that database. It polls until the server answers, then points Telefon.Sunucu at it so every
 * phone started afterwards uses it. Tests read and change data through Sql and read sent SMS codes
 * through SonKod. Dispose stops both processes and deletes the data folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SellaRa.Tests
{
    // MariaDB with the seeded schema and the server stand-in, started once for the tests that need them.
    public sealed class SunucuOrtami : IDisposable
    {
        const string DbPort = "3317", WebPort = "8098";
        /// <summary>
        /// A new folder for each fixture instance, so the database starts from the seeded state on
        /// every run.
        /// </summary>
        readonly string veri = Path.Combine(Path.GetTempPath(), "sellara-db-" + Guid.NewGuid().ToString("N"));
        readonly Process sunucu;
        static readonly HttpClient http = new HttpClient();

        public string Adres => "http://127.0.0.1:" + WebPort;

        public SunucuOrtami()
        {
            // Walks up from the test binaries until it reaches the folder holding SellaRa.sln,
            // where the script path is resolved.
            var kok = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(kok, "SellaRa.sln"))) kok = Path.GetDirectoryName(kok);
            var db = new ProcessStartInfo("bash", "\"" + Path.Combine(kok, "stubs/Sunucu/veritabani.sh") + "\" \"" + veri + "\"") { RedirectStandardOutput = true };
            db.Environment["SELLARA_DB_PORT"] = DbPort;
            // Reading stdout to the end before WaitForExit keeps the script from blocking on a
            // full output pipe.
            using (var p = Process.Start(db)) { p.StandardOutput.ReadToEnd(); p.WaitForExit(); }

            var bilgi = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Sunucu.dll") + "\"") { RedirectStandardOutput = true };
            bilgi.Environment["SUNUCU_PORT"] = WebPort;
            bilgi.Environment["SELLARA_DB"] = "Server=127.0.0.1;Port=" + DbPort + ";User ID=sellara;Password=sellara;Database=sellara";
            sunucu = Process.Start(bilgi);
            // The output is read asynchronously and discarded, so the server never stalls writing
            // to a full pipe.
            sunucu.OutputDataReceived += (s, e) => { };
            sunucu.BeginOutputReadLine();
            // Tries up to 100 times with 200 ms gaps, about 20 seconds, until "select 1" answers
            // "1". Sql gives null while the server is unreachable. The loop ends without an error
            // if the server never becomes ready.
            for (int i = 0; i < 100 && Sql("select 1") != "1"; i++) Thread.Sleep(200);
            Telefon.Sunucu = Adres;
        }

        // Runs SQL on the server as the app does, for a test to read or prepare data.
        public string Sql(string sql)
        {
            // Posts the raw SQL text and returns the response body. Any exception gives null
            // instead of failing the test.
            try { return http.PostAsync(Adres + "/Destek88", new StringContent(sql)).Result.Content.ReadAsStringAsync().Result; }
            catch { return null; }
        }

        // The newest code the SMS operator carried to a number.
        public string SonKod(string numara)
        {
            // Each line of the SMS log is one message. The last line that starts with the number
            // followed by '|' is the newest, and Last throws if the number was never sent a
            // message.
            var mesajlar = http.GetStringAsync("http://127.0.0.1:9587/sms").Result.Split('\n');
            var son = mesajlar.Last(m => m.StartsWith(numara + "|"));
            // Searching from the '|' keeps digits of the number itself out of the match, and the
            // first run of six digits is taken as the code.
            return Regex.Match(son.Substring(son.IndexOf('|')), @"\d{6}").Value;
        }

        public void Dispose()
        {
            // Restores the default address, so phones started after this fixture no longer reach
            // the stopped server.
            Telefon.Sunucu = "http://127.0.0.1:9";
            try { sunucu.Kill(true); } catch { }
            try
            {
                // Reads the database pid from its data folder and sends kill. It waits up to 30
                // seconds for the process to exit before deleting the folder. Any failure during
                // cleanup is ignored.
                var db = Process.GetProcessById(int.Parse(File.ReadAllText(Path.Combine(veri, "mysqld.pid")).Trim()));
                Process.Start("kill", db.Id.ToString()).WaitForExit();
                db.WaitForExit(30000);
                Directory.Delete(veri, true);
            }
            catch { }
        }
    }

    /// <summary>
    /// Every class marked [Collection("Sunucu")] shares one SunucuOrtami, created before the first
    /// of them runs and disposed after the last.
    /// </summary>
    [CollectionDefinition("Sunucu")]
    public class SunucuKoleksiyonu : ICollectionFixture<SunucuOrtami> { }
}
