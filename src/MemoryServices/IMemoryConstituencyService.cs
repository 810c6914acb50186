/*
 * Contract for in-memory lists of constituencies and greater constituencies, with no lookup by id
 * or slug.
 */
using System.Collections.Generic;
using EVVEVAN.FV2016.Service.Models;

namespace EVVEVAN.FV2016.Service.MemoryServices
{
    public interface IMemoryConstituencyService
    {
        IEnumerable<Constituency> GetConstituencies();
        List<GreaterConstituency> GetGreaterConstituencies();
    }
}
