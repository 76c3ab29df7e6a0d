/*
 * Records audit entries for one member's role assignment held in an ISsoMemberRoleAudit, passing
 * the assignment's Project to Repository.AuditNonSoa with every entry. The member's
 * AuthenticationKind chooses between user and SSO-group events, and other kinds write nothing.
 * Each entry carries the member name, role name, security level as an invariant-culture integer
 * string, and security context. An update writes a removal of the previous member/role pairing
 * followed by an addition of the current one, and only when a change check reports a change.
 */
using ZalneZa.Repository.Metadata.Sso;
using System.Globalization;
using ZalneZa.Repository.Metadata.Audit;

namespace ZalneZa.Repository.Metadata.Objects.Audit
{
    class SsoMemberToRoleAuditor : IAuditable
    {
        /// <summary>
        /// This is read at audit time. Member, Role, SecurityLevel, SecurityContext and Project all
        /// come from here.
        /// </summary>
        private ISsoMemberRoleAudit _assignment;
        private Repository _repository;

        public SsoMemberToRoleAuditor(ISsoMemberRoleAudit assignment, Repository repository)
        {
            _assignment = assignment;
            _repository = repository;
        }

        public void AuditObjectAdded()
        {
            // Member is dereferenced without the null check that AuditObjectRemoved performs, so
            // it must be set before an addition is audited.
            switch (_assignment.Member.AuthenticationKind)
            {
                case AuthenticationKind.User:
                    AuditAddRoleToUser();
                    break;
                case AuthenticationKind.Group:
                    AuditAddRoleToGroup();
                    break;
            }
        }

        public void AuditObjectRemoved()
        {
            // If the member or the role is missing, the removal is skipped, because the entry
            // needs both names.
            if (_assignment.Member == null || _assignment.Role == null)
            {
                return;
            }
            switch (_assignment.Member.AuthenticationKind)
            {
                case AuthenticationKind.User:
                    AuditRemoveRoleToUser();
                    break;
                case AuthenticationKind.Group:
                    AuditRemoveRoleToGroup();
                    break;
            }
        }

        public void AuditObjectUpdated()
        {
            ISsoMemberAudit memberAudit;
            IRoleAudit roleAudit;
            // Both checks run, since |= evaluates its right side even when isModified is already
            // true.
            var isModified = _assignment.CheckMemberChanged(out memberAudit);
            isModified |= _assignment.CheckRoleChanged(out roleAudit);

            if (isModified)
            {
                // A null out value means that side is unchanged, so the current member or role is
                // used as the "old" one.
                memberAudit = memberAudit ?? _assignment.Member;
                roleAudit = roleAudit ?? _assignment.Role;

                switch (_assignment.Member.AuthenticationKind)
                {
                    case AuthenticationKind.User:
                        AuditUpdateRoleToUser(memberAudit, roleAudit);
                        break;
                    case AuthenticationKind.Group:
                        AuditUpdateRoleToGroup(memberAudit, roleAudit);                        
                        break;
                }
            }
        }

        /// <summary>
        /// Only the member and role names come from the old values. SecurityLevel, SecurityContext
        /// and Project in the removal entry are read from the current assignment, so a change to
        /// those alone produces no audit here.
        /// </summary>
        private void AuditUpdateRoleToUser(ISsoMemberAudit oldMember, IRoleAudit oldRole)
        {
            // Casting SecurityLevel to int and formatting with InvariantCulture stores its numeric
            // value. For example, a level whose integer value is 2 is written as "2", whatever the
            // current culture.
            var removeAssignAuditData = new RemoveRoleFromUserAuditData()
            {
                UserName = oldMember.Name,
                RoleName = oldRole.Name,
                SecurityLevel = ((int)_assignment.SecurityLevel).ToString(CultureInfo.InvariantCulture),
                SecurityContext = _assignment.SecurityContext
            };
            // The removal is written first, so it appears before the matching addition.
            _repository.AuditNonSoa(AuditEvents.RoleRemovedFromUser, _assignment.Project, removeAssignAuditData);

            var assignAuditData = new AddRoleToUserAuditData()
            {
                UserName = _assignment.Member.Name,
                RoleName = _assignment.Role.Name,
                SecurityLevel = ((int)_assignment.SecurityLevel).ToString(CultureInfo.InvariantCulture),
                SecurityContext = _assignment.SecurityContext
            };
            _repository.AuditNonSoa(AuditEvents.RoleAddedToUser, _assignment.Project, assignAuditData);
        }

