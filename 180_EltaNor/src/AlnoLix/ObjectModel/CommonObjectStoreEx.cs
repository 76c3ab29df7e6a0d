/*
 * Represents one registered repository from the configuration and opens connections to it. Every
 * Logon overload builds a login delegate and passes it to the private Logon. That method raises
 * LoggingOn, creates a COSConnection, installs a ClassFactoryProjectEx project factory unless one
 * is already set, runs the delegate against the connection's root, and always raises LoggedOn.
 * Name, server and port come from the IRepositoryRegistration, and the SSO providers come from
 * Root.GetCustomSsoProviders.
 */
using System;
using System.Drawing;
using System.Linq;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.SSO.Exceptions;
using AlnoLix.Tree;
using EltaNor.Common;
using QuateTo.Tools.Authentication;
using ZalneZa.Repository.Sso;

namespace AlnoLix.ObjectModel
{
    /// <summary>
    /// One registered repository (common object store) of the configuration; Logon opens a
    /// COSConnection to it, whose tree builds its projects as ProjectEx.
    /// </summary>
    internal sealed class CommonObjectStoreEx : ICommonObjectStore
    {
        private readonly IRepositoryRegistration registration;
        private readonly CommonObjectStoresEx parent;
        /// <summary>
        /// Created on the first read of SsoProviders and reused after that.
        /// </summary>
        private SsoProviders providers;

        public CommonObjectStoreEx(IRepositoryRegistration _registration, CommonObjectStoresEx _parent)
        {
            registration = _registration;
            parent = _parent;
        }

        public string Name
        {
            get { return registration.Name; }
        }

        public string Description
        {
            get { return registration.Description; }
        }

        public string ServerName
        {
            get { return registration.ComputerName; }
        }

        public int PortNumber
        {
            get { return registration.PortNumber; }
        }

        public IObjectModelRoot Parent
        {
            get { return parent.Parent; }
        }

        public ISsoProviders SsoProviders
        {
            get { return providers ?? (providers = new SsoProviders(Name)); }
        }

        /// <summary>
        /// Builds a new list on every read, with one entry per custom SSO provider. Providers that
        /// support the current user get Environment.UserName as their user; the others get null.
        /// </summary>
        public COSLoginControlProviders LoginProviders
        {
            get
            {
                COSLoginControlProviders list = new COSLoginControlProviders();
                foreach (ISsoProviderInformation provider in Root.GetCustomSsoProviders(registration))
                {
                    list.Add(new COSLoginControlProvider(provider.Name, provider.ProviderType, provider.ProviderIconSmall,
                        provider.NeedsUserName, provider.NeedsUserPassword, provider.ExtendedInformation,
                        provider.SupportsCurrentUser ? Environment.UserName : null));
                }
                return list;
            }
        }

        public ICOSConnection Logon()
        {
            // The current user: through the first provider that supports it.
            ISsoProviderInformation provider = Root.GetCustomSsoProviders(registration).FirstOrDefault(p => p.SupportsCurrentUser);
            // If no provider supports the current user, a current-user logon is impossible, and
            // the failure is reported as a wrong user name or password.
            if (provider == null)
                throw new WrongUsernamePasswordException();
            return Logon(root => root.Login(registration, provider, Parent.ApplicationInfo.Name));
        }

        public ICOSConnection Logon(string userName, string password)
        {
            return Logon(root => root.Login(registration, userName, password, Parent.ApplicationInfo.Name));
        }

        public ICOSConnection Logon(string ticket)
        {
            return Logon(root => root.LoginTicket(registration, ticket));
        }

        public ICOSConnection Logon(AuthenticationCredentials credentials)
        {
            // An empty SSO provider type means a plain user name and password logon.
            if (credentials.SsoProviderType == Guid.Empty)
                return Logon(credentials.UserName, credentials.Password);
            // The provider is looked up by its type GUID among the registration's custom
            // providers.
            ISsoProviderInformation provider = Root.GetCustomSsoProviders(registration)[credentials.SsoProviderType];
            return Logon(root => root.Login(registration, provider, credentials.UserName, credentials.Password, null, Parent.ApplicationInfo.Name));
        }

        /// <summary>
        /// The schema update is the native client's COM update wizard, which is not here: the
        /// message stack says so and the schema stays as it is.
        /// </summary>
        public bool UpdateSchema(AuthenticationCredentials credentials, bool showProgress, Icon icon)
        {
            Parent.MessageStack.Add(string.Format("The schema of '{0}' cannot be updated: the update wizard is not installed.", Name));
            return false;
        }

        /// <summary>
        /// Returns the registration itself when it implements T, otherwise null. No other services
        /// are offered here.
        /// </summary>
        public T Service<T>() where T : class
        {
            return registration as T;
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Each of these raises its event only when handlers are attached, passing the connection
        /// that is logging out.
        /// </summary>
        internal void OnLoggingOut(ICOSConnection connection)
        {
            if (LoggingOut != null)
                LoggingOut(this, new COSConnectionEventArgs(connection));
        }

        internal void OnLoggedOut(ICOSConnection connection)
        {
            if (LoggedOut != null)
                LoggedOut(this, new COSConnectionEventArgs(connection));
        }

        /// <summary>
        /// LoggedOn is raised in any case; after a failed logon it carries no connection.
        /// </summary>
        private ICOSConnection Logon(Func<Root, bool> login)
        {
            if (LoggingOn != null)
                LoggingOn(this, EventArgs.Empty);
            // Stays null unless the login delegate returns true. A failed login or an exception
            // therefore leaves LoggedOn with a null connection.
            COSConnection connection = null;
            try
            {
                COSConnection created = new COSConnection(this);
                // The security subsystem installs its own project factory (over 181's and this one) first.
                if (!created.Root.Factory.IsClassFactoryProjectSet())
                    created.Root.Factory.SetClassFactoryProject(new ClassFactoryProjectEx(created));
                // When the login returns false, the created connection is dropped and Logon
                // returns null without throwing.
                if (login(created.Root))
                    connection = created;
            }
            finally
            {
                // Because this runs in finally, LoggedOn also fires when creating the connection
                // or logging in throws; the exception then reaches the caller after the event.
                if (LoggedOn != null)
                    LoggedOn(this, new COSConnectionEventArgs(connection));
            }
            // Only a successful logon is written to the application log, together with the
            // connected user.
            if (connection != null)
                Parent.ApplicationLog.Info(LogId.ReportingLogin, "Logon to '{0}' as '{1}'.", Name, connection.ConnectedUser);
            return connection;
        }

        public event EventHandler<EventArgs> LoggingOn;
        public event EventHandler<COSConnectionEventArgs> LoggedOn;
        public event EventHandler<COSConnectionEventArgs> LoggingOut;
        public event EventHandler<COSConnectionEventArgs> LoggedOut;
    }
}
