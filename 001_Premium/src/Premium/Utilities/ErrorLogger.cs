/*
 * Appends exception reports and informational messages to a per-day text file in a Logs folder
 * under the common application data directory. Both logging methods get the folder from
 * CreateFolder, name the file after today's short date with slashes removed, and open it in append
 * mode, so every call on the same day adds to one file. Any failure while logging, whether
 * creating folders or writing, is swallowed by an empty catch, so callers never receive an
 * exception from logging itself.
 */
using System;
using System.IO;

namespace Premium.Utilities
{
    public class ErrorLogger
    {
        public static void LogEx(Exception ex, string msg = "")
        {
            try
            {
                var path = CreateFolder(System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
                var filename = $"{DateTime.Today.ToShortDateString()}.txt";
                // The short date pattern depends on the current culture, and only '/' is stripped,
                // so a pattern like M/d/yyyy becomes a plain digit run while separators such as
                // '.' or '-' stay in the file name.
                filename = filename.Replace("/", "");
                using (var sw = File.AppendText(Path.Combine(path, filename)))
                {
                    // The embedded "\n" together with WriteLine leaves a blank line between the
                    // timestamp and the exception text.
                    sw.WriteLine($"Exception at: {System.DateTime.Now}\n");
                    if (ex.ToString() != "")
                    {
                        sw.WriteLine(ex.ToString());
                    }
                    if (msg != "")
                    {
                        sw.WriteLine(msg);
                    }
                    sw.WriteLine();
                    // Only the first-level inner exception gets its own marked section; deeper
                    // levels get none.
                    if (ex.InnerException != null)
                    {
                        sw.WriteLine("/////////////Inner Exception////////////////");
                        sw.WriteLine(ex.InnerException.ToString());
                        sw.WriteLine();
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Writes a single line per call in the form "timestamp - INFO: message", with no blank
        /// separator line.
        /// </summary>
        public static void LogInfo(string msg = "")
        {
            try
            {
                var path = CreateFolder(System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
                var filename = $"{DateTime.Today.ToShortDateString()}.txt";
                filename = filename.Replace("/", "");
                using (var sw = File.AppendText(Path.Combine(path, filename)))
                {
                    sw.WriteLine("{0} - INFO: {1}", System.DateTime.Now, msg);
                }
            }
            catch { }
        }

        /// <summary>
        /// Creates each level of CylaLia\Premium\Logs separately under the given root and returns
        /// the full Logs path, whether it already existed or not.
        /// </summary>
        public static string CreateFolder(string app)
        {
            // The relative segments use backslashes, so the resulting path is Windows-style.
            var path = Path.Combine(app, @"CylaLia\Premium\Logs");

            // When the full Logs path already exists, no directory call is made at all.
            if (!Directory.Exists(path))
            {
                var cp = Path.Combine(app, @"CylaLia");

                if (!Directory.Exists(cp))
                {
                    Directory.CreateDirectory(cp);
                }

                var premium = Path.Combine(cp, @"Premium");
                if (!Directory.Exists(premium))
                {
                    Directory.CreateDirectory(premium);
                }

                var logs = Path.Combine(premium, @"Logs");
                if (!Directory.Exists(logs))
                {
                    Directory.CreateDirectory(logs);
                }
            }
            return path;
        }
    }
}
