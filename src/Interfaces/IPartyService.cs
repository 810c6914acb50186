/*
 * Contract for fetching one party by id or all parties.
 */
using System.Collections.Generic;
using EVVEVAN.FV2016.Service.Models;

namespace EVVEVAN.FV2016.Service.Interfaces
{
    public interface IPartyService
    {
        Party GetPartyById(int id);

        IEnumerable<Party> GetParties();
    }
}
