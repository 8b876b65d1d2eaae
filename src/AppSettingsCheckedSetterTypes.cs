using System;
using LazyCache;

namespace Briraria.Platform.AppSettings;

public class AppSettingsCheckedSetterTypes
{
    private readonly IAppCache _lazyCache;

    public AppSettingsCheckedSetterTypes(IAppCache lazyCache)
    {
        _lazyCache = lazyCache;
    }

    public bool CheckTypeIsValid(Type type, out string errorMessage)
    {
        // Valid types cache an empty string, so a non-empty cached message means the type is
        // invalid. The key ends with the type's full name, so each type is evaluated once per
        // cache entry.
        errorMessage = _lazyCache.GetOrAdd($"{nameof(Briraria)}.{nameof(Platform)}.{nameof(AppSettings)}.{nameof(AppSettingsCheckedSetterTypes)}.{type.FullName}", () =>
        {
            var result = AppSettingsHelper.CheckTypeIsValid(type, out var error);

            if (result)
            {
                return string.Empty;
            }

            return error;
        });

        if (!string.IsNullOrEmpty(errorMessage))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Generic shortcut that forwards typeof(T) to the Type overload.
    /// </summary>
    public bool CheckTypeIsValid<T>(out string errorMessage) where T : class, new()
    {
        return CheckTypeIsValid(typeof(T), out errorMessage);
    }
}
