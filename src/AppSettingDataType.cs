/*
 * Lists the kinds of value a stored app setting can hold, and each member takes its display name
 * from the localized Resources class through its Display attribute.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Briraria.Platform.AppSettings.Properties;

namespace Briraria.Platform.AppSettings;

public enum AppSettingDataType
{
    [Display(Name = nameof(Resources.AppSettingDataType_String_name), ResourceType = typeof(Resources))]
    String = 1,

    [Display(Name = nameof(Resources.AppSettingDataType_Long_name), ResourceType = typeof(Resources))]
    Long,

    [Display(Name = nameof(Resources.AppSettingDataType_Bool_name), ResourceType = typeof(Resources))]
    Bool,

    [Display(Name = nameof(Resources.AppSettingDataType_DateTime_name), ResourceType = typeof(Resources))]
    DateTime,

    [Display(Name = nameof(Resources.AppSettingDataType_TimeSpan_name), ResourceType = typeof(Resources))]
    TimeSpan,

    [Display(Name = nameof(Resources.AppSettingDataType_Double_name), ResourceType = typeof(Resources))]
    Double,

    [Display(Name = nameof(Resources.AppSettingDataType_Guid_name), ResourceType = typeof(Resources))]
    Guid,

    [Display(Name = nameof(Resources.AppSettingDataType_Enum_name), ResourceType = typeof(Resources))]
    Enum
}
