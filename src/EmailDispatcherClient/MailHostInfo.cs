/*
 * Serializable SMTP server name and port, copied by value across the remoting call.
 */
using System;

namespace Rendario.Services.Email
{
    [Serializable]
    public class MailHostInfo
    {
        public MailHostInfo(string server, int port)
        {
            this.Server = server;
            this.Port = port;
        }

        public string Server { get; }

        public int Port { get; }
    }
}
