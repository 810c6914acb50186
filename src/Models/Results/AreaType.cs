/*
 * Kinds of area a result can belong to; Ukendt comes first and is therefore the default value.
 */
namespace EVVEVAN.FV2016.Service.Models.Results
{
    public enum AreaType
    {
        Ukendt,
        Landet,
        Landsdel,
        Storkreds,
        Kreds,
        Afstemningssted
    }
}
