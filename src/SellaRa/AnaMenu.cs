/*
 * Tabbed main menu, shown without a navigation bar, with Anasayfa, Ayarlar and Yardim tabs in that
 * order.
 */
using Xamarin.Forms;

namespace SellaRa
{
    public class AnaMenu : TabbedPage
    {
        public AnaMenu(bool testSonrasi)
        {
            NavigationPage.SetHasNavigationBar(this, false);
            Children.Add(new Anasayfa());
            Children.Add(new Ayarlar());
            Children.Add(new Yardim());
        }
    }
}
