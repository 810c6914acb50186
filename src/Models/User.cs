/*
 * A user record holding an id, a name, an avatar and an auth string.
 */
namespace EVVEVAN.FV2016.Service.Models
{
    public class User
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Avatar { get; set; }

        public string Auth { get; set; }
    }
}
