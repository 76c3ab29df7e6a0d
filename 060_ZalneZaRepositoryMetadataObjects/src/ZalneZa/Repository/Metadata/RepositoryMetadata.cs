/*
 * Gives one authenticated user a view of a repository. Most members forward to the shared
 * Repository, its Data layer or its Authentication, while Administration, Audit and TypeInfo are
 * built on first access and kept. A single current Transaction is held on the Repository, so
 * Commit and Rollback act on the transaction begun last. The replication and content package
 * helpers import and export, receiving this object as their source. Close rolls back, logs off and
 * raises the repository's closed event once; Dispose only calls Close.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Content.Import;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Administration;
using ZalneZa.Repository.Metadata.Audit;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Sso;

namespace ZalneZa.Repository.Metadata
{
    /// <summary>
    /// The metadata root of a user authenticated on a repository (IRepository.Authenticate): the
    /// repository's root collections, the user's permissions, transactions, import and export.
    /// </summary>
    internal sealed class RepositoryMetadata : IRepositoryMetadata
    {
        /// <summary>
        /// Collection properties read through to this repository, so a cache reset there shows here
        /// on the next access.
        /// </summary>
        private readonly Repository _repository;
        private RepositoryAdministration _administration;
        private RepositoryAudit _audit;
        private TypeInfo _typeInfo;

        internal RepositoryMetadata(Repository repository)
        {
            _repository = repository;
        }

        public IRepository Repository { get { return _repository; } }

        /// <summary>
        /// Read from the current Authentication on every access, not captured at construction.
        /// </summary>
        public ObjectId UserId { get { return _repository.Authentication.User.Id; } }
        public string UserName { get { return _repository.Authentication.User.Name; } }
        public string ShortUserName { get { return _repository.Authentication.UserShortName; } }
        public string Ticket { get { return _repository.Authentication.Ticket; } }
        public bool IsClosed { get; private set; }

        public ISsoProvider AuthenticationSystem
        {
            // Matches the user's authentication provider id against the SSO provider types; null
            // when none matches.
            get { return _repository.SsoProviders.FirstOrDefault(p => p.Type.Id == _repository.Authentication.AuthenticationProvider); }
        }

        /// <summary>
        /// Each access queries the data layer; nothing is cached.
        /// </summary>
        public int NumberOfCheckedOutObjects { get { return _repository.Data.GetNumberOfCheckedOutObjects(); } }
        public int TotalNumberOfCheckedOutObjects { get { return _repository.Data.GetNumberOfCheckedOutObjectsOverall(); } }

        public TypeInfo TypeInfo { get { return _typeInfo ?? (_typeInfo = new TypeInfo(_repository)); } }
        public XMLTypes XmlDefinitions { get { return _repository.XmlDefinitions; } }
        public Permissions Permissions { get { return _repository.Permissions; } }
        public Settings Settings { get { return _repository.Settings; } }
        public DatabaseProviders DatabaseProviders { get { return _repository.DatabaseProviders; } }
        public ContentProviders ContentProviders { get { return _repository.ContentProviders; } }
        public RegisterredApplications RegisteredApplications { get { return _repository.RegisteredApplications; } }
        public AuthorizationObjects AuthorizationObjects { get { return _repository.AuthorizationObjects; } }
        public AuthorizationObjectTypes AuthorizationObjectTypes { get { return _repository.AuthorizationObjectTypes; } }
        public RepositoryRoles RepositoryRoles { get { return _repository.RepositoryRoles; } }
        public Projects Projects { get { return _repository.Projects; } }
        public GlobalDataSources GlobalDataSources { get { return _repository.GlobalDataSources; } }
        public GlobalSettings GlobalSettings { get { return _repository.GlobalSettings; } }
        public DataLinkDefinitions DataLinkDefinitions { get { return _repository.DataLinkDefinitions; } }

        public AuthorizationObject User
        {
            // Looked up on every access by the user's AuthObjId.
            get { return _repository.AuthorizationObjects[_repository.Authentication.User.AuthObjId]; }
        }

        public AuthorizationObjects UserAuthorizationObjects
        {
            // Recomputed on each access from the user's authorization object.
            get { return User.GetEffectiveAuthorizationGroups(); }
        }

        public IRepositoryAdministration Administration
        {
            // Built once with this metadata and the repository's AdminData.
            get { return _administration ?? (_administration = new RepositoryAdministration(this, _repository.AdminData)); }
        }

        public IAudit Audit
        {
            get { return _audit ?? (_audit = new RepositoryAudit(_repository)); }
        }

        /// <summary>
        /// The user's security settings: those of his manual user over the repository's SSO settings.
        /// </summary>
        public UserSecuritySettings GetSecuritySettings()
        {
            // Finds the user's manual SSO user by SsoId; when none exists, null is passed to Merge
            // instead of security settings.
            var manualUser = _repository.ManualUsers.FirstOrDefault(u => u.Id == _repository.Authentication.User.SsoId);
            return _repository.SsoSettings.Merge(manualUser == null ? null : manualUser.Security);
        }

        public bool HasPermission(Permission permission)
        {
            // A null permission is reported as not held instead of throwing.
            return permission != null && HasPermission(permission.Id);
        }

        public bool HasPermission(ObjectId permissionId)
        {
            return _repository.HasPermission(permissionId);
        }

        public IEnumerable<ObjectId> UserPermissions { get { return _repository.UserPermissions; } }

        public void InvalidatePermissions()
        {
            _repository.InvalidatePermissions();
        }

        public string GetEffectivePermissionsOverview(List<AuthorizationObject> authorizationObjects)
        {
            // Sends the ids of the given objects, with null and ObjectId.Empty for the middle
            // arguments and the registration's name last.
            return _repository.Data.GetEffectivePermissionsOverview(_repository.Authentication, authorizationObjects.Select(a => a.Id).ToList(), null, ObjectId.Empty, _repository.Registration.Name);
        }

        public List<string> GetInheritedPermissionsOverview(AuthorizationObject authorizationObject)
        {
            return _repository.Data.GetInheritedPermissionsOverview(_repository.Authentication, authorizationObject.Id, authorizationObject.Name, null, ObjectId.Empty, _repository.Registration.Name);
        }

        public bool ChangePassword(string oldPassword, string newPassword, IPasswordCallback callback = null)
        {
            // Changes the password of the current user, named by UserName.
            return _repository.ChangePassword(UserName, oldPassword, newPassword, callback);
        }

        public void ImportProjects(Stream projectsData, bool replaceContent, bool keepUserSettings)
        {
            Replication.ImportProjects(this, projectsData, replaceContent, keepUserSettings);
        }

        public Stream ExportProjects(string comment = null)
        {
            return Replication.ExportProjects(this, comment);
        }

        public void CopyProjects(IRepositoryMetadata targetRepository, bool keepUserSettings)
        {
            Replication.CopyProjects(this, targetRepository, keepUserSettings);
        }

        /// <summary>
        /// Whether the stream holds an exported project.
        /// </summary>
        public bool CheckProjectImport(Stream projectData)
        {
            try
            {
                // A ReplicationException means the stream is not an exported project; any other
                // exception still propagates.
                Replication.CheckReplicationContent(projectData, ObjectDescriptors.Project);
                return true;
            }
            catch (ReplicationException)
            {
                return false;
            }
        }

        public void ImportProject(Stream projectData)
        {
            // Passes no new name and newIds false.
            Replication.ImportObject(this, projectData, null, null, false);
        }

        public void ImportProject(Stream projectData, string newName, bool newIds)
        {
            Replication.ImportObject(this, projectData, null, newName, newIds);
        }

        public void ImportProjectContentPackage(string filePath, ResolveConflictDelegate resolveConflict)
        {
            ProjectContentPackage.CreateFromFile(this, filePath).ImportProject(resolveConflict);
        }

        public IContentPackageImport CreateContentPackageSession()
        {
            return new ContentPackageSession(this);
        }

        public bool IsInTransaction
        {
            // False when no transaction was begun or the current one is no longer active.
            get { return _repository.Transaction != null && _repository.Transaction.IsActive; }
        }

        public bool IsInnerTransactionRollbacked
        {
            // Reports the current transaction's Timeout flag; false when there is none.
            get { return _repository.Transaction != null && _repository.Transaction.Timeout; }
        }

        public ITransaction BeginTransaction()
        {
            // Passes an empty type array, never null.
            return BeginTransaction(new ObjectDescriptor[0]);
        }

        public ITransaction BeginTransaction(IEnumerable<ObjectDescriptor> objectTypes)
        {
            return BeginTransaction(objectTypes.ToArray());
        }

        public ITransaction BeginTransaction(params ObjectDescriptor[] objectTypes)
        {
            // The new transaction replaces any previous one as current; the previous one is
            // neither committed nor rolled back here.
            var transaction = new Transaction(_repository, objectTypes);
            _repository.Transaction = transaction;
            return transaction;
        }

        public void CommitTransaction()
        {
            // Without a current transaction this does nothing; after a commit or rollback the
            // transaction stays set on the repository.
            if (_repository.Transaction != null)
                _repository.Transaction.Commit();
        }

        public void RollbackTransaction()
        {
            if (_repository.Transaction != null)
                _repository.Transaction.Rollback();
        }

        public void ValidatePassword(string password)
        {
            // Validates under the user's own name against his merged security settings.
            Administration.ValidatePassword(UserName, password, GetSecuritySettings());
        }

        /// <summary>
        /// Checks every project against the service-oriented rules (the server answers per project).
        /// </summary>
        public void RunSoaComplianceCheck()
        {
            // One data-layer call per project, in order; a call that throws stops the loop.
            foreach (var project in Projects)
                _repository.Data.CheckProjectSoaCompliance(project.Id);
        }

        public void AuditModelUsage()
        {
            new ApplicationUsageAudit(this).AuditRepositoryUsage();
        }

        public bool IsExtendedPropertyDefined(ObjectDescriptor objectType, string propertyName)
        {
            return _repository.Data.IsExtendedPropertyDefined(objectType, propertyName);
        }

        public T Service<T>() where T : class
        {
            // Services are resolved through the registration, not the repository.
            return _repository.Registration.Service<T>();
        }

        /// <summary>
        /// Logs the user off: an open transaction is rolled back and the user's context ends.
        /// </summary>
        public void Close()
        {
            // Makes Close run once, so Dispose after Close does nothing more.
            if (IsClosed)
                return;
            // The rollback runs before logoff, while the user's context still exists.
            RollbackTransaction();
            RepositoryLibraryUserContext.Logoff(_repository);
            IsClosed = true;
            // IsClosed is already true when handlers run; the event carries the registration's
            // tenant.
            _repository.OnClosed(new RepositoryClosedEventArgs(_repository.Registration, _repository.Registration.Tenant));
        }

        public void Dispose()
        {
            Close();
        }
    }
}
