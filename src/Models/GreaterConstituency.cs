/*
 * Extends the partial GreaterConstituency with an id, slug, Altinget id and a constituency list
 * that the constructor starts empty, not null.
 */
using System.Collections.Generic;

namespace EVVEVAN.FV2016.Service.Models
{
    public partial class GreaterConstituency
    {
        public GreaterConstituency()
        {
            Consistences = new List<Constituency>();
        }

        public int Id { get; set; }
        public string Slug { get; set; }
        public int AltingetId { get; set; }

        public List<Constituency> Consistences { get; set; }
    }
}
