/*
 * Wraps a single Result, which stays null until assigned.
 */
namespace Premium.Data.WhiteListResultObjects
{
    public class RootObject
    {
        public Result result { get; set; }
    }
}
