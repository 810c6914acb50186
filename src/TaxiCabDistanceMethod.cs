/*
 * Scores agreement between two answer strings from the summed absolute difference per question,
 * scaled so that 100 means identical answers and 0 means every answer sits at opposite ends of the
 * scale. The scale bounds and the question count come from app settings.
 */
using System;
using System.Configuration;
using EVVEVAN.FV2016.Service.Helpers;
using EVVEVAN.FV2016.Service.Interfaces;

namespace EVVEVAN.FV2016.Service
{
	public class TaxiCabDistanceMethod : IAgreementService
	{
	    public int Agreement(string answerA, string answerB)
	    {
	        var distanceMax = int.Parse(ConfigurationManager.AppSettings["CandidateTestMaximumAnswer"]) 
                - int.Parse(ConfigurationManager.AppSettings["CandidateTestMinimumAnswer"]);
	        var questionCount = int.Parse(ConfigurationManager.AppSettings["CandidateTestQuestionCount"]);
	      
            //convert the strings to intarrays
            int[] intAnswersA;
            int[] intAnswersB;
	        try
	        {
	            intAnswersA = AgreementHelper.AnswerStringToIntArray(answerA);
	            intAnswersB = AgreementHelper.AnswerStringToIntArray(answerB);
	        }
	        catch (Exception ex)
	        {
	            throw new ArgumentException("Could not convert answerstring to int array", ex);
	        }

            //calculate the total deviation
			var totalDeviation = 0d;
	        // Only the first questionCount answers are compared, and each array must hold at least
	        // that many. Example: a scale from 1 to 5 (max distance 4) with 2 questions, answers
	        // 1,5 against 2,5: a deviation of 1 out of 8 gives 87.5, which rounds to 88.
	        for (var i = 0; i < questionCount; i++)
	        {
                totalDeviation += Math.Abs(intAnswersA[i] - intAnswersB[i]);
            }
            //calculate the max deviation
            var deviationMax = questionCount * distanceMax;

            //calculate the percentage
            var percentage = 100 * (1 - (totalDeviation / deviationMax));

            //return the percentage
            return (int)Math.Round(percentage, MidpointRounding.AwayFromZero);
	    }
	}
}
