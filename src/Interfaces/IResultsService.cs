/*
 * Contract for candidate results in a greater constituency and for banner data computed for a
 * supplied current time.
 */
using System;
using System.Collections.Generic;
using EVVEVAN.FV2016.Service.Models;
using EVVEVAN.FV2016.Service.Models.Results;

namespace EVVEVAN.FV2016.Service.Interfaces
{
    public interface IResultsService
    {
        IEnumerable<CandidateResult> CandidateResultsByGreaterConstituency(int greaterConstituencyId);
        Result GetBannerData(DateTime currentTime);
    }
}
