using System;

namespace Premium.Exceptions
{
    /// <summary>
    /// Hides Exception.Message with its own text, and hands the same text to the base, so code that
    /// catches it as Exception reads it too.
    /// </summary>
    public class WhiteListDeserializeError : Exception
    {
        public string Message => this.message;
        private string message = string.Empty;
        public WhiteListDeserializeError(string message) : base(message)
        {
            this.message = message;
        }
    }
}
