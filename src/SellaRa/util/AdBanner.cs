/*
 * Declares a Xamarin.Forms view that carries a Size chosen from the six banner formats in Sizes;
 * the view itself only sets an accent background color.
 */
using Xamarin.Forms;
using Plugin.MtAdmob;
using static SellaRa.util.AdBanner;

namespace SellaRa.util
{
    public class AdBanner : Xamarin.Forms.View
    {
        public enum Sizes
        {
            Standardbanner,
            LargeBanner,
            MediumRectangle,
            FullBanner,
            Leaderboard,
            SmartBannerPortrait
        }
        
        public Sizes Size { get; set; }
        public AdBanner()
        {
            BackgroundColor = Color.Accent;
        }
    }
}
