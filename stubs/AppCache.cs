// Stand-in for the platform caching base: a service that builds one model from the database and
// keeps it in LazyCache's IAppCache under its service name.
using Briraria.Platform.Storage;
using LazyCache;
using Microsoft.Extensions.DependencyInjection;

namespace Briraria.Platform.AppCache;

public class BaseCachingServiceDependencies
{
    public BaseCachingServiceDependencies(IServiceScopeFactory scopeFactory, IAppCache appCache)
    {
        ScopeFactory = scopeFactory;
        AppCache = appCache;
    }

    public IServiceScopeFactory ScopeFactory { get; }

    public IAppCache AppCache { get; }
}

public abstract class BaseSingleObjectCachingService<TDbContext, TDbContextCaching, TModel>
    where TDbContext : IDbContext
    where TDbContextCaching : IDbContext
{
    private readonly BaseCachingServiceDependencies _deps;

    /// <summary>
    /// The entity interfaces name what the platform watches to drop the model; this stand-in keeps
    /// the model until the cache lets it go.
    /// </summary>
    protected BaseSingleObjectCachingService(BaseCachingServiceDependencies deps, Dictionary<string, (string, bool)> entityInterfaces)
    {
        _deps = deps;
    }

    protected abstract string ServiceName { get; }

    protected abstract Task<TModel> GetFunc(TDbContextCaching dbContext, CancellationToken cancellationToken);

    public Task<TModel> GetAsync(CancellationToken cancellationToken = default)
    {
        return _deps.AppCache.GetOrAddAsync(ServiceName, async () =>
        {
            using var scope = _deps.ScopeFactory.CreateScope();
            return await GetFunc(scope.ServiceProvider.GetRequiredService<TDbContextCaching>(), cancellationToken);
        });
    }
}
