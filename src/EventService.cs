/*
 * Posts a comment to an event. It first creates a user through the API wrapper and then sends the
 * content with that user's auth key.
 */
using EVVEVAN.FV2016.Service.Interfaces;
using EVVEVAN.FV2016.Service.Models;

namespace EVVEVAN.FV2016.Service
{
    public class EventService : IEventService
    {
        private readonly IApiMethodsWrapper _apiMethodsWrapper;

        public EventService(IApiMethodsWrapper apiMethodsWrapper)
        {
            _apiMethodsWrapper = apiMethodsWrapper;
        }

        public bool PostComment(int id, string userName, string comment, string clientIp)
        {
            var user = _apiMethodsWrapper.CreateUser(id, userName, clientIp);
            
            // The user is created before this check, so an empty comment still makes an API call
            // but returns false.
            if (string.IsNullOrEmpty(comment))
                return false;

            _apiMethodsWrapper.PostContent(id, userName, user.Auth, comment);
            return true;
        }
    }
}
