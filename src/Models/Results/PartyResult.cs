/*
 * One party's result in an area: votes, share and mandates with their deviations, plus the party
 * leader. Most of the members are public fields, not properties.
 */
namespace EVVEVAN.FV2016.Service.Models.Results
{
    public class PartyResult
    {
        public int Id;
        public string Name;
        public string Letter;
        public decimal DeviationPercent;
        public decimal SharePercent;
        public int Mandates;
        public int MandateDeviation;
        public int Votes;
        public BasicCandidate PartyLeader { get; set; }
    }
}
