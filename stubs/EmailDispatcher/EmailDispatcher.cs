// Stands in for the notification service's EmailDispatcher, which this project does not hold.
using System;
using System.IO;
using System.Net;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Text;
using System.Threading;
using Rendario.Services.Email;

namespace Rendario.Applications.NotificationService
{
    public class EmailDispatcher : MarshalByRefObject, IEmailDispatcher
    {
        public static void Main(string[] args)
        {
            int port = (args.Length > 0) ? Int32.Parse(args[0]) : 9998;
            ChannelServices.RegisterChannel(new TcpChannel(port), false);
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(EmailDispatcher),
                "RENDARIO.Applications.NotificationService.EmailDispatcher", WellKnownObjectMode.SingleCall);
            Console.WriteLine("EmailDispatcher listening on port {0}", port);
            Thread.Sleep(Timeout.Infinite);
        }

        public void SendMail(MailMessage message, MailHostInfo host, Credentials credentials, Attachment[] attachments)
        {
            using (System.Net.Mail.MailMessage mail = new System.Net.Mail.MailMessage(message.Sender,
                String.Join(",", message.Recipients), message.Subject, message.Body))
            {
                if (attachments != null)
                {
                    foreach (Attachment attachment in attachments)
                    {
                        mail.Attachments.Add(new System.Net.Mail.Attachment(new MemoryStream(attachment.Content), attachment.FileName));
                    }
                }
                System.Net.Mail.SmtpClient client = new System.Net.Mail.SmtpClient(host.Server, host.Port);
                if (credentials != null)
                {
                    client.Credentials = new NetworkCredential(credentials.User,
                        Encoding.UTF8.GetString(Convert.FromBase64String(credentials.Password)), credentials.Domain);
                }
                client.Send(mail);
            }
        }
    }
}
