/*
 * Loads the IlceModel records for the given il through GetIlceModels once, at construction, and
 * keeps them as a list sorted by Ilceadi for views to bind to.
 */
using SellaRa.Model;
using SellaRa.util;
using Plugin.InAppBilling;
using SQLite;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Timers;
using Timer = System.Timers.Timer;

namespace SellaRa.ViewModels
{
    class IlceViewModel
    {
        public List<IlceModel> IlceModels { get; set; }
        public IlceViewModel(string il)
        {
            IlceModels = new IlceModel().GetIlceModels(il).OrderBy(t => t.Ilceadi).ToList();
        }
    }
}
