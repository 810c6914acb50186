/*
 * Contract for reading from Mimer: priority lists by int id, latest items for a site with optional
 * tags, all sites, and articles by Guid.
 */
using System;
using System.Collections.Generic;
using EVVEVAN.FV2016.Service.Models.Mimer;

namespace EVVEVAN.FV2016.Service.Interfaces
{
    public interface IMimerService
    {
        IEnumerable<MimerListItem> GetPriorityList(int id);

        IEnumerable<MimerListItem> GetLatestForSite(Guid siteId, string[] tags = null);
        
        IEnumerable<MimerSite> GetSites( );

        MimerArticle GetArticle(Guid id);
    }
}
