// Stand-ins for the Forms plug-ins that JaldeNo Mobil uses, in the real packages' namespaces:
// Xamarin.Essentials, Rg.Plugins.Popup, Plugin.Connectivity, Plugin.InAppBilling (always unpaid),
// Plugin.LocalNotifications, Plugin.InputKit, Plugin.MtAdmob (shows nothing) and FrameTimerX.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        // The device sets it to its own data folder.
        public static string AppDataDirectory { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "files");
    }

    // Kept in a file of the app's data folder, as the key store keeps it on the phone.
    public static class SecureStorage
    {
        /// <summary>
        /// Values are written as plain key=value lines with only URI escaping and no encryption,
        /// unlike Xamarin.Essentials, which keeps them encrypted on the device.
        /// </summary>
        static string Dosya => Path.Combine(FileSystem.AppDataDirectory, ".securestorage");

        static Dictionary<string, string> Oku()
        {
            var d = new Dictionary<string, string>();
            if (File.Exists(Dosya))
                foreach (var satir in File.ReadAllLines(Dosya))
                {
                    var i = satir.IndexOf('=');
                    if (i > 0) d[satir.Substring(0, i)] = Uri.UnescapeDataString(satir.Substring(i + 1));
                }
            return d;
        }

        static void Yaz(Dictionary<string, string> d)
        {
            Directory.CreateDirectory(FileSystem.AppDataDirectory);
            File.WriteAllLines(Dosya, d.Select(k => k.Key + "=" + Uri.EscapeDataString(k.Value)));
        }

        public static Task<string> GetAsync(string key) => Task.FromResult(Oku().TryGetValue(key, out var v) ? v : null);
        public static Task SetAsync(string key, string value) { var d = Oku(); d[key] = value; Yaz(d); return Task.CompletedTask; }
        public static bool Remove(string key) { var d = Oku(); var var = d.Remove(key); Yaz(d); return var; }
    }

    public enum PermissionStatus { Unknown, Denied, Disabled, Granted, Restricted }

    public static class Permissions
    {
        public abstract class BasePermission { }
        public class StorageWrite : BasePermission { }
        public class StorageRead : BasePermission { }

        // The device grants storage, as an Android user answering "Allow".
        public static Task<PermissionStatus> CheckStatusAsync<T>() where T : BasePermission, new() => Task.FromResult(PermissionStatus.Granted);
        public static Task<PermissionStatus> RequestAsync<T>() where T : BasePermission, new() => Task.FromResult(PermissionStatus.Granted);
    }

    public readonly struct DeviceIdiom : IEquatable<DeviceIdiom>
    {
        readonly string ad;
        DeviceIdiom(string ad) { this.ad = ad; }
        public static DeviceIdiom Phone { get; } = new DeviceIdiom("Phone");
        public static DeviceIdiom Tablet { get; } = new DeviceIdiom("Tablet");
        public static DeviceIdiom Desktop { get; } = new DeviceIdiom("Desktop");
        public static DeviceIdiom TV { get; } = new DeviceIdiom("TV");
        public static DeviceIdiom Watch { get; } = new DeviceIdiom("Watch");
        public static DeviceIdiom Unknown { get; } = new DeviceIdiom("Unknown");
        public bool Equals(DeviceIdiom o) => ad == o.ad;
        public override bool Equals(object obj) => obj is DeviceIdiom d && Equals(d);
        public override int GetHashCode() => ad?.GetHashCode() ?? 0;
        public static bool operator ==(DeviceIdiom a, DeviceIdiom b) => a.Equals(b);
        public static bool operator !=(DeviceIdiom a, DeviceIdiom b) => !a.Equals(b);
        public override string ToString() => ad;
    }

    public enum DeviceType { Unknown, Physical, Virtual }
}

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage { }
}

namespace Rg.Plugins.Popup.Services
{
    using Rg.Plugins.Popup.Pages;

    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }
        Task PushAsync(PopupPage page, bool animate = true);
        Task PopAsync(bool animate = true);
    }

    public sealed class PopupNavigation : IPopupNavigation
    {
        readonly List<PopupPage> yigin = new List<PopupPage>();
        public static IPopupNavigation Instance { get; } = new PopupNavigation();
        public IReadOnlyList<PopupPage> PopupStack => yigin;

        public Task PushAsync(PopupPage page, bool animate = true)
        {
            yigin.Add(page);
            page.Parent = Application.Current;
            Application.Goster(page);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Pop only drops the top entry from PopupStack, and the popped page gets no disappearing
        /// call, unlike the plug-in, which takes the popup off the screen and calls its
        /// OnDisappearing.
        /// </summary>
        public Task PopAsync(bool animate = true)
        {
            if (yigin.Count == 0) throw new InvalidOperationException("No Page in PopupStack");
            yigin.RemoveAt(yigin.Count - 1);
            return Task.CompletedTask;
        }
    }
}

// Imported only: the namespace holds one empty type so that it exists.
namespace Rg.Plugins.Popup.Extensions { public static class NavigationExtensions { } }

namespace Plugin.Connectivity
{
    using System.Net.NetworkInformation;

