/*
 * Builds one plain-text MIME message from the subject, body, recipients and attachments it is
 * given, and sends it over a new SMTP connection on each call. The sender name and address come
 * from the bound SmtpOptions. Cc and Bcc stay empty when null, while the To list falls back to
 * configuration. The message is built before the try block, so an error there, such as an
 * attachment content type that ContentType.Parse rejects, is thrown to the caller instead of being
 * logged and turned into false.
 */
using Zalvirio.Analysis.Core.Options;
using MailKit.Net.Smtp;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;
using MimeKit;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zalvirio.Analysis.Application.Helper.MailHelper
{
    /// <summary>
    /// Sends through the SMTP server of SmtpOptions. Without to, the mail goes to the
    /// "EmailAddress" recipients of the configuration. A failure is logged and gives false.
    /// </summary>
    public class SendMailHelper : ISendMailHelper
    {
        private readonly SmtpOptions _smtpOptions;
        private readonly IConfiguration _configuration;
        private readonly ILogger _logger;

        public SendMailHelper(IOptions<SmtpOptions> smtpOptions, IConfiguration configuration, ILogger logger)
        {
            _smtpOptions = smtpOptions.Value;
            _configuration = configuration;
            _logger = logger;
        }

        public async Task<bool> SendMail(string titles, string messages, MessagePriority priority, List<EmailInfo>? to = null, List<EmailInfo>? cc = null, List<EmailInfo>? bcc = null, AttachmentInfo[] attachments = null)
        {
            var message = new MimeMessage { Subject = titles, Priority = priority };
            message.From.Add(new MailboxAddress(_smtpOptions.FromName, _smtpOptions.FromEmail));
            // Only a null list falls back to configuration; an empty list is used as passed and
            // leaves the message with no To recipient. A missing "EmailAddress" section ends up as
            // an empty list through Mailboxes.
            message.To.AddRange(Mailboxes(to ?? _configuration.GetSection("EmailAddress").Get<List<EmailInfo>>()));
            message.Cc.AddRange(Mailboxes(cc));
            message.Bcc.AddRange(Mailboxes(bcc));

            var builder = new BodyBuilder { TextBody = messages };
            foreach (var attachment in attachments ?? Array.Empty<AttachmentInfo>())
            {
                // The attachment's content is copied here, so its stream is closed at once.
                using (attachment.Stream)
                {
                    var part = (MimePart)builder.Attachments.Add(attachment.FileName, attachment.Stream, ContentType.Parse(attachment.ContentType));
                    part.ContentTransferEncoding = attachment.ContentTransferEncoding;
                }
            }
            message.Body = builder.ToMessageBody();

            try
            {
                using var client = new SmtpClient();
                // With no security option given, MailKit uses its Auto mode: SSL on port 465, and
                // otherwise STARTTLS when the server offers it.
                await client.ConnectAsync(_smtpOptions.Host, _smtpOptions.Port);
                if (!string.IsNullOrEmpty(_smtpOptions.UserName))
                {
                    await client.AuthenticateAsync(_smtpOptions.UserName, _smtpOptions.Password);
                }
                await client.SendAsync(message);
                // QUIT is sent only after a successful send; on any failure, disposing the client
                // at the end of the using scope closes the connection.
                await client.DisconnectAsync(true);
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "邮件发送失败");
                return false;
            }
        }

        /// <summary>
        /// Null lists become empty, so AddRange always receives a sequence, and each entry becomes
        /// one mailbox with its display name.
        /// </summary>
        private static IEnumerable<MailboxAddress> Mailboxes(List<EmailInfo> emails) =>
            (emails ?? new List<EmailInfo>()).Select(e => new MailboxAddress(e.Name, e.Email));
    }
}
