using System.Security.Claims;
using System.Threading.Tasks;

namespace Zalvirio.Analysis.Application.Helper.LoggerHelper
{
    public interface ILoggerHelper
    {
        Task SaveErrorLogger(Microsoft.AspNetCore.Mvc.Filters.ExceptionContext context, ClaimsPrincipal user);

        /// <summary>
        /// Both the executing and executed contexts are passed, so one entry can cover a whole
        /// action. The user is supplied separately from either context.
        /// </summary>
        Task SaveLogger(Microsoft.AspNetCore.Mvc.Filters.ActionExecutedContext afertContext, Microsoft.AspNetCore.Mvc.Filters.ActionExecutingContext beforecontext, ClaimsPrincipal user);
    }
}
