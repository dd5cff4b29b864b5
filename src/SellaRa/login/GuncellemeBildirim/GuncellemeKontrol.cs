using System;
using Plugin.LocalNotifications;
using Xamarin.Essentials;

namespace SellaRa.login.GuncellemeBildirim
{
    class GuncellemeKontrol
    {
        public static bool GuncellemeKontrolAsync()
        {

            try
            {
                int gc = 0;
                int st = 0;

                int.TryParse(_App.PlayStoreVersiyon.Replace(".", ""), out st);
                int.TryParse(_App.appVersion.Replace(".", ""), out gc);


                if (st>gc)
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
