/*
 * Maps SSO provider GUIDs to credential objects and back. CreateCredentials picks the credential
 * class by GUID and falls back to Windows credentials for any other GUID; GetProviderInfo reverses
 * this by testing the runtime type, and GetProviderGuid wraps it and drops its success flag.
 */
using System;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Services.Credentials;
using ZalneZa.Repository.Sso;
using EvroLix.WebServices;

namespace EvroLix.WebServices.Services.Credentials
{
	using Credentials = ZalneZa.ApplicationStudio.WebServices.DataContracts.Services.Credentials;

	public class CredentialsFactory : ZalneZa.ApplicationStudio.WebServices.DataContracts.Services.Credentials.CredentialsFactory, ICredentialsFactory
	{
		public ICredentials CreateCredentials
			(
                Guid providerGuid, 
                string userName, 
                string password
            )
		{
            Log.WriteDebug(LogIDs.Services, "Entered CredentialsFactory.CreateCredentials");

            // Windows credentials are chosen here for WindowsSsoProviderUserType, whereas
            // GetProviderInfo reports WindowsSsoProviderType for them.
            if (providerGuid == SsoDefinition.BasicSsoProviderType)
                return new Credentials.Basic(userName, password);
            else if (providerGuid == SsoDefinition.WindowsSsoProviderUserType)
                return new Credentials.Windows();
            else if (providerGuid == SsoDefinition.DorverenFsSsoProviderType)
                return new Credentials.DorverenFederationServices();

            // Any unmatched GUID, including Guid.Empty, gets Windows credentials; user name and
            // password are read only for the Basic type.
            return new Credentials.Windows();
        }

        public bool GetProviderInfo(ICredentials credentials, out Guid providerGuid, out SsoDefinition.Provider providerType)
        {
            Log.WriteDebug(LogIDs.Services, "Entered CredentialsFactory.GetProviderInfo");

            // The is tests are false for null, so null credentials fall through to the defaults
            // below.
            if (credentials is Credentials.Basic)
            {
                providerGuid = SsoDefinition.BasicSsoProviderType;
                providerType = SsoDefinition.Provider.Basic;
                return true;
            }
            else if (credentials is Credentials.Windows)
            {
                providerGuid = SsoDefinition.WindowsSsoProviderType;
                providerType = SsoDefinition.Provider.Windows;
                return true;
            }
            else if (credentials is Credentials.DorverenFederationServices)
            {
                providerGuid = SsoDefinition.DorverenFsSsoProviderType;
                providerType = SsoDefinition.Provider.DorverenFs;
                return true;
            }

            // Unmatched or null credentials still get the Windows values, but the false return
            // tells them apart from a real Windows match.
            providerGuid = SsoDefinition.WindowsSsoProviderType;
            providerType = SsoDefinition.Provider.Windows;

            return false;
        }

        public Guid GetProviderGuid(ICredentials credentials)
        {
            Log.WriteDebug(LogIDs.Services, "Entered CredentialsFactory.GetProviderGuid");

            Guid providerGuid = Guid.Empty;
            SsoDefinition.Provider providerType;

            // The return value is ignored, so unknown or null credentials yield the Windows GUID.
            GetProviderInfo(credentials, out providerGuid, out providerType);

            return providerGuid;
        }
	}
}
