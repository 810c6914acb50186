/*
 * Contract that supplies the questions as service models.
 */
using System.Collections.Generic;
using EVVEVAN.FV2016.Service.Models;

namespace EVVEVAN.FV2016.Service.Interfaces
{
    public interface IMatchService
    {
        IEnumerable<Question> GetQuestions();
    }
}
