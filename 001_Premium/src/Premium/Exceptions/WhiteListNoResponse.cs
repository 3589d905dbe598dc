/*
 * Exception holding a server response string in a public field, leaving the base Message at its
 * default.
 */
using System;

namespace Premium.Exceptions
{
    public class WhiteListNoResponse : Exception
    {
        public string serverResponse;
        public WhiteListNoResponse(string serverResponse)
        {
            this.serverResponse = serverResponse;
        }
    }
}
