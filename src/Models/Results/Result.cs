/*
 * Bundles election state, counted percent as a decimal, integer red and blue shares, per-area
 * results and a result type.
 */
using System.Collections.Generic;

namespace EVVEVAN.FV2016.Service.Models.Results
{
    public class Result
    {
        public ElectionState ElectionState { get; set; }
        public decimal CountedPercent { get; set; }
        public int ShareRed { get; set; }
        public int ShareBlue { get; set; }
        public List<AreaResult> Results { get; set; }
        public ResultType ResultType { get; set; }
    }
}
