/*
 * Lists past tests from a TestViewModel and opens YapilanUygulamaSonucu modally for the tapped
 * test. The constructor checks the Test collection before binding, and the tap handler clears the
 * selection.
 */
using System;
using SellaRa.Model;
using SellaRa.View;
using SellaRa.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SellaRa.Raporlar
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RaporAnaSayfa : ContentPage
    {
        public RaporAnaSayfa()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            #region ViewModel Çağrıları

            TestViewModel testViewModel = new TestViewModel();
            int testSayisi = testViewModel.Test.Count;

            // An empty Test collection only shows an alert; the page still binds.
            if (testSayisi == 0)
            {
                DisplayAlert("", "Test Bulunamadı!", "Tamam");
            }
            BindingContext = new TestViewModel();

            #endregion
        }

        async void ListView1_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Setting SelectedItem to null below raises this event again with a null item, and
            // this return ends that call.
            if (e.SelectedItem == null)
                return;

            TestModel_ statusData = e.SelectedItem as TestModel_;

            ((ListView)sender).SelectedItem = null;
            // Passes wrong+correct+blank as the total and wrong+correct as answered: 3 wrong, 5
            // correct and 2 blank give 10 and 8. The last four arguments are fixed.
            await Navigation.PushModalAsync(new NavigationPage(new YapilanUygulamaSonucu(statusData.TestTarihi.ToString("dd-MM-yyyy"),
                (statusData.TestAdi), (statusData.YanlisCevapSayisi + statusData.DogruCevapSayisi + statusData.BosCevapSayisi),
                (statusData.YanlisCevapSayisi + statusData.DogruCevapSayisi),
                (statusData.DogruCevapSayisi), (statusData.YanlisCevapSayisi),
                (statusData.BosCevapSayisi), (statusData.ToplamCevapSuresi), (statusData.OrtalamaCevapSuresi), (0), (0), (0), (false))));
        }
    }
}
