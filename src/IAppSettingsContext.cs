using System.Linq;
using Briraria.Platform.Storage;

namespace Briraria.Platform.AppSettings;

/// <summary>
/// A database context that holds the stored app settings and user settings.
/// </summary>
public interface IAppSettingsContext : IDbContext
{
    IQueryable<IAppSettings> AppSettings { get; }
    IQueryable<IUserSetting> UserSettings { get; }
}
