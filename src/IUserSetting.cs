using System;
using Briraria.Platform.Storage;

namespace Briraria.Platform.AppSettings;

/// <summary>
/// This entity class represents the database table that stores UserSettings. UserSettings are a set of configurable values that can
/// be stored in a central storage and retrieved at runtime. Whenever LIMS is running, these settings are loaded into memory and can
/// be obtained and written as requested by the objects that use them.
/// Most UserSettings are related to a specific user login, but they can also be defined to apply to the complete system
/// independent of a user login. Therefore a UserProfileId of 0 means that the setting applies to the system.
/// The value contained in the Value column in this table is string. Application classes convert this string value as needed.
/// The DataType tells how the string should be converted.
/// </summary>
public interface IUserSetting : IKeyedEntity
{
    /// <summary>
    /// Nullable key, so it may be unset before saving.
    /// </summary>
    long? Id { get; set; }
    /// <summary>
    /// A value of 0 means a system-wide setting rather than one for a user.
    /// </summary>
    long? UserId { get; set; }
    string Module { get; set; }
    string Category { get; set; }
    string Subcategory { get; set; }
    string SettingsKey { get; set; }
    string Value { get; set; }
    /// <summary>
    /// Null here is separate from UserSettingDataType.Null.
    /// </summary>
    UserSettingDataType? DataType { get; set; }
    DateTime? TimeStamp { get; set; }
}
