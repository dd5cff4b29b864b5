/*
 * Lookup lists read from the remote Destek88 service. The first gives distinct ilceilid and
 * ilceiladi pairs from the ilce table, the second the ilce rows of one ilceilid, and the third the
 * musteriler rows of one ilceid, so each list's id selects the next list. Each Get method maps
 * reply rows through Satirlar, with column 0 as the id and column 1 as the name. HelperModel is a
 * plain item with a selection flag and a font size.
 */
using SellaRa.util;
using System.Collections.Generic;
using System.Linq;

namespace SellaRa.Model
{
    public class SehirModel
    {
        public string ilceilid { get; set; }
        public string ilceiladi { get; set; }

        public List<SehirModel> GetSehirModels()
        {
            return Satirlar(webservis.Destek88("select distinct ilceilid, ilceiladi from ilce"))
                .Select(s => new SehirModel { ilceilid = s[0], ilceiladi = s[1] }).ToList();
        }

        internal static IEnumerable<string[]> Satirlar(string sonuc)
        {
            // The empty reply and the service's offline marker give no rows. Otherwise rows split
            // on '\n' and columns on '|', so "1|A\n2|B" gives ["1","A"] and ["2","B"].
            if (sonuc == "" || sonuc == "InternetYok")
                return Enumerable.Empty<string[]>();
            return sonuc.Split('\n').Select(satir => satir.Split('|'));
        }
    }

    public class IlceModel
    {
        public string IlceId { get; set; }
        public string Ilceadi { get; set; }

        public List<IlceModel> GetIlceModels(string il)
        {
            return SehirModel.Satirlar(webservis.Destek88("select ilceid, ilceadi from ilce where ilceilid='" + SqlKacis.Metin(il) + "'"))
                .Select(s => new IlceModel { IlceId = s[0], Ilceadi = s[1] }).ToList();
        }
    }

    public class OkulModel
    {
        public string MusteriId { get; set; }
        public string MusteriAdi { get; set; }

        public List<OkulModel> GetOkulModels(string ilceId)
        {
            return SehirModel.Satirlar(webservis.Destek88("select musteriid, musteriadi from musteriler where ilceid='" + SqlKacis.Metin(ilceId) + "'"))
                .Select(s => new OkulModel { MusteriId = s[0], MusteriAdi = s[1] }).ToList();
        }
    }

    public class HelperModel
    {
        public string Name { get; set; }
        public bool IsSelected { get; set; }
        public double fontsize { get; set; }
    }
}
