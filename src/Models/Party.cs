/*
 * Party data returned by PartyService, mapped from the Altinget party model, with a leader id and
 * a size order.
 */
namespace EVVEVAN.FV2016.Service.Models
{
    public class Party
    {
        public int Id { get; set; } 

        public string Letter { get; set; }

        public string Name { get; set; }

        public int PartyLeaderId { get; set; }

        public int PartySizeOrder { get; set; }
    }
}
