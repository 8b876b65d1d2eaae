/*
 * Carries a settings category and module, settable only when the object is initialized.
 */
namespace Briraria.Platform.AppSettings
{
	public class UserSettingsParams
	{
		public string Category { get; init; }
		public string Module { get; init; }
	}
}
