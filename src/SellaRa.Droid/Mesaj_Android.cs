/*
 * Shows a text as a short or long Android toast on the application context, and is exposed to
 * shared code as the IMessage dependency.
 */
using Android.App;
using Android.Widget;
using SellaRa.Droid;

using Mesaj;

[assembly: Xamarin.Forms.Dependency(typeof(Mesaj_Android))]

namespace SellaRa.Droid
{
    public class Mesaj_Android : IMessage
    {
        public void KisaMesaj(string mesaj)
        {
            Toast.MakeText(Application.Context, mesaj, ToastLength.Short).Show();
        }
        public void UzunMesaj(string mesaj)
        {
            Toast.MakeText(Application.Context, mesaj, ToastLength.Long).Show();
        }
    }
}
