namespace Zalvirio.Analysis.Application.Helper.MailHelper
{
    /// <summary>
    /// One recipient entry, bound as a list from the "EmailAddress" configuration section.
    /// </summary>
    public class EmailInfo
    {
        /// <summary>
        /// 邮箱账号
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// 姓名
        /// </summary>
        public string Name { get; set; }
    }
}
