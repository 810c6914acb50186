/*
 * Reads parties from the Altinget repository and maps them to service Party models with
 * AutoMapper's static Mapper. That Mapper must already have a map for a single party and one for
 * the sequence. If the repository returns null, the service throws a DataNotFoundException and
 * does not return null, so a caller gets either mapped data or an exception.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using EVVEVAN.FV2016.Data.Altinget;
using EVVEVAN.FV2016.Service.Exceptions;
using EVVEVAN.FV2016.Service.Interfaces;
using EVVEVAN.FV2016.Service.Models;

namespace EVVEVAN.FV2016.Service
{
    public class PartyService : IPartyService
    {
        private readonly IAltingetRepository _altingetRepository;

        public PartyService(IAltingetRepository altingetRepository)
        {
            // Checked in the constructor, so a missing repository fails when the service is built
            // and not on its first query.
            if (altingetRepository == null)
                throw new ArgumentNullException("altingetRepository", "altingetRepository may not be null.");

            _altingetRepository = altingetRepository;
        }

        public Party GetPartyById(int id)
        {
            var party = _altingetRepository.GetPartyById(id);

            if (party == null) throw new DataNotFoundException(string.Format("Party with id {0} was not found.", id));

            return Mapper.Map<Data.Altinget.Models.Party, Party>(party);
        }

        public IEnumerable<Party> GetParties()
        {
            var parties = _altingetRepository.GetParties();

            if (parties == null)
                throw new DataNotFoundException("Was unable to retrieve party data.");

            return Mapper.Map<IEnumerable<Data.Altinget.Models.Party>, IEnumerable<Party>>(parties);
        } 

    }
}
