/*
 * Reports whether an update is available by comparing the store version string with the running
 * app's version string. Version compares fields numerically, so store "1.2.10" against app "1.2.9"
 * returns true, where a plain string comparison would not.
 */
using System;
using Plugin.LocalNotifications;
using Xamarin.Essentials;

namespace SellaRa.login.GuncellemeBildirim
{
    class GuncellemeKontrol
    {
        public static bool GuncellemeVarMi()
        {

            // Any exception thrown inside this block is caught and reported as no update.
            try
            {
                Version uygulamaVersiyon = null;
                Version storeVersiyon = null;

                Version.TryParse(_App.PlayStoreVersiyon, out storeVersiyon);
                Version.TryParse(_App.appVersion, out uygulamaVersiyon);


                if (storeVersiyon>uygulamaVersiyon)
                {
                    return true;
                }

            }
            catch
            {
                return false;
            }

            return false; 
        }
    }
}
