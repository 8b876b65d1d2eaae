/*
 * Maps the two setting row types to tables and shows them through IAppSettingsContext as read-only
 * queryables. An AppSettings row is keyed by four strings, so each combination of namespace,
 * instance, type name and property holds one value; a UserSetting row is keyed by its nullable
 * long Id.
 */
#nullable disable

using System;
using System.Linq;
using Microsoft.EntityFrameworkCore;

namespace Briraria.Platform.AppSettings;

/// <summary>
/// The AppSettings and UserSetting tables. AppSettings is keyed by its four locating fields,
/// UserSetting by Id.
/// </summary>
public class AppSettingsContext : DbContext, IAppSettingsContext
{
    public AppSettingsContext(DbContextOptions<AppSettingsContext> options) : base(options)
    {
    }

    /// <summary>
    /// The interface members are implemented explicitly and return Set&lt;T&gt;(), which callers
    /// also use to add and query rows.
    /// </summary>
    IQueryable<IAppSettings> IAppSettingsContext.AppSettings => Set<AppSettings>();

    IQueryable<IUserSetting> IAppSettingsContext.UserSettings => Set<UserSetting>();

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // Tracking two AppSettings with the same four key values makes EF Core throw.
        modelBuilder.Entity<AppSettings>().HasKey(p => new { p.Namespace, p.Instance, p.Typename, p.Property });
        modelBuilder.Entity<UserSetting>().HasKey(p => p.Id);
    }
}

public class AppSettings : IAppSettings
{
    public string Namespace { get; set; }
    public string Instance { get; set; }
    public string Typename { get; set; }
    public string Property { get; set; }
    public string Value { get; set; }
    public AppSettingDataType DataType { get; set; }
    public DateTime Timestamp { get; set; }
}

public class UserSetting : IUserSetting
{
    public long? Id { get; set; }
    public long? UserId { get; set; }
    public string Module { get; set; }
    public string Category { get; set; }
    public string Subcategory { get; set; }
    public string SettingsKey { get; set; }
    public string Value { get; set; }
    public UserSettingDataType? DataType { get; set; }
    public DateTime? TimeStamp { get; set; }
}
