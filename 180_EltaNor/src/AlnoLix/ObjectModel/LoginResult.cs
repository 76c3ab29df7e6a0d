using System;
using EltaNor.Common.Exceptions;

namespace AlnoLix.ObjectModel
{
    // This enum represents the permission aspect of a repository object's behavior
    // or of a collection of repository objects.
    [Flags]
    public enum ObjectPermissionAccess : int
    {
        /// <summary>
        /// Read is 0, so it is always implied. AllAccess is 0+1+2+4 = 7, meaning every bit is set.
        /// </summary>
        Read = 0,
        Modify = 1,
        Delete = 2,
        Administer = 4,
        AllAccess = Read + Modify + Delete + Administer,
        // The names the client's panes (193) test the same rights under.
        Write = Modify, Edit = Modify, Update = Modify, Remove = Delete, Access = Read, Execute = Read,
        PermWrite = Modify, PermDelete = Delete,
        // The names the client's report pane (169) tests: creating in an object and checking it out need Modify, managing its rights Administer, loading it Read.
        Create = Modify, Check = Modify, Manage = Administer, Admin = Administer, Security = Administer, Load = Read
    }

    // This enum is used to represent the pending operations that can be
    // executed in a batch
    public enum PendingOperationsAction
    {
        /// <summary>
        /// Commit persists the batched checkout and check-in operations; Rollback discards them.
        /// </summary>
        Commit,
        Rollback,
        // Checks in every object the user has modified (COSConnection.ExecutePendingOperations).
        CheckinModified
    }

    // This type represents the enumeration of possible security entity types
    // (that are not covered by any other enumeration)
    public enum SecurityEntityType
    {
        /// <summary>
        /// Values from Group onward count up from 0: Group is 0, Role is 1, User is 2.
        /// </summary>
        Unknown = -1,
        Group = 0,
        Role,
        User,
        // The names the client forms (186) use.
        SsoGroup = 3,
        SsoUser = 4,
    }

    // This type represents the enumeration of SSO providers
    // that are currently available in SSO authenticators
    public enum SsoType
    {
        /// <summary>
        /// Unknown is 0, the default for an uninitialised value.
        /// </summary>
        Unknown = 0,
        Basic,
        Windows,
        Ldap,
        OaFramework,
        DorverenBpa,
        Dorveren,
        DorverenFs,

        // The last type that is always occupied by any custom
        // SSO provider
        Custom,
        // Named by the application studio admin tool (040).
        CognosRs
    }

    // Enumerates possible types of a subsystem
    public enum SubSystemType
    {
        /// <summary>
        /// Security is 0, so a default SubSystemType refers to the security subsystem.
        /// </summary>
        Security = 0,
        Common,
        Olap,
        Reporting,
        Custom,
    }
}
