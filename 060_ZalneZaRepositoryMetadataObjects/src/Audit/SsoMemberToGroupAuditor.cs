/*
 * Records audit entries for one member-to-group assignment held in an ISsoMemberGroupAudit,
 * sending each entry to Repository.AuditNonSoa with null as its second argument. The member's
 * AuthenticationKind decides whether the entry describes a user or a custom group joining or
 * leaving the group. Kinds other than User and Group write nothing. An update is recorded as a
 * removal of the previous pairing followed by an addition of the current one, and only when
 * CheckMemberChanged or CheckGroupChanged reports a change.
 */
using ZalneZa.Repository.Metadata.Audit;
using ZalneZa.Repository.Metadata.Sso;

namespace ZalneZa.Repository.Metadata.Objects.Audit
{
    class SsoMemberToGroupAuditor : IAuditable
    {
        /// <summary>
        /// Member and Group are read from this object when each audit method runs, not when the
        /// auditor is built, so the entries reflect the assignment's state at that moment.
        /// </summary>
        private ISsoMemberGroupAudit _assignment;
        private Repository _repository;

        public SsoMemberToGroupAuditor(ISsoMemberGroupAudit assignment, Repository repository)
        {
            _repository = repository;
            _assignment = assignment;
        }

        public void AuditObjectAdded()
        {
            // Unlike removal, there is no null guard here, so Member must be set. Group must also
            // be set, because the helper methods read its Name.
            switch (_assignment.Member.AuthenticationKind)
            {
                case AuthenticationKind.User:
                    AuditAddUserToGroup();
                    break;
                case AuthenticationKind.Group:
                    AuditAddGroupToGroup();
                    break;
            }
        }

        public void AuditObjectRemoved()
        {
            // A removal that lacks either side is skipped without writing an entry, since every
            // entry needs both names.
            if (_assignment.Member == null || _assignment.Group == null)
            {
                return;
            }

            switch (_assignment.Member.AuthenticationKind)
            {
                case AuthenticationKind.User:
                    AuditRemoveUserFromGroup();
                    break;
                case AuthenticationKind.Group:
                    AuditRemoveGroupFromGroup();                    
                    break;
            }
        }

        public void AuditObjectUpdated()
        {
            ISsoMemberAudit memberAudit;
            ISsoMemberAudit groupAudit;
            // The |= operator does not short-circuit, so CheckGroupChanged still runs after
            // CheckMemberChanged returns true. Both out values are therefore filled before they
            // are used.
            var isModified = _assignment.CheckMemberChanged(out memberAudit);
            isModified |= _assignment.CheckGroupChanged(out groupAudit);

            if (isModified)
            {
                // A null out value is treated as "this side did not change", and the current
                // object stands in as the old one. For example, if only the group changed, the
                // removal entry pairs the current member's name with the previous group's name.
                memberAudit = memberAudit ?? _assignment.Member;
                groupAudit = groupAudit ?? _assignment.Group;

                switch (_assignment.Member.AuthenticationKind)
                {
                    case AuthenticationKind.User:
                        AuditUpdateUserToGroup(memberAudit, groupAudit);
                        break;
                    case AuthenticationKind.Group:
                        AuditUpdateGroupToGroup(memberAudit, groupAudit);                        
                        break;
                }
            }
        }

        private void AuditAddUserToGroup()
        {
            var assignAuditData = new AddUserToGroupAuditData
            {
                GroupName = _assignment.Group.Name,
                UserName = _assignment.Member.Name,
            };

            // No project is passed, so group-membership entries are not tied to a project.
            _repository.AuditNonSoa(AuditEvents.UserAddedToSsoGroup, null, assignAuditData);
        }

        private void AuditAddGroupToGroup()
        {
            // Here the member is itself a group, so its name goes into CustomGroupName instead of
            // UserName.
            var assignAuditData = new AddCustomGroupToGroupAuditData
            {
                GroupName = _assignment.Group.Name,
                CustomGroupName = _assignment.Member.Name
            };

            _repository.AuditNonSoa(AuditEvents.CustomGroupAddedToSsoGroup, null, assignAuditData);
        }

        private void AuditRemoveUserFromGroup()
        {
            var assignAuditData = new RemoveUserFromGroupAuditData
            {
                GroupName = _assignment.Group.Name,
                UserName = _assignment.Member.Name,
            };

            _repository.AuditNonSoa(AuditEvents.UserRemovedFromSsoGroup, null, assignAuditData);
        }

        private void AuditRemoveGroupFromGroup()
        {
            var assignAuditData = new RemoveCustomGroupFromGroupAuditData
            {
                GroupName = _assignment.Group.Name,
                CustomGroupName = _assignment.Member.Name
            };

            _repository.AuditNonSoa(AuditEvents.CustomGroupRemovedFromSsoGroup, null, assignAuditData);
        }

        /// <summary>
        /// The removal entry for the old member and group is written before the addition entry for
        /// the current assignment. Both use the user-specific data and event types.
        /// </summary>
        private void AuditUpdateUserToGroup(ISsoMemberAudit oldMember, ISsoMemberAudit oldGroup)
        {            
            var removeAssignAuditData = new RemoveUserFromGroupAuditData
            {
                GroupName = oldGroup.Name,
                UserName = oldMember.Name
            };
            _repository.AuditNonSoa(AuditEvents.UserRemovedFromSsoGroup, null, removeAssignAuditData);

            var assignAuditData = new AddUserToGroupAuditData
            {
                GroupName = _assignment.Group.Name,
                UserName = _assignment.Member.Name
            };
            _repository.AuditNonSoa(AuditEvents.UserAddedToSsoGroup, null, assignAuditData);
        }

        /// <summary>
        /// This is the same two-entry sequence as the user case, but for a member that is a group,
        /// using the custom-group data and event types.
        /// </summary>
        private void AuditUpdateGroupToGroup(ISsoMemberAudit oldMember, ISsoMemberAudit oldGroup)
        {            
            var removeAssignAuditData = new RemoveCustomGroupFromGroupAuditData
            {
                GroupName = oldGroup.Name,
                CustomGroupName = oldMember.Name
            };
            _repository.AuditNonSoa(AuditEvents.CustomGroupRemovedFromSsoGroup, null, removeAssignAuditData);

            var assignAuditData = new AddCustomGroupToGroupAuditData
            {
                GroupName = _assignment.Group.Name,
                CustomGroupName = _assignment.Member.Name
            };
            _repository.AuditNonSoa(AuditEvents.CustomGroupAddedToSsoGroup, null, assignAuditData);
        }

    }
}
