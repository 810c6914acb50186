/*
 * Contract for creating a user for an id, user name and client IP, and for posting content under a
 * user name and auth key.
 */
using EVVEVAN.FV2016.Service.Models;
using Comment = EVVEVAN.FV2016.Service.Models.Comment;

namespace EVVEVAN.FV2016.Service.Interfaces
{
    public interface IApiMethodsWrapper
    {
        User CreateUser(int eventId, string userName, string clientIp);
	    Comment PostContent(int id, string userName, string authKey, string content);
    }
}
