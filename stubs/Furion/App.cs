// Stand-in for the Furion framework (not served by the package registry here): the app-wide
// configuration and the current request's user, read from the services the start hands over.
using System.Security.Claims;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Furion;

public static class App
{
    public static IServiceProvider RootServices { get; private set; }

    public static IConfiguration Configuration => RootServices.GetRequiredService<IConfiguration>();

    /// <summary>
    /// The user of the request being served, or null outside a request.
    /// </summary>
    public static ClaimsPrincipal User => RootServices.GetService<IHttpContextAccessor>()?.HttpContext?.User;

    public static WebApplication UseFurion(this WebApplication app)
    {
        RootServices = app.Services;
        return app;
    }
}
