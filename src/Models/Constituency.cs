/*
 * Extends the partial Constituency with a slug and two external ids, and tests whether an instance
 * matches the default one.
 */
namespace EVVEVAN.FV2016.Service.Models
{
    public partial class Constituency
    {
        public string DawaId { get; set; }
        public string Slug { get; set; }
        public int AltingetId { get; set; }

        public bool IsEmpty()
        {
            var empty = Constituency.Empty;

            // DawaId and AltingetId play no part here, so an instance that differs from the
            // default only in them counts as empty.
            if (Id == empty.Id && Name == empty.Name && GreaterConstituency == empty.GreaterConstituency
                && string.Equals(Slug, empty.Slug))
                return true;

            return false;
        }

        public static readonly Constituency Empty = new Constituency();
    }
}
