using System;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Content
{
    /// <summary>
    /// Provides the information about the source of customizing.
    /// </summary>
    public sealed class SourceApplication
    {
        public SourceApplication(string uniqueName, Version version, string publicKey)
        {
            // The public key may be null or empty; name and version are required.
            ArgumentValidator.IsNotNullOrEmpty("uniqueName", uniqueName);
            ArgumentValidator.IsNotNull("version", version);
            this.UniqueName = uniqueName;
            this.Version = version;
            this.PublicKey = publicKey;
        }

        /// <summary>
        /// Returns the unique name of the customized application.
        /// </summary>
        public string UniqueName
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns the version of the customized application.
        /// </summary>
        public Version Version
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns the public key of the customized application.
        /// </summary>
        public string PublicKey
        {
            get;
            private set;
        }
    }
}
