/*
 * Describes one settings property by name, string value and data type; Keep builds an entry whose
 * value is the internal KeepKey marker instead of a real value, typed as String.
 */
namespace Briraria.Platform.AppSettings
{
	public class AppSettingsPropertyInfo
	{
		internal const string KeepKey = "##AppSettingsPropertyInfo.Keep";

		public AppSettingsPropertyInfo(string propertyName, string value, AppSettingDataType dataType)
		{
			PropertyName = propertyName;
			Value = value;
			DataType = dataType;
		}

		public string PropertyName { get; set; }

		public string Value { get; set; }

		public AppSettingDataType DataType { get; set; }

		public static AppSettingsPropertyInfo Keep(string propertyName)
		{
			return new AppSettingsPropertyInfo(propertyName, KeepKey, AppSettingDataType.String);
		}
	}
}
