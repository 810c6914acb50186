/*
 * Shapes for JSON read with Newtonsoft.Json, bound through the JsonProperty names. A list item
 * carries an id, a published flag, text, dates, tags and images. An article adds a body, a quote
 * and the sites it appears on, each with its site info. MimerResultWrapper pairs a status string
 * with a typed payload. List items compare equal by Id alone, so dictionaries and hash sets treat
 * two items with the same id as one.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Newtonsoft.Json;

namespace EVVEVAN.FV2016.Service.Models.Mimer
{
    public class MimerListItem
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("published")]
        public bool Published { get; set; }
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("summary")]
        public string Summary { get; set; }
        [JsonProperty("url")]
        public string Url { get; set; }

        /// <summary>
        /// A non-nullable DateTime, so when start_date is absent from the JSON the value stays
        /// DateTime.MinValue.
        /// </summary>
        [JsonProperty("start_date")]

        public DateTime StartDate { get; set; }
        [JsonProperty("end_date")]

        public DateTime EndDate { get; set; }
        [JsonProperty("tags")]

        public IEnumerable<MimerTag> Tags { get; set; }

        [JsonProperty("images")]
        public IEnumerable<MimerImage> Images { get; set; }

        /// <summary>
        /// Routes through the typed overload, where null or any object that is not a MimerListItem
        /// yields false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as MimerListItem);
        }

        public bool Equals(MimerListItem other)
        {
            if (ReferenceEquals(null, other))
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // Equality rests only on Id, so an article and a plain list item with the same id
            // compare equal, and two null ids also count as equal.
            return object.Equals(other.Id, Id);
        }

        /// <summary>
        /// Matches Equals by hashing Id alone, with 0 for a null id, so equal items share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            return Id == null ? 0 : Id.GetHashCode();
        }
    }
    

    public class MimerArticle : MimerListItem
    {
        [JsonProperty("body")]

        public string Body { get; set; }
        [JsonProperty("quote")]

        public string Quote { get; set; }
        [JsonProperty("sites")]

        public IEnumerable<MimerSite> Sites { get; set; }
    }

    public class MimerImage
    {
        /// <summary>
        /// Image and site ids parse as Guid, unlike the string ids of list items and tags.
        /// </summary>
        [JsonProperty("id")]

        public Guid Id { get; set; }
        [JsonProperty("url")]

        public string Url { get; set; }
        [JsonProperty("mime_type")]

        public string MimeType { get; set; }
        [JsonProperty("title")]

        public string Title { get; set; }
        [JsonProperty("alt_text")]

        public string AltText { get; set; }

    }

    public class MimerResultWrapper<T> where T : class
    {
        public string Status { get; set; }
        public T Data { get; set; }
    }

    public class MimerSite
    {
        [JsonProperty("name")]

        public string Name { get; set; }
        [JsonProperty("id")]

        public Guid Id { get; set; }
        [JsonProperty("title")]

        public string Title { get; set; }
        [JsonProperty("site_info_collection")]

        public MimerSiteInfoCollection SiteInfoCollection { get; set; }

    }

    public class MimerSiteInfoCollection
    {
        [JsonProperty("title")]

        public string Title { get; set; }
        [JsonProperty("body")]

        public string Body { get; set; }
        [JsonProperty("author")]
        public string Author { get; set; }
    }

    public class MimerTag
    {
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("name")]

        public string Name { get; set; }

    }
}
