/*
 * A popup that lists users from a new KullaniciViewModel and lets the person pick one, open the
 * login page or start a new registration. Picking a user passes that user's name and password to
 * Giris.OgrenciBilgisiDogrulaveGiris. Each path that leaves the page closes the popup last.
 */
using SellaRa.login.Giris;
using SellaRa.Model;
using SellaRa.ViewModels;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Connectivity;

namespace SellaRa.login
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class KullaniciEkleDegistir : Rg.Plugins.Popup.Pages.PopupPage
	{
		/// <summary>
		/// Set only by SecilenKullanici from the tapped list item.
		/// </summary>
		Model.KullaniciModel_ _kullaniciModel;
		string _kullaniciadi;
		string _Sifre;
		public KullaniciEkleDegistir()
		{
			InitializeComponent();
			KullaniciListesi.BindingContext =new KullaniciViewModel().Kullanici;
		}
		async void OnClose(object sender, EventArgs e)
		{
			await PopupNavigation.Instance.PopAsync();
		}
		
		[Obsolete]
		async void SecilenKullanici(System.Object sender, Xamarin.Forms.SelectedItemChangedEventArgs e)
		{
			// Clearing the selection below raises this event again with a null item, and this
			// return ends that second call.
			if (e.SelectedItem == null)
				return;
			
			KullaniciModel_ statusData = e.SelectedItem as KullaniciModel_;
			_kullaniciModel = e.SelectedItem as KullaniciModel_;
			_kullaniciadi = statusData.KullaniciAdi ;
			_Sifre = statusData.Sifre;

			bool sonuc;
			Giris.OgrenciBilgisiDogrulaveGiris OgrDogrulaveGir = new Giris.OgrenciBilgisiDogrulaveGiris(out sonuc,_kullaniciadi,_Sifre);

			((ListView)sender).SelectedItem = null;

			await PopupNavigation.Instance.PopAsync();

		}

		async void Click_KullaniciGirisi(System.Object sender, System.EventArgs e)
		{
			await Navigation.PushModalAsync( new Giris.Login(null,null));
			await PopupNavigation.Instance.PopAsync();
		}

		[Obsolete]
		async void Click_YeniKullanici(System.Object sender, System.EventArgs e)
		{
			// When offline, the popup stays open after the alert and no page is pushed.
			if (!CrossConnectivity.Current.IsConnected)
			{
				await DisplayAlert("", "İnternet Bağlantısı Yok!", "Tamam");
				return;
			}
			await Navigation.PushModalAsync(new KaydolOgr(true,null));
			await PopupNavigation.Instance.PopAsync();
		}
	}
}
