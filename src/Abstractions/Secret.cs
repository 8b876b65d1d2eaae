namespace Briraria.Platform.AppSettings.Abstractions;

/// <summary>
/// A child object of a settings type that stands for a password kept in the ISecretStore.
/// </summary>
public class Secret
{
    /// <summary>
    /// The string that ISecretStore.SetValueAsync gave for the password.
    /// </summary>
    public string Key { get; set; }
}
