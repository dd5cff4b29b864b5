/*
 * Issues a six-digit verification code for a phone number. It first marks that number's earlier
 * verification rows with 'X' through the web service, ignoring any error. It then draws random
 * codes until a query finds no existing row holding the same code.
 */
using SellaRa.util;
using System;
using System.Security.Cryptography;
using System.Text;

namespace SellaRa.login.HesapDogrulama
{
    public class KodUret
    { 
        public static String dogrulama(String telefonno) 
        {
            // dogrulama tablosundaki aynı numaraya ait doğrulama işlemlerini iptal ediyoruz //
            try
            {
                // A null number becomes empty, and apostrophes are doubled so the number stays
                // inside the quoted SQL literal.
                webservis.Destek88Mobil("update mobil_jaldeno_dogrulama set dogrulamayapildimi='X', aciklama='sistem' where telefon='"+(telefonno ?? "").Replace("'", "''")+"'");
            }
            catch
            {

            }
            String[] mevcutkodlar;

            String gKod = String.Empty;
            bool BeklemeDongusu = false;
            do
            {
                // The flag is cleared on each pass, so the loop ends on the first code with no
                // match.
                BeklemeDongusu = false;
                try
                {
                    byte[] rastgele = new byte[4];
                    using (RandomNumberGenerator rnd = RandomNumberGenerator.Create())
                    {
                        rnd.GetBytes(rastgele);
                    }
                    // The remainder is 0–999999 and "D6" pads it with leading zeros, so 4321
                    // becomes "004321".
                    gKod = Convert.ToInt64(BitConverter.ToUInt32(rastgele, 0) % 1000000).ToString("D6");   // 6 haneli random doğrulama kodu üretiliyor. //

                }
                catch
                {
                }
                #region aynı doğrulama kodunu beraber kullanmamak için doğrulama tablosunu kontrol ediyoruz //
                // The reply is split into lines, and any line equal to the code forces a new draw.
                // If generation threw, gKod keeps its previous value, which is empty on the first
                // pass.
                mevcutkodlar = webservis.Destek88Mobil("select kod from mobil_jaldeno_dogrulama where kod='" + gKod + "'").Split('\n');
                foreach (String dogrulamakodu in mevcutkodlar)
                {
                    if (dogrulamakodu==gKod)
                    {
                        BeklemeDongusu = true;
                    }                       

                }
                #endregion
            } while (BeklemeDongusu);
            return gKod;
        }        
    }
}
