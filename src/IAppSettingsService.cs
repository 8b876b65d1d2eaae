/*
 * Defines reading, listing, saving and deleting settings objects either by generic type or by a
 * runtime Type, with an optional named instance. The three Controller methods have default bodies
 * that forward directly to the matching Type-based overloads, so an implementation gets them for
 * free unless it overrides them. Get and Set default the instance to "Default", Delete has no
 * default and must be given one, and the child-type list methods default it to null with
 * mergeDefault false.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Briraria.Platform.Storage.Middleware;

namespace Briraria.Platform.AppSettings
{
	public interface IAppSettingsService
	{
		Task<T> GetAsync<T>(string instance = "Default", CancellationToken cancellationToken = default) where T : class, new();
		Task<object> GetAsync(Type type, string instance = "Default", CancellationToken cancellationToken = default);
		Task<object> GetControllerAsync(Type type, string instance = "Default", CancellationToken cancellationToken = default)
		{
			return GetAsync(type, instance, cancellationToken);
		}

		Task<Dictionary<string, T>> GetListAsync<T>(CancellationToken cancellationToken = default) where T : class, new();
		Task<Dictionary<string, object>> GetListAsync(Type type, CancellationToken cancellationToken = default);
		Task<Dictionary<string, object>> GetListControllerAsync(Type type, CancellationToken cancellationToken = default)
		{
			return GetListAsync(type, cancellationToken);
		}

		Task SetAsync<T>(T obj, MutationContext context, string instance = "Default") where T : class, new();
		Task SetAsync(Type type, object obj, MutationContext context, string instance = "Default");
		Task DeleteAsync<T>(MutationContext context, string instance) where T : class, new();
		Task DeleteAsync(Type type, MutationContext context, string instance);
		Task<Dictionary<string, T>> GetListByChildTypeAsync<T>(string instance = null, bool mergeDefault = false, CancellationToken cancellationToken = default) where T : class, new();
		Task<Dictionary<string, object>> GetListByChildTypeAsync(Type childType, string instance = null, bool mergeDefault = false, CancellationToken cancellationToken = default);
		Task<Dictionary<string, object>> GetListByChildTypeControllerAsync(Type childType, string instance = null, bool mergeDefault = false, CancellationToken cancellationToken = default)
		{
			return GetListByChildTypeAsync(childType, instance, mergeDefault, cancellationToken);
		}
	}
}
