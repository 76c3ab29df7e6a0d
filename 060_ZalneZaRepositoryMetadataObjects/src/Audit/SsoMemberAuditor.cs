/*
 * Audits single sign-on members, choosing a user record or a group record from the member's
 * AuthenticationKind. Each public IAuditable method switches on that kind and calls a private
 * builder. The builder fills a record with the member's id and name and passes it to the
 * repository's AuditNonSoa with a null project. Users use codes 101, 102 and 103 for create,
 * rename and delete, and groups use 104, 105 and 106. Any other AuthenticationKind value produces
 * no record.
 */
using ZalneZa.Repository.Metadata.Audit;
using ZalneZa.Repository.Metadata.Sso;

namespace ZalneZa.Repository.Metadata.Objects.Audit
{
    /// <summary>
    /// Audits added/renamed/removed sso member.
    /// </summary>
    internal class SsoMemberAuditor : IAuditable
    {
        ISsoMemberAudit _member;
        Repository _repository;

        /// <summary>
        /// Creates the auditor.
        /// </summary>
        /// <param name="member">Member to audit</param>
        /// <param name="repository">Repository to use to audit non-Soa object</param>
        public SsoMemberAuditor(ISsoMemberAudit member, Repository repository)
        {
            _member = member;
            _repository = repository;
        }

        /// <summary>
        /// Audits created sso member.
        /// </summary>
        public void AuditObjectAdded()
        {
            // Only User and Group are audited. Any other kind falls to the empty default branch.
            switch (_member.AuthenticationKind)
            {
                case AuthenticationKind.User:
                    AuditAddUser();
                    break;
                case AuthenticationKind.Group:
                    AuditAddGroup();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Audits terminated sso member.
        /// </summary>
        public void AuditObjectRemoved()
        {
            switch (_member.AuthenticationKind)
            {
                case AuthenticationKind.User:
                    this.AuditRemoveUser();
                    break;
                case AuthenticationKind.Group:
                    this.AuditRemoveGroup(); 
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Audits updated sso member.
        /// </summary>
        public void AuditObjectUpdated()
        {
            string oldName;
            // An update is audited only when the name changed. The old name from CheckNameChanged
            // is passed on so the rename record can hold both names.
            if (_member.CheckNameChanged(out oldName))
            {
                switch (_member.AuthenticationKind)
                {
                    case AuthenticationKind.User:
                        AuditUpdateUser(oldName);
                        break;
                    case AuthenticationKind.Group:
                        AuditUpdateGroup(oldName);
                        break;
                    default:
                        break;
                }
            }
        }

        private void AuditAddUser()
        {
            CreateUserAuditData createUserAuditData = new CreateUserAuditData();
            createUserAuditData.UserId = _member.Id.ToString();
            createUserAuditData.UserName = _member.Name;
            // Create records also name the member's authentication system as the SSO type. Delete
            // and rename records do not include it.
            createUserAuditData.SsoType = _member.AuthenticationSystem.Name;
            
            // A null project is passed, unlike the role auditors, which pass the object's project.
            _repository.AuditNonSoa(101, null, createUserAuditData);
        }

        private void AuditAddGroup()
        {
            CreateGroupAuditData createGroupAuditData = new CreateGroupAuditData();
            createGroupAuditData.GroupId = _member.Id.ToString();
            createGroupAuditData.GroupName = _member.Name;
            createGroupAuditData.SsoType = _member.AuthenticationSystem.Name;

            _repository.AuditNonSoa(104, null, createGroupAuditData);
        }

        private void AuditRemoveUser()
        {
            DeleteUserAuditData deleteUserAuditData = new DeleteUserAuditData();
            deleteUserAuditData.UserId = _member.Id.ToString();
            // The delete record has only the id and the name, read from the member at the time of
            // removal.
            deleteUserAuditData.UserName = _member.Name;
            
            _repository.AuditNonSoa(103, null, deleteUserAuditData);
        }

        private void AuditRemoveGroup()
        {
            DeleteGroupAuditData deleteGroupAuditData = new DeleteGroupAuditData();
            deleteGroupAuditData.GroupId = _member.Id.ToString();
            deleteGroupAuditData.GroupName = _member.Name;

            _repository.AuditNonSoa(106, null, deleteGroupAuditData);
        }

        private void AuditUpdateUser(string oldName)
        {
            RenameUserAuditData renameUserAuditData = new RenameUserAuditData();
            renameUserAuditData.UserId = _member.Id.ToString();
            renameUserAuditData.UserName = _member.Name;
            // The current name is written as UserName and the name from before the change as
            // OldUserName.
            renameUserAuditData.OldUserName = oldName;

            _repository.AuditNonSoa(102, null, renameUserAuditData);
        }

        private void AuditUpdateGroup(string oldName)
        {
            RenameGroupAuditData renameGroupAuditData = new RenameGroupAuditData();
            renameGroupAuditData.GroupId = _member.Id.ToString();
            renameGroupAuditData.GroupName = _member.Name;
            // The group rename record mirrors the user rename record, using the group fields and
            // code 105.
            renameGroupAuditData.OldGroupName = oldName;

            _repository.AuditNonSoa(105, null, renameGroupAuditData);
        }
    }
}
