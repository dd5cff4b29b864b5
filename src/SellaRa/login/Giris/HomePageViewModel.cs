/*
 * An empty view model class with no members.
 */
namespace SellaRa.login.Giris
{
    public class HomePageViewModel
    {
    }
}
