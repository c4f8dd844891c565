/*
 * Contract that both the remoting dispatcher and the test implement.
 */
namespace Rendario.Services.Email
{
    public interface IEmailDispatcher
    {
        void SendMail(MailMessage message, MailHostInfo host, Credentials credentials, Attachment[] attachments);
    }
}