    public sealed class Connectivity
    {
        // The device's airplane mode; without it, the machine's network state.
        public bool UcakModu { get; set; }
        public bool IsConnected => !UcakModu && NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus != OperationalStatus.Down);
    }

    public static class CrossConnectivity
    {
        public static Connectivity Current { get; } = new Connectivity();
    }
}

namespace Plugin.InAppBilling
{
    public enum ItemType { InAppPurchase, Subscription }
    public enum PurchaseState { Unknown, Purchased, Canceled, Refunded, PaymentPending, Pending, Restored, Deferred, Failed, Purchasing, FreeTrial }

    public class InAppBillingProduct
    {
        public string Name { get; set; }
        public string ProductId { get; set; }
        public string LocalizedPrice { get; set; }
    }

    public class InAppBillingPurchase
    {
        public string Id { get; set; }
        public string ProductId { get; set; }
        public bool AutoRenewing { get; set; }
        public PurchaseState State { get; set; }
        public string PurchaseToken { get; set; }
        public DateTime TransactionDateUtc { get; set; }
    }

    // Google Play billing, which this machine does not have: it answers unpaid. No purchases are held,
    // and a purchase attempt gets none; only a test's own call to Satinalinanlar may put one there.
    public sealed class InAppBilling
    {
        public List<InAppBillingPurchase> Satinalinanlar { get; } = new List<InAppBillingPurchase>();
        public Task<bool> ConnectAsync(bool enablePendingPurchases = true) => Task.FromResult(true);
        public Task DisconnectAsync() => Task.CompletedTask;
        public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType) => Task.FromResult<IEnumerable<InAppBillingPurchase>>(Satinalinanlar.ToList());
        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string obfuscatedAccountId = null, string obfuscatedProfileId = null) => Task.FromResult<InAppBillingPurchase>(null);
    }

    public static class CrossInAppBilling
    {
        public static bool IsSupported => true;
        public static InAppBilling Current { get; } = new InAppBilling();
    }
}

namespace Plugin.LocalNotifications
{
    public sealed class LocalNotifications
    {
        // The notifications shown, for the device to print.
        public List<string> Gosterilenler { get; } = new List<string>();
        /// <summary>
        /// The id is ignored, so two Show calls with one id leave two entries, where the plug-in's
        /// second notification replaces the first on the device.
        /// </summary>
        public void Show(string title, string body, int id = 0) { lock (Gosterilenler) Gosterilenler.Add(title + ": " + body); }
        /// <summary>
        /// Does nothing here, so the entry stays in Gosterilenler, whereas the plug-in removes the
        /// notification with that id.
        /// </summary>
        public void Cancel(int id) { }
    }

    public static class CrossLocalNotifications
    {
        public static LocalNotifications Current { get; } = new LocalNotifications();
    }
}

namespace Plugin.InputKit.Shared.Controls
{
    public class SelectionView : View
    {
        IList kaynak;
        int sira = -1;
        public IList ItemsSource { get => kaynak; set { kaynak = value; OnPropertyChanged(); } }
        public int SelectedIndex { get => sira; set => Ata(ref sira, value); }
        public object SelectedItem { get => kaynak != null && sira >= 0 && sira < kaynak.Count ? kaynak[sira] : null; set => SelectedIndex = kaynak?.IndexOf(value) ?? -1; }
    }

    public class AdvancedSlider : View
    {
        double deger;
        public double Value { get => deger; set => Ata(ref deger, value); }
        public double MinValue { get; set; }
        public double MaxValue { get; set; } = 1;
        public double StepValue { get; set; }
        public string ValuePrefix { get; set; }
        public string ValueSuffix { get; set; }
        public string Title { get; set; }
    }
}

namespace MarcTron.Plugin.Controls
{
    // An AdMob banner: this machine has no ad service, so it shows nothing.
    public class MTAdView : View
    {
        public string AdsId { get; set; }
    }
}

namespace Plugin.MtAdmob { public static class CrossMTAdmob { } }

namespace FrameTimerX
{
    public enum TimerType { HourMinuteSecond, MinuteSecond, Second }

    public class FrameTimerEventArgs : EventArgs { }

    // A count-down shown in a frame: ticks once a second on the main loop and raises Stopped at zero.
    public class FrameTimer : Frame
    {
        int kalan;
        bool calisiyor;
        long kusak;
        public int StartingHour { get; set; }
        public int StartingMinute { get; set; }
        public int StartingSecond { get; set; }
        public bool IsCountDown { get; set; }
        public TimerType TimerType { get; set; }
        public int Kalan => kalan;
        public bool Calisiyor => calisiyor;
        public event EventHandler<FrameTimerEventArgs> Stopped;

        public void Start()
        {
            kalan = StartingHour * 3600 + StartingMinute * 60 + StartingSecond;
            calisiyor = true;
            var bu = ++kusak;
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                if (bu != kusak || !calisiyor) return false;
                kalan--;
                OnPropertyChanged(nameof(Kalan));
                if (kalan > 0) return true;
                calisiyor = false;
                Stopped?.Invoke(this, new FrameTimerEventArgs());
                return false;
            });
        }

        public void Stop() { calisiyor = false; kusak++; }
    }
}
