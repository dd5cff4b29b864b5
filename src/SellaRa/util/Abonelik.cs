/*
 * Manages the in-app subscription licence through CrossInAppBilling and mirrors its state into
 * shared _App flags, static controls on other pages and the web service's student record. Kontrol
 * looks for an auto-renewing subscription and either switches ads off or, unless _App._Lisans is
 * "kart", marks the licence cancelled on the server and switches ads back on. ReferansKontrol
 * grants a one-year licence from a server row and sets _App._Lisans to "kart", which Kontrol then
 * leaves alone. Kayit buys the subscription, stores its token and date on the server and in
 * SecureStorage, and informs the user.
 */
using SellaRa;
using SellaRa.util;
using Plugin.InAppBilling;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SellaRa.util
{
    public class Abonelik 
    {
        public System.Collections.ObjectModel.ObservableCollection<InAppBillingProduct> Items { get; set; } = new System.Collections.ObjectModel.ObservableCollection<InAppBillingProduct>();
        public Abonelik()
        {
            
        }
        /// <summary>
        /// Returns true only when the store reports at least one auto-renewing subscription
        /// purchase; unsupported billing, a failed connection or any exception gives false.
        /// </summary>
        public static async Task<bool> Kontrol()
        {
            var billing = CrossInAppBilling.Current;
            if (!CrossInAppBilling.IsSupported)
                return false;
            try
            {
                // ConnectAsync is awaited before any query; once inside this try, the finally
                // block disconnects on every path, including the early returns.
                var connected = await billing.ConnectAsync(true);
                if (!connected)
                {
                    return false;
                }
                var purchases = await billing.GetPurchasesAsync(ItemType.Subscription);
                //check if there is a subscription purchase
                var valid = purchases?.Any(p => p.AutoRenewing == true);
                // valid is a nullable bool: Any gives true or false, and it is null when purchases
                // is null, in which case .Value throws and the outer catch returns false.
                if (valid.Value)
                {
                    //subscription valid, take action
                    _App.TestBaslamaKorumasi = true;
                    _App.BannerReklamGoster = false;
                    _App.ÖdüllüReklamGoster = false;
                    _App.GecisReklamGoster = false;
                    _App._Lisans = "var";

                    try
                    {
                        // The banners and activation button are static fields of other pages; if
                        // one is not available the access throws and the empty catch skips the
                        // remaining UI updates, while the _App flags above stay set.
                        Anasayfa.banner_.IsVisible = false;
                        Yardim.banner_.IsVisible = false;
                        Yardim.aktivasyon.IsEnabled = false;
                        Yardim.aktivasyon.Text = "Uygulama " + _App.lisanstarihi + " tarihinden itibaren 1 yıl süreyle kullanıma Açılmıştır.";
                    }
                    catch { }

                    return true;
                }
                else {
                    // Referans ile giriş yapılmışsa abonelik iptal edilmemeli.
                    if (_App._Lisans != "kart")
                    {
                        // The update matches only a row for the escaped _App.Eposta whose
                        // lisansdurumu is still 'var', so repeated calls leave an already
                        // cancelled record unchanged.
                        string sonuc = webservis.Destek88Mobil("update mobil_jaldeno_ogrenci set lisansdurumu='yok', lisansiptaldurumu='var', token='', sonuygulamagiristarihi='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "' where eposta='" + SqlKacis.Metin(_App.Eposta) + "' and lisansdurumu='var'");
                        _App.BannerReklamGoster = true;
                        _App.ÖdüllüReklamGoster = true;
                        _App.GecisReklamGoster = true;
                        _App._Lisans = "yok";
                        _App.token = null;
                        try
                        {
                            Anasayfa.banner_.IsVisible = true;
                            Yardim.banner_.IsVisible = true;
                            Yardim.aktivasyon.IsEnabled = true;
                        }
                        catch { }
                    }
                    return false;
                }
                
            }
            catch {
                // Any failure while connecting or querying sets TestBaslamaKorumasi and reports no
                // subscription, leaving the other licence flags as they were.
                _App.TestBaslamaKorumasi = true;
                return false;
            }
            finally
            {
                await billing.DisconnectAsync();
            }
        }

        /// <summary>
        /// Reads the newest row for the current e-mail whose lisansdurumu is not 'yok' and, for any
        /// status other than 'var' or empty, treats the licence as valid for one year from its
        /// date.
        /// </summary>
        public static bool ReferansKontrol() {
            // ORDER BY ogrenciid DESC with LIMIT 1 keeps only the latest record; an empty reply
            // gives one empty string, which fails the s[0] check and falls through to false.
            string[] Sonuc = webservis.Destek88Mobil("select lisansdurumu, lisanslanmatarihi, olusturmatarihi from mobil_jaldeno_ogrenci  where lisansdurumu != 'yok' and eposta='" + SqlKacis.Metin(_App.Eposta) + "' ORDER BY ogrenciid DESC LIMIT 1").Split('\n');
            foreach (string Satir in Sonuc)
            {
                string[] s = Satir.Split('|');
                // A 'var' status or an empty first column grants nothing here; only other statuses
                // reach the date check.
                if (s[0]!= "var" && s[0] != "" )
                {
                    DateTime lisans;
                    try
                    {
                        // The end date is lisanslanmatarihi plus one year, keeping the same day
                        // and time; when that column is empty or not in this exact format,
                        // ParseExact throws and olusturmatarihi is used instead.
                        lisans = DateTime.ParseExact(s[1], "yyyy-MM-dd HH:mm:ss", null).AddYears(1);
                    }
                    catch
                    {
                        // If this parse also fails, the exception is not caught here and leaves
                        // the method.
                        lisans = DateTime.ParseExact(s[2], "yyyy-MM-dd HH:mm:ss", null).AddYears(1);
                    }
                    // Once the year has passed, the status is set to 'yok' for every row with this
                    // e-mail, a short message is shown and false is returned.
                    if (DateTime.Now > lisans)
                    {
                        webservis.Destek88Mobil("update mobil_jaldeno_ogrenci set lisansdurumu='yok' where eposta='" + SqlKacis.Metin(_App.Eposta) + "'");
                        
                        DependencyService.Get<Mesaj.IMessage>().KisaMesaj("Kullanım 1 yılı tamamlamıştır.");
                        return false;
                    }
                    // Setting "kart" stops Kontrol from cancelling the licence when no store
                    // subscription exists.
                    _App._Lisans = "kart";
                    // The label text is updated only when the static control exists; the return
                    // value does not depend on it.
                    if (Yardim.aktivasyon != null)
                    {
                        Yardim.aktivasyon.Text = "JaldeNo Mobil'i " + lisans.ToString() + " tarihine kadar kullanabilirsiniz.";
                    }
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Starts a store purchase of _App.SatinAlmaId and, on success, turns ads off, records the
        /// purchase token and a shifted purchase time on the server and in SecureStorage, may send
        /// an SMS and shows a confirmation; returns true only after all of that completes.
        /// </summary>
        public static async Task<bool> Kayit()
        {
            if (!CrossInAppBilling.IsSupported)
                return false;
            try
            {
                var connected = await CrossInAppBilling.Current.ConnectAsync(true);
                if (!connected)
                {
                    return false;
                }
                var purchase = await CrossInAppBilling.Current.PurchaseAsync(_App.SatinAlmaId, Plugin.InAppBilling.ItemType.Subscription);
                // A null purchase sets TestBaslamaKorumasi and returns false without touching the
                // licence flags or the server record.
                if (purchase==null)
                {
                    _App.TestBaslamaKorumasi = true;
                    return false;
                }
                // UI updates are wrapped so a missing static control does not abort the purchase;
                // flags set before a failing line keep their values.
                try
                {
                    _App._Lisans = "var";
                    _App.TestBaslamaKorumasi = true;
                    _App.BannerReklamGoster = false;
                    _App.ÖdüllüReklamGoster = false;
                    _App.GecisReklamGoster = false;

                    AbonelikTalep.FrmYukleniyor.IsVisible = false;
                    AbonelikTalep.LblYukleniyor.IsVisible = false;
                    Anasayfa.banner_.IsVisible = false;
                    Yardim.aktivasyon.IsEnabled = false;
                    Yardim.banner_.IsVisible = false;


                }
                catch { }


                // Matched by the escaped e-mail, the update sets the status, clears the cancel
                // flag and stores the token and the purchase time plus three hours, e.g. 09:30 UTC
                // is written as 12:30.
                string sonuc = webservis.Destek88Mobil("update mobil_jaldeno_ogrenci set lisansdurumu='var', lisansiptaldurumu='yok', token='" + purchase.PurchaseToken.ToString() + "', lisanslanmatarihi='" + purchase.TransactionDateUtc.AddHours(3).ToString("yyyy-MM-dd HH:mm") + "', sonuygulamagiristarihi='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "' where eposta='" + SqlKacis.Metin(_App.Eposta) + "'");

                // Token and date are saved in SecureStorage and then read back into _App;
                // GetAsync(...).Result blocks the calling thread until each read finishes.
                await Xamarin.Essentials.SecureStorage.SetAsync("token", purchase.PurchaseToken.ToString());
                await Xamarin.Essentials.SecureStorage.SetAsync("lisans_tarihi", purchase.TransactionDateUtc.AddHours(3).ToString());
                _App.token = Xamarin.Essentials.SecureStorage.GetAsync("token").Result;
                _App.lisanstarihi = Xamarin.Essentials.SecureStorage.GetAsync("lisans_tarihi").Result;

                // The message and the label below both show a period from the shifted purchase
                // date to the same date one year later, formatted as day, full month name and
                // year.
                string mesaj = "JaldeNo Mobil'e Tekrar Hoşgeldiniz..\n\nJaldeNo Mobil'i " + purchase.TransactionDateUtc.AddHours(3).ToString("dd MMMM yyyy") + " tarihinden " + purchase.TransactionDateUtc.AddHours(3).AddYears(1).ToString("dd MMMM yyyy") + " tarihine kadar 1 yıl sınırsız kullanabilirsiniz.\n\nDestek Ekibi:\nÖrnekler Bilişim Hizmetleri\nTelefon: 0(000)000 00 00 & 0(000)000 00 01";
                // An SMS is sent only when the default operator setting equals the one value this
                // branch handles; otherwise the user still gets the label text and the toast.
                if (_App.varsayilan_sms_operator == "kobikom")
                {
                    SMS.Kobikom(_App.TelefonNo, mesaj, "JALDENO", _App.kobikomid, _App.kobikomsecret);
                }
                Yardim.aktivasyon.Text = "JaldeNo Mobil'i " + purchase.TransactionDateUtc.AddHours(3).ToString("dd MMMM yyyy") + " tarihinden " + purchase.TransactionDateUtc.AddHours(3).AddYears(1).ToString("dd MMMM yyyy") + " tarihine kadar 1 yıl sınırsız kullanabilirsiniz.";

                DependencyService.Get<Mesaj.IMessage>().UzunMesaj("JaldeNo Mobil Lisansınız Onaylanmıştır!");

                return true;


            }
            catch (Exception Hata) {
                // Any exception after connecting shows a long failure message, writes a system log
                // entry and hides the loading indicators; the finally block then disconnects and
                // the method returns false.
                DependencyService.Get<Mesaj.IMessage>().UzunMesaj("JaldeNo Mobil Abonelik işlemi yapılamadı!");
                LogIslemleri.SistemLog("JaldeNo Mobil Abonelik işlemi yapılamadı!");

                AbonelikTalep.LblYukleniyor.IsVisible = false;
                AbonelikTalep.FrmYukleniyor.IsVisible = false;
            }
            finally
            {
                await CrossInAppBilling.Current.DisconnectAsync();
            }
            return false;

        }
    }
}
