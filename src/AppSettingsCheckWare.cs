/*
 * Mutation middleware that checks changed app settings before the rest of the pipeline runs. It
 * takes the tracked IAppSettings entries and groups them by the type mapped from their namespace
 * and typename. It then passes each group to every checker that accepts that type, one after
 * another, and only after that calls next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Briraria.Platform.Middleware;
using Briraria.Platform.Storage.Middleware;

namespace Briraria.Platform.AppSettings;

public class AppSettingsCheckWare : IMiddleware<MutationContext>
{
    private readonly IEnumerable<IAppSettingsChecker> _appSettingsCheckers;
    private readonly AppSettingsTypeMappingService _typeMappingService;

    /// <summary>
    /// The checkers are optional; when none are supplied, CheckAsync returns without grouping
    /// anything.
    /// </summary>
    public AppSettingsCheckWare(AppSettingsTypeMappingService typeMappingService, IEnumerable<IAppSettingsChecker> appSettingsCheckers = null)
    {
        _typeMappingService = typeMappingService;
        _appSettingsCheckers = appSettingsCheckers;
    }

    public async Task InvokeAsync(MutationContext context, Delegate<MutationContext> next)
    {
        var appSettings = context.GetChangeTrackerIndex().GetEntityEntries<IAppSettings>();
        // Because the check is awaited before next, an exception from any checker stops next from
        // running.
        await CheckAsync(appSettings, context);
        await next(context);
    }

    private async Task CheckAsync(IEnumerable<PlatformEntityEntry<IAppSettings>> appSettings, MutationContext context)
    {
        if (!appSettings.Any())
        {
            return;
        }

        if (_appSettingsCheckers == null || !_appSettingsCheckers.Any())
        {
            return;
        }

        // Two entries whose namespace and typename map to the same Type form one batch of two, so
        // each checker sees that type once.
        var batches = appSettings
                     .GroupBy(p=>_typeMappingService.GetMappingType(p.Entity.Namespace, p.Entity.Typename))
                     .Select(p=>new {Type=p.Key,AppSettings=p.ToList()}).ToList();
        foreach (var group in batches)
        {
            // A group can be handled by several checkers; each decides for itself through
            // CanCheck.
            foreach (var checker in _appSettingsCheckers)
            {
                if (checker.CanCheck(group.Type, context))
                {
                    await checker.CheckAsync(group.Type, group.AppSettings, context);
                }
            }
        }
    }
}
