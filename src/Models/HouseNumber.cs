/*
 * Pairs an identifier with a house number, both held as strings.
 */
namespace EVVEVAN.FV2016.Service.Models
{
    public class HouseNumber
    {
        public string Id { get; set; }
        public string Number { get; set; }
    }
}
