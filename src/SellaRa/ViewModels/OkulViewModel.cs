/*
 * Loads the OkulModel records for the given IlceId through GetOkulModels once, at construction,
 * and keeps them as a list sorted by MusteriAdi.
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
    class OkulViewModel
    {
        public List<OkulModel> OkulModels { get; set; }
        public OkulViewModel(string IlceId)
        {
            OkulModels = new OkulModel().GetOkulModels(IlceId).OrderBy(t => t.MusteriAdi).ToList();
        }
    }
}
