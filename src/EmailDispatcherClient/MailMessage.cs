/*
 * Serializable sender, recipients, subject and body; the constructor keeps the caller's recipients
 * array itself, so later changes to that array show through.
 */
using System;

namespace Rendario.Services.Email
{
    [Serializable]
    public class MailMessage
    {
        public MailMessage(string sender, string[] recipients, string subject, string body)
        {
            this.Sender = sender;
            this.Recipients = recipients;
            this.Subject = subject;
            this.Body = body;
        }

        public string Sender { get; }

        public string[] Recipients { get; }

        public string Subject { get; }

        public string Body { get; }
    }
}
