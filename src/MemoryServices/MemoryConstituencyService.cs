/*
 * Builds the constituency list from the geography repository and attaches each constituency's
 * mapped greater constituency, so callers get constituencies with their parent filled in. Greater
 * constituencies are fetched and mapped once per call, then reused for each constituency's lookup.
 */
using System;
using System.Collections.Generic;
using EVVEVAN.FV2016.Data.Altinget;
using System.Linq;
using AutoMapper;
using EVVEVAN.FV2016.Data.Altinget.Models;
using EVVEVAN.FV2016.Service.Models;
using EVVEVAN.FV2016.Data.Politik;
using EVVEVAN.FV2016.Service.Interfaces;

namespace EVVEVAN.FV2016.Service.MemoryServices
{
    public class MemoryConstituencyService : IMemoryConstituencyService
    {
        private readonly IGeographyRepository _geographyRepository;

        public MemoryConstituencyService(IGeographyRepository geographyRepository)
        {
            if (geographyRepository == null)
                throw new ArgumentNullException("geographyRepository", "geographyRepository cannot be null!");

            _geographyRepository = geographyRepository;
        }

        public IEnumerable<Models.Constituency> GetConstituencies()
        {
            var greaterConstituencies = Mapper.Map<List<Models.GreaterConstituency>>(_geographyRepository.GetGreaterConstituencies());
            var repositoryConstituencies = _geographyRepository.GetConstituencies();
            var constituencies = new List<Models.Constituency>();
            foreach (var constituency in repositoryConstituencies)
            {
                var mappedConstituency = Mapper.Map<Models.Constituency>(constituency);
                // Single throws if no greater constituency has this constituency's
                // GreaterConstituencyId, or if two share that id, so either inconsistency in the
                // repository data fails the whole call.
                mappedConstituency.GreaterConstituency = greaterConstituencies.Single(gc => constituency.GreaterConstituencyId == gc.Id);
                constituencies.Add(mappedConstituency);
            }

            return constituencies;
        }

        public List<Models.GreaterConstituency> GetGreaterConstituencies()
        {
            // Each call maps a fresh list from the repository.
            return Mapper.Map<List<Models.GreaterConstituency>>(_geographyRepository.GetGreaterConstituencies());
        }
    }
}
