/*
 * Contract for looking up constituencies by id or slug and for listing constituencies and greater
 * constituencies.
 */
using System.Collections.Generic;

namespace EVVEVAN.FV2016.Service.Interfaces
{
    public interface IConstituencyService
    {
        Models.Constituency GetConstituency(int constituencyId);
        List<Models.Constituency> GetConstituencies();
        List<Models.GreaterConstituency> GetGreaterConstituencies();
        Models.Constituency GetConstituencyBySlug(string constituencySlug);
    }
}
