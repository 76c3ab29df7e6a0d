/*
 * Writes audit records for a role's lifecycle through the repository's AuditNonSoa, each tagged
 * with the role's project. Creation writes one record under code 107 and deletion one under code
 * 109, each with the role's id, name, security level and security context. An update is audited
 * only when the role's name changed; that record, under code 108, holds both the new and the old
 * name.
 */
using ZalneZa.Repository.Metadata.Audit;

using System.Globalization;

namespace ZalneZa.Repository.Metadata.Objects.Audit
{
    /// <summary>
    /// Audits permissions grouping
    /// </summary>
    internal class RoleAuditor : IAuditable
    {
        IRoleAudit _role;
        Repository _repository;

        /// <summary>
        /// Creates the auditor.
        /// </summary>
        /// <param name="role">Role to audit</param>
        /// <param name="repository">Repository to use to audit non-Soa object</param>
        public RoleAuditor(IRoleAudit role, Repository repository)
        {
            _role = role;
            _repository = repository;
        }

        /// <summary>
        /// Audits created role.
        /// </summary>
        public void AuditObjectAdded()
        {
            CreateRoleAuditData createRoleAuditData = new CreateRoleAuditData();
            createRoleAuditData.RoleId = _role.Id.ToString();
            createRoleAuditData.RoleName = _role.Name;
            // The security level is stored as its integer value, formatted with the invariant
            // culture so the text does not depend on the thread's culture.
            createRoleAuditData.SecurityLevel = ((int)_role.SecurityLevel).ToString(CultureInfo.InvariantCulture);
            createRoleAuditData.SecurityContext = _role.SecurityContext;

            _repository.AuditNonSoa(107, _role.Project, createRoleAuditData);
        }

        /// <summary>
        /// Audits terminated role.
        /// </summary>
        public void AuditObjectRemoved()
        {
            DeleteRoleAuditData deleteRoleAuditData = new DeleteRoleAuditData();
            deleteRoleAuditData.RoleId = _role.Id.ToString();
            deleteRoleAuditData.RoleName = _role.Name;
            deleteRoleAuditData.SecurityLevel = ((int)_role.SecurityLevel).ToString(CultureInfo.InvariantCulture);
            deleteRoleAuditData.SecurityContext = _role.SecurityContext;

            // The delete record has the same fields as the create record and differs only in its
            // audit code.
            _repository.AuditNonSoa(109, _role.Project, deleteRoleAuditData);
        }

        /// <summary>
        /// Audits updated role.
        /// </summary>
        public void AuditObjectUpdated()
        {
            string oldRoleName;
            // Only a rename produces a record. Any other change to the role writes nothing.
            if (_role.CheckNameChanged(out oldRoleName))
            {
                RenameRoleAuditData renameRoleAuditData = new RenameRoleAuditData();
                renameRoleAuditData.RoleId = _role.Id.ToString();
                renameRoleAuditData.RoleName = _role.Name;
                // The old name comes from the out value of CheckNameChanged, and the new name
                // comes from the role's current state.
                renameRoleAuditData.OldRoleName = oldRoleName;
                renameRoleAuditData.SecurityLevel = ((int)_role.SecurityLevel).ToString(CultureInfo.InvariantCulture);
                renameRoleAuditData.SecurityContext = _role.SecurityContext;

                _repository.AuditNonSoa(108, _role.Project, renameRoleAuditData);
            }
        }
    }
}
