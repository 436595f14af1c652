// Stands in for EASendMail's SmtpMail (no registry serves EASendMail here): one message, handed on
// to System.Net.Mail when it is sent.
using System.Collections.Generic;
using System.Net.Mail;

namespace EASendMail
{
    public class SmtpMail
    {
        public SmtpMail(string licenseCode)
        {
        }

        public string From { get; set; }
        public List<string> To { get; } = new List<string>();
        public string Subject { get; set; }
        public string HtmlBody { get; set; }
        public List<Attachment> Attachments { get; } = new List<Attachment>();
    }
}
