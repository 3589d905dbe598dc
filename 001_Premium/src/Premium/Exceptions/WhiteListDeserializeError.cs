using System;

namespace Premium.Exceptions
{
    /// <summary>
    /// Hides Exception.Message with its own text; code that catches it as Exception reads the
    /// default message.
    /// </summary>
    public class WhiteListDeserializeError : Exception
    {
        public string Message => this.message;
        private string message = string.Empty;
        public WhiteListDeserializeError(string message)
        {
            this.message = message;
        }
    }
}
