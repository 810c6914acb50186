/*
 * An issue given as a title and its description text.
 */
namespace EVVEVAN.FV2016.Service.Models
{
    public class KeyIssue
    {
        public string Title { get; set; }
        public string Description { get; set; }
    }
}
