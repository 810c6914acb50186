// Contracts of the FV2016 candidate database (the data layer), as the services call them.
using System;
using System.Collections.Generic;
using EVVEVAN.FV2016.Data.Altinget.Models;

namespace EVVEVAN.FV2016.Data.Altinget
{
    /// <summary>
    /// Read-only source of candidates, parties, answers and test questions. The other stores point
    /// at its records through fields named AltingetId.
    /// </summary>
    public interface IAltingetRepository
    {
        IEnumerable<BasicCandidate> GetCandidates();
        Candidate GetCandidateById(int id);
        IEnumerable<Answer> GetAnswers(int candidateId);
        /// <summary>
        /// Kept apart from GetCandidates. The candidate services present these candidates under
        /// party id 10, as the candidate tests expect.
        /// </summary>
        IEnumerable<BasicCandidate> GetIndependentCandidates();
        Party GetPartyById(int id);
        IEnumerable<Party> GetParties();
        IEnumerable<Question> GetQuestions();
    }
}

namespace EVVEVAN.FV2016.Data.Altinget.Models
{
    public class BasicCandidate
    {
        public int Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string ImageFileName { get; set; }
        public DateTime LastModified { get; set; }
        public int PartyId { get; set; }
        public int ConstituencyId { get; set; }
        /// <summary>
        /// Altinget id of the candidate's greater constituency.
        /// </summary>
        public int? Amtskreds { get; set; }
        public int Spidskandidat { get; set; }
        public int PartyListPriority { get; set; }
        public bool IsPartyLeader { get; set; }
        /// <summary>
        /// One character per test question. The agreement methods accept digits 1 to 5 and throw
        /// ArgumentException for a 6, a non-digit or a string of the wrong length.
        /// </summary>
        public string AnswerString { get; set; }
    }

    /// <summary>
    /// Adds the profile fields to the list fields. The three numbered title and text pairs surface
    /// as the profile's KeyIssues; in the test data the first is titled "Skole".
    /// </summary>
    public class Candidate : BasicCandidate
    {
        public string Url { get; set; }
        public string FirstIssueTitle { get; set; }
        public string FirstIssue { get; set; }
        public string SecondIssueTitle { get; set; }
        public string SecondIssue { get; set; }
        public string ThirdIssueTitle { get; set; }
        public string ThirdIssue { get; set; }
    }

    public class Party
    {
        public int Id { get; set; }
        public string Letter { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Holds a candidate id. In the test data, party 2 has leader 495, who is also one of the
        /// listed candidates.
        /// </summary>
        public int PartyLeaderId { get; set; }
        public int PartySizeOrder { get; set; }
    }

    public class Question
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
    }

    public class Answer
    {
        public int QuestionId { get; set; }
        /// <summary>
        /// Pairs a question id with a candidate's choice. A candidate's answers are fetched one
        /// candidate at a time through GetAnswers.
        /// </summary>
        public int AnswerIndex { get; set; }
    }
}
