// Stand-in for the Furion framework's dynamic API controllers: every IDynamicApiController class
// is served at /api/{class name less "AppService"}/{method name}. An explicit [HttpGet] or
// [HttpPost] wins; otherwise names beginning with Get are GET and all others POST. Complex
// parameters come from the JSON body, simple ones from the query string. Invalid data-annotated
// parameters answer 400 with their messages.
using System.ComponentModel;
using System.Reflection;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ActionConstraints;
using Microsoft.AspNetCore.Mvc.ApplicationModels;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Furion.FriendlyException;

namespace Furion.DynamicApiController;

public interface IDynamicApiController
{
}

/// <summary>
/// Names the group the controller is listed under.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class ApiDescriptionSettingsAttribute : Attribute
{
    public ApiDescriptionSettingsAttribute(string groupName) => GroupName = groupName;

    public string GroupName { get; }
}

/// <summary>
/// Marks an action whose result goes out as it is; results are never wrapped here.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
public class NonUnifyAttribute : Attribute
{
}

public static class DynamicApiControllerExtensions
{
    public static IMvcBuilder AddDynamicApiControllers(this IMvcBuilder builder)
    {
        builder.ConfigureApplicationPartManager(manager => manager.FeatureProviders.Add(new DynamicApiControllerFeatureProvider()));
        builder.Services.Configure<MvcOptions>(options =>
        {
            options.Conventions.Add(new DynamicApiControllerConvention());
            options.Filters.Add<ValidationFilter>();
            options.Filters.Add<FriendlyExceptionFilter>();
        });
        return builder;
    }
}

internal class DynamicApiControllerFeatureProvider : ControllerFeatureProvider
{
    protected override bool IsController(TypeInfo typeInfo) =>
        typeInfo.IsClass && !typeInfo.IsAbstract && typeInfo.IsPublic && typeof(IDynamicApiController).IsAssignableFrom(typeInfo);
}

internal class DynamicApiControllerConvention : IApplicationModelConvention
{
    public void Apply(ApplicationModel application)
    {
        foreach (var controller in application.Controllers.Where(c => typeof(IDynamicApiController).IsAssignableFrom(c.ControllerType)))
        {
            var name = controller.ControllerType.Name;
            if (name.EndsWith("AppService")) name = name[..^"AppService".Length];
            controller.ControllerName = name;

            foreach (var action in controller.Actions)
            {
                var selector = action.Selectors[0];
                selector.AttributeRouteModel = new AttributeRouteModel(new RouteAttribute($"api/{name}/{action.ActionName}"));
                if (!selector.ActionConstraints.OfType<HttpMethodActionConstraint>().Any())
                {
                    var method = action.ActionName.StartsWith("Get") ? "GET" : "POST";
                    selector.ActionConstraints.Add(new HttpMethodActionConstraint(new[] { method }));
                    selector.EndpointMetadata.Add(new HttpMethodMetadata(new[] { method }));
                }

                foreach (var parameter in action.Parameters.Where(p => p.BindingInfo?.BindingSource == null))
                {
                    var simple = TypeDescriptor.GetConverter(parameter.ParameterType).CanConvertFrom(typeof(string));
                    parameter.BindingInfo ??= new BindingInfo();
                    parameter.BindingInfo.BindingSource = simple ? BindingSource.Query : BindingSource.Body;
                }
            }
        }
    }
}

internal class ValidationFilter : IActionFilter
{
    public void OnActionExecuting(ActionExecutingContext context)
    {
        if (context.ModelState.IsValid) return;
        var messages = context.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage);
        context.Result = new BadRequestObjectResult(new { code = 400, message = string.Join(" ", messages) });
    }

    public void OnActionExecuted(ActionExecutedContext context)
    {
    }
}
