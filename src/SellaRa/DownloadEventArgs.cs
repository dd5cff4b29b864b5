/*
 * Event data saying whether a downloaded file was saved.
 */
using System;

namespace SellaRa
{
    public class DownloadEventArgs : EventArgs
    {
        public bool FileSaved { get; }

        public DownloadEventArgs(bool fileSaved)
        {
            FileSaved = fileSaved;
        }
    }
}
