/*
 * Builds audit records for a permission-to-role assignment and passes each one to the repository's
 * AuditNonSoa with a numeric audit code and the assignment's project. Adding an assignment writes
 * one record under code 116, and removing one writes one record under code 117. An update that
 * changes the permission or the role writes two records: a removal of the old pairing, then an
 * addition of the current one. Every record stores the security level and the security context of
 * the current assignment.
 */
using ZalneZa.Repository.Metadata.Audit;

using System.Globalization;
using System.Linq.Expressions;

namespace ZalneZa.Repository.Metadata.Objects.Audit
{
    /// <summary>
    /// Audits add and remove permission requests from its assigned Role
    /// </summary>
    internal class PermissionToRoleAuditor : IAuditable
    {
        IPermissionRoleAudit _assignment;
        Repository _repository;

        /// <summary>
        /// Creates the auditor.
        /// </summary>
        /// <param name="assignment">Permission assignment</param>
        /// <param name="repository">Repository to use to audit non-Soa object</param>
        public PermissionToRoleAuditor(IPermissionRoleAudit assignment, Repository repository)
        {
            _assignment = assignment;
            _repository = repository;
        }

        /// <summary>
        /// Audits created permission assignment.
        /// </summary>
        public void AuditObjectAdded()
        {
            AddPermissionToRoleAuditData addPermissionToRoleAuditData = new AddPermissionToRoleAuditData();
            addPermissionToRoleAuditData.RoleName = _assignment.Role.Name;
            addPermissionToRoleAuditData.PermissionName = _assignment.PermissionName;
            // The security level enum is cast to its integer value and formatted with the
            // invariant culture, so the stored text does not depend on the thread's culture.
            addPermissionToRoleAuditData.SecurityLevel = ((int)_assignment.SecurityLevel).ToString(CultureInfo.InvariantCulture);
            addPermissionToRoleAuditData.SecurityContext = _assignment.SecurityContext;
            
            _repository.AuditNonSoa(116, _assignment.Project, addPermissionToRoleAuditData);
        }

        /// <summary>
        /// Audits removed permission assignment.
        /// </summary>
        public void AuditObjectRemoved()
        {
            // Without a role there is no role name to record, so no removal is audited.
            if (_assignment.Role == null)
                return;
            RemovePermissionFromRoleAuditData removePermissionFromRoleAuditData = new RemovePermissionFromRoleAuditData();
            removePermissionFromRoleAuditData.RoleName = _assignment.Role.Name;
            removePermissionFromRoleAuditData.PermissionName = _assignment.PermissionName;
            removePermissionFromRoleAuditData.SecurityLevel = ((int)_assignment.SecurityLevel).ToString(CultureInfo.InvariantCulture);
            removePermissionFromRoleAuditData.SecurityContext = _assignment.SecurityContext;

            _repository.AuditNonSoa(117, _assignment.Project, removePermissionFromRoleAuditData);
        }

        /// <summary>
        /// Audits updated permission assignment.
        /// </summary>
        public void AuditObjectUpdated()
        {
            string oldPermissionName;
            IRoleAudit oldRoleAudit;
            var changed = _assignment.CheckPermissionChanged(out oldPermissionName);
            // The compound assignment always evaluates the right side, so both checks run and both
            // out values are filled, even when the permission check already returned true.
            changed |= _assignment.CheckRoleChanged(out oldRoleAudit);
            if (changed)
            {
                // A null out value is replaced by the current value. For example, if only the role
                // changed, the removal record pairs the old role with the current permission name.
                oldPermissionName = oldPermissionName ?? _assignment.PermissionName;
                oldRoleAudit = oldRoleAudit ?? _assignment.Role;
                // removed
                var removePermissionFromRoleAuditData = new RemovePermissionFromRoleAuditData();
                removePermissionFromRoleAuditData.RoleName = oldRoleAudit.Name;
                removePermissionFromRoleAuditData.PermissionName = oldPermissionName;
                // The removal record reuses the current security level and context, not earlier
                // values.
                removePermissionFromRoleAuditData.SecurityLevel = ((int)_assignment.SecurityLevel).ToString(CultureInfo.InvariantCulture);
                removePermissionFromRoleAuditData.SecurityContext = _assignment.SecurityContext;
                
                // The removal is written before the addition, so the trail shows the old pairing
                // leaving before the new one arrives.
                _repository.AuditNonSoa(117, _assignment.Project, removePermissionFromRoleAuditData);

                // added
                var addPermissionToRoleAuditData = new AddPermissionToRoleAuditData();
                addPermissionToRoleAuditData.RoleName = _assignment.Role.Name;
                addPermissionToRoleAuditData.PermissionName = _assignment.PermissionName;
                addPermissionToRoleAuditData.SecurityLevel = ((int)_assignment.SecurityLevel).ToString(CultureInfo.InvariantCulture);
                addPermissionToRoleAuditData.SecurityContext = _assignment.SecurityContext;
                
                _repository.AuditNonSoa(116, _assignment.Project, addPermissionToRoleAuditData);
            }
        }
    }
}
