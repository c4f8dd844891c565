/*
 * Sends email by handing a message to a remote dispatcher object reached over a TCP remoting URL,
 * while this class holds the proxy location, sender, SMTP host and authentication settings as
 * plain properties. Every Send overload funnels into the array form with attachments, which builds
 * the proxy, packs credentials, reads attachment files into memory and makes one SendMail call.
 * The password setter keeps an encoded copy in step with the plain value, and only that encoded
 * copy is sent.
 */
using System;
using System.IO;

namespace Rendario.Services.Email.Client
{
    public class EmailSender
    {
        private string proxyIPAddress;
        private int proxyTcpPort;
        private string sender;
        private string smtpServer;
        private int smtpPort;
        private string smtpAuthUser;
        private string smtpAuthDomain;
        private string smtpAuthPassword;
        /// <summary>
        /// Starts as the encoding of an empty string, so the encoded property has a value even if
        /// the password is never set.
        /// </summary>
        private string smtpAuthPasswordEncoded = PasswordEncoder.Encode(string.Empty);

        public string ProxyIPAddress
        {
            get { return proxyIPAddress; }
            set { proxyIPAddress = value; }
        }

        public int ProxyTcpPort
        {
            get { return proxyTcpPort; }
            set { proxyTcpPort = value; }
        }

        private string GetProxyAddress()
        {
            string host = this.ProxyIPAddress;
            if (String.IsNullOrEmpty(host))
            {
                host = "localhost";
            }
            int tcpPort = this.ProxyTcpPort;
            if (tcpPort <= 0)
            {
                tcpPort = 9998;
            }

            return String.Format("tcp://{0}:{1}/{2}", host, tcpPort,
                "RENDARIO.Applications.NotificationService.EmailDispatcher");
        }

        public string Sender
        {
            get { return sender; }
            set { sender = value; }
        }

        public string SmtpServer
        {
            get { return smtpServer; }
            set { smtpServer = value; }
        }

        public int SmtpPort
        {
            get { return smtpPort; }
            set { smtpPort = value; }
        }

        public string SmtpAuthUser
        {
            get { return smtpAuthUser; }
            set { smtpAuthUser = value; }
        }

        public string SmtpAuthDomain
        {
            get { return smtpAuthDomain; }
            set { smtpAuthDomain = value; }
        }

        public string SmtpAuthPassword
        {
            get { return smtpAuthPassword; }
            set 
            {
                // Re-encodes only when the value changes; a null password is stored as null but
                // its encoded form is that of an empty string.
                if (smtpAuthPassword != value)
                {
                    smtpAuthPassword = value;
                    if (smtpAuthPassword != null)
                    {
                        smtpAuthPasswordEncoded = PasswordEncoder.Encode(smtpAuthPassword);
                    }
                    else
                    {
                        smtpAuthPasswordEncoded = PasswordEncoder.Encode(string.Empty);
                    }
                }
            }
        }

        public string SmtpAuthPasswordEncoded
        {
            get { return smtpAuthPasswordEncoded; }
        }

        public void Send(string recipient, string subject, string body)
        {
            this.Send(new string[] { recipient }, subject, body, null);
        }

        public void Send(string recipient, string subject, string body, string[] attachmentFileNames)
        {
            this.Send(new string[] { recipient }, subject, body, attachmentFileNames);
        }

        public void Send(string[] recipients, string subject, string body)
        {
            this.Send(recipients, subject, body, null);
        }

        public void Send(string[] recipients, string subject, string body, string[] attachmentFileNames)
        {
            // Activator.GetObject only creates a proxy without contacting the host, so an
            // unreachable dispatcher shows up as an exception from the SendMail call below.
            IEmailDispatcher dispatcher = (IEmailDispatcher)Activator.GetObject(
                typeof(IEmailDispatcher),
                GetProxyAddress());

            // Credentials go out only when a user name is set; the domain may still be null, and
            // the encoded password is passed rather than the plain one.
            Credentials credentials = (this.SmtpAuthUser != null) ? new Credentials(this.SmtpAuthUser,
                       this.SmtpAuthPasswordEncoded, this.SmtpAuthDomain) : null;

            Attachment[] attachments = null;
            // A null or empty list leaves attachments null; otherwise each file is read whole into
            // memory under its name without directory, and a missing file throws before anything
            // is dispatched.
            if (attachmentFileNames != null && attachmentFileNames.Length > 0)
            {
                attachments = new Attachment[attachmentFileNames.Length];
                for (int i = 0; i < attachmentFileNames.Length; i++)
                {
                    using (FileStream fs = new FileStream(attachmentFileNames[i], FileMode.Open, FileAccess.Read))
                    {
                        byte[] buffer = new byte[fs.Length];
                        fs.Read(buffer, 0, (int)fs.Length);
                        attachments[i] = new Attachment(buffer, Path.GetFileName(fs.Name));
                    }
                }
            }
            
            // Sender, server and port are passed as currently set, with no checks here, so any
            // values still unset reach the dispatcher as null or zero.
            dispatcher.SendMail(
                new MailMessage(this.Sender, recipients, subject, body),
                new MailHostInfo(this.SmtpServer, this.SmtpPort),
                credentials,
                attachments);
        }
    }
}