        private void AuditUpdateRoleToGroup(ISsoMemberAudit oldMember, IRoleAudit oldRole)
        {
            // For a group member, the member's name is stored in GroupName rather than UserName.
            var removeAssignAuditData = new RemoveRoleFromGroupAuditData
            {
                GroupName = oldMember.Name,
                RoleName = oldRole.Name,
                SecurityLevel = ((int)_assignment.SecurityLevel).ToString(CultureInfo.InvariantCulture),
                SecurityContext = _assignment.SecurityContext
            };
            _repository.AuditNonSoa(AuditEvents.RoleRemovedFromSsoGroup, _assignment.Project, removeAssignAuditData);

            var assignAuditData = new AddRoleToGroupAuditData
            {
                GroupName = _assignment.Member.Name,
                RoleName = _assignment.Role.Name,
                SecurityLevel = ((int)_assignment.SecurityLevel).ToString(CultureInfo.InvariantCulture),
                SecurityContext = _assignment.SecurityContext
            };
            _repository.AuditNonSoa(AuditEvents.RoleAddedToSsoGroup, _assignment.Project, assignAuditData);
        }

        private void AuditAddRoleToUser()
        {
            // Addition and removal entries carry the same four fields and differ only in data type
            // and event.
            var assignAuditData = new AddRoleToUserAuditData
            {
                UserName = _assignment.Member.Name,
                RoleName = _assignment.Role.Name,
                SecurityLevel = ((int)_assignment.SecurityLevel).ToString(CultureInfo.InvariantCulture),
                SecurityContext = _assignment.SecurityContext
            };
            _repository.AuditNonSoa(AuditEvents.RoleAddedToUser, _assignment.Project, assignAuditData);
        }

        private void AuditAddRoleToGroup()
        {
            var assignAuditData = new AddRoleToGroupAuditData
            {
                GroupName = _assignment.Member.Name,
                RoleName = _assignment.Role.Name,
                SecurityLevel = ((int)_assignment.SecurityLevel).ToString(CultureInfo.InvariantCulture),
                SecurityContext = _assignment.SecurityContext
            };
            _repository.AuditNonSoa(AuditEvents.RoleAddedToSsoGroup, _assignment.Project, assignAuditData);
        }

        private void AuditRemoveRoleToUser()
        {
            var assignAuditData = new RemoveRoleFromUserAuditData
            {
                UserName = _assignment.Member.Name,
                RoleName = _assignment.Role.Name,
                SecurityLevel = ((int)_assignment.SecurityLevel).ToString(CultureInfo.InvariantCulture),
                SecurityContext = _assignment.SecurityContext
            };
            _repository.AuditNonSoa(AuditEvents.RoleRemovedFromUser, _assignment.Project, assignAuditData);
        }

        private void AuditRemoveRoleToGroup()
        {
            var assignAuditData = new RemoveRoleFromGroupAuditData
            {
                GroupName = _assignment.Member.Name,
                RoleName = _assignment.Role.Name,
                SecurityLevel = ((int)_assignment.SecurityLevel).ToString(CultureInfo.InvariantCulture),
                SecurityContext = _assignment.SecurityContext
            };
            _repository.AuditNonSoa(AuditEvents.RoleRemovedFromSsoGroup, _assignment.Project, assignAuditData);
        }
    }
}
