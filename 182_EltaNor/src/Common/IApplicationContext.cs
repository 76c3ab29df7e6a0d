/*
 * Defines the application-wide root that creates connections and shares services with them. It is
 * also a System.IServiceProvider and an IReportingServiceProvider. It exposes the main window,
 * license mode, resources, messages and help. The CreateConnection overloads build an
 * IApplicationConnection from a server name alone or with user name and password, optionally with
 * an SSO provider. They also accept a ticket, an AuthenticationCredentials object or an existing
 * ICOSConnection. Capability checks, message wrappers and four logon and logout events complete
 * the contract.
 */
using System;
using System.Windows.Forms;
using QuateTo.Tools.Authentication;
using Torvodex.Olap.ObjectModel;
using EltaNor.DatabaseInterfaces;

namespace EltaNor.Common
{
    public interface IApplicationContext : IObjectModelRoot, System.IServiceProvider, IReportingServiceProvider
    {
        IWin32Window            MainWindow              { get; }

        LicenseMode             License                 { get; }

        IApplicationResources   ApplicationResources    { get; }

        IApplicationMessages    Messages                { get; }

        IApplicationHelp        ApplicationHelp         { get; }
        
        IApplicationConnection  CreateConnection(string cosName);
        IApplicationConnection CreateConnection(string cosName, string userName, string password);
        IApplicationConnection CreateConnection(string cosName, string userName, string password, 
            AlnoLix.ObjectModel.ISsoProvider authenticationSystem);
        IApplicationConnection CreateConnection(string cosName, string ticket);
        IApplicationConnection CreateConnection(AuthenticationCredentials credentials);
        IApplicationConnection CreateConnection(AlnoLix.ObjectModel.ICOSConnection cos);

        /// <summary>
        /// Alias support is checked for a pair of alias type and provider driver, while
        /// IsProviderSupported takes the alias type alone.
        /// </summary>
        bool IsDatabaseAliasSupported(DatabaseAliasType type, ProviderDriver driver);
        bool IsProviderSupported(DatabaseAliasType type);
        bool IsListSupported(Torvodex.Olap.ObjectModel.ListType type);

        /// <summary>
        /// The delegate overloads let callers wrap an action; the generic form passes back the Func
        /// result as T.
        /// </summary>
        void WithNoMessages(Action action);
        T WithNoMessages<T>(Func<T> action);
        
        // The connections registered in application so that new connections could reuse the same
        // RS connections as the other diverged connections.
        void RegisterConnection(IApplicationConnection connection);

        // Events that can be used to know about login process
        event EventHandler<LoggingInOutEventArgs> LoggingIn;
        /// <summary>
        /// The LoggedIn and LoggedOut events carry LoggedInOutEventArgs, while LoggingIn and
        /// LoggingOut carry LoggingInOutEventArgs.
        /// </summary>
        event EventHandler<LoggedInOutEventArgs>  LoggedIn;
        event EventHandler<LoggingInOutEventArgs> LoggingOut;
        event EventHandler<LoggedInOutEventArgs>  LoggedOut;
    }
}
