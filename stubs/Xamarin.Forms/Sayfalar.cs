// Stand-in for Xamarin.Forms: Application, pages, navigation stacks, modal stack and alerts.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public class Application : Element
    {
        Page anaSayfa;
        internal readonly List<Page> Modallar = new List<Page>();

        public static Application Current { get; set; }
        public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>();

        // The alerts waiting for an answer, newest last; and the platform's hook when a page is shown.
        public static List<Uyari> Uyarilar { get; } = new List<Uyari>();
        public static event Action<Page> Gosterildi;

        public Application() { Current = this; }

        public Page MainPage
        {
            get => anaSayfa;
            set { anaSayfa = value; value.Parent = this; Goster(value); }
        }

        public IReadOnlyList<Page> ModalStack => Modallar;

        internal static void Goster(Page p)
        {
            Gosterildi?.Invoke(p);
            p.Gorundu();
        }

        // The page on top: the newest modal page, else the main page.
        public Page UstSayfa => Modallar.LastOrDefault() ?? anaSayfa;

    }

    public sealed class Uyari
    {
        public string Baslik, Mesaj, Kabul, Iptal;
        internal TaskCompletionSource<bool> Tcs = new TaskCompletionSource<bool>();

        // Answers the alert with the text of one of its buttons.
        public void Cevapla(string dugme)
        {
            if (dugme != Kabul && dugme != Iptal) throw new ArgumentException("Uyarıda böyle bir düğme yok: " + dugme);
            Application.Uyarilar.Remove(this);
            Tcs.SetResult(dugme == Kabul && Kabul != null);
        }
    }

    public interface INavigation
    {
        Task PushAsync(Page page);
        Task PushAsync(Page page, bool animated);
        Task<Page> PopAsync();
        Task<Page> PopAsync(bool animated);
        Task PushModalAsync(Page page);
        Task PushModalAsync(Page page, bool animated);
        Task<Page> PopModalAsync();
        Task<Page> PopModalAsync(bool animated);
    }

    // A page's navigation, found through its parents as in Forms.
    sealed class Gezinti : INavigation
    {
        readonly Page sayfa;
        public Gezinti(Page sayfa) { this.sayfa = sayfa; }

        NavigationPage Yigin()
        {
            for (Element e = sayfa; e != null; e = e.Parent)
                if (e is NavigationPage n) return n;
            throw new InvalidOperationException("PushAsync is not supported globally on Android, please use a NavigationPage.");
        }

        static Application Uygulama => Application.Current;

        public Task PushAsync(Page page) => PushAsync(page, true);
        public Task PushAsync(Page page, bool animated) { Yigin().Ekle(page); return Task.CompletedTask; }
        public Task<Page> PopAsync() => PopAsync(true);
        public Task<Page> PopAsync(bool animated) => Task.FromResult(Yigin().Cikar());

        public Task PushModalAsync(Page page) => PushModalAsync(page, true);
        public Task PushModalAsync(Page page, bool animated)
        {
            Uygulama.Modallar.Add(page);
            page.Parent = Uygulama;
            Application.Goster(page);
            return Task.CompletedTask;
        }

        public Task<Page> PopModalAsync() => PopModalAsync(true);
        public Task<Page> PopModalAsync(bool animated)
        {
            var m = Uygulama.Modallar;
            if (m.Count == 0) throw new InvalidOperationException("PopModalAsync failed because modal stack is currently empty.");
            var p = m[m.Count - 1];
            m.RemoveAt(m.Count - 1);
            p.Kayboldu();
            Uygulama.UstSayfa?.Gorundu();
            return Task.FromResult(p);
        }
    }

    public class Page : VisualElement
    {
        public string Title { get; set; }
        public FileImageSource Icon { get; set; }
        public ImageSource IconImageSource { get; set; }
        public Thickness Padding { get; set; }
        public INavigation Navigation { get; }

        public Page() { Navigation = new Gezinti(this); }

        public Task DisplayAlert(string title, string message, string cancel) => DisplayAlert(title, message, null, cancel);

        /// <summary>
        /// Nothing is shown, and the alert waits in Application.Uyarilar with its task pending
        /// until Cevapla is called, where Forms shows a dialog and completes the task when the user
        /// taps a button.
        /// </summary>
        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            var u = new Uyari { Baslik = title, Mesaj = message, Kabul = accept, Iptal = cancel };
            Application.Uyarilar.Add(u);
            return u.Tcs.Task;
        }

        protected virtual void OnAppearing() { }
        protected virtual void OnDisappearing() { }
        protected virtual bool OnBackButtonPressed() => false;
        public bool SendBackButtonPressed() => OnBackButtonPressed();

        internal virtual void Gorundu() => OnAppearing();
        internal virtual void Kayboldu() => OnDisappearing();
    }

    [ContentProperty("Content")]
    public class ContentPage : Page
    {
        View icerik;
        public View Content { get => icerik; set { icerik = value; if (value != null) value.Parent = this; } }
        public override IEnumerable<Element> Cocuklar => icerik == null ? Enumerable.Empty<Element>() : new Element[] { icerik };
    }

    public class NavigationPage : Page
    {
        internal readonly List<Page> Yigin = new List<Page>();
        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<BindableObject, object> cubuksuz = new System.Runtime.CompilerServices.ConditionalWeakTable<BindableObject, object>();

        public NavigationPage() { }
        public NavigationPage(Page root) { Yigin.Add(root); root.Parent = this; }

        public Page CurrentPage => Yigin.LastOrDefault();
        public override IEnumerable<Element> Cocuklar => Yigin;

        public static void SetHasNavigationBar(BindableObject page, bool value) { if (!value) cubuksuz.AddOrUpdate(page, true); else cubuksuz.Remove(page); }
        public static bool GetHasNavigationBar(BindableObject page) => !cubuksuz.TryGetValue(page, out _);

        /// <summary>
        /// Pushing gives the new page its appearing call but sends no disappearing call to the page
        /// it covers, unlike Forms, whose NavigationPage raises OnDisappearing on the page left
        /// behind.
        /// </summary>
        internal void Ekle(Page p)
        {
            Yigin.Add(p);
            p.Parent = this;
            Application.Goster(p);
        }

        internal Page Cikar()
        {
            if (Yigin.Count < 2) return null;
            var p = Yigin[Yigin.Count - 1];
            Yigin.RemoveAt(Yigin.Count - 1);
            p.Kayboldu();
            CurrentPage.Gorundu();
            return p;
        }

        internal override void Gorundu() { base.Gorundu(); CurrentPage?.Gorundu(); }

        protected override bool OnBackButtonPressed()
        {
            if (CurrentPage != null && CurrentPage.SendBackButtonPressed()) return true;
            return Cikar() != null;
        }
    }

    public abstract class MultiPage<T> : Page where T : Page
    {
        T secili;
        public IList<T> Children { get; }

        protected MultiPage() { Children = new ElementListesi<T>(this); }

        public T CurrentPage
        {
            get => secili ?? Children.FirstOrDefault();
            set
            {
                if (ReferenceEquals(secili, value)) return;
                secili = value;
                OnPropertyChanged();
                value?.Gorundu();
            }
        }

        public override IEnumerable<Element> Cocuklar => Children;
        internal override void Gorundu() { base.Gorundu(); CurrentPage?.Gorundu(); }
        protected override bool OnBackButtonPressed() => CurrentPage?.SendBackButtonPressed() ?? false;
    }

    public class TabbedPage : MultiPage<Page> { }
}
