/*
 * Turns an action exception that no earlier filter has handled into an empty 500 response, after
 * handing the exception context and the current request's user to the logger helper.
 */
using Zalvirio.Analysis.Application.Helper.LoggerHelper;
using Furion;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using System.Threading.Tasks;

namespace Zalvirio.Analysis.Application.Helper.Filter
{
    /// <summary>
    /// 异常过滤器：an exception no other filter handled is logged (with an alert mail) and answered
    /// with 500.
    /// </summary>
    public class LoggerExceptionFilter : IAsyncExceptionFilter
    {
        private readonly ILoggerHelper _loggerHelper;

        public LoggerExceptionFilter(ILoggerHelper loggerHelper)
        {
            _loggerHelper = loggerHelper;
        }

        public async Task OnExceptionAsync(ExceptionContext context)
        {
            // When another exception filter has already produced a response (for example a 400 for
            // a friendly exception), that response is kept and nothing is logged.
            if (context.ExceptionHandled)
            {
                return;
            }
            await _loggerHelper.SaveErrorLogger(context, App.User);
            // StatusCodeResult sends no body, so the client sees only the status code.
            context.Result = new StatusCodeResult(500);
            context.ExceptionHandled = true;
        }
    }
}
