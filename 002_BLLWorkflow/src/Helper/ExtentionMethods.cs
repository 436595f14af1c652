using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using Models.Workflow;
using RazorLight;
using RestSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.RegularExpressions;
using System.Text.Unicode;
using System.Threading.Tasks;

namespace BLL.Workflow.Helper
{
    /// <summary>
    /// What the request services do with their templates: render them (Razor, through RazorLight),
    /// reduce them to plain text, and send them by e-mail (SMTP) and WhatsApp.
    /// </summary>
    public static class ExtentionMethods
    {
        private static readonly RazorLightEngine RazorEngine = new RazorLightEngineBuilder()
            .UseEmbeddedResourcesProject(typeof(ExtentionMethods))
            .UseMemoryCachingProvider()
            .AddPrerenderCallbacks(page => ((TemplatePageBase)page).HtmlEncoder = HtmlEncoder.Create(UnicodeRanges.All))
            .Build();

        /// <summary>
        /// Renders a Razor template (@Model.X names the model's properties) with the model. Values
        /// are HTML-encoded, letters of every script kept as they are. A template is compiled once
        /// and kept, by its text.
        /// </summary>
        public static string RazorParse(this string template, object model)
        {
            if (template == null)
                throw new ArgumentNullException(nameof(template));
            var key = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(template)));
            return RazorEngine.CompileRenderStringAsync(key, template, model).GetAwaiter().GetResult();
        }

        /// <summary>
        /// The text of an HTML fragment: line and paragraph breaks become new lines, other tags go,
        /// and entities are decoded.
        /// </summary>
        public static string HTMLStripper(this string html)
        {
            if (string.IsNullOrEmpty(html))
                return html;
            var text = Regex.Replace(html, @"<\s*(br|/p|/div|/li)\s*/?>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", string.Empty);
            return WebUtility.HtmlDecode(text).Trim();
        }

        /// <summary>
        /// Sends a request's e-mail over SMTP (settings Smtp:Host, Port, UserName, Password, From,
        /// EnableSsl) to the recipients that have an address, with the attachments; images that the
        /// body carries inline (data: URIs) go as embedded parts that the body refers to. Nothing is
        /// sent when sending is off or nobody has an address; a missing Smtp:Host fails the task.
        /// </summary>
        public static async Task SendMailWithEmbeddedImagesAsync(RequestType requestType, int? trackCode, List<EmployeeDto> toMailingList, List<EmployeeDto> ccMailingList,
            List<Attachment> attachments, string subject, string body, int requestCode, int actionBy, bool isSendMail, bool isBodyHtml)
        {
            var to = toMailingList?.Where(p => !string.IsNullOrWhiteSpace(p.EMail)).Select(p => p.EMail).Distinct().ToList() ?? new List<string>();
            if (!isSendMail || to.Count == 0)
                return;
            var smtp = AppConfiguration.Configuration.GetSection("Smtp");
            if (string.IsNullOrEmpty(smtp["Host"]))
                throw new InvalidOperationException("The Smtp:Host setting is missing: request " + requestCode + " of type " + requestType + " was not mailed.");

            using (var message = new MailMessage())
            {
                message.From = new MailAddress(smtp["From"]);
                to.ForEach(p => message.To.Add(p));
                ccMailingList?.Where(p => !string.IsNullOrWhiteSpace(p.EMail)).ToList().ForEach(p => message.CC.Add(p.EMail));
                message.Subject = subject;
                message.IsBodyHtml = isBodyHtml;
                var images = new List<LinkedResource>();
                body = Regex.Replace(body ?? string.Empty, @"data:(image/[\w.+-]+);base64,([A-Za-z0-9+/=]+)", m =>
                {
                    var image = new LinkedResource(new MemoryStream(Convert.FromBase64String(m.Groups[2].Value)), m.Groups[1].Value) { ContentId = "image" + images.Count };
                    images.Add(image);
                    return "cid:" + image.ContentId;
                });
                var view = AlternateView.CreateAlternateViewFromString(body, Encoding.UTF8, isBodyHtml ? MediaTypeNames.Text.Html : MediaTypeNames.Text.Plain);
                images.ForEach(view.LinkedResources.Add);
                message.AlternateViews.Add(view);
                attachments?.ForEach(message.Attachments.Add);

                using (var client = new SmtpClient(smtp["Host"], int.TryParse(smtp["Port"], out int port) ? port : 25))
                {
                    client.EnableSsl = string.Equals(smtp["EnableSsl"], "true", StringComparison.OrdinalIgnoreCase);
                    if (!string.IsNullOrEmpty(smtp["UserName"]))
                        client.Credentials = new NetworkCredential(smtp["UserName"], smtp["Password"]);
                    await client.SendMailAsync(message);
                }
            }
        }

        /// <summary>
        /// Sends a request's message on WhatsApp to the recipients that have a mobile number,
        /// through the WhatsApp web service at the WhatsApp:Url setting (posted as JSON with the
        /// WhatsApp:Token bearer). Nothing goes out when sending is off, the setting
        /// SendWhatsAppMessageSetting is 0, the message is empty or no service is set.
        /// </summary>
        public static void SendWhatsAppMessage(RequestType requestType, int? trackCode, List<EmployeeDto> toMailingList, string message, int requestCode, int actionBy,
            bool isSendMail, int sendWhatsAppMessageSetting)
        {
            var url = AppConfiguration.Configuration["WhatsApp:Url"];
            if (!isSendMail || sendWhatsAppMessageSetting == 0 || string.IsNullOrEmpty(message) || string.IsNullOrEmpty(url))
                return;
            using (var client = new RestClient(url))
            {
                foreach (var mobile in toMailingList.Where(p => !string.IsNullOrWhiteSpace(p.Mobile)).Select(p => p.Mobile).Distinct())
                {
                    var request = new RestRequest(string.Empty, Method.Post)
                        .AddHeader("Authorization", "Bearer " + AppConfiguration.Configuration["WhatsApp:Token"])
                        .AddJsonBody(new { to = mobile, message, requestCode, requestType = (int)requestType });
                    client.Execute(request);
                }
            }
        }
    }
}
