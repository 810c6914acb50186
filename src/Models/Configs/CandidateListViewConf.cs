using EVVEVAN.Web.UI.ViewConfig;

namespace EVVEVAN.FV2016.Service.Models.Configs
{
    /// <summary>
    /// List settings whose ItemConfig is created up front, so it is never null on a new instance.
    /// </summary>
    public class CandidateListViewConf : ListViewConf
    {
        public CandidateListItemViewConf ItemConfig = new CandidateListItemViewConf();

        public bool ShowResultHeader { get; set; }

        /// <summary>
        /// Should the listview reference all candidates back to party votes
        /// </summary>
        public bool ShowPartyVotes { get; set; }
    }
}
