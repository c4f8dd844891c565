/*
 * Tests EmailSender by standing in for the remote dispatcher. The test object publishes itself
 * over .NET Remoting, lets EmailSender send one mail, and then checks the message, host,
 * credentials and attachment that reached its own SendMail.
 */
using System;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Text;
using Xunit;

namespace Rendario.Services.Email.Client.Tests
{
    public class EmailSenderTests : MarshalByRefObject, IEmailDispatcher
    {
        /// <summary>
        /// Only SendMail sets these, so they stay null until a dispatcher call arrives.
        /// </summary>
        private MailMessage message;
        private MailHostInfo host;
        private Credentials credentials;
        private Attachment[] attachments;

        void IEmailDispatcher.SendMail(MailMessage message, MailHostInfo host, Credentials credentials, Attachment[] attachments)
        {
            this.message = message;
            this.host = host;
            this.credentials = credentials;
            this.attachments = attachments;
        }

        [Fact]
        public void SendHandsTheMailToTheDispatcher()
        {
            // Port 9998 and this URI match the defaults in the stub's Main. Marshal publishes this
            // very instance, so remote calls run on it and fill its fields.
            ChannelServices.RegisterChannel(new TcpChannel(9998), false);
            RemotingServices.Marshal(this, "RENDARIO.Applications.NotificationService.EmailDispatcher");
            string fileName = Path.Combine(Path.GetTempPath(), "report.bin");
            // The file holds a byte above 127, which checks that the content arrives as raw bytes.
            File.WriteAllBytes(fileName, new byte[] { 0, 200, 7 });

            EmailSender emailSender = new EmailSender();
            emailSender.Sender = "from@example.org";
            emailSender.SmtpServer = "mail.example.org";
            emailSender.SmtpAuthUser = "user";
            // The non-ASCII letters check the UTF-8 step that comes before Base64.
            emailSender.SmtpAuthPassword = "pässwört";
            emailSender.Send(new string[] { "to@example.org", "cc@example.org" }, "Subject", "Body", new string[] { fileName });

            Assert.Equal("from@example.org", this.message.Sender);
            Assert.Equal(new string[] { "to@example.org", "cc@example.org" }, this.message.Recipients);
            Assert.Equal("Subject", this.message.Subject);
            Assert.Equal("Body", this.message.Body);
            Assert.Equal("mail.example.org", this.host.Server);
            Assert.Equal("user", this.credentials.User);
            Assert.Equal("pässwört", Encoding.UTF8.GetString(Convert.FromBase64String(this.credentials.Password)));
            // The test expects only the bare file name here, not the temp path.
            Assert.Equal("report.bin", this.attachments[0].FileName);
            Assert.Equal(new byte[] { 0, 200, 7 }, this.attachments[0].Content);
        }
    }
}
