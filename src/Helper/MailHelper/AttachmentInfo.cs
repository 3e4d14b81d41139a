using MimeKit;
using System.IO;

namespace Zalvirio.Analysis.Application.Helper.MailHelper
{
    /// <summary>
    /// 附件信息
    /// </summary>
    public class AttachmentInfo
    {
        /// <summary>
        /// 数据流
        /// </summary>
        public Stream Stream { get; set; }
        /// <summary>
        /// 文件类型
        /// </summary>
        public string ContentType { get; set; }
        /// <summary>
        /// 文件解码方式
        /// </summary>
        public ContentEncoding ContentTransferEncoding { get; set; }
        /// <summary>
        /// 文件名称
        /// </summary>
        public string FileName { get; set; }
    }
}
