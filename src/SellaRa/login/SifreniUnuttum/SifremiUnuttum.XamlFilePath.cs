namespace SellaRa.login.SifreniUnuttum
{
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("login\\SifreniUnuttum\\SifremiUnuttum.xaml")]
    public partial class SifremiUnuttum : global::Xamarin.Forms.ContentPage
    {	
    }
}
