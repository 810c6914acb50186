/*
 * Results for one area of a given type: per-party results and elected candidates, with the result
 * type and the time the result was generated. ResultsService maps banner data into these.
 */
using System;
using System.Collections.Generic;

namespace EVVEVAN.FV2016.Service.Models.Results
{
    public class AreaResult
    {
        public AreaType AreaType { get; set; }
        public string Name { get; set; }
        public int Id { get; set; }
        public ResultType ResultType { get; set; }
        public DateTime ResultGenerated { get; set; }
        public List<PartyResult> Results { get; set; }
        public List<ElectedCandidate> Elected { get; set; } 
    }
}
