/*
 * Converts an answer string into one integer per character. It checks the length against the
 * question count and each value against the answer bounds, all read from application settings on
 * every call.
 */
using System;
using System.Configuration;
using System.Linq;

namespace EVVEVAN.FV2016.Service.Helpers
{
    public class AgreementHelper
    {
        public static int[] AnswerStringToIntArray(string answerString)
        {
            var questionCount = int.Parse(ConfigurationManager.AppSettings["CandidateTestQuestionCount"]);
            var maxAnswer = int.Parse(ConfigurationManager.AppSettings["CandidateTestMaximumAnswer"]);
            var minAnswer = int.Parse(ConfigurationManager.AppSettings["CandidateTestMinimumAnswer"]);

            if (answerString.Length != questionCount)
            {
                throw new ArgumentException("Answerstring length should be " + questionCount);
            }

            int[] ints;
            try
            {
                // Char.GetNumericValue returns -1 for characters that are not numeric. Letters
                // therefore become -1 and are rejected by the range check below whenever the
                // minimum answer is zero or more.
                ints = Array.ConvertAll(answerString.ToCharArray(), c => (int)Char.GetNumericValue(c));
            }
            catch (Exception)
            {
                throw new ArgumentException("Could not convert answerstring to int array", "answerString");
            }
            

            if (ints.Any(i => i > maxAnswer || i < minAnswer))
                throw new ArgumentException(String.Format("Answerstring may only contain values betweeen {0} and {1}", minAnswer, maxAnswer), answerString);

            return ints;
        }

    }
}
