/*
 * Tells whether a host name, optionally followed by a backslash and an instance part, refers to
 * the local machine.
 */
namespace SolviTix.Repository.AdminTools.Jobs.Internal
{
    using System;
    using System.Linq;
    using System.Net;

    internal static class HostnameResolver
    {
        internal static readonly string[] LocalHostnames = new[] { "localhost", "127.0.0.1",Environment.MachineName };

        /// <summary>
        /// Resolved once, when the type is first used.
        /// </summary>
        private static readonly string[] LocalIpAddresses = Dns.GetHostAddresses(Dns.GetHostName()).Select(ip => ip.ToString()).ToArray();

        internal static bool IsLocalhostName(string hostname)
        {
            // Only the part before the first backslash is compared, so "localhost\INST" checks
            // "localhost"; matching ignores case.
            var parts = hostname.Split(new[] { '\\' }, 2);
            switch (parts.Length)
            {
                case 1:
                    break;
                case 2:
                    hostname = parts[0];
                    break;
            }

            var result = LocalHostnames.Contains(hostname, StringComparer.InvariantCultureIgnoreCase) ||
                LocalIpAddresses.Contains(hostname, StringComparer.InvariantCultureIgnoreCase);
            return result;
        }
    }
}
