// Stand-in for the licence server client: a licence server that always refuses.
// Not valid, no trial, 0 days, no legal versions, every licence file refused; the hardware key is
// derived from this machine; HasConnection only checks that the address is a well-formed http://host:port.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace CylaLia.LicenseServer.Client.API
{
    public class LicenseServicePremiumClient
    {
        private readonly string url;

        public LicenseServicePremiumClient(string url)
        {
            this.url = url;
        }

        public bool HasConnection()
        {
            var match = Regex.Match(url ?? "", @"^http://([^:/\s]+):(\d{1,5})$");
            return match.Success && int.Parse(match.Groups[2].Value) is int port && port >= 1 && port <= 65535;
        }

        public string GetHardwareKey()
        {
            using (var sha = SHA256.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "|" + Environment.ProcessorCount));
                var hex = string.Concat(hash.Take(10).Select(b => b.ToString("X2")));
                return string.Join("-", Enumerable.Range(0, 4).Select(i => hex.Substring(i * 5, 5)));
            }
        }

        /// <summary>Returns "OK" when the server accepts the file; this server accepts none.</summary>
        public string LoadLicenceFile(string file)
        {
            if (!File.Exists(file))
                return "Licence file not found: " + file;
            return "Licence refused for hardware key " + GetHardwareKey();
        }

        public bool IsValid(string version) => false;

        public bool IsTrial() => false;

        public int DaysLeft() => 0;

        public List<string> GetLegalVersions() => new List<string>();
    }
}
