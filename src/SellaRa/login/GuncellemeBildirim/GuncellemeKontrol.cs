using System;
using Plugin.LocalNotifications;
using Xamarin.Essentials;

namespace SellaRa.login.GuncellemeBildirim
{
    class GuncellemeKontrol
    {
        public static bool GuncellemeVarMi()
        {

            try
            {
                int uygulamaVersiyon = 0;
                int storeVersiyon = 0;

                int.TryParse(_App.PlayStoreVersiyon.Replace(".", ""), out storeVersiyon);
                int.TryParse(_App.appVersion.Replace(".", ""), out uygulamaVersiyon);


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
