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
        /// Serialization constructor; the base serialization constructor is not called, so base
        /// fields are not restored.
        /// </summary>
        protected CostAccountingException(SerializationInfo info, StreamingContext context)
        {
        }
    }
}
