/*
 * Contract for candidate lookups that return service models: by id, all candidates with an
 * omitCache flag, by constituency slug with an optional party id, by greater constituency slug or
 * id, party leaders, and banner candidates grouped as a list of lists.
 */
using System.Collections.Generic;
using EVVEVAN.FV2016.Service.Models;

namespace EVVEVAN.FV2016.Service.Interfaces
{
    public interface ICompositeCandidateService
    {
        Candidate GetCandidate(int id);
        List<BasicCandidate> GetCandidates(bool omitCache = false);
        List<BasicCandidate> GetCandidatesByConstituency(string constituencySlug, int? partyId = null);
        List<List<BasicCandidate>> GetBannerCandidates();
        IEnumerable<BasicCandidate> GetCandidatesByGreaterConstituency(string greaterConstituencySlug);
        IEnumerable<BasicCandidate> GetCandidatesByGreaterConstituency(int greaterConstituencyId);
        IEnumerable<BasicCandidate> GetPartyLeaders();
    }
}
