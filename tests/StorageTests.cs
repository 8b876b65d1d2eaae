/*
 * Tests the storage side over the host's in-memory database: the caching service's model built
 * from AppSettings rows, the check-ware that runs IAppSettingsChecker instances before a save, and
 * the key-list queries on IAppSettingsContext. Checker records each call and may throw, and
 * SaveAsync runs the check-ware with SaveChangesAsync as the next step, so a throw leaves the rows
 * unsaved. Rows come from TestHost.Row or from Setting, which takes its key from a real type's
 * namespace and name.
 */
using Briraria.Platform.Settings.Abstractions;
using Briraria.Platform.Settings.ProtocolExport;
using Briraria.Platform.Storage.Middleware;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using static Briraria.Platform.AppSettings.Tests.TestHost;

namespace Briraria.Platform.AppSettings.Tests;

public class StorageTests
{
    private const string _export = nameof(ProtocolExportCfg);

    [Fact]
    public async Task CachingService_GroupsRowsOrderedByPropertyWithDistinctInstances()
    {
        using var host = new TestHost();
        // Property b is saved before a, so the order a, b asserted below must come from the
        // caching service and not from insertion.
        host.Db.Add(Row("Cfg", "Default", "b"));
        await host.Db.SaveChangesAsync();
        host.Db.AddRange(Row("Cfg", "Default", "a"), Row("Cfg", "B", "c"), Row("Other", "Default", "a"));
        await host.Db.SaveChangesAsync();

        var model = await host.Services.GetRequiredService<AppSettingsCachingService<AppSettingsContext, AppSettingsContext>>().GetAsync();

        // Three groups: (Cfg, Default), (Cfg, B) and (Other, Default), each keyed by namespace,
        // type name and instance.
        Assert.Equal(3, model.AppSettings.Count);
        Assert.Equal(new[] { "a", "b" }, model.AppSettings[("Ns", "Cfg", "Default")].Select(p => p.Property));
        // Instances is keyed by namespace and type name; Order() is used because the order of
        // instances is not asserted.
        Assert.Equal(new[] { "B", "Default" }, model.Instances[("Ns", "Cfg")].Order());
        Assert.Equal(new[] { "Default" }, model.Instances[("Ns", "Other")]);
    }

    /// <summary>
    /// Records what it is handed for the one type it accepts, and throws when told to.
    /// </summary>
    private class Checker(Type accepts, bool throws = false) : IAppSettingsChecker
    {
        /// <summary>
        /// Property names are sorted, so the asserts do not depend on the order of the change
        /// tracker.
        /// </summary>
        public List<(Type Type, string[] Properties)> Calls { get; } = new();

        /// <summary>
        /// Accepts exactly one type, so only settings of that type reach CheckAsync.
        /// </summary>
        public bool CanCheck(Type type, MutationContext context) => type == accepts;

        public Task CheckAsync(Type type, List<PlatformEntityEntry<IAppSettings>> appSettings, MutationContext context)
        {
            Calls.Add((type, appSettings.Select(p => p.Entity.Property).Order().ToArray()));
            return throws ? throw new InvalidOperationException("refused") : Task.CompletedTask;
        }
    }

    private static TestHost HostWith(params Checker[] checkers)
    {
        return new TestHost(services =>
        {
            foreach (var checker in checkers)
            {
                // configure runs in the TestHost constructor before the module is added, so these
                // checkers are registered first.
                services.AddSingleton<IAppSettingsChecker>(checker);
            }
        });
    }

    private static Task SaveAsync(TestHost host)
    {
        return host.Services.GetRequiredService<AppSettingsCheckWare>().InvokeAsync(new MutationContext(host.Db), _ => host.Db.SaveChangesAsync());
    }

    private static AppSettings Setting(Type type, string property)
    {
        // Value is left null, which none of these checkers objects to.
        return new AppSettings { Namespace = type.Namespace, Typename = type.Name, Instance = "Default", Property = property };
    }

    [Fact]
    public async Task CheckWare_HandsEachCheckerTheChangedSettingsOfItsType()
    {
        var exportChecker = new Checker(typeof(ProtocolExportCfg));
        var smbChecker = new Checker(typeof(SmbCfg));
        using var host = HostWith(exportChecker, smbChecker);
        var changed = Setting(typeof(ProtocolExportCfg), "b");
        host.Db.AddRange(Setting(typeof(ProtocolExportCfg), "a"), changed, Setting(typeof(SmbCfg), "c"));
        // The first save hands the export checker a and b in one call and the SMB checker c in
        // another.
        await SaveAsync(host);
        // Only b is modified, so the second save hands the export checker just b and does not call
        // the SMB checker; the table still holds 3 rows.
        changed.Value = "new";
        await SaveAsync(host);

        Assert.Equal(new[] { (typeof(ProtocolExportCfg), new[] { "a", "b" }), (typeof(ProtocolExportCfg), new[] { "b" }) }, exportChecker.Calls);
        Assert.Equal(new[] { (typeof(SmbCfg), new[] { "c" }) }, smbChecker.Calls);
        Assert.Equal(3, await host.Db.Set<AppSettings>().CountAsync());
    }

