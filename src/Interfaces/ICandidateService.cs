/*
 * Contract for reading all candidates, one candidate, a candidate's answers and the independent
 * candidates, using the Altinget data models.
 */
using System.Collections;
using System.Collections.Generic;
using EVVEVAN.FV2016.Data.Altinget.Models;

namespace EVVEVAN.FV2016.Service.Interfaces
{
    public interface ICandidateService
    {
        IEnumerable<BasicCandidate> GetCandidates();
        Candidate GetCandidateById(int id);
        IEnumerable<Answer> GetCandidateAnswers(int id);
        IEnumerable<BasicCandidate> GetIndependentCandidates();
    }
}
