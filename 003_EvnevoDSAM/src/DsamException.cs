/*
 * Exception type that adds nothing to Exception; the protected constructor lets the [Serializable]
 * type be rebuilt from serialized data.
 */
using System;
using System.Runtime.Serialization;

namespace Evnevo.DSAM
{
    [Serializable]
    internal class DsamException : Exception
    {
        public DsamException() { }

        public DsamException(string message) : base(message) { }

        protected DsamException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public DsamException(string message, Exception innerException) : base(message, innerException) { }
    }
}
