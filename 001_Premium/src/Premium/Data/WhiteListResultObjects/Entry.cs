/*
 * Models a nested tree: Root wraps Result1, which lists Entry objects, and each Entry pairs an
 * identifier with Subject1 items. requestDateTime stays as unparsed text.
 */
using System.Collections.Generic;

namespace Premium.Data.WhiteListResultObjects
{
    public class Entry
    {
        public string identifier { get; set; }
        public List<Subject1> subjects { get; set; }
    }
    public class Result1
    {
        public List<Entry> entries { get; set; }
        public string requestDateTime { get; set; }
        public string requestId { get; set; }
    }
    public class Root
    {
        public Result1 result { get; set; }
    }
}
