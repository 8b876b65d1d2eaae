/*
 * Tests the type mapping and the cached validity check of settings types. HostWith adds one more
 * AppSettingsTypeMappingServicePart holding the given types. The mapping service then answers by
 * namespace and simple name, finds the settings types that hold a child type at any depth, and
 * throws when a type is registered twice. AppSettingsCheckedSetterTypes must keep an error answer
 * in the IAppCache under its own full name joined to the checked type's full name.
 */
using Briraria.Platform.AppSettings.Abstractions;
using Briraria.Platform.Settings.Abstractions;
using LazyCache;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Briraria.Platform.AppSettings.Tests;

public class TypeTests
{
    private static TestHost HostWith(params Type[] types)
    {
        // This part is registered before the module, next to the parts the module adds itself.
        return new TestHost(p => p.AddSingleton(new AppSettingsTypeMappingServicePart(new HashSet<Type>(types))));
    }

    [Fact]
    public void TypeMapping_FindsRegisteredTypesAndNullForUnknownPairs()
    {
        using var host = HostWith(typeof(MailCfg), typeof(HolderCfg));
        var mapping = host.Services.GetRequiredService<AppSettingsTypeMappingService>();

        Assert.Same(typeof(MailCfg), mapping.GetMappingType(typeof(MailCfg).Namespace, nameof(MailCfg)));
        // Namespace and name must both match; either one wrong gives null.
        Assert.Null(mapping.GetMappingType("Other", nameof(MailCfg)));
        Assert.Null(mapping.GetMappingType(typeof(MailCfg).Namespace, "Unknown"));
        // A settings type is not a child type, so the child lookup gives null.
        Assert.Null(mapping.GetChildMappingType(typeof(MailCfg).Namespace, nameof(MailCfg)));
        // MailCfg holds Secret directly and HolderCfg through MailBox; the list is sorted by name
        // because its order is not asserted.
        Assert.Equal(new[] { typeof(HolderCfg), typeof(MailCfg) }, mapping.GetTypesByChildType(typeof(Secret)).OrderBy(p => p.Name));
        Assert.Empty(mapping.GetTypesByChildType(typeof(UseSmb)));
    }

    [Fact]
    public void TypeMapping_ThrowsForATypeRegisteredTwice()
    {
        // The module already registers SmbCfg and Secret, so these parts register them a second
        // time; the throw comes when the mapping service is resolved, not when the container is
        // built.
        using var settingsHost = HostWith(typeof(SmbCfg));
        using var childHost = new TestHost(p => p.AddSingleton(new AppSettingsChildTypeMapping(new HashSet<Type> { typeof(Secret) })));

        var error = Assert.Throws<InvalidOperationException>(() => settingsHost.Services.GetRequiredService<AppSettingsTypeMappingService>());
        Assert.Contains(typeof(SmbCfg).FullName, error.Message);
        Assert.Throws<InvalidOperationException>(() => childHost.Services.GetRequiredService<AppSettingsTypeMappingService>());
    }

    [Fact]
    public void CheckTypeIsValid_AcceptsStorableTypesAndKeepsEachAnswer()
    {
        using var host = new TestHost();
        var checkedTypes = host.Services.GetRequiredService<AppSettingsCheckedSetterTypes>();

        Assert.True(checkedTypes.CheckTypeIsValid<MailCfg>(out var error));
        // Success leaves the error empty, not null.
        Assert.Empty(error);
        Assert.False(checkedTypes.CheckTypeIsValid(typeof(BadCfg), out error));
        Assert.True(checkedTypes.CheckTypeIsValid(typeof(MailCfg), out _));
        // The error for BadCfg must be read back from the cache under that key, equal to the one
        // returned.
        Assert.Equal(error, host.Services.GetRequiredService<IAppCache>().Get<string>($"Briraria.Platform.AppSettings.AppSettingsCheckedSetterTypes.{typeof(BadCfg).FullName}"));
    }

    [Fact]
    public void CheckTypeIsValid_NamesTheUnsupportedPropertyOfAChildObject()
    {
        using var host = new TestHost();

        // NestedBadCfg is refused for its child's property, so the error names BadCfg, Count and
        // System.Int32 rather than the outer type alone.
        Assert.False(host.Services.GetRequiredService<AppSettingsCheckedSetterTypes>().CheckTypeIsValid(typeof(NestedBadCfg), out var error));

        Assert.Contains(typeof(BadCfg).FullName, error);
        Assert.Contains(nameof(BadCfg.Count), error);
        Assert.Contains(typeof(int).FullName, error);
    }
}
