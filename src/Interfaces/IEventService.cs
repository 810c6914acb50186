/*
 * Contract for posting a comment under a user name and client IP, returning whether it succeeded.
 */
namespace EVVEVAN.FV2016.Service.Interfaces
{
    public interface IEventService
    {
        bool PostComment(int id, string userName, string comment, string clientIp);
    }
}
