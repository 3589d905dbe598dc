/*
 * Exception with the usual empty and message constructors, plus one that also stores a second text
 * in SAPDescriptionMessage; that property stays null otherwise.
 */
using System;

namespace Premium.Exceptions
{
    public class SAPCannotAddUDFException : Exception
    {
        public string SAPDescriptionMessage { get; set; }

        public SAPCannotAddUDFException() : base() { }

        public SAPCannotAddUDFException(string message) : base(message) { }

        public SAPCannotAddUDFException(string message, string sapmessage) : base(message)
        {
            this.SAPDescriptionMessage = sapmessage;
        }
    }
}
