/*
 * A postcode number and name, with the ids of the municipalities linked to it.
 */
using System.Collections.Generic;

namespace EVVEVAN.FV2016.Service.Models
{
    public class PostCode
    {
        public int Number { get; set; }
        public string Name { get; set; }
        public List<int> MunicipalityIds { get; set; }
    }
}
