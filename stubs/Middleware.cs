// Stand-in for the platform middleware library: a pipeline step and the delegate to the next one.
namespace Briraria.Platform.Middleware;

public delegate Task Delegate<T>(T context);

public interface IMiddleware<T>
{
    Task InvokeAsync(T context, Delegate<T> next);
}
