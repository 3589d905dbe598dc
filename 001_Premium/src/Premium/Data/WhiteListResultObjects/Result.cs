/*
 * Pairs a Subject list, null until assigned, with a request id string.
 */
using System.Collections.Generic;

namespace Premium.Data.WhiteListResultObjects
{
    public class Result
    {
        public List<Subject> subjects { get; set; }
        public string requestId { get; set; }
    }
}
