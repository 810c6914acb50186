/*
 * Holds one answer to a question: its answer index, text and an importance value.
 */
namespace EVVEVAN.FV2016.Service.Models
{
    public class Answer
    {
        public int QuestionId { get; set; }

        public int AnswerIndex { get; set; }

        public string Text { get; set; }

        public int Importance { get; set; }
    }
}
