using System;
using EltaNor.Common;
using EltaNor.Common.Exceptions;

namespace AlnoLix.ObjectModel
{
    // ICOSConnection represents a logon session made on a
    // COS specified with an instance of ICommonObjectStore.
    // No specific method on a logon session should be allowed
    // after Logout() method has been called, except for IDisposable.Dispose()
    // (hence it is a subinterface of IDisposable).
    // If an error occurs during the execution of any method,
    // ConversionException is thrown
    public interface ICOSConnection : IRepositoryObjectServiceProvider
    {
        // Returns true when the application is logged on, otherwise return false
        bool Connected { get; }

        // Returns the user name of the current connected user
        string ConnectedUser { get; }

        // Checks whether the current connected user has the "COS" right in the securityProject
        bool IsCOSAdministrator { get; }

        // Check if the current connected user is the supreme admin (i.e. the admin of the securityProject, which always exists)
        bool IsSupremeAdministrator { get; }

        //Returns the authentication provider based on which this connection has been made
        ISsoProvider Authentication { get; }

        //Returns the list of loaded SSO providers
        ISsoProviders SsoProviders { get; }

        // Returns the application ticket
        string Ticket { get; }

        // Returns a CAS ticket for a CAS service
        string GetCASTicket(string serviceName);

        // Returns the COS instance for this connection
        ICommonObjectStore Parent { get; }

        // Returns an instance of IProjects interface for this connection.
        // In addition, caches the instance so that if the method
        // is called again when the list has not been refreshed,
        // the cached reference is returned.
        IProjects Projects { get; }

        //Returns the security subsystem of the connection
        ISubSystem SecuritySubSystem { get; }

        // Logouts
        bool Logout();

        // Gets the number of objects checked out by the current user
        int GetNumberOfCheckedOutObjects();

        // Gets the total number of objects checked out in the current COS
        int GetTotalNumberOfCheckedOutObjects();

        // Enables executing the checkout/check-in pending operations in a batch.
        // Returns true when executed successfully, otherwise returns false
        bool ExecutePendingOperations(PendingOperationsAction action);

        // Changes the password in the current COS for the current user.
        // Returns true when done successfully, otherwise false
        bool ChangePassword(string oldPassword, string newPassword);

        // Begins a transaction. Commits or rolls back the transaction
        void BeginTransaction();
        /// <summary>
        /// These must pair with BeginTransaction on the same connection.
        /// </summary>
        void CommitTransaction();
        void RollbackTransaction();
    }
}
