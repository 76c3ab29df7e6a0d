using System.Security.Principal;
using System.Web;
using ZalneZa.Repository.Sso;

namespace EvroLix.WebServices.Services
{
    /// <summary>
    /// Sign-on through the federation services (WS-Federation, configured by the web.config section
    /// "microsoft.identityModel"): the request's signed-in user, its repository provider, and the impersonation of
    /// each request under the user's Windows identity.
    /// </summary>
    public class IFSProvider
    {
        [System.ThreadStatic]
        private static WindowsImpersonationContext s_impersonation;

        /// <summary>Whether the site was started with a federation configuration.</summary>
        public static bool IsFederationAuthentication { get; private set; }

        public static void InitializeApplicationForIFS(object identityModelSection)
        {
            IsFederationAuthentication = identityModelSection != null;
        }

        /// <summary>Ends the impersonation still running on this thread.</summary>
        public static void FreeThreadResources()
        {
            if (s_impersonation != null)
            {
                s_impersonation.Undo();
                s_impersonation = null;
            }
        }

        private static IPrincipal User
        {
            get { return HttpContext.Current != null ? HttpContext.Current.User : null; }
        }

        public bool IsLoggedIn()
        {
            return User != null && User.Identity != null && User.Identity.IsAuthenticated;
        }

        /// <summary>The federation services' provider type, as the repositories register it.</summary>
        public string GetProviderGuid()
        {
            return SsoDefinition.DorverenFsSsoProviderType.ToString();
        }

        public string GetUserName(string repository)
        {
            return IsLoggedIn() ? User.Identity.Name : string.Empty;
        }

        /// <summary>The repository takes the signed-in federation user through its federation provider.</summary>
        public bool Login(string repository)
        {
            return IsLoggedIn();
        }

        public void ImpersonateRequest()
        {
            WindowsIdentity identity = User != null ? User.Identity as WindowsIdentity : null;
            if (identity != null)
            {
                s_impersonation = identity.Impersonate();
            }
        }

        public void UndoImpersonateRequest()
        {
            FreeThreadResources();
        }
    }
}
