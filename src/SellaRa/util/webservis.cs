using System;
using System.IO;
using System.Net.Http;
using System.Text;

namespace SellaRa.util
{
    // The remote web service that runs the app's SQL: POST {SELLARA_SUNUCU}/{servis} with the SQL as the body;
    // rows come back joined by '\n', columns by '|'. "InternetYok" when the server cannot be reached or answers
    // with an error status (the status and the error are written to the system log).
    public static class webservis
    {
        static readonly HttpClient istemci = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        /// <summary>
        /// Read on each call, so SELLARA_SUNUCU can change at run time. The trailing slash is
        /// dropped so the path gets exactly one.
        /// </summary>
        static string Adres => (Environment.GetEnvironmentVariable("SELLARA_SUNUCU") ?? "https://sunucu.example").TrimEnd('/');

        public static string Destek88(string sql) => Gonder("Destek88", sql);
        public static string Destek88Mobil(string sql) => Gonder("Destek88Mobil", sql);
        public static string SyrivikMobil(string sql) => Gonder("SyrivikMobil", sql);

        static string Gonder(string servis, string sql)
        {
            HttpResponseMessage yanit;
            try
            {
                // The synchronous Send blocks the calling thread for up to the 30 s timeout. A
                // timeout or network error gives "InternetYok".
                yanit = istemci.Send(new HttpRequestMessage(HttpMethod.Post, Adres + "/" + servis) { Content = new StringContent(sql, Encoding.UTF8, "text/plain") });
            }
            catch
            {
                return "InternetYok";
            }
            using (var okuyucu = new StreamReader(yanit.Content.ReadAsStream(), Encoding.UTF8))
            {
                var sonuc = okuyucu.ReadToEnd();
                // An empty success body means no rows, which Kontrol reads as not found.
                if (yanit.IsSuccessStatusCode) return sonuc;
                LogIslemleri.SistemLog(servis + " " + (int)yanit.StatusCode + ": " + sonuc);
                return "InternetYok";
            }
        }
    }
}
