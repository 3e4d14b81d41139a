/*
 * These tests call endpoints that send mail through the program's SMTP settings, which the fixture
 * points at its SmtpReceiver, and wait up to 30 seconds for a matching message. The receiver keeps
 * every message for the whole run, so each test picks its mail by subject or body, not by arrival.
 */
using System.Net;
using MimeKit;
using Xunit;

namespace Zalvirio.Analysis.Application.Tests;

[Collection("Program")]
public class MailTests
{
    private readonly ProgramFixture _program;

    public MailTests(ProgramFixture program) => _program = program;

    [Fact]
    public async Task SendMail_reaches_the_configured_recipients()
    {
        await _program.Client.PostAsync("/api/Test/SendMail", null);

        var mail = _program.Smtp.WaitFor(m => m.Subject == "测试");
        Assert.Equal("测试内容", mail.TextBody);
        // The expected recipients come from the same appsettings.json, in the order listed there.
        var recipients = _program.Settings.GetProperty("EmailAddress").EnumerateArray().Select(e => e.GetProperty("Email").GetString());
        Assert.Equal(recipients, mail.To.Mailboxes.Select(m => m.Address));
    }

    [Fact]
    public async Task Internal_error_answers_500_logs_it_and_mails_the_log()
    {
        // Error lines in today's log are counted before and after the call, so errors from earlier
        // tests don't count; exactly one more must appear.
        static int Errors() => ProgramFixture.ReadLog().Split('\n').Count(l => l.Contains("[ERR] 内部错误"));
        var before = Errors();

        var response = await _program.Client.GetAsync("/api/Test/GetExpectionCode3");

        Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
        Assert.Equal(before + 1, Errors());
        // Requiring the action name in the body picks this request's mail out of error mails sent
        // earlier.
        var mail = _program.Smtp.WaitFor(m => m.Subject.EndsWith("--内部代码异常！") && m.TextBody.Contains("GetExpectionCode3"));
        var attachment = mail.Attachments.OfType<MimePart>().Single();
        Assert.Equal("日志文件.log", attachment.FileName);
        using var content = new StreamReader(attachment.Content.Open());
        var log = content.ReadToEnd();
        Assert.Contains("[ERR] 内部错误", log);
        Assert.Contains("System.NullReferenceException", log);
    }
}
