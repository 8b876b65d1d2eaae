/*
 * Tests small parts of the settings module: the secret store's round trip, ReadChunkAsync over a
 * stream that returns short reads, the keep marker of AppSettingsPropertyInfo, and the display
 * names of the two data-type enums.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using Briraria.Platform.AppSettings.Abstractions;
using Briraria.Platform.AppSettings.Extensions;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Briraria.Platform.AppSettings.Tests;

public class PartsTests
{
    [Fact]
    public async Task SecretStore_GivesThePasswordBackForItsKey()
    {
        using var host = new TestHost();
        var store = host.Services.GetRequiredService<ISecretStore>();

        var key = await store.SetValueAsync("pa55word");

        Assert.Equal("pa55word", await store.GetValueAsync(new Secret { Key = key }));
    }

    /// <summary>
    /// Gives at most three bytes a read, as a network stream may.
    /// </summary>
    private class TrickleStream(byte[] data) : MemoryStream(data)
    {
        /// <summary>
        /// Capping each read at three bytes forces ReadChunkAsync to loop to reach the count it was
        /// asked for.
        /// </summary>
        public override Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
        {
            return base.ReadAsync(buffer, offset, Math.Min(count, 3), cancellationToken);
        }
    }

    [Fact]
    public async Task ReadChunk_FillsAfterTheLeftoverAcrossShortReadsUntilTheEnd()
    {
        var data = Enumerable.Range(1, 10).Select(p => (byte)p).ToArray();
        using var stream = new TrickleStream(data);
        var buffer = new byte[12];

        // Eight bytes at offset 2 come in reads of 3, 3 and 2, so buffer[2..9] holds 1 to 8 and
        // the zeros around them stay untouched.
        Assert.Equal(8, await stream.ReadChunkAsync(buffer, 2, 8));
        Assert.Equal(new byte[] { 0, 0, 1, 2, 3, 4, 5, 6, 7, 8, 0, 0 }, buffer);
        // Only 9 and 10 are left, so the call returns 2, a short count at the end of the stream,
        // and the next call returns 0.
        Assert.Equal(2, await stream.ReadChunkAsync(buffer, 0, 8));
        Assert.Equal(new byte[] { 9, 10 }, buffer[..2]);
        Assert.Equal(0, await stream.ReadChunkAsync(buffer, 0, 8));
    }

    [Fact]
    public void Keep_RecognisesOnlyTheMarker()
    {
        // Keep("Host") builds an info that Keep() recognises, while one built with a value and
        // data type is not.
        Assert.True(AppSettingsPropertyInfo.Keep("Host").Keep());
        Assert.False(new AppSettingsPropertyInfo("Host", "mail", AppSettingDataType.String).Keep());
    }

    private static string DisplayName(Enum value)
    {
        // GetName takes the name through the attribute's resource type when one is set, so a
        // missing resource entry shows up here.
        return value.GetType().GetField(value.ToString())!.GetCustomAttribute<DisplayAttribute>()!.GetName();
    }

    [Fact]
    public void DataTypes_TakeTheirDisplayNamesFromResources()
    {
        Assert.Equal("DateTime", DisplayName(AppSettingDataType.DateTime));
        Assert.Equal("Boolean", DisplayName(UserSettingDataType.Boolean));
        // Every member of both enums must have a non-empty display name.
        Assert.All(Enum.GetValues<AppSettingDataType>().Cast<Enum>().Concat(Enum.GetValues<UserSettingDataType>().Cast<Enum>()), p => Assert.False(string.IsNullOrEmpty(DisplayName(p))));
    }
}
