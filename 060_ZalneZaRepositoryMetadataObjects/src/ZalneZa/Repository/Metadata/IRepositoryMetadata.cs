/*
 * Represents a session on one repository for one user. It exposes identity, ticket and
 * authentication system, the metadata collections, and permissions and security settings. It
 * offers password changes, project import, export and copy, and content packages. It also provides
 * nested transactions and compliance and audit runs. A second namespace block in the same file
 * declares ITransaction, the disposable handle returned by BeginTransaction.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Sso;
using ZalneZa.Repository.Metadata.Administration;
using ZalneZa.Repository.Metadata.Administration.Objects;
using ZalneZa.Repository.Metadata.Audit;
using ZalneZa.Common.Content.Import;
using ZalneZa.Repository.Metadata.ContentPackages;
using System.IO;


namespace ZalneZa.Repository.Metadata
{
    public interface IRepositoryMetadata: ITypedServiceProvider, IDisposable
    {
        IRepository Repository { get; }

        ObjectId UserId { get; }
        string UserName { get; }
        string ShortUserName { get; }
        string Ticket { get; }
        bool IsClosed { get; }
        ISsoProvider AuthenticationSystem { get; }
        /// <summary>
        /// There are two checked-out counts: NumberOfCheckedOutObjects and the total below, which
        /// are kept as separate values.
        /// </summary>
        int NumberOfCheckedOutObjects { get; }
        int TotalNumberOfCheckedOutObjects { get; }
        TypeInfo TypeInfo { get; }
        XMLTypes XmlDefinitions { get; }
        Permissions Permissions { get; }
        Settings Settings { get; }
        DatabaseProviders DatabaseProviders { get; }
        ContentProviders ContentProviders { get; }
        RegisterredApplications RegisteredApplications { get; }
        AuthorizationObjects AuthorizationObjects { get; }
        AuthorizationObjectTypes AuthorizationObjectTypes { get; }
        RepositoryRoles RepositoryRoles { get; }
        Projects Projects { get; }
        GlobalDataSources GlobalDataSources { get; }
        GlobalSettings GlobalSettings { get; }
        DataLinkDefinitions DataLinkDefinitions { get; }
        AuthorizationObject User { get; }


        UserSecuritySettings GetSecuritySettings();
        AuthorizationObjects UserAuthorizationObjects { get; }
        IRepositoryAdministration Administration { get; }
        IAudit Audit { get; }
        /// <summary>
        /// Permissions can be checked either by Permission object or by its ObjectId.
        /// UserPermissions lists the ids, and InvalidatePermissions is the separate call for
        /// clearing them.
        /// </summary>
        bool HasPermission(Permission permission);
        bool HasPermission(ObjectId permissionId);
        IEnumerable<ObjectId> UserPermissions { get; }
        void InvalidatePermissions();
        string GetEffectivePermissionsOverview(List<AuthorizationObject> authorizationObjects);
        List<string> GetInheritedPermissionsOverview(AuthorizationObject authorizationObject);

        /// <summary>
        /// Unlike the administration variant, this one needs the old password. The callback is
        /// optional.
        /// </summary>
        bool ChangePassword(string oldPassword, string newPassword, IPasswordCallback callback = null);

        void ImportProjects(Stream projectsData, bool replaceContent, bool keepUserSettings);

        Stream  ExportProjects(string comment = null);

        void CopyProjects(IRepositoryMetadata targetRepository, bool keepUserSettings);

        /// <summary>
        /// CheckProjectImport takes the same stream type as ImportProject, and it returns a bool.
        /// </summary>
        bool CheckProjectImport(Stream projectData);

        void ImportProject(Stream projectData);

        /// <summary>
        /// This overload takes a new name and a newIds flag. The one-argument overload takes only
        /// the stream.
        /// </summary>
        void ImportProject(Stream projectData, string newName, bool newIds);

        /// <summary>
        /// Conflicts are passed to the ResolveConflictDelegate, which the caller supplies.
        /// </summary>
        void ImportProjectContentPackage(string filePath, ResolveConflictDelegate resolveConflict);

        IContentPackageImport CreateContentPackageSession();

        bool IsInTransaction { get; }

        bool IsInnerTransactionRollbacked { get; }

        /// <summary>
        /// The overloads without arguments, with an enumerable and with a params array return an
        /// ITransaction. The two typed overloads take the object types as ObjectDescriptor values.
        /// IsInTransaction and IsInnerTransactionRollbacked expose the current transaction state,
        /// and CommitTransaction and RollbackTransaction act on it without a handle.
        /// </summary>
        ITransaction BeginTransaction();

        ITransaction BeginTransaction(IEnumerable<ObjectDescriptor> objectTypes);

        ITransaction BeginTransaction(params ObjectDescriptor[] objectTypes);

        void CommitTransaction();

        void RollbackTransaction();

        void ValidatePassword(string password);

        void RunSoaComplianceCheck();

        void AuditModelUsage();

        bool IsExtendedPropertyDefined(ObjectDescriptor objectType, string propertyName);

        void Close();
    }
}

namespace ZalneZa.Repository.Metadata
{
    /// <summary>
    /// The transaction handle has an explicit Commit and, as an IDisposable, a Dispose.
    /// </summary>
    public interface ITransaction: IDisposable
    {
        void Commit();
    }
}
