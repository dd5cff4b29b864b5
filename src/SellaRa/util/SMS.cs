/*
 * Sends one SMS through an operator account whose id and secret come from the smsoperatorleri
 * table on the remote service. Kobikom and EvYapan both go through Gonder, with the id and secret
 * passed in.
 */
using DallaTor.Util;
using System;
using System.Linq;

namespace SellaRa.util
{
    // Sends through the operators' API with the project's own DallaTor.Util.Messenger, to the host in SELLARA_SMS.
    public static class SMS
    {
        static string Sunucu => Environment.GetEnvironmentVariable("SELLARA_SMS") ?? "localhost";

        public static (string kobikomid, string kobikomsecret) GetSecretKobikom() => Operator("kobikom");
        public static (string evyapanid, string evyapansecret) GetSecretEvyapan() => Operator("evyapan");

        static (string, string) Operator(string ad)
        {
            var satir = webservis.Destek88("select kullanici, parola from smsoperatorleri where tanim='sms' and operator='" + ad + "'").Split('|');
            // Anything but exactly two columns, such as the offline marker, an empty reply or
            // several rows, gives (null, null).
            return satir.Length == 2 ? (satir[0], satir[1]) : (null, null);
        }

        public static SendSingleSmsResponse Kobikom(string telefon, string mesaj, string baslik, string id, string secret) => Gonder(telefon, mesaj, baslik, id, secret);
        public static SendSingleSmsResponse EvYapan(string telefon, string mesaj, string baslik, string id, string secret) => Gonder(telefon, mesaj, baslik, id, secret);

        static SendSingleSmsResponse Gonder(string telefon, string mesaj, string baslik, string id, string secret)
        {
            // Non-digits are dropped, so "0 (12) 34" parses to 1234; no digits, or more than a
            // long holds, leaves the number 0.
            long.TryParse(new string((telefon ?? "").Where(char.IsDigit).ToArray()), out long numara);
            var istek = new SendSingleSms { Number = numara, Content = mesaj, Title = baslik, Sender = baslik, Encoding = 1 };
            return new Messenger(Sunucu, id, secret).SendSingleSms(istek);
        }
    }
}