    [Fact]
    public async Task CheckWare_AThrowingCheckerStopsTheSave()
    {
        using var host = HostWith(new Checker(typeof(ProtocolExportCfg), throws: true));
        host.Db.Add(Setting(typeof(ProtocolExportCfg), "a"));

        // The checker throws before SaveChangesAsync runs, so the count stays 0.
        await Assert.ThrowsAsync<InvalidOperationException>(() => SaveAsync(host));
        Assert.Equal(0, await host.Db.Set<AppSettings>().CountAsync());
    }

    [Fact]
    public async Task CheckWare_SavesUncheckedWithNoCheckerOrNoChangedSetting()
    {
        // With no checker registered the save goes ahead unchecked.
        using var uncheckedHost = HostWith();
        uncheckedHost.Db.Add(Setting(typeof(ProtocolExportCfg), "a"));
        var checker = new Checker(typeof(ProtocolExportCfg), throws: true);
        using var userSettingHost = HostWith(checker);
        // Only a UserSetting changes, so the throwing checker is never called and the save goes
        // through.
        userSettingHost.Db.Add(new UserSetting { SettingsKey = "k" });

        await SaveAsync(uncheckedHost);
        await SaveAsync(userSettingHost);

        Assert.Equal(1, await uncheckedHost.Db.Set<AppSettings>().CountAsync());
        Assert.Equal(1, await userSettingHost.Db.Set<UserSetting>().CountAsync());
        Assert.Empty(checker.Calls);
    }

    [Fact]
    public async Task QueryableByKeys_GivesTheRowsOfTheGivenKeysOnce()
    {
        using var host = new TestHost();
        var first = Row(_export, "Default", "a");
        var second = Row(_export, "B", "a");
        var user = new UserSetting { SettingsKey = "k" };
        host.Db.AddRange(first, second, Row(_export, "Default", "b"), user, new UserSetting { SettingsKey = "other" });
        await host.Db.SaveChangesAsync();
        IAppSettingsContext context = host.Db;

        // first's key is given twice, yet the asserts expect two rows; (Default, b) shares an
        // instance with first but differs in property, so it is left out.
        var settings = await context.AppSettings_Queryable_By_InstanceAndNamespaceAndPropertyAndTypename(new[] { first.GetPrimaryKeyRecord(), second.GetPrimaryKeyRecord(), first.GetPrimaryKeyRecord() }).ToListAsync();
        // The key record is taken after SaveChangesAsync, when the user's Id has a value, and is
        // also given twice.
        var userSettings = await context.UserSetting_Queryable_By_Id(new[] { user.GetPrimaryKeyRecord(), user.GetPrimaryKeyRecord() }).ToListAsync();

        Assert.Equal(new IAppSettings[] { first, second }.OrderBy(p => p.Instance), settings.OrderBy(p => p.Instance));
        // Assert.Same needs the tracked instance back, as EF Core identity resolution gives for a
        // row this context already tracks.
        Assert.Same(user, Assert.Single(userSettings));
    }

    [Fact]
    public async Task QueryableByKeys_GivesNothingForNoKeysOrNoId()
    {
        using var host = new TestHost();
        host.Db.AddRange(Row(_export, "Default", "a"), new UserSetting { SettingsKey = "k" });
        await host.Db.SaveChangesAsync();
        IAppSettingsContext context = host.Db;

        // An empty key list must give an empty result and not an error, for both tables.
        Assert.Empty(await context.AppSettings_Queryable_By_InstanceAndNamespaceAndPropertyAndTypename(Array.Empty<Storage.EntityFrameworkCore.TvpOperations.KeyRecord<string, string, string, string>>()).ToListAsync());
        Assert.Empty(await context.UserSetting_Queryable_By_Id(Array.Empty<Storage.EntityFrameworkCore.TvpOperations.KeyRecord<long>>()).ToListAsync());
        // A UserSetting with no Id has no key record, so GetPrimaryKeyRecord gives null.
        Assert.Null(new UserSetting().GetPrimaryKeyRecord());
    }
}
