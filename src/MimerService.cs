/*
 * Reads JSON resources from the Mimer REST API. Each public method appends a resource path to the
 * root URI's path, fetches and deserializes a MimerResultWrapper through GetMimerResultWrapper,
 * and returns its Data. A missing resource arrives as a null wrapper: the list methods turn it
 * into an empty sequence, while GetSites and GetArticle throw CmsResourceNotFoundException again.
 * Each fetch time is written to debug output.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using EVVEVAN.FV2016.Service.Extensions;
using EVVEVAN.FV2016.Service.Interfaces;
using EVVEVAN.FV2016.Service.Models.Mimer;
using EVVEVAN.WCMS.Web.Mvc.IO;
using EVVEVAN.WCMS.Web.Mvc.IO.Contract;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace EVVEVAN.FV2016.Service
{
    public class MimerService : IMimerService
    {
        private readonly IJsonStreamProvider _jsonStreamProvider;
        private readonly Uri _apiRootUri;

        public MimerService(IJsonStreamProvider jsonStreamProvider, Uri apiRootUri)
        {
            _jsonStreamProvider = jsonStreamProvider;
            _apiRootUri = apiRootUri;
        }

        /// <summary>
        /// Get Priority List liste
        /// </summary>
        public IEnumerable<MimerListItem> GetPriorityList(int id)
        {
            #region Mimer REST

                // Appending to LocalPath keeps any path already on the root URI, so root path
                // "/api" with id 5 gives "/api/priority-list/5.json".
                var uriBuilder = new UriBuilder(_apiRootUri)
                {
                    Path = _apiRootUri.LocalPath + string.Format("/priority-list/{0}.json", id)
                };

                var resultWrapper = GetMimerResultWrapper<IEnumerable<MimerListItem>>(uriBuilder.Uri);

                if (resultWrapper == null)
                    return Enumerable.Empty<MimerListItem>();
               
               return resultWrapper.Data;
              
            #endregion
        }

        public IEnumerable<MimerListItem> GetLatestForSite(Guid siteId, string[] tags = null)
        {
            #region Mimer REST
            
                var uriBuilder = new UriBuilder(_apiRootUri)
                {
                    Path = _apiRootUri.LocalPath + string.Format("/site/{0}/latest.json", siteId)
                };

                if (tags != null && tags.Any())
                    uriBuilder.Query = "tags[]=" + string.Join("&tags[]=", tags);

                var resultWrapper = GetMimerResultWrapper<IEnumerable<MimerListItem>>(uriBuilder.Uri);

                if (resultWrapper == null)
                    return Enumerable.Empty<MimerListItem>();

                return resultWrapper.Data;

            #endregion
        }

        public IEnumerable<MimerSite> GetSites()
        {
            var uriBuilder = new UriBuilder(_apiRootUri)
            {
                Path = _apiRootUri.LocalPath + "/sites.json"
            };

            var resultWrapper = GetMimerResultWrapper<IEnumerable<MimerSite>>(uriBuilder.Uri);

            if (resultWrapper == null)
                throw new CmsResourceNotFoundException();

            return resultWrapper.Data;
        }

        public MimerArticle GetArticle(Guid id)
        {
            var uriBuilder = new UriBuilder(_apiRootUri)
            {
                Path = _apiRootUri.LocalPath + string.Format("/article/{0}.json", id)
            };

            var resultWrapper = GetMimerResultWrapper<MimerArticle>(uriBuilder.Uri);

            if (resultWrapper == null)
                throw new CmsResourceNotFoundException();

            return resultWrapper.Data;
        }

        private MimerResultWrapper<T> GetMimerResultWrapper<T>(Uri uri)
            where T : class
        {
            // Stays null only when the provider throws CmsResourceNotFoundException, the one
            // exception caught here; any other failure propagates to the caller.
            MimerResultWrapper<T> resultWrapper = null;
            var clock = new Stopwatch();
            clock.Start();
            try
            {
                // Get disposes the provider's stream once it has been read, through the
                // StreamReader's using block.
                resultWrapper = Get<MimerResultWrapper<T>>(_jsonStreamProvider.GetStream(uri.ToString()));
                clock.Stop();
                Debug.WriteLine("[OK] [Application Time] {0,-6} [URL] {1}", clock.ElapsedMilliseconds, uri.ToString());
            }
            catch (CmsResourceNotFoundException)
            {
                clock.Stop();
                // Failure lines start with [!!] and success lines with [OK]; both show elapsed
                // milliseconds left-aligned in six characters.
                Debug.WriteLine("[!!] {0,-6} {1}", clock.ElapsedMilliseconds, uri.ToString());
            }

            return resultWrapper;
        }

        private T Get<T>(Stream stream)
        {
            // A new serializer is built on each call. Type names in the JSON are not used to pick
            // types, and ISO 8601 date strings are read through IsoDateTimeConverter.
            var jsonSerializer = new JsonSerializer { TypeNameHandling = TypeNameHandling.None };
            jsonSerializer.Converters.Add(new IsoDateTimeConverter());

            using (var streamReader = new StreamReader(stream, Encoding.UTF8))
            {
                using (var textReader = new JsonTextReader(streamReader))
                {
                    return jsonSerializer.Deserialize<T>(textReader);
                }
            }
        }
    }
}
