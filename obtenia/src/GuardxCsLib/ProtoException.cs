using System;

namespace GuardxCsLib
{
    /// <summary>
    /// A request to the service failed; the message carries the service's text.
    /// </summary>
    public class ProtoException : Exception
    {
        public ProtoException()
        {
        }

        public ProtoException(string message) : base(message)
        {
        }
    }
}
