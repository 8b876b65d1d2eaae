/*
 * SetValueAsync accepts a plain string and returns a string. GetValueAsync returns a string for a
 * given Secret.
 */
using System.Threading;
using System.Threading.Tasks;
using Briraria.Platform.AppSettings.Abstractions;

namespace Briraria.Platform.AppSettings;

public interface ISecretStore
{
    Task<string> GetValueAsync(Secret secretHandler, CancellationToken cancellationToken = default);
    Task<string> SetValueAsync(string password, CancellationToken cancellationToken = default);
}
