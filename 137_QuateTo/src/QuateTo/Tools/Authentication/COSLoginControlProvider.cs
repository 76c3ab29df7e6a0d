using System.Drawing;
using System;

namespace QuateTo.Tools.Authentication
{
    /// <summary>
    /// Describes one login method offered on the sign-in screen. Values are fixed at construction
    /// and exposed read-only.
    /// </summary>
    public class COSLoginControlProvider
    {
        String m_Name;
        Guid m_ProviderType;
        Image m_ProviderIcon;
        Boolean m_EnableName;
        Boolean m_EnablePassword;
        String m_AdditionalProviderDefinition;

        string m_CurrentUsername = string.Empty;

        /// <summary>
        /// Leaves the name null and the provider type empty, so the instance reports basic
        /// authentication and CurrentUserName is an empty string.
        /// </summary>
        public COSLoginControlProvider()
        {

        }
        public COSLoginControlProvider(
            String Name,
            Guid ProviderType,
            Image ProviderIcon,
            Boolean EnableUserName,
            Boolean EnablePassword,
            String AdditionalProviderDefinition,
            string currentUser)
        {

            m_Name = Name;
            m_ProviderType = ProviderType;
            m_ProviderIcon = ProviderIcon;
            m_EnableName = EnableUserName;
            m_EnablePassword = EnablePassword;
            m_AdditionalProviderDefinition = AdditionalProviderDefinition;
            m_CurrentUsername = currentUser;
        }

        public override String ToString()
        {
            // Null for a provider built with the parameterless constructor.
            return m_Name;
        }

        // Summary:
        //     Gets the provider name
        public String Name
        {
            get
            {
                return m_Name;
            }
        }

        // Summary:
        //     Gets the provider unique type
        public Guid ProviderType
        {
            get
            {
                return m_ProviderType;
            }
        }

        // Summary:
        //     Gets the provider icon
        public Image ProviderIcon
        {
            get
            {
                return m_ProviderIcon;
            }
        }

        // Summary:
        //     Gets a value which specifies whether it is necessary to introduce login
        //     credentials (username) when attempting to login with provider
        public Boolean EnableUserName
        {
            get
            {
                return m_EnableName;
            }
        }

        // Summary:
        //     Gets CurrentUserName
        public String CurrentUserName
        {
            get
            {
                return m_CurrentUsername;
            }
        }

        // Summary:
        //     Gets a value which specifies whether it is necessary to introduce login
        //     credentials (password) when attempting to login with provider
        public Boolean EnablePassword
        {
            get
            {
                return m_EnablePassword;
            }
        }

        // Summary:
        //     Gets custom provider definition
        public String AdditionalProviderDefinition
        {
            get
            {
                return m_AdditionalProviderDefinition;
            }
        }

        public AuthenticationType AuthenticationType
        {
            get
            {
                // The empty Guid marks basic login, and any other provider type counts as custom.
                return (ProviderType == Guid.Empty)?AuthenticationType.BasicAuthentication:AuthenticationType.CustomAuthentication;
            }
        }
    }
}
