/*
 * Writes log lines locally and to the remote service. SistemLog appends a timestamped line to the
 * file DosyaAdıTuret.Log names; it does nothing when that name is null and swallows every error,
 * so logging cannot throw to its caller. Mesaj logs device and app versions through SistemLog.
 * WebLog inserts a row keyed by _App.TelefonNo only while _App.WebLogGonder is true, and
 * WebLogSıfırla deletes all rows for that number.
 */
using System;
using System.IO;

namespace SellaRa.util
{
    public static class LogIslemleri
    {
        public static void SistemLog(string mesaj)
        {
            try
            {
                var dosya = DosyaAdıTuret.Log("SistemLog");
                if (dosya != null)
                    File.AppendAllText(dosya, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + mesaj + Environment.NewLine);
            }
            catch
            {
            }
        }

        public static void Mesaj(INativeHelper helper)
        {
            if (helper != null)
                SistemLog("Telefon: " + helper.CihazMarka() + "-" + helper.CihazModel() + " OS:" + helper.GetOsVersion() + " Versiyon:" + helper.GetAppVersion() + "(" + helper.buildNumber() + ")");
        }

        public static void WebLog(string mesaj)
        {
            if (_App.WebLogGonder)
                webservis.Destek88Mobil("insert into mobil_jaldeno_weblog(telefonno, zaman, mesaj) values('" + SqlKacis.Metin(_App.TelefonNo) + "','" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','" + SqlKacis.Metin(mesaj) + "')");
        }

        public static void WebLogSıfırla()
        {
            webservis.Destek88Mobil("delete from mobil_jaldeno_weblog where telefonno='" + SqlKacis.Metin(_App.TelefonNo) + "'");
        }
    }
}
