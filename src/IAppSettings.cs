using System;
using Briraria.Platform.Storage;

namespace Briraria.Platform.AppSettings;

public interface IAppSettings : IKeyedEntity
{
    /// <summary>
    /// The first of the fields that locate a setting: Namespace, Instance, Typename and Property.
    /// </summary>
    string Namespace { get; set; }
    // Class name group for instances of the same class (e.g. “Logbook1”, “Logbook2” -> “Logbook”). May be null.
    string Instance { get; set; }
    // Class name of the application name group (assembly name string)
    string Typename { get; set; }
    // The property name of the object
    string Property { get; set; }
    /// <summary>
    /// Stored as a string and converted according to DataType.
    /// </summary>
    string Value { get; set; }
    AppSettingDataType DataType { get; set; }
    DateTime Timestamp { get; set; }
}
