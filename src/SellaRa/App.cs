/*
 * Startup records once whether the device is connected, then shows _App inside a NavigationPage.
 * YasSecimi is a list item whose displayed text is its Yas.
 */
using Plugin.Connectivity;
using Xamarin.Forms;

namespace SellaRa
{
    public class App : Application
    {
        public static bool InternetBaglantisi { get; set; }
        public static int SunucuAktif { get; set; }

        public App()
        {
            InternetBaglantisi = CrossConnectivity.Current.IsConnected;
            MainPage = new NavigationPage(new _App());
        }

        public class YasSecimi
        {
            public string Yas { get; set; }
            public int Id { get; set; }

            public override string ToString() => Yas;
        }
    }
}
