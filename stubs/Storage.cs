// Stand-in for the platform storage library: the entity marker and the database context that the
// settings module's entities and context use.
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Briraria.Platform.Storage;

/// <summary>
/// Marks an entity that has a key.
/// </summary>
public interface IKeyedEntity
{
}

/// <summary>
/// A database context; an EF Core DbContext satisfies it as it is.
/// </summary>
public interface IDbContext
{
    DatabaseFacade Database { get; }
}
