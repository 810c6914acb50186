/*
 * Adds candidate display switches to the item view settings: party name, area, match bar and votes
 * start hidden, the subheadline starts shown, and the letter size starts at Medium.
 */
using EVVEVAN.Web.UI.ViewConfig;

namespace EVVEVAN.FV2016.Service.Models.Configs
{
    public class CandidateItemViewConf : ItemViewConf
    {
        public bool ShowPartyName = false;

        public bool ShowArea = false;
        public bool ShowMatchResultBar = false;

        public bool ShowWinners { get; set; }

        public bool IsPersonalVotesAvailable { get; set; }

        public PartyLetterSize PartyLetterSize = PartyLetterSize.Medium;

        public bool IsPartyLetterHidden { get; set; }

        public bool ShowSubheadline = true;

        public bool ShowVotes = false;
    }
}
