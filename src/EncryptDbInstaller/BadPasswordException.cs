/*
 * Exception carrying a message and optional inner exception, marked serializable and given the
 * protected deserialization constructor that serialization requires.
 */
using System;
using System.Runtime.Serialization;

namespace EncryptDbInstaller
{
    [Serializable]
    internal class BadPasswordException : Exception
    {
        public BadPasswordException()
        {
        }

        public BadPasswordException(string message)
            : base(message)
        {
        }

        public BadPasswordException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected BadPasswordException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
