/*
 * Question texts plus an Id that is a public field rather than a property.
 */
namespace EVVEVAN.FV2016.Service.Models
{
    public partial class Question
    {
        public int Id;
        public string Title { get; set; }
        public string Text { get; set; }
        public string Info { get; set; }
        public string For { get; set; }
        public string Against { get; set; }
    }
}
