using System.Collections.Generic;

namespace Briraria.Platform.AppSettings;

/// <summary>
/// Snapshot of all stored settings built by the caching service; both dictionaries are exposed
/// read-only and the constructor stores the given collections without copying them.
/// </summary>
public class AppSettingsCachingModel
{
    /// <summary>
    /// Mapping key = (settingType e.q. "Briraria.Opp.Backend.Grid.GridSetting", typename e.q. "GridPassRenewal", instance e.q. "Default"), Value = a list of app settings sorted alphabetically by Property.
    /// </summary>
    public IReadOnlyDictionary<(string, string, string), List<IAppSettings>> AppSettings { get; private set; }

    /// <summary>
    /// Mapping key = (settingType e.q. "Briraria.Opp.Backend.Grid.GridSetting", typename e.q. "GridPassRenewal"), Value = a list of distinct instances.
    /// </summary>
    public IReadOnlyDictionary<(string, string), List<string>> Instances { get; private set; }

    public AppSettingsCachingModel(Dictionary<(string, string, string), List<IAppSettings>> appSettings, IReadOnlyDictionary<(string, string), List<string>> instances)
    {
        // The same dictionary instance is kept, so changes made to it by the caller after
        // construction show through this property.
        AppSettings = appSettings;
        Instances = instances;
    }
}
