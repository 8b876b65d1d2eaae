/*
 * Tells whether a property info's Value equals the KeepKey marker.
 */
namespace Briraria.Platform.AppSettings.Extensions;

public static class AppSettingsPropertyInfoExtensions
{
    public static bool Keep(this AppSettingsPropertyInfo propertyInfo)
    {
        return propertyInfo.Value == AppSettingsPropertyInfo.KeepKey;
    }

}
