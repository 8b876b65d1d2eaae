/*
 * Tests what AddAppSettingsServices and AddUserSettingsServices put in the container. The module
 * maps five platform settings types and two child types by namespace and simple name, gives a
 * SampleSecretStore and a dummy IAppSettingsService, and its user-settings access denies all four
 * rights. A registration made before either extension must survive it. The dummy service must
 * accept writes and answer reads with defaults and empty lists.
 */
using Briraria.Platform.AppSettings.Abstractions;
using Briraria.Platform.AppSettings.Extensions;
using Briraria.Platform.Settings.Abstractions;
using Briraria.Platform.Settings.ClassifClean;
using Briraria.Platform.Settings.ProtocolExport;
using Briraria.Platform.Settings.UserProtocolClean;
using Briraria.Platform.Storage.Middleware;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Briraria.Platform.AppSettings.Tests;

public class RegistrationTests
{
    [Fact]
    public void AddAppSettingsServices_GivesTheModuleServices()
    {
        using var host = new TestHost();
        var mapping = host.Services.GetRequiredService<AppSettingsTypeMappingService>();
        foreach (var type in new[] { typeof(SmbCfg), typeof(EnabledExperimentalFeaturesCfg), typeof(ClassifCleanCfg), typeof(ProtocolExportCfg), typeof(ProtocolCleanCfg) })
        {
            // Assert.Same requires the very Type object back for its namespace and simple name.
            Assert.Same(type, mapping.GetMappingType(type.Namespace, type.Name));
        }

        // UseSmb and Secret are child types, so they are found through GetChildMappingType.
        Assert.Same(typeof(UseSmb), mapping.GetChildMappingType(typeof(UseSmb).Namespace, nameof(UseSmb)));
        Assert.Same(typeof(Secret), mapping.GetChildMappingType(typeof(Secret).Namespace, nameof(Secret)));
        Assert.IsType<SampleSecretStore>(host.Services.GetRequiredService<ISecretStore>());
        // Only the class name of the resolved service is compared.
        Assert.Equal("AppSettingsServiceDummy", host.Services.GetRequiredService<IAppSettingsService>().GetType().Name);
        // ProtocolExportCfg as shown has no properties, so the check has nothing to refuse.
        Assert.True(host.Services.GetRequiredService<AppSettingsCheckedSetterTypes>().CheckTypeIsValid<ProtocolExportCfg>(out _));
    }

    [Fact]
    public void AddUserSettingsServices_DeniesEveryRight()
    {
        // No TestHost is needed: AddUserSettingsServices alone is enough to resolve
        // IUserSettingsAccess.
        var access = new ServiceCollection().AddUserSettingsServices().BuildServiceProvider().GetRequiredService<IUserSettingsAccess>();

        Assert.False(access.CanReadOtherUser || access.CanEditOtherUser || access.CanReadSystem || access.CanEditSystem);
    }

    [Fact]
    public void AddServices_KeepAnEarlierRegistration()
    {
        IServiceCollection services = new ServiceCollection();
        // The factory returning null is never run; only the descriptor object is compared.
        var settingsService = ServiceDescriptor.Singleton<IAppSettingsService>(_ => null);
        var access = new UserSettingsAccess(true, true, true, true);
        services.Add(settingsService);
        services.AddSingleton<IUserSettingsAccess>(access);

        // The asserts require the earlier descriptor to stay the only one for IAppSettingsService
        // and the earlier access instance to be the one resolved.
        services.AddAppSettingsServices().AddUserSettingsServices();

        Assert.Same(settingsService, Assert.Single(services, p => p.ServiceType == typeof(IAppSettingsService)));
        Assert.Same(access, services.BuildServiceProvider().GetRequiredService<IUserSettingsAccess>());
    }

    [Fact]
    public async Task DummyService_AnswersDefaultsAndKeepsNothing()
    {
        using var host = new TestHost();
        var service = host.Services.GetRequiredService<IAppSettingsService>();
        var context = new MutationContext(host.Db);
        var cfg = new MailCfg { Host = "mail" };

        await service.SetAsync(cfg, context);
        await service.SetAsync(typeof(MailCfg), cfg, context);
        await service.DeleteAsync<MailCfg>(context, "Default");
        await service.DeleteAsync(typeof(MailCfg), context, "Default");

        // After the sets and deletes, GetAsync still gives an object whose Host is null, so "mail"
        // was not kept.
        Assert.Null((await service.GetAsync<MailCfg>()).Host);
        Assert.Null(((MailCfg)await service.GetAsync(typeof(MailCfg))).Host);
        Assert.Empty(await service.GetListAsync<MailCfg>());
        Assert.Empty(await service.GetListAsync(typeof(MailCfg)));
        // Both overloads give empty lists for Secret, although MailCfg holds one.
        Assert.Empty(await service.GetListByChildTypeAsync<Secret>("Default", true));
        Assert.Empty(await service.GetListByChildTypeAsync(typeof(Secret)));
    }
}
