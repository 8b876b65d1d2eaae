/*
 * Loads all app setting rows from the caching database context without change tracking and builds
 * one model with two lookups. The first lookup groups rows by namespace, typename and instance,
 * with each group sorted by property. The second lists the distinct instances for each namespace
 * and typename. The load function and the entity interface map are handed to the base caching
 * service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Briraria.Platform.AppCache;
using Briraria.Platform.Storage;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace Briraria.Platform.AppSettings;

public class AppSettingsCachingService<TDbContext, TDbContextCaching> : BaseSingleObjectCachingService<TDbContext, TDbContextCaching, AppSettingsCachingModel>
    where TDbContext : IDbContext
    where TDbContextCaching : IDbContext
{
    public AppSettingsCachingService(BaseCachingServiceDependencies deps) : base(deps, _entityInterfaces)
    {
    }

    #region BaseSingleObjectCachingService Overrides

    /// <inheritdoc />
    protected override string ServiceName => "AppSettingsCachingModel";

    protected override async Task<AppSettingsCachingModel> GetFunc(TDbContextCaching dbContext, CancellationToken cancellationToken)
    {
        // The cast throws InvalidCastException unless the caching context also implements
        // IAppSettingsContext.
        var context = (IAppSettingsContext)dbContext;
        var settings = await context.AppSettings.AsNoTracking().ToListAsync(cancellationToken);

        // Rows (A, X, Default, "b") and (A, X, Default, "a") become one key (A, X, Default) with
        // the list [a, b].
        var appSettings = settings.GroupBy(p => (p.Namespace, p.Typename, p.Instance))
                                  .ToDictionary(p => p.Key, p => p.OrderBy(a => a.Property)
                                  .ToList());
        // Instances Default, Default and Test under (A, X) give the list [Default, Test].
        var instances = settings.GroupBy(p => (p.Namespace, p.Typename)).ToDictionary(p => p.Key, p => p.Select(a => a.Instance).Distinct().ToList());

        return new(appSettings, instances);
    }

    #endregion

    static readonly Dictionary<string, (string, bool)> _entityInterfaces = new()
    {
        { nameof(IAppSettings), (null, false) },
    };
}
