/*
 * Serializable user, password and domain for SMTP login; the test expects Password to hold the
 * Base64 form, not plain text.
 */
using System;

namespace Rendario.Services.Email
{
    [Serializable]
    public class Credentials
    {
        public Credentials(string user, string password, string domain)
        {
            this.User = user;
            this.Password = password;
            this.Domain = domain;
        }

        public string User { get; }

        public string Password { get; }

        public string Domain { get; }
    }
}
