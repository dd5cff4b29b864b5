/*
 * Declares a call that downloads a URL into a folder, plus an event raised afterwards.
 */
using System;

namespace SellaRa
{
    public interface IDownloader
    {
        void DownloadFile(string url, string dosyaAdi, string folder, string kaydedilecekdosyadi = "");
        event EventHandler<DownloadEventArgs> OnFileDownloaded;
    }
}
