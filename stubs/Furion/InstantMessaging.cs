// Stand-in for the Furion framework's hub mapping: each SignalR hub marked [MapHub(pattern)] is
// mapped at its pattern.
using System.Reflection;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.SignalR;

namespace Furion.InstantMessaging;

[AttributeUsage(AttributeTargets.Class)]
public class MapHubAttribute : Attribute
{
    public MapHubAttribute(string pattern) => Pattern = pattern;

    public string Pattern { get; }
}

public static class MapHubExtensions
{
    public static void MapHubs(this IEndpointRouteBuilder endpoints, Assembly assembly)
    {
        var mapHub = typeof(HubEndpointRouteBuilderExtensions).GetMethod(nameof(HubEndpointRouteBuilderExtensions.MapHub), new[] { typeof(IEndpointRouteBuilder), typeof(string) });
        foreach (var hub in assembly.GetTypes().Where(t => typeof(Hub).IsAssignableFrom(t)))
        {
            var pattern = hub.GetCustomAttribute<MapHubAttribute>()?.Pattern;
            if (pattern != null) mapHub.MakeGenericMethod(hub).Invoke(null, new object[] { endpoints, pattern });
        }
    }
}
