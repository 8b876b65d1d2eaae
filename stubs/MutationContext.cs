// Stand-in for the platform storage middleware: a mutation over an EF Core DbContext and the
// changed entities that its change tracker holds.
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace Briraria.Platform.Storage.Middleware;

public class MutationContext
{
    private readonly DbContext _dbContext;

    public MutationContext(DbContext dbContext)
    {
        _dbContext = dbContext;
    }

    public ChangeTrackerIndex GetChangeTrackerIndex()
    {
        return new ChangeTrackerIndex(_dbContext.ChangeTracker);
    }
}

public class ChangeTrackerIndex
{
    private readonly ChangeTracker _changeTracker;

    public ChangeTrackerIndex(ChangeTracker changeTracker)
    {
        _changeTracker = changeTracker;
    }

    /// <summary>
    /// The added, modified and deleted entities that are a T.
    /// </summary>
    public IEnumerable<PlatformEntityEntry<T>> GetEntityEntries<T>()
    {
        return _changeTracker.Entries()
                             .Where(p => p.State is EntityState.Added or EntityState.Modified or EntityState.Deleted && p.Entity is T)
                             .Select(p => new PlatformEntityEntry<T>((T)p.Entity))
                             .ToList();
    }
}

public class PlatformEntityEntry<T>
{
    public PlatformEntityEntry(T entity)
    {
        Entity = entity;
    }

    public T Entity { get; }
}
