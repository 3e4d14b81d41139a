/*
 * Logs each action after it runs by pairing the executed context with the executing context saved
 * earlier, resolving ILoggerHelper from a fresh scope along with the current user.
 */
using Zalvirio.Analysis.Application.Helper.LoggerHelper;
using Furion;
using Microsoft.AspNetCore.Mvc.Filters;

namespace Zalvirio.Analysis.Application.Helper.Filter
{
    /// <summary>
    /// 方法Action过滤器
    /// </summary>
    public class LoggerActionFilter : IActionFilter
    {
        /// <summary>
        /// Shared between the two callbacks, so OnActionExecuting must run before OnActionExecuted.
        /// </summary>
        private ActionExecutingContext _beforeContext;

        public void OnActionExecuted(ActionExecutedContext afterContext)
        {
            Furion.DependencyInjection.Scoped.Create((_, scope) =>
            {
                var services = scope.ServiceProvider;
                var loggerHelper = (ILoggerHelper)services.GetService(typeof(ILoggerHelper));

                loggerHelper.SaveLogger(afterContext, _beforeContext, App.User);
            });
        }

        public void OnActionExecuting(ActionExecutingContext context)
        {
            _beforeContext = context;
        }
    }
}
