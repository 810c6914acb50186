/*
 * A static registry that maps a path to its mapping, held in one shared dictionary.
 */
using System;
using System.Collections.Generic;


namespace EVVEVAN.FV2016.Service.Models.Mimer
{
    public static class WebCmsToMimerMappingCollection
    {
        public static IDictionary<string, WebCmsToMimerMapping> Mappings = new Dictionary<string, WebCmsToMimerMapping>();

        public static WebCmsToMimerMapping FindMapping(string articleUrl)
        {
            // Uses the indexer, so an unregistered url throws KeyNotFoundException rather than
            // returning null.
            return Mappings[articleUrl];
        }

        public static void RegisterMappings(WebCmsToMimerMapping mapping)
        {
            // Refuses a second mapping for a path that is already held; keys compare with the
            // default case-sensitive string comparer.
            if (Mappings.ContainsKey(mapping.Path)) throw new InvalidOperationException("Mapping for path " + mapping.Path + " already exists");
            Mappings.Add(mapping.Path, mapping);
        }
    }
}
