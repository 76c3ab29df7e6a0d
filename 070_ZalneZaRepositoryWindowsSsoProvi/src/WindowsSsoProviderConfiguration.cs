/*
 * Holds the Windows provider's settings: directory connection options and an optional admin
 * account, exposed to the base class through RegisterProperty getter and setter pairs.
 * AuthenticationType turns the ContextOptions flags into the matching DirectoryServices binding
 * flags. LoadOld and SaveOld read and write a delimited string in which each field carries a
 * version prefix and is encrypted with Cryptography. SaveOld always writes five fields, and
 * LoadOld reads back fields 0, 1 and 4.
 */
using System;
using System.Text;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using ZalneZa.Common;
using ZalneZa.Common.Extenders;
using ZalneZa.Repository.SsoApi;
using ZalneZa.Repository.SsoApi.Provider;
using System.Linq;

namespace ZalneZa.Repository.WindowsSsoProvider
{
    internal class WindowsSsoProviderConfiguration : SsoConfiguration
    {
        #region Members

        private const string Header1 = "CD01";
        private const string Header2 = "CD02";

        private const string CodeVersion = "0001";
        private const string Delimiter = "----////----";

        #endregion

        #region Construction

        public WindowsSsoProviderConfiguration()
            : base(SsoProviderDefinitions.Windows)
        {
            // Connection is stored as the enum's text; on load, SafeParse converts it back and is
            // given default(ContextOptions) as the fallback value.
            this.RegisterProperty("Connection", typeof(ContextOptions), false, 
                () => Connection.ToString(), 
                (value) => Connection = value.SafeParse(default(ContextOptions)));

            // The credential properties register with the third argument true, unlike Connection.
            this.RegisterProperty("AdminUser", typeof(string), true,
                () => AdminUser,
                (value) => AdminUser = value);

            this.RegisterProperty("AdminUserPassword", typeof(string), true,
                () => AdminUserPassword,
                (value) => AdminUserPassword = value);

            // Default properties
            Connection = ContextOptions.Negotiate | ContextOptions.Signing | ContextOptions.Sealing;
        }

        #endregion

        #region Properties

        public ContextOptions Connection { get; set; }
        public string AdminUser { get; set; }
        public string AdminUserPassword { get; set; }

        /// <summary>
        /// A server part for the directory paths; no setting names one, so the paths go to the domain.
        /// </summary>
        public string Domain { get; set; }

        /// <summary>
        /// The directory binding that the connection options ask for.
        /// </summary>
        public AuthenticationTypes AuthenticationType
        {
            // Each flag that is set maps one-to-one onto a binding flag, and unmatched options add
            // nothing. The default Negotiate | Signing | Sealing therefore yields Secure | Signing
            // | Sealing, and an empty Connection yields None.
            get
            {
                var result = AuthenticationTypes.None;
                if (Connection.HasFlag(ContextOptions.Negotiate)) result |= AuthenticationTypes.Secure;
                if (Connection.HasFlag(ContextOptions.SecureSocketLayer)) result |= AuthenticationTypes.SecureSocketsLayer;
                if (Connection.HasFlag(ContextOptions.Signing)) result |= AuthenticationTypes.Signing;
                if (Connection.HasFlag(ContextOptions.Sealing)) result |= AuthenticationTypes.Sealing;
                if (Connection.HasFlag(ContextOptions.ServerBind)) result |= AuthenticationTypes.ServerBind;
                return result;
            }
        }

        #endregion

        #region Overrides

        protected override Version OldConfigurationLastVersion
        {
            get { return new Version(1, 13, 0, 0); }
        }

        protected override bool LoadOld(string config)
        {
            // Both headers are four characters long, so stripping Header1.Length works for either.
            // Each delimited part then loses its four-character CodeVersion prefix. For a SaveOld
            // string, this gives five encrypted parts in write order.
            var parts = config.Substring(Header1.Length).Split(new[] { Delimiter }, StringSplitOptions.None);
            parts = parts.Select((value) => value.Substring(CodeVersion.Length)).ToArray();

            if (config.StartsWith(Header1) || config.StartsWith(Header2))
            {
                if (parts.Length > 0) AdminUser = Cryptography.Decrypt(parts[0]);
                if (parts.Length > 1) AdminUserPassword = Cryptography.Decrypt(parts[1]);
            }

            if (config.StartsWith(Header2) && parts.Length > 4)
            {
                // Only the Header2 layout carries field 4; a Header1 string sets just the two
                // credentials.
                ShowUsersOfGroup = Convert.ToBoolean(Cryptography.Decrypt(parts[4]));
            }

            return true;
        }

        protected override string SaveOld()
        {
            var serialized = new StringBuilder();

            serialized.Append(Header2);

            serialized.Append(CodeVersion);
            serialized.Append(Cryptography.Encrypt(AdminUser));

            serialized.Append(Delimiter);

            serialized.Append(CodeVersion);
            serialized.Append(Cryptography.Encrypt(AdminUserPassword));

            serialized.Append(Delimiter);

            serialized.Append(CodeVersion);
            // Fields 2 and 3 are fixed placeholders that LoadOld skips; they keep ShowUsersOfGroup
            // at index 4.
            serialized.Append(Cryptography.Encrypt("0"));

            serialized.Append(Delimiter);

            serialized.Append(CodeVersion);
            serialized.Append(Cryptography.Encrypt(string.Empty));

            serialized.Append(Delimiter);

            serialized.Append(CodeVersion);
            serialized.Append(Cryptography.Encrypt(ShowUsersOfGroup.ToString())); //ShowUsersOfGroup

            return serialized.ToString();
        }

        #endregion
    }
}
