/*
 * Derives one fixed key string per application name the first time the class is used and exposes
 * each as a read-only property. Each key comes from the SHA-512 hash of the name wrapped in a
 * fixed pattern, so the same name always yields the same key.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace ZalneZa.Repository
{
    internal static class RegisteredApplicationKeys
    {
        #region Properties

        public static string RepositoryAdministration { get; private set; }
        public static string OlapServer { get; private set; }
        public static string Designer { get; private set; }
        public static string ApplicationStudio { get; private set; }
        public static string OfficePlus { get; private set; }
        public static string Consolidation { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes the <see cref="RegisteredApplicationKeys"/> class.
        /// </summary>
        static RegisteredApplicationKeys()
        {
            RepositoryAdministration = GetKey("RepositoryAdministration");
            OlapServer = GetKey("OlapServer");
            Designer = GetKey("Designer");
            ApplicationStudio = GetKey("ApplicationStudio");
            OfficePlus = GetKey("OfficePlus");
            Consolidation = GetKey("Consolidation");
        }
        #endregion

        #region Private methods

        private static string GetKey(string appName)
        {
            // For "Designer" the hashed text is "#1$Designer$#". Its UTF-8 bytes go into SHA-512,
            // which returns 64 bytes.
            var key = String.Format("#1${0}$#", appName);
            SHA512Managed shaManager = new SHA512Managed();
            var bytes = shaManager.ComputeHash(System.Text.Encoding.UTF8.GetBytes(key));

            // The 64 hash bytes are turned back into a string by UTF-8 decoding rather than by hex
            // or Base64 encoding.
            return System.Text.Encoding.UTF8.GetString(bytes);
        }

        #endregion
    }
}
