/*
 * Holds read and edit permission flags for other users' settings and for system settings.
 */
namespace Briraria.Platform.AppSettings;

public interface IUserSettingsAccess
{
    bool CanReadOtherUser { get; }
    bool CanEditOtherUser { get; }
    bool CanReadSystem { get; }
    bool CanEditSystem { get; }
}
