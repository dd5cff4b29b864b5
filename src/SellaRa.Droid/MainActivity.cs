/*
 * The Android launcher activity initialises Xamarin.Essentials, the current-activity plugin,
 * Xamarin.Forms, the popup library and mobile ads. It records the screen size in
 * density-independent units on _App and then loads the shared App. Rotation is handled in-process,
 * where MessagingCenter handlers let pages switch orientation. A canceled activity result revokes
 * the user's license on the server, shows banners again and clears stored credentials.
 */
using System;

using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Telephony;
using Android.Views;

using Plugin.CurrentActivity;
using Xamarin.Forms;
using Rg.Plugins.Popup;
using SellaRa.util;
using Xamarin.Essentials;
using Android.Gms.Ads;
using AndroidX.Core.Content;
using Android.Net;
using Java.Util;
using System.Collections.Generic;
using Plugin.InAppBilling;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;


namespace SellaRa.Droid
{
    [Activity(Label = "JaldeNo Mobil", Icon = "@drawable/icon", Theme = "@style/MainTheme",MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Landscape)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        [Obsolete]
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // LayoutInDisplayCutoutMode exists from API 28; Never keeps window content out of the
            // display cutout area.
            if ((int)Build.VERSION.SdkInt >= 28)
            {
                //Dual Kamera Desteği için
                this.Window.Attributes.LayoutInDisplayCutoutMode = LayoutInDisplayCutoutMode.Never;
            }
            //Gelen Bildirimler için
            Intent i = new Intent(this, typeof(MainActivity));
            i.AddFlags(ActivityFlags.ClearTop);
            // From API 31, Android requires every PendingIntent to declare mutability, so
            // Immutable is added there. UpdateCurrent makes a later intent with request code 1
            // replace the extras of an existing one.
            PendingIntentFlags flags = (Int32)Android.OS.Build.VERSION.SdkInt >= 31 ? PendingIntentFlags.Immutable | PendingIntentFlags.UpdateCurrent : PendingIntentFlags.UpdateCurrent;
            var pending = PendingIntent.GetActivity(this, 1, i, flags, savedInstanceState);
            var broadcast = PendingIntent.GetBroadcast(this, 1, i, flags);

            // Essentials and the current-activity plugin receive this activity before
            // base.OnCreate. Forms.Init follows it and comes before LoadApplication.
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            
            CrossCurrentActivity.Current.Activity = this;
            base.OnCreate(savedInstanceState);

            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            Popup.Init(this, savedInstanceState);

            // Pixels divided by density give dp, and the cast truncates. For example, 2400 px at
            // density 3.0 yields 800.
            _App.ScreenHeight = (int)(Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density);
            _App.ScreenWidth = (int)(Resources.DisplayMetrics.WidthPixels / Resources.DisplayMetrics.Density);
            _App.ScreenDensity = Resources.DisplayMetrics.ScaledDensity;

            MobileAds.Initialize(this);
            Window.SetFlags(WindowManagerFlags.KeepScreenOn, WindowManagerFlags.KeepScreenOn); //açık kalsın
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            LoadApplication(new App());
        }

        /// <summary>
        /// Passes permission results on to Xamarin.Essentials so its pending permission requests
        /// can complete.
        /// </summary>
        internal static void OnRequestPermissionsResult(int requestCode, string[] permissions,Permission[] grantResults)
        {
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        /// <summary>
        /// ConfigurationChanges includes Orientation and ScreenSize, so rotation calls this method
        /// instead of recreating the activity. Every branch calls LockRotation with Landscape.
        /// </summary>
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);

            switch (newConfig.Orientation)
            {
                case Orientation.Landscape:
                    switch (Device.Idiom)
                    {
                        case TargetIdiom.Phone:
                            LockRotation(Orientation.Landscape);
                            break;
                        case TargetIdiom.Tablet:
                            LockRotation(Orientation.Landscape);
                            break;
                    }
                    break;
                case Orientation.Portrait:
                    switch (Device.Idiom)
                    {
                        case TargetIdiom.Phone:
                            LockRotation(Orientation.Landscape);
                            break;
                        case TargetIdiom.Tablet:
                            LockRotation(Orientation.Landscape);
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Whatever the argument, this re-registers two handlers. "Yan" sent by an Anasayfa
        /// switches to landscape, and "Dik" with a string sender switches to portrait.
        /// Unsubscribing first stops repeated configuration changes from stacking duplicate
        /// handlers.
        /// </summary>
        private void LockRotation(Orientation orientation)
        {
            MessagingCenter.Unsubscribe<Anasayfa>(this, "Yan");
            MessagingCenter.Unsubscribe<string>(this, "Dik");
            MessagingCenter.Subscribe<Anasayfa>(this, "Yan", (sender) =>
            {
                RequestedOrientation = ScreenOrientation.Landscape;
            });
            MessagingCenter.Subscribe<string>(this, "Dik", (sender) =>
            {
                RequestedOrientation = ScreenOrientation.Portrait;
            });
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (resultCode == Result.Ok) //ödeme başarılı
            {
            }

            else if (resultCode == Result.Canceled)
            {
                // Revokes the license on the server for the row matching _App.Eposta that still
                // has lisansdurumu='var'. It turns ads back on, clears the token and stamps the
                // current time as yyyy-MM-dd HH:mm. Single quotes in the address are doubled
                // inside the SQL literal, and a null address becomes empty.
                string sonuc = webservis.Destek88Mobil("update mobil_jaldeno_ogrenci set reklam='var', lisansdurumu='yok', lisansiptaldurumu='var', token='', sonuygulamagiristarihi='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "' where eposta='" + (_App.Eposta ?? "").Replace("'", "''") + "' and lisansdurumu='var'");

                Anasayfa.banner_.IsVisible = true;
                Yardim.banner_.IsVisible = true;
                _App.BannerReklamGoster = false;
                _App.ÖdüllüReklamGoster = false;
                _App.GecisReklamGoster = false;
                // Local state mirrors the revocation: the license becomes "yok", and the token and
                // license date are cleared.
                _App._Lisans = "yok";
                _App.TestBaslamaKorumasi = true;
                _App.token = null;
                _App.lisanstarihi = null;

                // Any exception from these control updates is swallowed, so the stored token and
                // license date below are still removed.
                try
                {
                    Anasayfa.banner_.IsVisible = true;
                    Yardim.banner_.IsVisible = true;
                    Yardim.aktivasyon.IsEnabled = true;
                }
                catch
                {
                }

                SecureStorage.Remove("token");
                SecureStorage.Remove("lisans_tarihi");

            }

        }
    }
}
