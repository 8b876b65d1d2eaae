/*
 * Builds queries that narrow the context's AppSettings and UserSettings sets to rows whose key
 * matches any record in a caller-supplied collection. Each method passes the records to the
 * context's AsQueryable extension, then filters with Where over an Any against that queryable, so
 * each row is tested against the records inside one query expression. The filtered query is
 * returned without being enumerated.
 */
#pragma warning disable 1591

namespace Briraria.Platform.AppSettings
{
    using System.Linq;
    using Briraria.Platform.Storage.EntityFrameworkCore.TvpOperations.Extensions;

    /// <summary>
    /// Provides a set of static (Shared in Visual Basic) methods for
    /// [AppSettings,UserSetting].
    /// </summary>
    [global::Briraria.Platform.Metadata.Attributes.SharedAttribute()]
    [global::Briraria.Platform.Metadata.Attributes.StaticAttribute()]
    public static class AppSettingsContextGeneratedExtensions
    {
        public static global::System.Linq.IQueryable<global::Briraria.Platform.AppSettings.IAppSettings> AppSettings_Queryable_By_InstanceAndNamespaceAndPropertyAndTypename(this IAppSettingsContext context, global::System.Collections.Generic.IEnumerable<global::Briraria.Platform.Storage.EntityFrameworkCore.TvpOperations.KeyRecord<global::System.String,global::System.String,global::System.String,global::System.String>> appSettingsPkRecords)
        {
            // A row is kept only when all four of its key strings equal Item1 to Item4 of one
            // record, in the order Instance, Namespace, Property, Typename; a record ("A","B",...)
            // does not match a row with Instance "B" and Namespace "A".
            var pksAsQueryable = context.AsQueryable(appSettingsPkRecords);

            return context.AppSettings
                .Where(c => 
                    pksAsQueryable
                        .Any(k => 
                            (
                                (
                                    (
                                        (c.Instance == k.Item1) 
                                        && (c.Namespace == k.Item2)
                                    ) 
                                    && (c.Property == k.Item3)
                                ) 
                                && (c.Typename == k.Item4)
                            )
                        )
                );

        }

        public static global::System.Linq.IQueryable<global::Briraria.Platform.AppSettings.IUserSetting> UserSetting_Queryable_By_Id(this IAppSettingsContext context, global::System.Collections.Generic.IEnumerable<global::Briraria.Platform.Storage.EntityFrameworkCore.TvpOperations.KeyRecord<System.Int64>> userSettingPkRecords)
        {
            var pksAsQueryable = context.AsQueryable(userSettingPkRecords);

            // Each record carries a single Item1 compared to Id, and a row whose Id has no value
            // equals no record.
            return context.UserSettings
                .Where(c => 
                    pksAsQueryable
                        .Any(k => c.Id == k.Item1)
                );

        }

    }
}
