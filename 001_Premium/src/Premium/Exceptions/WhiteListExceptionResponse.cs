/*
 * Exception keeping a server response in a public field; the base Message is not set from it.
 */
using System;

namespace Premium.Exceptions
{
    public class WhiteListExceptionResponse : Exception
    {
        public string serverResponse;
        public WhiteListExceptionResponse(string serverResponse)
        {
            this.serverResponse = serverResponse;
        }
    }
}
