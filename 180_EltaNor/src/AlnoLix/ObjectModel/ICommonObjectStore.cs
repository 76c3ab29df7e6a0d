using System;
using QuateTo.Tools.Authentication;
using EltaNor.Common;
using EltaNor.Common.Exceptions;

using System.Drawing;

namespace AlnoLix.ObjectModel
{
    // ICommonObjectStore represents any repository of information
    // for a different set of objects in the database (the objects
    // referenced from any of the ISubSystem interface-implementing
    // categories). It is basically a wrapper over a COS COM component.
    // If an error occurs during the execution of any method,
    // a CosException is thrown
    public interface ICommonObjectStore : IRepositoryObjectServiceProvider
    {
        // Returns the user-defined name of the object
        string Name { get; }

        // Returns the user-defined description of the object
        string Description { get; }

        // Returns the server name of the machine where the database of the object resides
        string ServerName { get; }

        // Returns the port number where the database server instance listens for connection requests
        int PortNumber { get; }

        // Returns the IDWRoot instance this ICommonObjectStore belongs to
        IObjectModelRoot Parent { get; }

        // Returns an instance of ISsoProviders interface
        // assigned to this COS
        ISsoProviders SsoProviders { get; }

        // Returns an instance of LoginControlProviders interface
        // that is constructed based on the SSO providers assigned
        // to this COS
        COSLoginControlProviders LoginProviders { get; }

        // An overload that is used to logon with the current user credentials.
        // Exceptions:
        //  InvalidCredentialsCosException
        ICOSConnection Logon();

        // Creates a new COS session and logs on to it with the specified user credentials.
        // Once the session is successfully made, an object
        // implementing ICOSConnection interface is returned.
        // The application needs to take the responsibility for disposing
        // the instance when it is not important anymore at all.
        // Exceptions:
        //  InvalidCredentialsCosException
        ICOSConnection Logon(string userName, string password);

        // An overload that is used to logon with the specified application ticket.
        // Exceptions:
        //  InvalidCredentialsCosException
        ICOSConnection Logon(string ticket);

        // An overload that accepts an instance of a class
        // that implements ICredentials interface.
        // Exceptions:
        //  InvalidCredentialsCosException
        ICOSConnection Logon(AuthenticationCredentials credentials);

        // This method uses the internal COM update wizard component to handle the
        // database update
        bool UpdateSchema(
            AuthenticationCredentials credentials, bool showProgress, Icon icon);

        // These events are invoked when logging in or logging out operations
        // are about to occur or occurred.
        // In effect, the event arguments have the same properties.
        // The first event, LoggingOn, has a special property that allows
        // its listener to modify the connection properties.
        // When the listener modifies the credentials, the logon operation
        // goes on with these (and not the original ones).
        // The LoggedOn event is triggered even when the logon attempt
        // has failed to create a successful connection - in this case,
        // the newly created connection instance is not passed to the event
        // arguments.
        // The last event is invoked just before the connection gets
        // disconnected
        event EventHandler<EventArgs> LoggingOn;
        /// <summary>
        /// The connection in LoggedOn arguments is absent when the logon failed. Check for that
        /// before using it.
        /// </summary>
        event EventHandler<COSConnectionEventArgs> LoggedOn;
        event EventHandler<COSConnectionEventArgs> LoggingOut;
        event EventHandler<COSConnectionEventArgs> LoggedOut;
    }
}
