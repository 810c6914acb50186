/*
 * Scores how closely two answer strings agree, as a whole-number percentage. It takes the
 * Euclidean distance between their per-question values and scales it by the largest distance the
 * configured answer range allows.
 */
using System;
using System.Configuration;
using EVVEVAN.FV2016.Service.Helpers;
using EVVEVAN.FV2016.Service.Interfaces;

namespace EVVEVAN.FV2016.Service
{
    public class EuclideanDistanceMethod : IAgreementService
    {
        public int Agreement(string answerA, string answerB)
        {
            var answerRange = int.Parse(ConfigurationManager.AppSettings["CandidateTestMaximumAnswer"]) - int.Parse(ConfigurationManager.AppSettings["CandidateTestMinimumAnswer"]);
            var questionCount = int.Parse(ConfigurationManager.AppSettings["CandidateTestQuestionCount"]);

            int[] valuesA, valuesB;

            // Any conversion failure is rethrown as one ArgumentException. This includes a null
            // string, a wrong length and an out-of-range value.
            try
            {
                valuesA = AgreementHelper.AnswerStringToIntArray(answerA);
                valuesB = AgreementHelper.AnswerStringToIntArray(answerB);
            }
            catch (Exception e)
            {
                throw new ArgumentException("Could not convert answerstring to int array", e);
            }
           
            double distance = 0;
            // The loop can index both arrays up to questionCount because the conversion has
            // already enforced that exact length.
            for (var i = 0; i < questionCount; i++)
            {
                distance += Math.Pow(valuesA[i] - valuesB[i], 2);
            }

            var distanceSqrt = Math.Sqrt(distance);
            // Example with 3 questions and answers from 1 to 5 (range 4), comparing "123" with
            // "321": the squared sum is 8, giving a distance of 2.83. The maximum is sqrt(48) =
            // 6.93, so 100 * (1 - 0.408) rounds to 59. Identical strings give 100.
            var maxDistance = Math.Sqrt(questionCount * Math.Pow(answerRange, 2));

            var maxDistancePercentage = 100d * (1 - (distanceSqrt/maxDistance));
            return (int)Math.Round(maxDistancePercentage, MidpointRounding.AwayFromZero);
        }
    }
}
