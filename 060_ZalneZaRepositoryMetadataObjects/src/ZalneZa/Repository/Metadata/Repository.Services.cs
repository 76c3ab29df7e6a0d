namespace ZalneZa.Repository.Metadata
{
    using System;
    using System.Linq;
    using ZalneZa.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Metadata.Audit;
    using ZalneZa.Repository.Metadata.Objects;

    /// <summary>
    /// The repository's auditing, its database settings and the system user's scope.
    /// </summary>
    internal sealed partial class Repository
    {
        /// <summary>
        /// The events of users, groups and user-management links, audited in the SSO log.
        /// </summary>
        private static readonly int[] SsoAuditEvents =
        {
            AuditEvents.CreateUser, AuditEvents.RenameUser, AuditEvents.DeleteUser, AuditEvents.CreateGroup,
            AuditEvents.RenameGroup, AuditEvents.DeleteGroup, AuditEvents.AddUserToGroup, AuditEvents.RemoveUserFromGroup,
            AuditEvents.AddCustomGroupToGroup, AuditEvents.RemoveCustomGroupFromGroup, AuditEvents.AddUserManagementLink,
            AuditEvents.ChangeUserManagementLink, AuditEvents.RemoveUserManagementLink
        };

        IRepositoryRegistration IRepository.Registration { get { return Registration; } }

        /// <summary>
        /// Gets the authentication of the repository's system user (given when the repository was connected).
        /// </summary>
        internal UserAuthentication SystemUser { get; set; }

        /// <summary>
        /// Gets whether security auditing is enabled in the repository database.
        /// </summary>
        public bool AuditActive { get { return Data.GetRepositoryDatabaseDescriptor().SecurityAuditingEnabled; } }

        /// <summary>
        /// Gets the command timeout of the repository database.
        /// </summary>
        public int CommandTimeout { get { return Data.GetRepositoryDatabaseDescriptor().CommandTimeout; } }

        /// <summary>
        /// Works as the system user until the returned scope is disposed.
        /// </summary>
        public IDisposable WithSystemUser()
        {
            var previous = Authentication;
            Authentication = SystemUser ?? previous;
            return new EasyDispose(() => Authentication = previous);
        }

        internal void AuditNonSoa(int auditEvent, Project project, AuditData data)
        {
            Data.AuditNonSoa(auditEvent, project == null ? ObjectId.Empty : project.Id, data == null ? null : data.BuildData(), project == null && SsoAuditEvents.Contains(auditEvent));
        }

        internal void AuditApplicationUsage(params AuditInfo[] audits)
        {
            Data.Audit(audits.ToList());
        }
    }
}
