/*
 * Serves constituency lookups from an in-memory constituency service supplied at construction.
 * Single lookups search that service's list directly, the full list is passed through AutoMapper,
 * and greater constituencies are returned unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using EVVEVAN.FV2016.Service.Interfaces;
using EVVEVAN.FV2016.Service.MemoryServices;
using Constituency = EVVEVAN.FV2016.Service.Models.Constituency;

namespace EVVEVAN.FV2016.Service
{
    public class ConstituencyService : IConstituencyService
    {
        private readonly IMemoryConstituencyService _memoryConstituencyService;

        public ConstituencyService(IMemoryConstituencyService memoryConstituencyService)
        {
            if (memoryConstituencyService == null) throw new ArgumentNullException("memoryConstituencyService", "memoryConsitutencyService may not be null");
            _memoryConstituencyService = memoryConstituencyService;
        }

        public Constituency GetConstituency(int constituencyId)
        {
            // This returns null when no Id matches, and the first match when Ids repeat.
            return _memoryConstituencyService.GetConstituencies().FirstOrDefault(c => c.Id == constituencyId);
        }

        public List<Constituency> GetConstituencies()
        {
            // The static AutoMapper Mapper must already have a mapping for the source element type
            // when this is called.
            return Mapper.Map<List<Constituency>>(_memoryConstituencyService.GetConstituencies());
        }

        public List<Models.GreaterConstituency> GetGreaterConstituencies()
        {
            return _memoryConstituencyService.GetGreaterConstituencies();
        }

        public Constituency GetConstituencyBySlug(string constituencySlug)
        {
            // Matching uses exact, case-sensitive equality. Unlike GetConstituency, a miss throws
            // instead of returning null.
            var constituency = _memoryConstituencyService.GetConstituencies().FirstOrDefault(c => c.Slug == constituencySlug);

            if (constituency == null)
            {
                throw new Exception(string.Format("ConstituencyMunicipality with municipalitySlug {0} was not found.", constituencySlug));
            }

            return constituency;
        }
    }
}
