/*
 * Logs the current user out. It gets the login service from the service locator and, if that
 * service reports a logged-in user, calls LogOut with an empty string on the session's current
 * connector.
 */
using EvroLix.WebServices;
using EvroLix.WebServices.Services;

namespace EvroLix.WebServices.Services
{
    using LogIDs = EvroLix.WebServices.LogIDs;

    /// <summary>
    /// Logout from service
    /// </summary>
    public class LogoutFromService : ILogoutFromService
    {
        /// <summary>
        /// Logout from service
        /// </summary>
        public void Logout()
        {
            Log.WriteDebug(LogIDs.Services, "Entered LogoutFromService.Logout");
            //Log out from portal
            ILoginFromService loginService = ServiceLocator.Instance.GetService<ILoginFromService>();

            // When no user is logged in, the method does nothing more than the debug log.
            if (loginService.IsLoggedIn)
            {
                TORVODEXConnector connector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;
                connector.LogOut(string.Empty);
            }
        }
    }
}
