/*
 * CanCheck reports whether a checker handles a settings type in a mutation context. CheckAsync
 * receives that type's setting entries.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Briraria.Platform.Storage.Middleware;

namespace Briraria.Platform.AppSettings;

public interface IAppSettingsChecker
{
    bool CanCheck(Type type, MutationContext context);
    Task CheckAsync(Type type, List<PlatformEntityEntry<IAppSettings>> appSettings, MutationContext context);
}
