/*
 * Provides candidate data from the injected Altinget repository, which the constructor requires to
 * be non-null. The candidate list is the only result that is sorted by last name and passed
 * through AutoMapper. Lookups by id, answers and independent candidates come straight from the
 * repository.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using EVVEVAN.FV2016.Data.Altinget;
using EVVEVAN.FV2016.Data.Altinget.Models;
using EVVEVAN.FV2016.Service.Interfaces;

namespace EVVEVAN.FV2016.Service
{
    public class CandidateService : ICandidateService
    {
        private readonly IAltingetRepository _altingetRepository;

        public CandidateService(IAltingetRepository altingetRepository)
        {
            if (altingetRepository == null)
                throw new System.ArgumentNullException("altingetRepository", "altingetRepository may not be null");

            _altingetRepository = altingetRepository;
        }

        public IEnumerable<BasicCandidate> GetCandidates()
        {
            // OrderBy runs before mapping, so the mapped sequence keeps last-name order, and
            // candidates with equal last names keep their repository order because OrderBy is
            // stable.
            IEnumerable<BasicCandidate> repositoryCandidates = _altingetRepository.GetCandidates().OrderBy(c => c.LastName);
            return Mapper.Map<IEnumerable<BasicCandidate>>(repositoryCandidates);
        }

        public Candidate GetCandidateById(int id)
        {
            return _altingetRepository.GetCandidateById(id);
        }

        public IEnumerable<Answer> GetCandidateAnswers(int id)
        {
            return _altingetRepository.GetAnswers(id);
        }

        public IEnumerable<BasicCandidate> GetIndependentCandidates()
        {
            return _altingetRepository.GetIndependentCandidates();
        }
    }
}
