/*
 * Logs a user into a report catalog through the session's connector and answers whether the
 * session already matches given credentials or location. Login first stores the credentials and
 * passes request data to the connector. It then resolves the project and report catalog, throwing
 * if either is missing. The full login (cookie, context URL, regional settings, connector
 * properties, DoLogin) happens only when the connector's process has not started yet. The
 * session-variables singleton holds all state, so the properties below read it again on every
 * access.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Web;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Services;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Services.Credentials;

using EvroLix.WebServices.Services.Credentials;
using ICredentialsFactory = EvroLix.WebServices.Services.Credentials.ICredentialsFactory;

namespace EvroLix.WebServices.Services
{
    public class LoginFromService : ILoginFromService
    {
        #region Fields

        /// <summary>
        /// Read from the session on every access rather than cached, so they always return the
        /// current request's session objects.
        /// </summary>
        private TORVODEXConnector Connector
        {
            get{return TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;}
        }

        private COSWrapper COSWrapper
        {
            get{return TORVODEXSessionVariables.Instance.CurrentCOSWrapper;}
        }

        private TORVODEXSessionVariables SessionVariables
        {
            get { return TORVODEXSessionVariables.Instance; }
        }

        #endregion

        #region ILoginFromService Members

        public bool HasCredentials
        {
            get
            {
                // True once Login has stored credentials in the session.
                return (TORVODEXSessionVariables.Instance.Credentials != null);
            }
        }

        public bool IsLoggedIn
        {
            get
            {
                // Means the connector's process has started; Login skips its full login path when
                // this is true.
                return Connector.isExeStarted;
            }
        }

        public void Login(string repositoryName, string projectName, string reportCatalogName, ICredentials credentials)
        {
            Log.WriteInfo(LogIDs.WSObjectModelEnteredPrepareLogIn);
            IHttpContextHelper httpHelper = ServiceLocator.Instance.GetService<IHttpContextHelper>();

            // Credentials and COS data are updated even when the process already runs, so a
            // repeated call refreshes them and still checks the project and catalog.
            TORVODEXSessionVariables.Instance.Credentials = credentials;
            TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.SetCosData(httpHelper.GetRequest(), TORVODEXSessionVariables.Instance.CurrentCOSWrapper, repositoryName, credentials);

            ICosContextHandler cosHandler = ServiceLocator.Instance.GetService<ICosContextHandler>();
            // The project is looked up with the new credentials; a null result throws before any
            // cookie or connector state is changed.
            CosProject cosProject = cosHandler.GetCosProject(credentials, repositoryName, projectName);

            if (cosProject == null)
            {
                throw new COSGetProjectsException(repositoryName);
            }

            string strProjectGUID = cosProject.Guid.ToString();

            // The catalog is looked up inside the found project by name, and a null result throws.
            CosReportCatalog cosReportCatalog = cosHandler.GetCosReportCatalog(cosProject, reportCatalogName);
            if (cosReportCatalog == null)
            {
                throw new COSGetReportCatalogsException(repositoryName, projectName);
            }

            string strReportCatalogGUID = cosReportCatalog.ID.ToString();

            // Everything below runs only for a connector whose process has not started, so a
            // second call with a running process does no new login.
            if (!Connector.isExeStarted)
            {
                IHttpSession session = ServiceLocator.Instance.GetService<IHttpSession>();
                ICredentialsFactory factory = ServiceLocator.Instance.GetService<ICredentialsFactory>();

                string providerGuid = factory.GetProviderGuid(credentials).ToString();
                // The cookie carries the user name, provider GUID, repository and the resolved
                // project and catalog GUIDs.
                HttpCookie cookie = Cookie.CreateCookie(httpHelper.GetServer(), credentials.UserName, providerGuid, repositoryName, strProjectGUID, strReportCatalogGUID);
                Cookie.SetCookie(httpHelper.GetRequest(), httpHelper.GetResponse(), cookie);

                // The login timeout comes from the application state entry "LoginTimeout" as text.
                string strTimeOut = httpHelper.GetApplication()["LoginTimeout"].ToString();

                Connector.MakeContextUrl(credentials.UserName, strTimeOut, TORVODEXConnector.DEFAULT_INSTANCE_ID);

                // The names and GUIDs used for this login are kept in the session so later
                // requests can read them.
                TORVODEXSessionVariables.Instance.LoginProjectName = projectName;
                TORVODEXSessionVariables.Instance.LoginReportCatalogName = reportCatalogName;
                TORVODEXSessionVariables.Instance.LoginProviderGUID = providerGuid;
                TORVODEXSessionVariables.Instance.LoginProjectGUID = strProjectGUID;
                TORVODEXSessionVariables.Instance.LoginReportCatalogGUID = strReportCatalogGUID;

                //This sets all regional settings.
                HttpRequest request = httpHelper.GetRequest();
                // Regional settings are read from the request; the culture is derived from the
                // session LCID together with the request's culture value.
                IRequestHelper service = ServiceLocator.Instance.GetService<IRequestHelper>();
                string hNumber = service.GetHNumber(request);
                string hCulture = service.GetHCulture(request);
                string hDate = service.GetHDate(request);
                string hCurrency = service.GetHCurrency(request);
                string hArray = service.GetHArray(request);
                string hTimeShift = service.GetHTimeshift(request);

                CultureInfo cultureInfo = Connector.setRegionalSettings(session.LCID, hCulture);

                Connector.SetProperties(credentials.UserName,
                                        credentials.Password,
                                        providerGuid,
                                        hNumber,
                                        hDate,
                                        hCurrency,
                                        hArray,
                                        hTimeShift,
                                        cultureInfo
                                        );
                
                // ExecutingLogin is true only while DoLogin runs.
                TORVODEXSessionVariables.Instance.ExecutingLogin = true;
                try
                {
                    // LoginCannotConnectToDBException is caught with no handling, so the code goes
                    // on to the client check below.
                    Connector.DoLogin(repositoryName, projectName, strProjectGUID, reportCatalogName, strReportCatalogGUID, TORVODEXConnector.DEFAULT_INSTANCE_ID, this.COSWrapper);
                }
                catch (LoginCannotConnectToDBException)
                {
                }
                TORVODEXSessionVariables.Instance.ExecutingLogin = false;

                // If the client has gone, the server session is logged out before the response is
                // ended.
                if (!httpHelper.GetResponse().IsClientConnected)
                {
                    // Connection was either closed from the client or Response.End happened
                    Connector.LogOut(string.Empty); // make sure the session is closed on the server
                    httpHelper.GetResponse().End();
                }
                else
                {
                    // ShowLogin is cleared only after a login that finished with the client still
                    // connected.
                    Log.WriteInfo(LogIDs.LoginSuccess);
                    TORVODEXSessionVariables.Instance.ShowLogin = false;
                }
            }
        }

        public bool HasIdenticalInformation(string repositoryName, string projectName, string reportCatalogName)
        {
            // Every one of the three connector values must be non-empty and equal to its argument,
            // so empty arguments never match; for example, "" against an unset repository gives
            // false.
            return !string.IsNullOrEmpty(Connector.Repository) &&
                   Connector.Repository == repositoryName &&
                   !string.IsNullOrEmpty(Connector.ProjectName) &&
                   Connector.ProjectName == projectName &&
                   !string.IsNullOrEmpty(Connector.ReportCatalogName) &&
                   Connector.ReportCatalogName == reportCatalogName;
        }

        public bool HasIdenticalInformation(ICredentials credentials)
        {
            // Without stored session credentials there is nothing to compare, so the answer is
            // false.
            if (!this.HasCredentials)
            {
                return false;
            }

            ICredentials sessionCredentials = SessionVariables.Credentials;
            // Compares authentication system, password and user name with ordinary equality; all
            // three must match.
            return sessionCredentials.AuthenticationSystem == credentials.AuthenticationSystem &&
                   sessionCredentials.Password == credentials.Password &&
                   sessionCredentials.UserName == credentials.UserName;
        }

        #endregion
    }
}
