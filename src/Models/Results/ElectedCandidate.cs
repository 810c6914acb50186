/*
 * One elected candidate: two ids, name, party letter, a decimal share and an image URL.
 */
namespace EVVEVAN.FV2016.Service.Models.Results
{
    public class ElectedCandidate
    {
        public int CandidateID;
        public int AltingetID;
        public string Name;
        public string PartyLetter;
        public decimal Share;
        public string ImageUrl { get; set; }
    }
}
