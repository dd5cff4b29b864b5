// Stand-in for Mono.Android: Android.App, Android.Content (Res, PM), Android.OS and the namespaces the app only imports.
using System;
using System.IO;

// Imported only: each namespace holds one empty type so that it exists.
namespace Android.Net { public sealed class Uri { } }
namespace Android.Telephony { public sealed class TelephonyManager { } }
namespace Android.Text { public sealed class InputTypes { } }
namespace Java.Util { public sealed class UUID { } }
namespace AndroidX.Core.Content { public sealed class ContextCompat { } }

namespace Java.IO
{
    public class IOException : Exception { public IOException(string message) : base(message) { } }
    public class FileDescriptor { internal string Yol; }
}

namespace Android.Content
{
    using Android.Content.Res;

    public class Context
    {
        public virtual Resources Resources => Android.App.Application.Context.Resources;
        public virtual AssetManager Assets => Android.App.Application.Context.Assets;
    }

    [Flags]
    public enum ActivityFlags { ClearTop = 0x4000000 }

    public class Intent
    {
        public Intent(Context packageContext, Type type) { Tip = type; }
        public Type Tip { get; }
        public ActivityFlags Flags { get; private set; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
    }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }

    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }

    public enum ScreenOrientation { Landscape = 0, Portrait = 1 }
}

namespace Android.Content.Res
{
    using Android.Util;

    public enum Orientation { Undefined = 0, Portrait = 1, Landscape = 2 }

    public enum UiMode { TypeUndefined = 0, TypeNormal = 1, TypeDesk = 2, TypeTelevision = 4 }

    public class Configuration
    {
        public Orientation Orientation { get; set; }
        public int SmallestScreenWidthDp { get; set; }
    }

    public class Resources
    {
        public DisplayMetrics DisplayMetrics { get; set; } = new DisplayMetrics();
        public Configuration Configuration { get; set; } = new Configuration();
    }

    public class AssetFileDescriptor
    {
        public Java.IO.FileDescriptor FileDescriptor { get; internal set; }
        /// <summary>
        /// StartOffset is always 0 and Close does nothing in this stub; in Android the offset
        /// locates the asset inside the APK and Close releases the descriptor.
        /// </summary>
        public long StartOffset => 0;
        public long Length { get; internal set; }
        public void Close() { }
    }

    // The app's Android assets (Assets/ beside the app's assembly, as the APK packs them).
    public class AssetManager
    {
        public string Klasor { get; set; } = Path.Combine(AppContext.BaseDirectory, "Assets");

        public AssetFileDescriptor OpenFd(string fileName)
        {
            var yol = Path.Combine(Klasor, fileName);
            if (!File.Exists(yol)) throw new Java.IO.IOException(fileName);
            return new AssetFileDescriptor { FileDescriptor = new Java.IO.FileDescriptor { Yol = yol }, Length = new FileInfo(yol).Length };
        }
    }
}

namespace Android.OS
{
    public enum BuildVersionCodes { Tiramisu = 33 }

    /// <summary>
    /// These values are fixed, settable defaults in this stub, unlike Android, where they are
    /// read-only and describe the device.
    /// </summary>
    public static class Build
    {
        public static string Manufacturer { get; set; } = "Cihaz";
        public static string Brand { get; set; } = "cihaz";
        public static string Model { get; set; } = "SellaRa Cihaz";
        public static string Device { get; set; } = "cihaz";
        public static string Product { get; set; } = "cihaz";
        public static string Fingerprint { get; set; } = "cihaz/cihaz/cihaz:13/release-keys";

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.Tiramisu;
            public static string Release { get; set; } = "13";
        }
    }

    public class Bundle { }

    public static class Environment
    {
        // The device's data folder, measured on its own disk.
        public static Java.IO.File DataDirectory => new Java.IO.File(Xamarin.Essentials.FileSystem.AppDataDirectory);
    }
}

namespace Java.IO
{
    public class File
    {
        readonly string yol;
        public File(string path) { yol = path; }
        /// <summary>
        /// Reading either size creates the folder in this stub; Java's File returns 0 for a path
        /// that does not exist and creates nothing.
        /// </summary>
        DriveInfo Surucu { get { Directory.CreateDirectory(yol); return new DriveInfo(Path.GetFullPath(yol)); } }
        public long UsableSpace => Surucu.AvailableFreeSpace;
        public long TotalSpace => Surucu.TotalSize;
    }
}

namespace Android.App
{
    using Android.Content;
    using Android.Content.Res;
    using Android.OS;
    using Android.Views;

    public enum Result { Canceled = 0, Ok = -1 }

    public class Activity : Context
    {
        public Window Window { get; } = new Window();
        public Android.Content.PM.ScreenOrientation RequestedOrientation { get; set; }
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
    }

    public class Application : Context
    {
        // The device fills the screen metrics and the assets.
        public static Application Context { get; } = new Application();
        readonly Resources kaynaklar = new Resources();
        readonly AssetManager varliklar = new AssetManager();
        public override Resources Resources => kaynaklar;
        public override AssetManager Assets => varliklar;
    }

    [Flags]
    public enum PendingIntentFlags { UpdateCurrent = 0x8000000, Immutable = 0x4000000 }

    public class PendingIntent
    {
        /// <summary>
        /// Both ignore their arguments and return an empty object in this stub, unlike Android,
        /// whose result later fires the given intent.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags, Bundle options = null) => new PendingIntent();
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent();
    }

    public class UiModeManager
    {
        /// <summary>
        /// Always TypeNormal in this stub, whatever the context, where Android reports the device's
        /// current mode.
        /// </summary>
        public UiMode CurrentModeType => UiMode.TypeNormal;
        public static UiModeManager FromContext(Context context) => new UiModeManager();
    }
}

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags { Fullscreen = 0x400, KeepScreenOn = 0x80 }

    public enum LayoutInDisplayCutoutMode { Default = 0, ShortEdges = 1, Never = 2 }

    public class WindowManagerLayoutParams
    {
        public LayoutInDisplayCutoutMode LayoutInDisplayCutoutMode { get; set; }
    }

    public class Window
    {
        public WindowManagerLayoutParams Attributes { get; } = new WindowManagerLayoutParams();
        public WindowManagerFlags Flags { get; private set; }
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) { Flags = (Flags & ~mask) | (flags & mask); }
        public void AddFlags(WindowManagerFlags flags) { Flags |= flags; }
    }

    // A native view: holds its background and padding, draws nothing.
    public class View
    {
        public object Background { get; private set; }
        public void SetBackground(object background) { Background = background; }
        /// <summary>
        /// Ignored in this stub; Android stores the padding and lays content out inside it.
        /// </summary>
        public void SetPadding(int left, int top, int right, int bottom) { }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }
}
