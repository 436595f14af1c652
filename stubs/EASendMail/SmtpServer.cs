// Stands in for EASendMail's SmtpServer: where and how mail is sent.
namespace EASendMail
{
    public class SmtpServer
    {
        public SmtpServer(string server)
        {
            Server = server;
        }

        public string Server { get; set; }
        public int Port { get; set; } = 25;
        public string User { get; set; }
        public string Password { get; set; }
        public bool EnableSsl { get; set; }
    }
}
