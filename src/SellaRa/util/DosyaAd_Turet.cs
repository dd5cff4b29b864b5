/*
 * Builds file paths under _App.LogKlasor: a daily log file name from a prefix, and an hourly
 * report name from a number and subfolder. Both return null instead of throwing when building the
 * path fails.
 */
using System;


namespace SellaRa.util
{
    class DosyaAdıTuret
    {
        public static string Log(string DosyaÖnEkAdı)
        {
            try
            {
                System.DateTime yil = DateTime.Now;
                System.IO.Directory.CreateDirectory(_App.LogKlasor);
                String gun = yil.Day.ToString();
                String ay = yil.Month.ToString();
                String yıl = yil.Year.ToString();
                String saat = yil.Hour.ToString();
                String dakika = yil.Second.ToString();
                // The folder is created first; the date parts are not zero-padded, e.g. prefix x
                // in month 3 on day 5 gives x-Y35.txt, where Y is the four-digit year.
                return _App.LogKlasor + "/" + DosyaÖnEkAdı + "-" + yıl + ay + gun + ".txt";
            }
            catch
            {
                return null;
            }
        }
        public static string SaatlikRapor(int KioskNo, string KlasorAdı)
        {
            try
            {
                // Only concatenates strings with backslash separators; the folder is neither
                // created nor checked.
                return _App.LogKlasor + "\\" + KlasorAdı + "\\saatlik_" + KioskNo + ".txt";
            }
            catch
            {
                return null;
            }
        }
    }
}
