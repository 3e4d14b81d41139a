// Stand-in for the Furion framework's friendly exceptions: Oops.Oh builds the exception an action
// throws, and the client gets 400 with its code and text.
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace Furion.FriendlyException;

public class AppFriendlyException : Exception
{
    public AppFriendlyException(object errorCode, string message) : base(message) => ErrorCode = errorCode;

    public object ErrorCode { get; }
}

public static class Oops
{
    /// <summary>
    /// The arguments, joined by spaces, are the text the client gets.
    /// </summary>
    public static AppFriendlyException Oh(object errorCode, params object[] args) =>
        new AppFriendlyException(errorCode, string.Join(" ", args));
}

internal class FriendlyExceptionFilter : IExceptionFilter
{
    public void OnException(ExceptionContext context)
    {
        if (context.Exception is not AppFriendlyException exception) return;
        context.Result = new BadRequestObjectResult(new { code = exception.ErrorCode, message = exception.Message });
        context.ExceptionHandled = true;
    }
}
