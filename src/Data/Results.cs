// Contracts of the FV2016 election-results store (the data layer), as the services call them.
using System;
using System.Collections.Generic;
using EVVEVAN.FV2016.Data.Results.Models.banner;
using EVVEVAN.FV2016.Service.Models.Results;

namespace EVVEVAN.FV2016.Data.Results
{
    /// <summary>
    /// Keyed by the greater constituency's own id, not its AltingetId. In the test data, id 1
    /// returns candidates 1137, 1, 2 and 900, which are the candidates listed under Altinget id 11.
    /// </summary>
    public interface IResultsRepository
    {
        IEnumerable<Models.Candidate> CandidatesByGreaterConstituency(int greaterConstituencyId);
        BannerData GetBannerData();
    }
}

namespace EVVEVAN.FV2016.Data.Results.Models
{
    public class Candidate
    {
        /// <summary>
        /// Holds the candidate's Id from the Altinget models; results rows 1137 and 1 join to
        /// candidates 1137 and 1.
        /// </summary>
        public int AltingetId { get; set; }
        public int Votes { get; set; }
        public int PreviousVotes { get; set; }
        public bool IsElected { get; set; }
        /// <summary>
        /// When this is set, the candidate services report IsElected as false, as the tests expect
        /// for candidate 1137.
        /// </summary>
        public bool IsElectedConfirmed { get; set; }
    }
}

namespace EVVEVAN.FV2016.Data.Results.Models.banner
{
    /// <summary>
    /// In the tests, Election maps to ElectionDay and Results maps to ResultsIn.
    /// </summary>
    public enum BannerMode
    {
        Election,
        Results,
        Elected
    }

    public enum AreaType
    {
        Ukendt,
        Landet,
        Landsdel,
        Storkreds,
        Kreds,
        Afstemningssted
    }

    public class BannerData
    {
        public BannerMode CurrentMode { get; set; }
        /// <summary>
        /// On a 0 to 100 scale; the tests expect 100 for a fully counted election.
        /// </summary>
        public decimal CountedPercent { get; set; }
        public List<Result> Results { get; set; }
        /// <summary>
        /// The results service appends these areas after the Results areas and gives them
        /// ResultType Valgte.
        /// </summary>
        public List<PromotedElected> Elected { get; set; }
    }

    /// <summary>
    /// The result of one area.
    /// </summary>
    public class Result
    {
        public AreaType AreaType { get; set; }
        public string Name { get; set; }
        public ResultType ResultType { get; set; }
        public DateTime ResultGenerated { get; set; }
        /// <summary>
        /// Only a Landet area yields block-split shares. A banner with just a Storkreds area
        /// reports ShareRed 0.
        /// </summary>
        public BlockSplit BlockSplit { get; set; }
        public List<PartyResult> Results { get; set; }
    }

    /// <summary>
    /// The elected candidates of one area.
    /// </summary>
    public class PromotedElected
    {
        public AreaType AreaType { get; set; }
        public string Name { get; set; }
        public List<Candidate> Elected { get; set; }
    }

    public class PartyResult
    {
        public string Letter { get; set; }
        public int Votes { get; set; }
        public int Mandates { get; set; }
        /// <summary>
        /// The full candidate record, so the banner can show the leader's name.
        /// </summary>
        public Altinget.Models.BasicCandidate PartyLeader { get; set; }
    }

    /// <summary>
    /// A different type from Results.Models.Candidate: it carries only what an elected entry shows.
    /// Its id property is spelt AltingetID, not AltingetId.
    /// </summary>
    public class Candidate
    {
        public int AltingetID { get; set; }
        public string Name { get; set; }
        public string PartyLetter { get; set; }
    }
}
