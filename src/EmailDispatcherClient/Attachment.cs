/*
 * Serializable holder of a file's bytes and name, passed by value to the dispatcher.
 */
using System;

namespace Rendario.Services.Email
{
    [Serializable]
    public class Attachment
    {
        public Attachment(byte[] content, string fileName)
        {
            this.Content = content;
            this.FileName = fileName;
        }

        public byte[] Content { get; }

        public string FileName { get; }
    }
}
