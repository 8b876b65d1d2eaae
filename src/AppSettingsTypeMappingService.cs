/*
 * Builds two lookups from injected registrations, one for settings types and one for child types,
 * each keyed by the pair of namespace and simple type name. The constructor fills both
 * dictionaries once, and after that they are only read. GetMappingType and GetChildMappingType
 * resolve a namespace and name back to a Type or null, and GetTypesByChildType searches the main
 * registrations for types that contain a given child type.
 */
using System;
using System.Collections.Generic;

namespace Briraria.Platform.AppSettings
{
	public class AppSettingsTypeMappingService
	{
		private readonly Dictionary<(string nameSpace, string typename), Type> _supportedTypes = new();
		private readonly Dictionary<(string nameSpace, string typename), Type> _childSupportedTypes = new();

		public AppSettingsTypeMappingService(
			IEnumerable<AppSettingsTypeMappingServicePart> appSettingsTypeMappingServiceParts,
			IEnumerable<AppSettingsChildTypeMapping> appSettingsChildTypeMapping)
		{
			foreach (var item in appSettingsTypeMappingServiceParts)
				foreach (var type in item.SupportedTypes)
				{
					// The key ignores the assembly, so two parts that each register a type named
					// Settings in the same namespace make construction throw, even if the types
					// differ.
					if (_supportedTypes.ContainsKey((type.Namespace!, type.Name)))
					{
						throw new InvalidOperationException($"Type {type.Namespace}.{type.Name} already registered.");
					}

					_supportedTypes.Add((type.Namespace!, type.Name), type);
				}

			foreach (var item in appSettingsChildTypeMapping)
				foreach (var type in item.SupportedTypes)
				{
					if (_childSupportedTypes.ContainsKey((type.Namespace!, type.Name)))
					{
						throw new InvalidOperationException($"Type {type.Namespace}.{type.Name} already registered.");
					}

					_childSupportedTypes.Add((type.Namespace!, type.Name), type);
				}
		}

		public Type? GetMappingType(string nameSpace, string typename)
		{
			if (_supportedTypes.TryGetValue((nameSpace, typename), out var type))
				return type;

			return default;
		}

		public Type? GetChildMappingType(string nameSpace, string typename)
		{
			if (_childSupportedTypes.TryGetValue((nameSpace, typename), out var type))
				return type;

			return default;
		}

		/// <summary>
		/// Only the main registrations are scanned, not the child ones; a type is kept when
		/// AppSettingsHelper.IsTypeContainsChildType returns true for it, and no match gives an
		/// empty list.
		/// </summary>
		public IEnumerable<Type> GetTypesByChildType(Type childType)
		{
			var result = new List<Type>();
			foreach (var item in _supportedTypes)
			{
				if (AppSettingsHelper.IsTypeContainsChildType(item.Value, childType))
				{
					result.Add(item.Value);
				}
			}

			return result;
		}
	}


	public class AppSettingsTypeMappingServicePart
	{
		public HashSet<Type> SupportedTypes { get; }
		public AppSettingsTypeMappingServicePart(HashSet<Type> types)
		{
			SupportedTypes=types;
		}
	}
}
