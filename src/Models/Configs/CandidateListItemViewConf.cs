/*
 * The constructor presets a compact list row: no image or text, a heading size and image span of
 * 1, an empty link target and relationship, and winners and personal votes off.
 */
namespace EVVEVAN.FV2016.Service.Models.Configs
{
    public class CandidateListItemViewConf : CandidateItemViewConf
    {
        public CandidateListItemViewConf()
        {
            HeadingSize = 1;
            ShowImage = false;
            ImageSpan = 1;
            ShowText = false;
            Target = "";
            LinkRelationship = "";
            ShowWinners = false;
            IsPersonalVotesAvailable = false;
        }
    }
}
