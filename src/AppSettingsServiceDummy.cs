/*
 * Implements IAppSettingsService without any storage, so callers get working but empty results.
 * Reads create a fresh default instance, list reads return new empty dictionaries, and writes and
 * deletes return completed tasks without doing anything. The Controller methods of the interface
 * are not overridden here, so they forward to these same stubs.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Briraria.Platform.Storage.Middleware;

namespace Briraria.Platform.AppSettings
{
	internal class AppSettingsServiceDummy : IAppSettingsService
	{
		public Task<T> GetAsync<T>(string instance = "Default", CancellationToken cancellationToken = default) where T : class, new()
		{
			return Task.FromResult(new T());
		}

		public Task<object> GetAsync(Type type, string instance = "Default", CancellationToken cancellationToken = default)
		{
			// Activator.CreateInstance needs a public parameterless constructor on the given type;
			// without one it throws instead of returning a faulted task, and an interface or
			// abstract type also fails here.
			return Task.FromResult(Activator.CreateInstance(type));
		}

		public Task<Dictionary<string, T>> GetListAsync<T>(CancellationToken cancellationToken = default) where T : class, new()
		{
			return Task.FromResult(new Dictionary<string, T>());
		}

		public Task<Dictionary<string, object>> GetListAsync(Type type, CancellationToken cancellationToken = default)
		{
			return Task.FromResult(new Dictionary<string, object>());
		}

		public Task<Dictionary<string, T>> GetListByChildTypeAsync<T>(string instance = null, bool mergeDefault = false, CancellationToken cancellationToken = default) where T : class, new()
		{
			return Task.FromResult(new Dictionary<string, T>());
		}

		public Task<Dictionary<string, object>> GetListByChildTypeAsync(Type childType, string instance = null, bool mergeDefault = false, CancellationToken cancellationToken = default)
		{
			return Task.FromResult(new Dictionary<string, object>());
		}

		/// <summary>
		/// The object and context are discarded, so a later GetAsync still returns a new default
		/// instance rather than what was set.
		/// </summary>
		public Task SetAsync<T>(T obj, MutationContext context, string instance = "Default") where T : class, new()
		{
			return Task.CompletedTask;
		}

		public Task SetAsync(Type type, object obj, MutationContext context, string instance = "Default")
		{
			return Task.CompletedTask;
		}

		public Task DeleteAsync<T>(MutationContext context, string instance) where T : class, new()
		{
			return Task.CompletedTask;
		}

		public Task DeleteAsync(Type type, MutationContext context, string instance)
		{
			return Task.CompletedTask;
		}
	}
}
