/*
 * Maps a web CMS page to Mimer content: a path that always starts with a slash, the Mimer article
 * and site Guids, and a set of named list mappings. Each ListMapping subclass fetches its items
 * through IMimerService. AgentList asks for the latest items of a site, optionally by tags,
 * PriorityList fetches a numbered priority list, and CompoundList joins its child lists and drops
 * duplicates. GetCanonicalUrl joins SiteUrl and Path, so SiteUrl must be set before it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EVVEVAN.FV2016.Service.Interfaces;

namespace EVVEVAN.FV2016.Service.Models.Mimer
{
    public class WebCmsToMimerMapping
    {
        public string PostingGuid { get; set; }
        public string Title { get; set; } 

        public string SiteUrl { get; set; }

        public string Path { get; private set; }

        public Guid MimerArticleId { get; set; }

        /// <summary>
        /// The Guid of the Mimer replica containing the articles in question.
        /// </summary>
        public Guid MimerSiteId { get; private set; }

        public string TemplateName { get; set; }

        public IEnumerable<ListMapping> ListMappings { get; set; }
        /// <summary>
        /// Starts as an empty list, so callers can add to it without checking for null.
        /// </summary>
        public List<Dictionary<string, string>> MetaTags = new List<Dictionary<string, string>>();

        public WebCmsToMimerMapping(string path, Guid mimerArticleId, Guid mimerSiteId)
        {
            if (path == null) throw new ArgumentNullException("path");
            // Adds a missing leading slash so that Path joins cleanly after the trimmed SiteUrl;
            // for example "valg/kandidat" becomes "/valg/kandidat".
            if(!path.StartsWith("/"))
                path = string.Format("/{0}", path);

            Path = path;
            MimerSiteId = mimerSiteId;
            MimerArticleId = mimerArticleId;
        }

        public string GetCanonicalUrl()
        {
            if(SiteUrl == null)
                throw new InvalidOperationException("SiteUrl is not defined");

            // Slashes are trimmed from both ends of SiteUrl and Path keeps its leading slash, so a
            // SiteUrl of "site/" with Path "/a" gives "site/a" and no double slash.
            return string.Format("{0}{1}", SiteUrl.Trim(new char[]{'/'}), Path);
        }
    }

    public abstract class ListMapping
    {
        public string WebCmsName { get; set; }

        protected ListMapping(string webCmsName)
        {
            WebCmsName = webCmsName;
        }

        /// <summary>
        /// This parameterless constructor leaves WebCmsName null.
        /// </summary>
        protected ListMapping(){}

        /// <summary>
        /// Each subclass decides which IMimerService call supplies its items.
        /// </summary>
        internal abstract IEnumerable<MimerListItem> GetItems(IMimerService mimerService);
    }

    public class AgentList : ListMapping
    {
        public Guid MimerId { get; set; }
        public string[] Tags { get; set; }

        /// <summary>
        /// Passes null tags, the same value GetLatestForSite gets when tags are left out.
        /// </summary>
        public AgentList(string webCmsName, Guid mimerId) : this(webCmsName, mimerId, null) { }
        public AgentList(string webCmsName, Guid mimerId, string[] tags) : base(webCmsName)
        {
            MimerId = mimerId;
            Tags = tags;
        }

        internal override IEnumerable<MimerListItem> GetItems(IMimerService mimerService)
        {
            return mimerService.GetLatestForSite(MimerId, Tags);
        }
    }

    public class PriorityList : ListMapping
    {
        public int MimerId { get; set; }

        public PriorityList(string webCmsName, int mimerId) : base(webCmsName)
        {
            MimerId = mimerId;
        }

        internal override IEnumerable<MimerListItem> GetItems(IMimerService mimerService)
        {
            return mimerService.GetPriorityList(MimerId);
        }
    }

    public class CompoundList : ListMapping
    {
        /// <summary>
        /// Child mappings, which may themselves be CompoundLists and so nest.
        /// </summary>
        readonly IEnumerable<ListMapping> _lists;
        public CompoundList(string webCmsName, IEnumerable<ListMapping> lists) : base(webCmsName)
        {
            _lists = lists;
        }

        internal override IEnumerable<MimerListItem> GetItems(IMimerService mimerService)
        {
            var finalList = new List<MimerListItem>();

            // Children are queried in the given order and their items are added eagerly, so every
            // child's Mimer call runs before anything is returned.
            foreach (var list in _lists)
            {
                finalList.AddRange(list.GetItems(mimerService));
            }

            // Distinct keeps each item's first occurrence in order and compares items by
            // MimerListItem equality, which is reference equality unless that type overrides
            // Equals and GetHashCode.
            return finalList.Distinct();
        }
    }
}
