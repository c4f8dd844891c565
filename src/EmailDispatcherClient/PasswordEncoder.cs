/*
 * Encodes the password's UTF-8 bytes as Base64; decoding reverses it, and a null password throws.
 */
using System;
using System.Text;

namespace Rendario.Services.Email
{
    public static class PasswordEncoder
    {
        public static string Encode(string password)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(password));
        }
    }
}
