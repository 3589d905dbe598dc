/*
 * Parameterless exception with no data; only its type carries meaning for a catch block.
 */
using System;

namespace Premium.Exceptions
{
    public class WhiteListLimitExceed : Exception
    {
        public WhiteListLimitExceed()
        {
        }
    }
}
