/*
 * Contract for scoring how closely two answer strings agree, as an integer.
 */
namespace EVVEVAN.FV2016.Service.Interfaces
{
    public interface IAgreementService
    {
        int Agreement(string answerA, string answerB);
    }
}
