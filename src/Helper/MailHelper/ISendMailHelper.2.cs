using Zalvirio.Analysis.Core.Options;
using MimeKit;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zalvirio.Analysis.Application.Helper.MailHelper
{
    public interface ISendMailHelper
    {
        /// <summary>
        /// Attachments is a params array, so it must stay last. Because every parameter before it
        /// is optional, supplying attachments positionally means passing all of them or using named
        /// arguments.
        /// </summary>
        Task SendMail(string title, string bobyText, MessagePriority messagePriority = MessagePriority.Normal,
            MailboxAddress fromMailAddress = null, List<MailboxAddress> mailAddressList = null, SmtpOptions smtpOptions = null, params AttachmentInfo[] attachments);
    }
}
