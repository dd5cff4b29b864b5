// Stand-in for the Android phone: culture tr-TR, a landscape phone screen, its own data folder and the main-thread
// loop. It starts the activity marked MainLauncher = true as Android does, then reads one command a line from
// standard input and prints the top page after each step. Each step takes one second of the phone's clock.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Cihaz
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The settings point at the server stand-in unless they are given.
            foreach (var (ad, deger) in new[] { ("SELLARA_SUNUCU", "http://127.0.0.1:8088"), ("SELLARA_MEDYA", "http://127.0.0.1:8088/mobil/"), ("SELLARA_SMS", "127.0.0.1") })
                if (Environment.GetEnvironmentVariable(ad) == null) Environment.SetEnvironmentVariable(ad, deger);
            var veri = args.Length > 1 && args[0] == "--veri" ? args[1] : Path.Combine(Environment.CurrentDirectory, "cihaz-veri");
            Directory.CreateDirectory(veri);
            var tr = new CultureInfo("tr-TR");
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = tr;
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = tr;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.GetFullPath(veri));
            Xamarin.Essentials.FileSystem.AppDataDirectory = Path.Combine(Path.GetFullPath(veri), "files");

            var kaynak = Android.App.Application.Context.Resources;
            kaynak.DisplayMetrics = new Android.Util.DisplayMetrics { WidthPixels = 2340, HeightPixels = 1080, Density = 2.75f, ScaledDensity = 2.75f };
            kaynak.Configuration = new Android.Content.Res.Configuration { Orientation = Android.Content.Res.Orientation.Landscape, SmallestScreenWidthDp = 392 };

            var dongu = MainLoop.Install();
            var uygulama = Assembly.Load("SellaRa");
            // An exception that passed through the app's own code stops the app, as on Android; the device's own
            // errors for a command it cannot carry out leave it running.
            bool UygulamaninMi(Exception e) =>
                e != null && (new StackTrace(e).GetFrames().Any(f => f.GetMethod()?.DeclaringType?.Assembly == uygulama) || UygulamaninMi(e.InnerException));
            try
            {
                var tip = uygulama.GetTypes().First(t => t.GetCustomAttribute<Android.App.ActivityAttribute>()?.MainLauncher == true);
                var aktivite = Activator.CreateInstance(tip);
                tip.GetMethod("OnCreate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(aktivite, new object[] { null });
                dongu.RunUntilIdle();
                Console.Write(Ekran.Yaz());
                dongu.Advance(TimeSpan.FromSeconds(1));
                Console.Write(Ekran.Yaz());

                string satir;
                while ((satir = Console.ReadLine()) != null)
                {
                    satir = satir.Trim();
                    if (satir == "" || satir.StartsWith("#")) continue;
                    Console.WriteLine("> " + satir);
                    if (satir == "cikis") break;
                    var sure = 1.0;
                    try
                    {
                        if (!Komut.Calistir(satir, ref sure))
                            break;
                    }
                    catch (Exception e) when (!UygulamaninMi(e)) { Console.WriteLine("!! " + e.Message); }
                    dongu.Advance(TimeSpan.FromSeconds(sure));
                    Console.Write(Ekran.Yaz());
                }
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Console.WriteLine("Uygulama durdu: " + e.GetType().Name + ": " + e.Message);
                Console.Error.WriteLine(e);
            }
            return 0;
        }
    }
}
