/*
 * Kinds of result an area can report; Nulvalg comes first and is therefore the default.
 */
namespace EVVEVAN.FV2016.Service.Models.Results
{
    public enum ResultType{
        Nulvalg,
        ExitPoll,
        Optælling,
        Prognose,
        Resultat,
        PersonligeStemmer,
        Valgte
    }
}
