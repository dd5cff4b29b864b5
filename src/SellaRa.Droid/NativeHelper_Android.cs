/*
 * Android implementation of INativeHelper, registered for the Xamarin.Forms DependencyService by
 * the assembly attribute; it reads versions from the app assembly and device data from
 * Android.OS.Build.
 */
using SellaRa.Droid;
using System;
using Xamarin.Forms;

[assembly: Dependency(typeof(NativeHelper_Android))]
namespace SellaRa.Droid
{
    public class NativeHelper_Android : INativeHelper
    {
        public string TelefonId { get; set; }

        public string GetAppVersion() => typeof(NativeHelper_Android).Assembly.GetName().Version.ToString(3);
        public string buildNumber() => typeof(NativeHelper_Android).Assembly.GetName().Version.Revision.ToString();
        public string GetOsVersion() => Android.OS.Build.VERSION.Release;
        public string CihazMarka() => Android.OS.Build.Brand;
        public string CihazModel() => Android.OS.Build.Model;

        public string GenerateAppId(bool usingPhoneId = false, string prefix = null, string suffix = null)
        {
            // Uses TelefonId only when asked for and set, else a dashless 32-character GUID; a
            // null prefix or suffix adds nothing.
            var id = usingPhoneId && TelefonId != null ? TelefonId : Guid.NewGuid().ToString("N");
            return prefix + id + suffix;
        }

        public string GetMacAddr() => "02:00:00:00:00:00";
    }
}
