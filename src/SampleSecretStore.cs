/*
 * Stores a secret by wrapping the password between a fixed prefix and suffix, and reads it back by
 * cutting those three characters off each end of the handle's key.
 */
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Briraria.Platform.AppSettings.Abstractions;

namespace Briraria.Platform.AppSettings;

public class SampleSecretStore : ISecretStore
{
	private const string _prefix = "qwe";
	private const string _suffix = "rty";

	public Task<string> GetValueAsync(Secret secretHandler, CancellationToken cancellationToken = default)
	{
		// A key shorter than prefix plus suffix, six characters, makes the range throw; for
		// example SetValueAsync("abc") gives a nine-character key that slices back to "abc".
		return Task.FromResult(secretHandler.Key[_prefix.Length..^_suffix.Length]);
	}

	public Task<string> SetValueAsync(string password, CancellationToken cancellationToken = default)
	{
		var encodedPassword = _prefix + new NetworkCredential("", password).Password + _suffix;
		return Task.FromResult(encodedPassword);
	}
}
