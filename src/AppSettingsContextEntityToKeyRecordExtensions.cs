#pragma warning disable 1591

namespace Briraria.Platform.AppSettings
{
    /// <summary>
    /// Provides a set of static (Shared in Visual Basic) methods for
    /// [AppSettings,UserSetting].
    /// </summary>
    [global::Briraria.Platform.Metadata.Attributes.SharedAttribute()]
    [global::Briraria.Platform.Metadata.Attributes.StaticAttribute()]
    public static class AppSettingsContextEntityToKeyRecordExtensions
    {
        /// <summary>
        /// Builds a key record from the four string fields of the setting, in the order that
        /// AppSettings_Queryable_By_InstanceAndNamespaceAndPropertyAndTypename reads: Instance,
        /// Namespace, Property, Typename. No field is checked for null.
        /// </summary>
        public static global::Briraria.Platform.Storage.EntityFrameworkCore.TvpOperations.KeyRecord<global::System.String,global::System.String,global::System.String,global::System.String> GetPrimaryKeyRecord(this global::Briraria.Platform.AppSettings.IAppSettings appSettings)
        {
            return new global::Briraria.Platform.Storage.EntityFrameworkCore.TvpOperations.KeyRecord<global::System.String,global::System.String,global::System.String,global::System.String>(appSettings.Instance,appSettings.Namespace,appSettings.Property,appSettings.Typename);
        }

        /// <summary>
        /// Builds a key record from the setting's Id, or returns null when there is none.
        /// </summary>
        public static global::Briraria.Platform.Storage.EntityFrameworkCore.TvpOperations.KeyRecord<global::System.Int64> GetPrimaryKeyRecord(this global::Briraria.Platform.AppSettings.IUserSetting userSetting)
        {
            // A setting that has not been saved yet may have no Id, so the caller must handle a
            // null record.
            if (!userSetting.Id.HasValue)
            {
                return null;
            }
            return new global::Briraria.Platform.Storage.EntityFrameworkCore.TvpOperations.KeyRecord<global::System.Int64>(userSetting.Id.Value);
        }

    }
}
