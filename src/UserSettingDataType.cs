/*
 * Lists the data types of a user setting's value, and each member gets its display name from the
 * Resources class.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Briraria.Platform.AppSettings.Properties;

namespace Briraria.Platform.AppSettings;

public enum UserSettingDataType
{
    [Display(Name = nameof(Resources.UserSettingDataType_String_name), ResourceType = typeof(Resources))]
    String = 1,

    [Display(Name = nameof(Resources.UserSettingDataType_Number_name), ResourceType = typeof(Resources))]
    Number,

    [Display(Name = nameof(Resources.UserSettingDataType_Boolean_name), ResourceType = typeof(Resources))]
    Boolean,

    [Display(Name = nameof(Resources.UserSettingDataType_Null_name), ResourceType = typeof(Resources))]
    Null
}
