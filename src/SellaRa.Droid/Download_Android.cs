/*
 * Downloads a file from a URL into a folder on the device and reports the outcome through the
 * OnFileDownloaded event. It is registered with Xamarin.Forms DependencyService as the Android
 * IDownloader. DownloadFile runs the transfer synchronously with WebClient. An exception during
 * the transfer is logged and turned into a failure event rather than passed to the caller.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using SellaRa.Droid;
using SellaRa.util;
using EventHandler = System.EventHandler;

[assembly: Xamarin.Forms.Dependency(typeof(Download_Android))]

namespace SellaRa.Droid
{
    public class Download_Android : IDownloader
    {
        /// <summary>
        /// These hold the arguments of the most recent DownloadFile call, and each call overwrites
        /// them.
        /// </summary>
        private string kaydedilecekdosyadi;
        private string dosyaAdi;
        private string folder;

        public event EventHandler<DownloadEventArgs> OnFileDownloaded;
        public string TamYolUrlDosyaAdı = "";
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(0);
        private bool _result = false;

        public void DownloadFile(string url, string dosyaAdi, string folder, string kaydedilecekdosyadi = "")
        {
            var tcs = new TaskCompletionSource<bool>();

            this.kaydedilecekdosyadi = kaydedilecekdosyadi;
            this.dosyaAdi = dosyaAdi;
            this.folder = folder;

            // No separator is added, so url must already end with '/'. A malformed result makes
            // new Uri throw, which the catch below reports as a failure.
            TamYolUrlDosyaAdı = url + dosyaAdi;

            // An empty kaydedilecekdosyadi saves the file under its remote name; otherwise it is
            // saved in folder under kaydedilecekdosyadi.
            if (kaydedilecekdosyadi == "")
            {
                try
                {
                    using (var webClient = new WebClient())
                    {
                        webClient.DownloadFileCompleted += Completed;
                        // Blocks the calling thread until the transfer ends or throws.
                        webClient.DownloadFile(new Uri(TamYolUrlDosyaAdı), folder + "/" + dosyaAdi);
                        // The synchronous DownloadFile does not raise DownloadFileCompleted, so
                        // success is signalled by calling Completed directly once it returns
                        // without throwing.
                        Completed(webClient, new System.ComponentModel.AsyncCompletedEventArgs(null, false, null));

                        tcs.SetResult(_result && File.Exists(folder + "/" + dosyaAdi));
                    }
                }
                catch (Exception hata)
                {
                    LogIslemleri.SistemLog(dosyaAdi + " indirirken hata oluştu!");
                    // Passing the caught exception as Error makes Completed report failure.
                    Completed(this, new System.ComponentModel.AsyncCompletedEventArgs(hata, false, null));
                }
            }
            else
            {
                try
                {
                    using (var webClient = new WebClient())
                    {
                        webClient.DownloadFileCompleted += Completed;
                        webClient.DownloadFile(new Uri(TamYolUrlDosyaAdı), folder + "/" + kaydedilecekdosyadi);
                        Completed(webClient, new System.ComponentModel.AsyncCompletedEventArgs(null, false, null));

                        tcs.SetResult(_result && File.Exists(folder + "/" + dosyaAdi));
                    }
                }
                catch (Exception hata)
                {
                    LogIslemleri.SistemLog(kaydedilecekdosyadi + " indirirken hata oluştu!");
                    Completed(this, new System.ComponentModel.AsyncCompletedEventArgs(hata, false, null));
                }
            }
        }

        /// <summary>
        /// Maps completion to DownloadEventArgs: false when Error is set, true otherwise. Nothing
        /// is raised when no handler is attached.
        /// </summary>
        private void Completed(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                if (OnFileDownloaded != null)
                    OnFileDownloaded(this, new DownloadEventArgs(false));
            }
            else
            {
                if (OnFileDownloaded != null)
                    OnFileDownloaded(this, new DownloadEventArgs(true));
            }
        }
    }
}
