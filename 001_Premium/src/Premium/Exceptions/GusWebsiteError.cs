/*
 * Marker exception declaring only a parameterless constructor, carrying no message or data.
 */
using System;

namespace Premium.Exceptions
{
    public class GusWebsiteError : Exception
    {
        public GusWebsiteError()
        {
        }
    }
}
