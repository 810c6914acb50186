/*
 * Election phases that ResultsService.GetBannerData chooses between, based on the time and the
 * banner mode.
 */
namespace EVVEVAN.FV2016.Service.Models
{
    public enum ElectionState
    {
        PreElection,
        ElectionDay,
        ResultsIn,
        ElectedCandidatesIn,
        ElectionClosed
    }
}
