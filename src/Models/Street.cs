/*
 * A street name, with the ids of the municipalities linked to it.
 */
using System.Collections.Generic;

namespace EVVEVAN.FV2016.Service.Models
{
    public class Street
    {
        public string Name { get; set; }
        public List<int> MunicipalityIds { get; set; }
    }
}
