/*
 * Builds a candidate's site-relative page path from the UrlFriendly form of the name followed by
 * the id. A null candidate throws ArgumentNullException.
 */
using System;
using EVVEVAN.FV2016.Service.Models;

namespace EVVEVAN.FV2016.Service.Helpers
{
    public class CandidateHelpers
    {
        public static string GetCandidatePageUrl(BasicCandidate candidate)
        {
            if (candidate == null) throw new ArgumentNullException("candidate");
            return String.Format("/nyheder/politik/valg2016/kandidater/{0}/{1}", candidate.Name.UrlFriendly(), candidate.Id);
        }
    }
}
