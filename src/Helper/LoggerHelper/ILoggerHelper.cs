using Microsoft.AspNetCore.Mvc.Filters;
using System.Security.Claims;
using System.Threading.Tasks;

namespace Zalvirio.Analysis.Application.Helper.LoggerHelper;
/// <summary>
/// LoggerActionFilter calls SaveLogger after each action. SaveErrorLogger also mails an alert with
/// the day's log.
/// </summary>
public interface ILoggerHelper
{
    /// <summary>
    /// 记录请求日志
    /// </summary>
    /// <param name="afterContext">请求之后</param>
    /// <param name="beforeContext">请求之前</param>
    /// <param name="user">用户</param>
    /// <returns></returns>
    Task SaveLogger(ActionExecutedContext afterContext, ActionExecutingContext beforeContext, ClaimsPrincipal user);

    /// <summary>
    /// 记录异常日志
    /// </summary>
    /// <param name="context">异常上下文</param>
    /// <returns></returns>
    Task SaveErrorLogger(ExceptionContext context, ClaimsPrincipal user);
}
