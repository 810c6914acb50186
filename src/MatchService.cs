/*
 * Loads the question list from the Altinget repository and converts it, through the static
 * AutoMapper configuration, into the service's own Question model. The constructor requires a
 * non-null repository and throws at once without one.
 */
using System.Collections.Generic;
using AutoMapper;
using EVVEVAN.FV2016.Data.Altinget;
using EVVEVAN.FV2016.Data.Altinget.Models;
using EVVEVAN.FV2016.Service.Interfaces;


namespace EVVEVAN.FV2016.Service
{
    public class MatchService : IMatchService
    {
        private readonly IAltingetRepository _altingetRepository;

        public MatchService(IAltingetRepository altingetRepository)
        {
            if (altingetRepository == null)
                throw new System.ArgumentNullException("altingetRepository", "altingetRepository cannot be NULL!");

            _altingetRepository = altingetRepository;
        }

        public IEnumerable<Models.Question> GetQuestions()
        {   
            IEnumerable<Question> repositoryQuestions = _altingetRepository.GetQuestions();
            return Mapper.Map<IEnumerable<Models.Question>>(repositoryQuestions);
        }

    }
}
