// The host's part and no more: joins the settings module into a container over an in-memory SQLite
// database, saves settings through the check-ware and prints what the module gives back.
using Briraria.Platform.AppCache;
using Briraria.Platform.AppSettings;
using Briraria.Platform.AppSettings.Abstractions;
using Briraria.Platform.AppSettings.Extensions;
using Briraria.Platform.Settings.ProtocolExport;
using Briraria.Platform.Storage.Middleware;
using LazyCache;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

// The in-memory SQLite database lives only while this connection stays open, so it is opened here
// and handed to the context as an open connection; closing it would drop the tables.
using var connection = new SqliteConnection("DataSource=:memory:");
connection.Open();
// AddAppSettingsServices and AddUserSettingsServices register the module; the host adds the cache,
// the context over the open connection, the caching service with its dependencies, the check-ware
// and the one checker it runs.
using var provider = new ServiceCollection()
    .AddAppSettingsServices()
    .AddUserSettingsServices()
    .AddSingleton<IAppCache>(new CachingService())
    .AddDbContext<AppSettingsContext>(p => p.UseSqlite(connection))
    .AddSingleton<BaseCachingServiceDependencies>()
    .AddSingleton<AppSettingsCachingService<AppSettingsContext, AppSettingsContext>>()
    .AddSingleton<IAppSettingsChecker, NoEmptyValueChecker>()
    .AddSingleton<AppSettingsCheckWare>()
    .BuildServiceProvider();
// The context is resolved from a scope, and EnsureCreated builds the AppSettings and UserSetting
// tables from its model before any row is added.
using var scope = provider.CreateScope();
var db = scope.ServiceProvider.GetRequiredService<AppSettingsContext>();
db.Database.EnsureCreated();

// Namespace, Typename, Instance and Property form the row's key, so two calls with the same
// instance and property would give rows that clash in the context.
AppSettings Setting(string instance, string property, string value) => new()
{
    Namespace = typeof(ProtocolExportCfg).Namespace, Typename = nameof(ProtocolExportCfg), Instance = instance,
    Property = property, Value = value, DataType = AppSettingDataType.String, Timestamp = DateTime.UtcNow
};

// The save itself is the next step of the pipeline, so a checker that throws stops it.
Task SaveAsync(params AppSettings[] settings)
{
    // Adding first puts the settings into the change tracker as Added, which is where the
    // check-ware finds them through the MutationContext.
    db.AddRange(settings);
    return provider.GetRequiredService<AppSettingsCheckWare>().InvokeAsync(new MutationContext(db), _ => db.SaveChangesAsync());
}

// target and daily are kept so that their key records can be looked up after the save.
var target = Setting("Default", "Target", "/export");
var daily = Setting("Daily", "Target", "/export/daily");
// Three rows of ProtocolExportCfg in two instances, Default and Daily, all with values, so the
// checker lets the save through.
await SaveAsync(target, Setting("Default", "Format", "csv"), daily);
// An empty Value makes NoEmptyValueChecker throw, so SaveChangesAsync is never reached for this
// row.
var empty = Setting("Daily", "Format", "");
try
{
    await SaveAsync(empty);
}
catch (InvalidOperationException e)
{
    Console.WriteLine($"Refused: {e.Message}");
    // The refused row would otherwise stay tracked as Added and be saved by any later SaveChanges
    // on this context.
    db.Entry(empty).State = EntityState.Detached;
}

// The model holds the three saved rows only, since the refused row never reached the table.
var model = await provider.GetRequiredService<AppSettingsCachingService<AppSettingsContext, AppSettingsContext>>().GetAsync();
// Each key is namespace, type name and instance; here it prints Default with Format=csv,
// Target=/export and Daily with Target=/export/daily.
foreach (var (key, settings) in model.AppSettings)
{
    Console.WriteLine($"Cached {key.Item2} [{key.Item3}]: {string.Join(", ", settings.Select(p => $"{p.Property}={p.Value}"))}");
}

// Keyed by namespace and type name, so ProtocolExportCfg lists both Daily and Default.
foreach (var (key, instances) in model.Instances)
{
    Console.WriteLine($"Instances of {key.Item2}: {string.Join(", ", instances)}");
}

// The two key records select exactly the Default and Daily Target rows, leaving out Default
// Format.
var found = ((IAppSettingsContext)db).AppSettings_Queryable_By_InstanceAndNamespaceAndPropertyAndTypename(new[] { target.GetPrimaryKeyRecord(), daily.GetPrimaryKeyRecord() });
Console.WriteLine($"Found by key: {string.Join(", ", found.AsEnumerable().Select(p => $"{p.Instance}.{p.Property}={p.Value}"))}");

// SetValueAsync gives the key that a Secret object carries, and GetValueAsync with that key gives
// the password back.
var store = provider.GetRequiredService<ISecretStore>();
var secretKey = await store.SetValueAsync("s3cret");
Console.WriteLine($"Secret kept under \"{secretKey}\", read back: {await store.GetValueAsync(new Secret { Key = secretKey })}");

/// <summary>
/// Refuses a setting of any registered settings type whose Value is empty.
/// </summary>
class NoEmptyValueChecker : IAppSettingsChecker
{
    /// <summary>
    /// Any non-null type is accepted, so every changed settings type reaches CheckAsync.
    /// </summary>
    public bool CanCheck(Type type, MutationContext context) => type != null;

    public Task CheckAsync(Type type, List<PlatformEntityEntry<IAppSettings>> appSettings, MutationContext context)
    {
        // Null and "" both count as empty, and only the first empty setting found is named in the
        // error.
        var empty = appSettings.FirstOrDefault(p => string.IsNullOrEmpty(p.Entity.Value));
        return empty == null ? Task.CompletedTask : throw new InvalidOperationException($"{type.Name}.{empty.Entity.Property} [{empty.Entity.Instance}] has no value.");
    }
}
