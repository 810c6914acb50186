/*
 * Adds party details to the image wrap view settings; the three party strings start empty rather
 * than null, and the letter size starts at Medium.
 */
using EVVEVAN.Web.UI.ViewConfig;

namespace EVVEVAN.FV2016.Service.Models.Configs
{
    public class CandidateImageWrapViewConf : ImageWrapViewConf
    {
        public string PartyLetter = string.Empty;

        public string PartyLetterUrlFriendly = string.Empty;

        public string PartyName = string.Empty;

        public PartyLetterSize PartyLetterSize = PartyLetterSize.Medium;

        public bool IsPartyLetterHidden { get; set; }
    }
}
