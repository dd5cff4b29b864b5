// Stand-in for Xamarin.Forms.PlatformConfiguration: the namespaces the files import and iOS's UseSafeArea, ignored on Android.
namespace Xamarin.Forms.PlatformConfiguration
{
    public sealed class Android { }
    public sealed class iOS { }
}

namespace Xamarin.Forms.PlatformConfiguration.AndroidSpecific
{
    public static class Application { }
}

namespace Xamarin.Forms.PlatformConfiguration.iOSSpecific
{
    public static class Page
    {
        /// <summary>
        /// Stores nothing, unlike Forms, which sets UseSafeAreaProperty.
        /// </summary>
        public static void SetUseSafeArea(Xamarin.Forms.BindableObject element, bool value) { }
    }
}
