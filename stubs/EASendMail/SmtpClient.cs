// Stands in for EASendMail's SmtpClient: sends a message over SMTP through System.Net.Mail.
using System.Net;
using System.Net.Mail;

namespace EASendMail
{
    public class SmtpClient
    {
        public void SendMail(SmtpServer server, SmtpMail mail)
        {
            using (var message = new MailMessage { From = new MailAddress(mail.From), Subject = mail.Subject, Body = mail.HtmlBody, IsBodyHtml = true })
            using (var client = new System.Net.Mail.SmtpClient(server.Server, server.Port) { EnableSsl = server.EnableSsl })
            {
                mail.To.ForEach(message.To.Add);
                mail.Attachments.ForEach(message.Attachments.Add);
                if (!string.IsNullOrEmpty(server.User))
                    client.Credentials = new NetworkCredential(server.User, server.Password);
                client.Send(message);
            }
        }
    }
}
