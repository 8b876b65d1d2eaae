using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Briraria.Platform.AppSettings;

/// <summary>
/// Reflection checks on settings types: which property types can be stored, and which settings
/// types hold a child type.
/// </summary>
public static class AppSettingsHelper
{
    /// <summary>
    /// The property types that AppSettingDataType names; any enum is stored as Enum.
    /// </summary>
    private static readonly Type[] _storableTypes = { typeof(string), typeof(long), typeof(bool), typeof(DateTime), typeof(TimeSpan), typeof(double), typeof(Guid) };

    /// <summary>
    /// True when each public read/write property is of a storable type (a Nullable judged by its
    /// underlying type) or a class whose own properties pass the same check; else false, with an
    /// error naming the type, the property and its type.
    /// </summary>
    public static bool CheckTypeIsValid(Type type, out string error)
    {
        foreach (var property in GetProperties(type))
        {
            var propertyType = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            if (_storableTypes.Contains(propertyType) || propertyType.IsEnum)
            {
                continue;
            }

            if (!propertyType.IsClass)
            {
                error = $"Type {type.FullName}: property {property.Name} has the unsupported type {property.PropertyType.FullName}.";
                return false;
            }

            if (!CheckTypeIsValid(propertyType, out error))
            {
                return false;
            }
        }

        error = null;
        return true;
    }

    /// <summary>
    /// True when a property of the type, or of a child object within it, is of childType.
    /// </summary>
    public static bool IsTypeContainsChildType(Type type, Type childType)
    {
        return GetProperties(type).Any(p =>
        {
            var propertyType = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
            return propertyType == childType || (propertyType.IsClass && IsTypeContainsChildType(propertyType, childType));
        });
    }

    private static IEnumerable<PropertyInfo> GetProperties(Type type)
    {
        return type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0);
    }
}
