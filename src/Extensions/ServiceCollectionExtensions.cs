/*
 * Registers the app settings and user settings services in a dependency injection container as
 * singletons. Either method can be chained, since both return the same collection.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Briraria.Platform.AppSettings.Abstractions;
using Briraria.Platform.Settings.Abstractions;
using Briraria.Platform.Settings.ClassifClean;
using Briraria.Platform.Settings.ProtocolExport;
using Briraria.Platform.Settings.UserProtocolClean;

namespace Briraria.Platform.AppSettings.Extensions;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddAppSettingsServices(this IServiceCollection services)
    {
        services.AddSingleton<AppSettingsTypeMappingService>();
        // A plain AddSingleton adds a second registration if one already exists, and resolving a
        // single ISecretStore returns the last one added.
        services.AddSingleton<ISecretStore, SampleSecretStore>();
        // TryAddSingleton only registers when nothing is registered yet. A real
        // IAppSettingsService must therefore be added before this call, or the dummy stays as the
        // fallback.
        services.TryAddSingleton<IAppSettingsService, AppSettingsServiceDummy>();

        // Pre-built instances carry fixed sets of configuration types, so adding a new settings
        // class means adding it to this set.
        services.AddSingleton<AppSettingsTypeMappingServicePart>(new AppSettingsTypeMappingServicePart(
            new HashSet<Type>
            {
                typeof(SmbCfg),
                typeof(EnabledExperimentalFeaturesCfg),
                typeof(ClassifCleanCfg),
                typeof(ProtocolExportCfg),
                typeof(ProtocolCleanCfg)
            }));

        services.AddSingleton<AppSettingsChildTypeMapping>(new AppSettingsChildTypeMapping(new HashSet<Type>
        {
            typeof(Briraria.Platform.Settings.Abstractions.UseSmb),
            typeof(Briraria.Platform.AppSettings.Abstractions.Secret)
        }));

        services.AddSingleton<AppSettingsCheckedSetterTypes>();

        return services;
    }

    public static IServiceCollection AddUserSettingsServices(this IServiceCollection services)
    {
        // By default all four access flags are false. Because this is TryAdd, an
        // IUserSettingsAccess registered earlier takes precedence.
        services.TryAddSingleton<IUserSettingsAccess>(new UserSettingsAccess(false, false, false, false));
        return services;
    }
}
