/*
 * Builds a container and an in-memory SQLite database for each test and defines the sample
 * settings types the tests use. The constructor opens the connection, runs the test's own
 * registrations first, then adds the cache, the module, the context and the caching and check-ware
 * services, and creates the schema. Db comes from a scope that is never disposed, so each host
 * keeps one context for its whole life. Dispose releases the provider and then the connection,
 * which drops the database.
 */
using Briraria.Platform.AppCache;
using Briraria.Platform.AppSettings.Abstractions;
using Briraria.Platform.AppSettings.Extensions;
using LazyCache;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace Briraria.Platform.AppSettings.Tests;

/// <summary>
/// The host's part: the module as AddAppSettingsServices joins it, over an in-memory SQLite database.
/// </summary>
public sealed class TestHost : IDisposable
{
    /// <summary>
    /// The in-memory database lasts as long as this connection is open, and every context of this
    /// host shares it.
    /// </summary>
    private readonly SqliteConnection _connection = new("DataSource=:memory:");

    public TestHost(Action<IServiceCollection> configure = null)
    {
        _connection.Open();
        var services = new ServiceCollection();
        // Runs before the module is added, so a test's registrations precede the module's own.
        configure?.Invoke(services);
        services.AddSingleton<IAppCache>(new CachingService());
        services.AddAppSettingsServices();
        services.AddDbContext<AppSettingsContext>(p => p.UseSqlite(_connection));
        services.AddSingleton<BaseCachingServiceDependencies>();
        services.AddSingleton<AppSettingsCachingService<AppSettingsContext, AppSettingsContext>>();
        services.AddSingleton<AppSettingsCheckWare>();
        Services = services.BuildServiceProvider();
        Db = Services.CreateScope().ServiceProvider.GetRequiredService<AppSettingsContext>();
        Db.Database.EnsureCreated();
    }

    public ServiceProvider Services { get; }

    public AppSettingsContext Db { get; }

    public static AppSettings Row(string typename, string instance, string property, string value = "v")
    {
        // Namespace is always "Ns", so typename, instance and property tell rows apart.
        return new AppSettings { Namespace = "Ns", Typename = typename, Instance = instance, Property = property, Value = value };
    }

    public void Dispose()
    {
        Services.Dispose();
        _connection.Dispose();
    }
}

/// <summary>
/// Level starts at 1, so default(Level), which MailCfg holds unless set, is 0 and not a named
/// member.
/// </summary>
public enum Level { Low = 1, High }

public class MailCfg
{
    public string Host { get; set; }
    public long? Port { get; set; }
    public Level Level { get; set; }
    /// <summary>
    /// MailCfg holds Secret directly, while HolderCfg reaches it one level deeper through MailBox.
    /// </summary>
    public Secret Password { get; set; }
}

public class MailBox
{
    public Secret Password { get; set; }
}

public class HolderCfg
{
    public MailBox Box { get; set; }
}

public class BadCfg
{
    /// <summary>
    /// int is not among the storable types listed in AppSettingsHelper, where long is, which is
    /// what makes BadCfg invalid.
    /// </summary>
    public int Count { get; set; }
}

public class NestedBadCfg
{
    public BadCfg Child { get; set; }
}
