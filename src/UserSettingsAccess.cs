/*
 * Holds four permission flags for reading or editing other users' and system settings, all false
 * unless granted in the constructor and fixed after that.
 */
namespace Briraria.Platform.AppSettings
{
    public class UserSettingsAccess : IUserSettingsAccess
    {
        public UserSettingsAccess(bool canReadOtherUser = false, bool canEditOtherUser = false, bool canReadSystem = false, bool canEditSystem = false)
        {
            CanReadOtherUser = canReadOtherUser;
            CanEditOtherUser = canEditOtherUser;
            CanReadSystem = canReadSystem;
            CanEditSystem = canEditSystem;
        }

        public bool CanReadOtherUser { get; }
        public bool CanEditOtherUser { get; }
        public bool CanReadSystem { get; }
        public bool CanEditSystem { get; }
    }
}
