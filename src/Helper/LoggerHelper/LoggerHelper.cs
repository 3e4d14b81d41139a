/*
 * Writes request and exception records to Serilog with per-field properties such as user id,
 * controller, action, IP, URL and user agent. SaveLogger serializes the action result and
 * arguments and logs one Information event whose message is those fields as JSON. SaveErrorLogger
 * rereads the request body, logs the exception at Error level, then mails a report through
 * ISendMailHelper, attaching the log file named for today's date when it exists.
 */
using Zalvirio.Analysis.Application.Helper.MailHelper;
using Furion;
using Furion.DependencyInjection;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Primitives;
using Newtonsoft.Json;
using Serilog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Claims;
using System.Threading.Tasks;

namespace Zalvirio.Analysis.Application.Helper.LoggerHelper;
public class LoggerHelper : ILoggerHelper, ITransient
{
    /// <summary>
    /// 日志服务
    /// </summary>
    private readonly ILogger _logger;
    /// <summary>
    /// 邮件服务
    /// </summary>
    private readonly ISendMailHelper _sendMailHelper;

    public LoggerHelper(ILogger logger, ISendMailHelper sendMailHelper)
    {
        _logger = logger;
        _sendMailHelper = sendMailHelper;
    }

    /// <summary>
    /// 记录请求日志
    /// </summary>
    /// <param name="afterContext"></param>
    /// <param name="beforeContext"></param>
    /// <param name="user"></param>
    /// <returns></returns>
    public async Task SaveLogger(ActionExecutedContext afterContext, ActionExecutingContext beforeContext, ClaimsPrincipal user)
    {
        string resultStr = JsonConvert.SerializeObject(afterContext.Result);
        int userId = -1;
        // Without a user or a UserId claim the id stays -1; a claim that is not an integer makes
        // int.Parse throw.
        if (user != null && user.FindFirst("UserId") != null)
        {
            userId = int.Parse(user.FindFirst("UserId").Value);
        }
        string Ip = afterContext.HttpContext.Connection.RemoteIpAddress.ToString();
        // Joins scheme, "://", host, path and query string into one URL string.
        string RequestPath = afterContext.HttpContext.Request.Scheme + "://" + afterContext.HttpContext.Request.Host.ToString() + afterContext.HttpContext.Request.Path + afterContext.HttpContext.Request.QueryString.ToString();
        // Action arguments are taken from the before-context and serialized as a name-to-value
        // JSON object.
        string parameter = JsonConvert.SerializeObject(beforeContext.ActionArguments);
        StringValues userAgent;
        // A missing header leaves userAgent empty rather than failing.
        afterContext.HttpContext.Request.Headers.TryGetValue("User-Agent", out userAgent);
        // The name is read from App.User, not from the user argument, and becomes 未知用户 when
        // absent.
        string username = App.User?.FindFirstValue("UserName");

        // Values are gathered before this point; the Serilog call itself runs on the thread pool
        // and the method completes when it finishes.
        await Task.Run(() =>
        {
            // The same fields are attached as properties and repeated in the JSON message text.
            _logger
            .ForContext("UserId", userId)
            .ForContext("Action", afterContext.ActionDescriptor.RouteValues["action"])
            .ForContext("Controller", afterContext.ActionDescriptor.RouteValues["controller"])
            .ForContext("UserAgent", userAgent)
            .ForContext("Parameter", parameter)
            .ForContext("Ip", Ip)
            .ForContext("RequestPath", RequestPath)
            .ForContext("ReturnResultJson", resultStr)
            .ForContext("RequestUserName", username ?? "未知用户")
            .Information(JsonConvert.SerializeObject(new
            {
                UserId = userId,
                Username = username ?? "未知用户",
                Ip = Ip,
                RequestPath = RequestPath,
                Controller = afterContext.ActionDescriptor.RouteValues["controller"],
                Action = afterContext.ActionDescriptor.RouteValues["action"],
                Parameter = parameter,
                ReturnResultJson = resultStr,
                UserAgent = userAgent
            }));
        });
    }

    /// <summary>
    /// 记录异常日志
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    public async Task SaveErrorLogger(ExceptionContext context, ClaimsPrincipal user)
    {
        int userId = -1;
        if (user != null && user.FindFirst("UserId") != null)
        {
            userId = int.Parse(user.FindFirst("UserId").Value);
        }
        var httpContext = context.HttpContext;
        string Ip = httpContext.Connection.RemoteIpAddress.ToString();
        string RequestPath = httpContext.Request.Scheme + "://" + httpContext.Request.Host.ToString() + httpContext.Request.Path + httpContext.Request.QueryString.ToString();
        StringValues userAgent;
        httpContext.Request.Headers.TryGetValue("User-Agent", out userAgent);
        var httpRequest = httpContext.Request;
        // Rewinding before and after the read lets the body be read from its start and leaves it
        // at the start for later readers; setting Position requires a seekable body stream.
        httpRequest.Body.Position = 0;
        var reader = new StreamReader(httpRequest.Body);
        string requestBody = await reader.ReadToEndAsync();
        httpRequest.Body.Position = 0;

        // Parameter here is the raw request body rather than serialized action arguments.
        _logger
            .ForContext("UserId", userId)
            .ForContext("Action", context.ActionDescriptor.RouteValues["action"])
            .ForContext("Controller", context.ActionDescriptor.RouteValues["controller"])
            .ForContext("UserAgent", userAgent)
            .ForContext("Parameter", requestBody)
            .ForContext("Ip", Ip)
            .ForContext("RequestPath", RequestPath)
            .Error(context.Exception, "内部错误");

        // The name must match the file sink's output: Logs/Log plus the local date as yyyyMMdd
        // under the base directory. With no such file, the mail goes out without an attachment.
        string logPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs", "Log" + DateTime.Now.ToString("yyyyMMdd") + ".log");
        List<AttachmentInfo> attachments = new List<AttachmentInfo>();
        if (File.Exists(logPath))
        {
            // FileShare.ReadWrite lets the file be read while the logger still has it open for
            // writing.
            var fileStream = new FileStream(logPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

            //构造一个附件
            var attachmentFile = new AttachmentInfo()
            {
                FileName = "日志文件.log",
                Stream = fileStream,
                ContentTransferEncoding = MimeKit.ContentEncoding.Default,
                ContentType = "text/plain"
            };
            attachments.Add(attachmentFile);
        }

        string titles = "Zalvirio.Analysis" + "--内部代码异常！";
        // The mail body lists controller, action, request body, local time, exception message and
        // stack trace, separated by blank lines.
        string messages = "控制器名称：" + context.ActionDescriptor.RouteValues["controller"] +
            "\r\n\r\n方法名称：" + context.ActionDescriptor.RouteValues["action"] +
            "\r\n\r\n请求参数：" + requestBody +
            "\r\n\r\n异常时间：" + DateTime.Now.ToString() +
            "\r\n\r\n异常消息：" + context.Exception.Message + "\r\n\r\n" + context.Exception.StackTrace;
        // to, cc and bcc are passed as null, and the attachment array is empty when no log file
        // for today was found.
        await _sendMailHelper.SendMail(titles, messages, MimeKit.MessagePriority.Normal, null, null, null, attachments.ToArray());
    }
}
