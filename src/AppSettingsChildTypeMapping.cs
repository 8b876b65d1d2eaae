/*
 * Holds the set of types passed in at construction, exposed read-only as SupportedTypes.
 */
using System;
using System.Collections.Generic;

namespace Briraria.Platform.AppSettings;

public class AppSettingsChildTypeMapping
{
    public HashSet<Type> SupportedTypes { get; }

    public AppSettingsChildTypeMapping(HashSet<Type> types)
    {
        SupportedTypes = types;
    }
}
