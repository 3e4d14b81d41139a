/*
 * Declares the mail-sending contract, registered as a transient service.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Furion.DependencyInjection;
using MimeKit;

namespace Zalvirio.Analysis.Application.Helper.MailHelper
{
    /// <summary>
    /// 邮件帮助类
    /// </summary>
    public interface ISendMailHelper : ITransient
    {
        /// <summary>
        /// Only title, body and priority are required; recipient lists and attachments default to
        /// null.
        /// </summary>
        Task<bool> SendMail(string titles, string messages, MessagePriority priority, List<EmailInfo>? to = null, List<EmailInfo>? cc = null, List<EmailInfo>? bcc = null, AttachmentInfo[] attachments = null);
    }
}
