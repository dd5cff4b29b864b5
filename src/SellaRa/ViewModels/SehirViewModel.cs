/*
 * Loads all SehirModel records through GetSehirModels at construction and keeps them as a list
 * sorted by ilceiladi for views to bind to.
 */
using SellaRa.Model;
using Plugin.InAppBilling;
using SQLite;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Timers;
using Timer = System.Timers.Timer;

namespace SellaRa.ViewModels
{
    class SehirViewModel
    {
        public List<SehirModel> SehirModels { get; set; }
        public SehirViewModel()
        {
            SehirModels = new SehirModel().GetSehirModels().OrderBy(t => t.ilceiladi).ToList();
        }
    }
}
