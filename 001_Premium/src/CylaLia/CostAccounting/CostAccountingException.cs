using System;
using System.Runtime.Serialization;

namespace CylaLia.CostAccounting
{
    /// <summary>
    /// Serializable so the exception can cross serialization boundaries.
    /// </summary>
    [Serializable]
    public class CostAccountingException : Exception
    {
        public CostAccountingException()
        {
        }

        public CostAccountingException(string message)
            : base(message)
        {
        }

        public CostAccountingException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Serialization constructor; the base one restores the message, inner exception and stack
        /// trace.
        /// </summary>
        protected CostAccountingException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
