namespace Zalvirio.Analysis.Core.Options
{
    /// <summary>
    /// SMTP server settings, bound from the "SmtpOptions" section. The server is logged in to only
    /// when UserName is set.
    /// </summary>
    public class SmtpOptions
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public string FromName { get; set; }
        public string FromEmail { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
