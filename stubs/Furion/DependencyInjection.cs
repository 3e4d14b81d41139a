// Stand-in for the Furion framework's dependency injection: classes marked ITransient are
// registered for their interfaces, and Scoped.Create runs work in a scope of its own.
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;

namespace Furion.DependencyInjection;

/// <summary>
/// Marks a class, directly or through one of its interfaces, to be registered as transient.
/// </summary>
public interface ITransient
{
}

public static class Scoped
{
    public static void Create(Action<IServiceScopeFactory, IServiceScope> handler)
    {
        var factory = App.RootServices.GetRequiredService<IServiceScopeFactory>();
        using var scope = factory.CreateScope();
        handler(factory, scope);
    }
}

public static class TransientServiceCollectionExtensions
{
    public static IServiceCollection AddTransients(this IServiceCollection services, Assembly assembly)
    {
        foreach (var type in assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && typeof(ITransient).IsAssignableFrom(t)))
        {
            foreach (var service in type.GetInterfaces().Where(i => i != typeof(ITransient)))
            {
                services.AddTransient(service, type);
            }
        }
        return services;
    }
}
