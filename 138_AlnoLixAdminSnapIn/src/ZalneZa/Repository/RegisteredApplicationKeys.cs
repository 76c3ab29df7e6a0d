/*
 * Derives one key string per application name, once, in the static constructor, and exposes the
 * keys as read-only properties. Each key is the SHA-512 hash of a constant prefix joined with the
 * name.
 */
using System.Security.Cryptography;
using System.Text;

namespace ZalneZa.Repository
{
    internal static class RegisteredApplicationKeys
    {
        static RegisteredApplicationKeys()
        {
            RepositoryAdministration = GetKey("RepositoryAdministration");
            OlapServer = GetKey("OlapServer");
            Designer = GetKey("Designer");
            ApplicationStudio = GetKey("ApplicationStudio");
            OfficePlus = GetKey("OfficePlus");
            Consolidation = GetKey("Consolidation");
        }

        public static string RepositoryAdministration { get; private set; }

        public static string OlapServer { get; private set; }

        public static string Designer { get; private set; }

        public static string ApplicationStudio { get; private set; }

        public static string OfficePlus { get; private set; }

        public static string Consolidation { get; private set; }

        private static string GetKey(string appName)
        {
            string keySource = string.Format("APP_KEY_SALT_PLACEHOLDER{0}", appName);
            // The 64 hash bytes are then decoded as UTF-8 text, so a given name always yields the
            // same string, but that string is neither hex nor Base64.
            byte[] hash = new SHA512Managed().ComputeHash(Encoding.UTF8.GetBytes(keySource));
            return Encoding.UTF8.GetString(hash);
        }
    }
}
