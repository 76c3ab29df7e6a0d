using System;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.Audit
{
    /// <summary>
    /// Authentication audit data associated with ActivateAudit event.
    /// </summary>
    public sealed class ActivateAuditAuditData : AuditData
    {
        /// <summary>
        /// Constructs ActivateAuditAuditData object.
        /// </summary>
        public ActivateAuditAuditData() : base(AuditEvents.ActivateAudit) { }

        /// <summary>
        /// Gets or sets user name.
        /// </summary>
        public String UserName
        {
            // The columns are shared slots, and what each one holds depends on the event. Here the
            // user name is in the 500-wide slot and the setting value is in Cust1S72.
            get { return Get(AuditCustomColumn.Cust1S500); }
            set { Set(AuditCustomColumn.Cust1S500, value); }
        }

        /// <summary>
        /// Gets or sets audit setting value.
        /// </summary>
        public String Value
        {
            // For this event Cust1S72 holds the setting value, while most other events use it for
            // an id or a name. Read it according to the event.
            get { return Get(AuditCustomColumn.Cust1S72); }
            set { Set(AuditCustomColumn.Cust1S72, value); }
        }
    }

    /// <summary>
    /// Authentication audit data associated with CreateUser event.
    /// </summary>
    public sealed class CreateUserAuditData : AuditData
    {
        /// <summary>
        /// Constructs CreateUserAuditData object.
        /// </summary>
        public CreateUserAuditData() : base(AuditEvents.CreateUser) { }

        /// <summary>
        /// Gets or sets user id.
        /// </summary>
        public String UserId
        {
            // This is the common layout for user events: the id in Cust1S72 and the name in
            // Cust1S500. Rename and delete use the same slots so that reports can line up across
            // events.
            get { return Get(AuditCustomColumn.Cust1S72); }
            set { Set(AuditCustomColumn.Cust1S72, value); }
        }

        /// <summary>
        /// Gets or sets user name.
        /// </summary>
        public String UserName
        {
            get { return Get(AuditCustomColumn.Cust1S500); }
            set { Set(AuditCustomColumn.Cust1S500, value); }
        }

        /// <summary>
        /// Gets or sets SSO type.
        /// </summary>
        public String SsoType
        {
            // SsoType goes in Cust2S72 here. For logon and logoff it goes in Cust1S72, so the same
            // field does not sit in a fixed column.
            get { return Get(AuditCustomColumn.Cust2S72); }
            set { Set(AuditCustomColumn.Cust2S72, value); }
        }
    }

    /// <summary>
    /// Authentication audit data associated with RenameUser event.
    /// </summary>
    public sealed class RenameUserAuditData : AuditData
    {
        /// <summary>
        /// Constructs RenameUserAuditData object.
        /// </summary>
        public RenameUserAuditData() : base(AuditEvents.RenameUser) { }

        /// <summary>
        /// Gets or sets user id.
        /// </summary>
        public String UserId
        {
            get { return Get(AuditCustomColumn.Cust1S72); }
            set { Set(AuditCustomColumn.Cust1S72, value); }
        }

        /// <summary>
        /// Gets or sets user name.
        /// </summary>
        public String UserName
        {
            get { return Get(AuditCustomColumn.Cust1S500); }
            set { Set(AuditCustomColumn.Cust1S500, value); }
        }

        /// <summary>
        /// Gets or sets old user name.
        /// </summary>
        public String OldUserName
        {
            // The old name uses the second 500-wide slot, so both names get the same width.
            get { return Get(AuditCustomColumn.Cust2S500); }
            set { Set(AuditCustomColumn.Cust2S500, value); }
        }
    }

    /// <summary>
    /// Authentication audit data associated with DeleteUser event.
    /// </summary>
    public sealed class DeleteUserAuditData : AuditData
    {
        /// <summary>
        /// Constructs DeleteUserAuditData object.
        /// </summary>
        public DeleteUserAuditData() : base(AuditEvents.DeleteUser) { }

        /// <summary>
        /// Gets or sets user id.
        /// </summary>
        public String UserId
        {
            get { return Get(AuditCustomColumn.Cust1S72); }
            set { Set(AuditCustomColumn.Cust1S72, value); }
        }

        /// <summary>
        /// Gets or sets user name.
        /// </summary>
        public String UserName
        {
            get { return Get(AuditCustomColumn.Cust1S500); }
            set { Set(AuditCustomColumn.Cust1S500, value); }
        }
    }

    /// <summary>
    /// Authentication audit data associated with CreateGroup event.
    /// </summary>
    public sealed class CreateGroupAuditData : AuditData
    {
        /// <summary>
        /// Constructs CreateGroupAuditData object.
        /// </summary>
        public CreateGroupAuditData() : base(AuditEvents.CreateGroup) { }

        /// <summary>
        /// Gets or sets security group id.
        /// </summary>
        public String GroupId
        {
            // Group events follow the user layout: the id in Cust1S72 and the name in Cust1S500.
            get { return Get(AuditCustomColumn.Cust1S72); }
            set { Set(AuditCustomColumn.Cust1S72, value); }
        }

        /// <summary>
        /// Gets or sets security group name.
        /// </summary>
        public String GroupName
        {
            get { return Get(AuditCustomColumn.Cust1S500); }
            set { Set(AuditCustomColumn.Cust1S500, value); }
        }

        /// <summary>
        /// Gets or sets SSO type.
        /// </summary>
        public String SsoType
        {
            get { return Get(AuditCustomColumn.Cust2S72); }
            set { Set(AuditCustomColumn.Cust2S72, value); }
        }
    }

    /// <summary>
    /// Authentication audit data associated with RenameGroup event.
    /// </summary>
    public sealed class RenameGroupAuditData : AuditData
    {
        /// <summary>
        /// Constructs RenameGroupAuditData object.
        /// </summary>
        public RenameGroupAuditData() : base(AuditEvents.RenameGroup) { }

        /// <summary>
        /// Gets or sets security group id.
        /// </summary>
        public String GroupId
        {
            get { return Get(AuditCustomColumn.Cust1S72); }
            set { Set(AuditCustomColumn.Cust1S72, value); }
        }

        /// <summary>
        /// Gets or sets security group name.
        /// </summary>
        public String GroupName
        {
            get { return Get(AuditCustomColumn.Cust1S500); }
            set { Set(AuditCustomColumn.Cust1S500, value); }
        }

        /// <summary>
        /// Gets or sets old security group name.
        /// </summary>
        public String OldGroupName
        {
            get { return Get(AuditCustomColumn.Cust2S500); }
            set { Set(AuditCustomColumn.Cust2S500, value); }
        }
    }

    /// <summary>
    /// Authentication audit data associated with DeleteGroup event.
    /// </summary>
    public sealed class DeleteGroupAuditData : AuditData
    {
        /// <summary>
        /// Constructs DeleteGroupAuditData object.
        /// </summary>
        public DeleteGroupAuditData() : base(AuditEvents.DeleteGroup) { }

        /// <summary>
        /// Gets or sets security group id.
        /// </summary>
        public String GroupId
        {
            get { return Get(AuditCustomColumn.Cust1S72); }
            set { Set(AuditCustomColumn.Cust1S72, value); }
        }

        /// <summary>
        /// Gets or sets security group name.
        /// </summary>
        public String GroupName
        {
            get { return Get(AuditCustomColumn.Cust1S500); }
            set { Set(AuditCustomColumn.Cust1S500, value); }
        }
    }

    /// <summary>
    /// Authentication audit data associated with CreateRole event.
    /// </summary>
    public sealed class CreateRoleAuditData : AuditData
    {
        /// <summary>
        /// Constructs CreateRoleAuditData object.
        /// </summary>
        public CreateRoleAuditData() : base(AuditEvents.CreateRole) { }

        /// <summary>
        /// Gets or sets role id.
        /// </summary>
        public String RoleId
        {
            // For role events the name is in Cust1S200, a narrower slot than the 500 used for user
            // and group names.
            get { return Get(AuditCustomColumn.Cust1S72); }
            set { Set(AuditCustomColumn.Cust1S72, value); }
        }

        /// <summary>
        /// Gets or sets role name.
        /// </summary>
        public String RoleName
        {
            get { return Get(AuditCustomColumn.Cust1S200); }
            set { Set(AuditCustomColumn.Cust1S200, value); }
        }

        /// <summary>
        /// Gets or sets security level.
        /// </summary>
        public String SecurityLevel
        {
            // Role events share a pattern: the level in Cust2S72 and the context in Cust3S72. The
            // link and permission events below follow it too.
            get { return Get(AuditCustomColumn.Cust2S72); }
            set { Set(AuditCustomColumn.Cust2S72, value); }
        }

        /// <summary>
        /// Gets or sets security context.
        /// </summary>
        public String SecurityContext
        {
            get { return Get(AuditCustomColumn.Cust3S72); }
            set { Set(AuditCustomColumn.Cust3S72, value); }
        }
    }

    /// <summary>
    /// Authentication audit data associated with RenameRole event.
    /// </summary>
    public sealed class RenameRoleAuditData : AuditData
    {
        /// <summary>
        /// Constructs RenameRoleAuditData object.
        /// </summary>
        public RenameRoleAuditData() : base(AuditEvents.RenameRole) { }

        /// <summary>
        /// Gets or sets role id.
        /// </summary>
        public String RoleId
        {
            get { return Get(AuditCustomColumn.Cust1S72); }
            set { Set(AuditCustomColumn.Cust1S72, value); }
        }

        /// <summary>
        /// Gets or sets role name.
        /// </summary>
        public String RoleName
        {
            get { return Get(AuditCustomColumn.Cust1S200); }
            set { Set(AuditCustomColumn.Cust1S200, value); }
        }

        /// <summary>
        /// Gets or sets security level.
        /// </summary>
        public String SecurityLevel
        {
            get { return Get(AuditCustomColumn.Cust2S72); }
            set { Set(AuditCustomColumn.Cust2S72, value); }
        }

        /// <summary>
        /// Gets or sets security context.
        /// </summary>
        public String SecurityContext
        {
            get { return Get(AuditCustomColumn.Cust3S72); }
            set { Set(AuditCustomColumn.Cust3S72, value); }
        }

        /// <summary>
        /// Gets or sets old role name.
        /// </summary>
        public String OldRoleName
        {
            // The old role name is in Cust2S200, which matches the 200 width of the current name.
            get { return Get(AuditCustomColumn.Cust2S200); }
            set { Set(AuditCustomColumn.Cust2S200, value); }
        }
    }

    /// <summary>
    /// Authentication audit data associated with DeleteRole event.
    /// </summary>
    public sealed class DeleteRoleAuditData : AuditData
    {
        /// <summary>
        /// Constructs DeleteRoleAuditData object.
        /// </summary>
        public DeleteRoleAuditData() : base(AuditEvents.DeleteRole) { }

        /// <summary>
        /// Gets or sets role id.
        /// </summary>
        public String RoleId
        {
            get { return Get(AuditCustomColumn.Cust1S72); }
            set { Set(AuditCustomColumn.Cust1S72, value); }
        }

        /// <summary>
        /// Gets or sets role name.
        /// </summary>
        public String RoleName
        {
            get { return Get(AuditCustomColumn.Cust1S200); }
            set { Set(AuditCustomColumn.Cust1S200, value); }
        }

        /// <summary>
        /// Gets or sets security level.
        /// </summary>
        public String SecurityLevel
        {
            get { return Get(AuditCustomColumn.Cust2S72); }
            set { Set(AuditCustomColumn.Cust2S72, value); }
        }

        /// <summary>
        /// Gets or sets security context.
        /// </summary>
        public String SecurityContext
        {
            get { return Get(AuditCustomColumn.Cust3S72); }
            set { Set(AuditCustomColumn.Cust3S72, value); }
        }
    }

    /// <summary>
    /// Authentication audit data associated with AddUserToGroup event.
    /// </summary>
    public sealed class AddUserToGroupAuditData : AuditData
    {
        /// <summary>
        /// Constructs AddUserToGroupAuditData object.
        /// </summary>
        public AddUserToGroupAuditData() : base(AuditEvents.AddUserToGroup) { }

        /// <summary>
        /// Gets or sets user name.
        /// </summary>
        public String UserName
        {
            // Membership events put both names in 500-wide slots: the user first, then the group
            // in Cust2S500.
            get { return Get(AuditCustomColumn.Cust1S500); }
            set { Set(AuditCustomColumn.Cust1S500, value); }
        }

        /// <summary>
        /// Gets or sets security group name.
        /// </summary>
        public String GroupName
        {
            get { return Get(AuditCustomColumn.Cust2S500); }
            set { Set(AuditCustomColumn.Cust2S500, value); }
        }
    }

    /// <summary>
    /// Authentication audit data associated with RemoveUserFromGroup event.
    /// </summary>
    public sealed class RemoveUserFromGroupAuditData : AuditData
    {
        /// <summary>
        /// Constructs RemoveUserFromGroupAuditData object.
        /// </summary>
        public RemoveUserFromGroupAuditData() : base(AuditEvents.RemoveUserFromGroup) { }

        /// <summary>
        /// Gets or sets user name.
        /// </summary>
        public String UserName
        {
            get { return Get(AuditCustomColumn.Cust1S500); }
            set { Set(AuditCustomColumn.Cust1S500, value); }
        }

        /// <summary>
        /// Gets or sets security group name.
        /// </summary>
        public String GroupName
        {
            get { return Get(AuditCustomColumn.Cust2S500); }
            set { Set(AuditCustomColumn.Cust2S500, value); }
        }
    }

    /// <summary>
    /// Authentication audit data associated with AddRoleToUser event.
    /// </summary>
    public sealed class AddRoleToUserAuditData : AuditData
    {
        /// <summary>
        /// Constructs AddRoleToUserAuditData object.
        /// </summary>
        public AddRoleToUserAuditData() : base(AuditEvents.AddRoleToUser) { }

        /// <summary>
        /// Gets or sets role name.
        /// </summary>
        public String RoleName
        {
            // In role links the role name sits in Cust1S72, a different slot and width from the
            // Cust1S200 used in the role events above. A query on role name has to account for the
            // event.
            get { return Get(AuditCustomColumn.Cust1S72); }
            set { Set(AuditCustomColumn.Cust1S72, value); }
        }

        /// <summary>
        /// Gets or sets user name.
        /// </summary>
        public String UserName
        {
            // The user name keeps the usual Cust1S500 slot. The fields are the same for adding and
            // removing a link.
            get { return Get(AuditCustomColumn.Cust1S500); }
            set { Set(AuditCustomColumn.Cust1S500, value); }
        }
        
        /// <summary>
        /// Gets or sets security level.
        /// </summary>
        public String SecurityLevel
        {
            get { return Get(AuditCustomColumn.Cust2S72); }
            set { Set(AuditCustomColumn.Cust2S72, value); }
        }

        /// <summary>
        /// Gets or sets security context.
        /// </summary>
        public String SecurityContext
        {
            get { return Get(AuditCustomColumn.Cust3S72); }
            set { Set(AuditCustomColumn.Cust3S72, value); }
        }
    }

    /// <summary>
    /// Authentication audit data associated with RemoveRoleFromUser event.
    /// </summary>
    public sealed class RemoveRoleFromUserAuditData : AuditData
    {
        /// <summary>
        /// Constructs RemoveRoleFromUserAuditData object.
        /// </summary>
        public RemoveRoleFromUserAuditData() : base(AuditEvents.RemoveRoleFromUser) { }

        /// <summary>
        /// Gets or sets role name.
        /// </summary>
        public String RoleName
        {
            get { return Get(AuditCustomColumn.Cust1S72); }
            set { Set(AuditCustomColumn.Cust1S72, value); }
        }

        /// <summary>
        /// Gets or sets user name.
        /// </summary>
        public String UserName
        {
            get { return Get(AuditCustomColumn.Cust1S500); }
            set { Set(AuditCustomColumn.Cust1S500, value); }
        }
        
        /// <summary>
        /// Gets or sets security level.
        /// </summary>
        public String SecurityLevel
        {
            get { return Get(AuditCustomColumn.Cust2S72); }
            set { Set(AuditCustomColumn.Cust2S72, value); }
        }

        /// <summary>
        /// Gets or sets security context.
        /// </summary>
        public String SecurityContext
        {
            get { return Get(AuditCustomColumn.Cust3S72); }
            set { Set(AuditCustomColumn.Cust3S72, value); }
        }
    }

    /// <summary>
    /// Authentication audit data associated with AddRoleToGroup event.
    /// </summary>
    public sealed class AddRoleToGroupAuditData : AuditData
    {
        /// <summary>
        /// Constructs AddRoleToGroupAuditData object.
        /// </summary>
        public AddRoleToGroupAuditData() : base(AuditEvents.AddRoleToGroup) { }

        /// <summary>
        /// Gets or sets role name.
        /// </summary>
        public String RoleName
        {
            get { return Get(AuditCustomColumn.Cust1S72); }
            set { Set(AuditCustomColumn.Cust1S72, value); }
        }

        /// <summary>
        /// Gets or sets security group name.
        /// </summary>
        public String GroupName
        {
            // The group name takes Cust1S500 here, where user links put the user name. For this
            // event it names the group.
            get { return Get(AuditCustomColumn.Cust1S500); }
            set { Set(AuditCustomColumn.Cust1S500, value); }
        }
        
        /// <summary>
        /// Gets or sets security level.
        /// </summary>
        public String SecurityLevel
        {
            get { return Get(AuditCustomColumn.Cust2S72); }
            set { Set(AuditCustomColumn.Cust2S72, value); }
        }

        /// <summary>
        /// Gets or sets security context.
        /// </summary>
        public String SecurityContext
        {
            get { return Get(AuditCustomColumn.Cust3S72); }
            set { Set(AuditCustomColumn.Cust3S72, value); }
        }
    }

    /// <summary>
    /// Authentication audit data associated with RemoveRoleFromGroup event.
    /// </summary>
    public sealed class RemoveRoleFromGroupAuditData : AuditData
    {
        /// <summary>
        /// Constructs RemoveRoleFromGroupAuditData object.
        /// </summary>
        public RemoveRoleFromGroupAuditData() : base(AuditEvents.RemoveRoleFromGroup) { }

        /// <summary>
        /// Gets or sets role name.
        /// </summary>
        public String RoleName
        {
            get { return Get(AuditCustomColumn.Cust1S72); }
            set { Set(AuditCustomColumn.Cust1S72, value); }
        }

        /// <summary>
        /// Gets or sets security group name.
        /// </summary>
        public String GroupName
        {
            get { return Get(AuditCustomColumn.Cust1S500); }
            set { Set(AuditCustomColumn.Cust1S500, value); }
        }
        
        /// <summary>
        /// Gets or sets security level.
        /// </summary>
        public String SecurityLevel
        {
            get { return Get(AuditCustomColumn.Cust2S72); }
            set { Set(AuditCustomColumn.Cust2S72, value); }
        }

        /// <summary>
        /// Gets or sets security context.
        /// </summary>
        public String SecurityContext
        {
            get { return Get(AuditCustomColumn.Cust3S72); }
            set { Set(AuditCustomColumn.Cust3S72, value); }
        }
    }

    /// <summary>
    /// Authentication audit data associated with AddPermissionToRole event.
    /// </summary>
    public sealed class AddPermissionToRoleAuditData : AuditData
    {
        /// <summary>
        /// Constructs AddPermissionToRoleAuditData object.
        /// </summary>
        public AddPermissionToRoleAuditData() : base(AuditEvents.AddPermissionToRole) { }

        /// <summary>
        /// Gets or sets permission name.
        /// </summary>
        public String PermissionName
        {
            // The permission name uses Cust1S72, and the role name goes back to Cust1S200 as in
            // the role events.
            get { return Get(AuditCustomColumn.Cust1S72); }
            set { Set(AuditCustomColumn.Cust1S72, value); }
        }

        /// <summary>
        /// Gets or sets role name.
        /// </summary>
        public String RoleName
        {
            get { return Get(AuditCustomColumn.Cust1S200); }
            set { Set(AuditCustomColumn.Cust1S200, value); }
        }
        
        /// <summary>
        /// Gets or sets security level.
        /// </summary>
        public String SecurityLevel
        {
            get { return Get(AuditCustomColumn.Cust2S72); }
            set { Set(AuditCustomColumn.Cust2S72, value); }
        }

        /// <summary>
        /// Gets or sets security context.
        /// </summary>
        public String SecurityContext
        {
            get { return Get(AuditCustomColumn.Cust3S72); }
            set { Set(AuditCustomColumn.Cust3S72, value); }
        }
    }
    
    /// <summary>
    /// Authentication audit data associated with RemovePermissionFromRole event.
    /// </summary>
    public sealed class RemovePermissionFromRoleAuditData : AuditData
    {
        /// <summary>
        /// Constructs RemovePermissionFromRoleAuditData object.
        /// </summary>
        public RemovePermissionFromRoleAuditData() : base(AuditEvents.RemovePermissionFromRole) { }

        /// <summary>
        /// Gets or sets permission name.
        /// </summary>
        public String PermissionName
        {
            get { return Get(AuditCustomColumn.Cust1S72); }
            set { Set(AuditCustomColumn.Cust1S72, value); }
        }

        /// <summary>
        /// Gets or sets role name.
        /// </summary>
        public String RoleName
        {
            get { return Get(AuditCustomColumn.Cust1S200); }
            set { Set(AuditCustomColumn.Cust1S200, value); }
        }
        
        /// <summary>
        /// Gets or sets security level.
        /// </summary>
        public String SecurityLevel
        {
            get { return Get(AuditCustomColumn.Cust2S72); }
            set { Set(AuditCustomColumn.Cust2S72, value); }
        }

        /// <summary>
        /// Gets or sets security context.
        /// </summary>
        public String SecurityContext
        {
            get { return Get(AuditCustomColumn.Cust3S72); }
            set { Set(AuditCustomColumn.Cust3S72, value); }
        }
    }

    /// <summary>
    /// Authentication audit data associated with AddCustomGroupToGroup event.
    /// </summary>
    public sealed class AddCustomGroupToGroupAuditData : AuditData
    {
        /// <summary>
        /// Constructs AddCustomGroupToGroupAuditData object.
        /// </summary>
        public AddCustomGroupToGroupAuditData() : base(AuditEvents.AddCustomGroupToGroup) { }

        /// <summary>
        /// Gets or sets custom group name.
        /// </summary>
        public String CustomGroupName
        {
            // The custom group name is in Cust1S500 and the target group in Cust2S500, the same as
            // the user-to-group layout.
            get { return Get(AuditCustomColumn.Cust1S500); }
            set { Set(AuditCustomColumn.Cust1S500, value); }
        }

        /// <summary>
        /// Gets or sets security group name.
        /// </summary>
        public String GroupName
        {
            get { return Get(AuditCustomColumn.Cust2S500); }
            set { Set(AuditCustomColumn.Cust2S500, value); }
        }
    }

    /// <summary>
    /// Authentication audit data associated with RemoveCustomGroupFromGroup event.
    /// </summary>
    public sealed class RemoveCustomGroupFromGroupAuditData : AuditData
    {
        /// <summary>
        /// Constructs RemoveCustomGroupFromGroupAuditData object.
        /// </summary>
        public RemoveCustomGroupFromGroupAuditData() : base(AuditEvents.RemoveCustomGroupFromGroup) { }

        /// <summary>
        /// Gets or sets custom group name.
        /// </summary>
        public String CustomGroupName
        {
            get { return Get(AuditCustomColumn.Cust1S500); }
            set { Set(AuditCustomColumn.Cust1S500, value); }
        }

        /// <summary>
        /// Gets or sets security group name.
        /// </summary>
        public String GroupName
        {
            get { return Get(AuditCustomColumn.Cust2S500); }
            set { Set(AuditCustomColumn.Cust2S500, value); }
        }
    }

    /// <summary>
    /// Authentication audit data associated with AddUserManagementLink event.
    /// </summary>
    public sealed class AddUserManagementLinkAuditData : AuditData
    {
        /// <summary>
        /// Constructs AddUserManagementLinkAuditData object.
        /// </summary>
        public AddUserManagementLinkAuditData() : base(AuditEvents.AddUserManagementLink) { }

        /// <summary>
        /// Gets or sets databaser server name.
        /// </summary>
        public String DatabaseServer
        {
            // Server and database use the two 200-wide slots, and the repository id uses Cust1S72.
            get { return Get(AuditCustomColumn.Cust1S200); }
            set { Set(AuditCustomColumn.Cust1S200, value); }
        }

        /// <summary>
        /// Gets or sets database name.
        /// </summary>
        public String Database
        {
            get { return Get(AuditCustomColumn.Cust2S200); }
            set { Set(AuditCustomColumn.Cust2S200, value); }
        }

        /// <summary>
        /// Gets or sets repository ID.
        /// </summary>
        public String RepositoryId
        {
            get { return Get(AuditCustomColumn.Cust1S72); }
            set { Set(AuditCustomColumn.Cust1S72, value); }
        }
    }

    /// <summary>
    /// Authentication audit data associated with ChangeUserManagementLink event.
    /// </summary>
    public sealed class ChangeUserManagementLinkAuditData : AuditData
    {
        /// <summary>
        /// Constructs ChangeUserManagementLinkAuditData object.
        /// </summary>
        public ChangeUserManagementLinkAuditData() : base(AuditEvents.ChangeUserManagementLink) { }

        /// <summary>
        /// Gets or sets databaser server name.
        /// </summary>
        public String DatabaseServer
        {
            get { return Get(AuditCustomColumn.Cust1S200); }
            set { Set(AuditCustomColumn.Cust1S200, value); }
        }

        /// <summary>
        /// Gets or sets database name.
        /// </summary>
        public String Database
        {
            get { return Get(AuditCustomColumn.Cust2S200); }
            set { Set(AuditCustomColumn.Cust2S200, value); }
        }

        /// <summary>
        /// Gets or sets repository ID.
        /// </summary>
        public String RepositoryId
        {
            get { return Get(AuditCustomColumn.Cust1S72); }
            set { Set(AuditCustomColumn.Cust1S72, value); }
        }

        /// <summary>
        /// Gets or sets old repository ID.
        /// </summary>
        public String OldRepositoryId
        {
            // The old repository id is placed next to the new one in Cust2S72.
            get { return Get(AuditCustomColumn.Cust2S72); }
            set { Set(AuditCustomColumn.Cust2S72, value); }
        }
    }
   
    /// <summary>
    /// Authentication audit data associated with RemoveUserManagementLink event.
    /// </summary>
    public sealed class RemoveUserManagementLinkAuditData : AuditData
    {
        /// <summary>
        /// Constructs RemoveUserManagementLinkAuditData object.
        /// </summary>
        public RemoveUserManagementLinkAuditData() : base(AuditEvents.RemoveUserManagementLink) { }

        /// <summary>
        /// Gets or sets repository ID.
        /// </summary>
        public String RepositoryId
        {
            // Only the id is stored for removal. Server and database are left unset.
            get { return Get(AuditCustomColumn.Cust1S72); }
            set { Set(AuditCustomColumn.Cust1S72, value); }
        }
    }


    /// <summary>
    /// Authentication audit data associated with UserLogon event.
    /// </summary>
    public sealed class UserLogonAuditData : AuditData
    {
        /// <summary>
        /// Constructs UserLogonAuditData object.
        /// </summary>
        public UserLogonAuditData() : base(AuditEvents.UserLogon) { }

        /// <summary>
        /// Gets or sets user login name.
        /// </summary>
        public String UserName
        {
            get { return Get(AuditCustomColumn.Cust1S500); }
            set { Set(AuditCustomColumn.Cust1S500, value); }
        }

        /// <summary>
        /// Gets or sets SSO type.
        /// </summary>
        public String SsoType
        {
            // For logon and logoff SsoType is in Cust1S72, unlike CreateUser and CreateGroup,
            // where it is in Cust2S72.
            get { return Get(AuditCustomColumn.Cust1S72); }
            set { Set(AuditCustomColumn.Cust1S72, value); }
        }

        /// <summary>
        /// Gets or sets logon result.
        /// </summary>
        public String LogonResult
        {
            // The logon result is a string in Cust2S72. This class adds no other coding for it.
            get { return Get(AuditCustomColumn.Cust2S72); }
            set { Set(AuditCustomColumn.Cust2S72, value); }
        }
    }

    /// <summary>
    /// Authentication audit data associated with UserLogoff event.
    /// </summary>
    public sealed class UserLogoffAuditData : AuditData
    {
        /// <summary>
        /// Constructs UserLogoffAuditData object.
        /// </summary>
        public UserLogoffAuditData() : base(AuditEvents.UserLogoff) { }

        /// <summary>
        /// Gets or sets user login name.
        /// </summary>
        public String UserName
        {
            get { return Get(AuditCustomColumn.Cust1S500); }
            set { Set(AuditCustomColumn.Cust1S500, value); }
        }

        /// <summary>
        /// Gets or sets SSO type.
        /// </summary>
        public String SsoType
        {
            get { return Get(AuditCustomColumn.Cust1S72); }
            set { Set(AuditCustomColumn.Cust1S72, value); }
        }
    }

    /// <summary>
    /// Project audit data associated with RenameProject event.
    /// </summary>
    public sealed class RenameProjectAuditData : AuditData
    {
        /// <summary>
        /// Constructs RenameProjectAuditData object.
        /// </summary>
        public RenameProjectAuditData() : base(AuditEvents.RenameProject) { }

        /// <summary>
        /// Gets or sets project ID.
        /// </summary>
        public String ProjectId
        {
            // All three project fields are in the 72-wide slots, so project names get less width
            // than user or group names.
            get { return Get(AuditCustomColumn.Cust1S72); }
            set { Set(AuditCustomColumn.Cust1S72, value); }
        }

        /// <summary>
        /// Gets or sets project name.
        /// </summary>
        public String ProjectName
        {
            get { return Get(AuditCustomColumn.Cust2S72); }
            set { Set(AuditCustomColumn.Cust2S72, value); }
        }

        /// <summary>
        /// Gets or sets old project name.
        /// </summary>
        public String OldProjectName
        {
            get { return Get(AuditCustomColumn.Cust3S72); }
            set { Set(AuditCustomColumn.Cust3S72, value); }
        }
    }

    /// <summary>
    /// Audit data associated with ImportData event.
    /// </summary>
    public sealed class ImportDataAuditData : AuditData
    {
        /// <summary>
        /// Constructs ImportDataAuditData object.
        /// </summary>
        public ImportDataAuditData() : base(AuditEvents.ImportData) { }

        /// <summary>
        /// Gets or sets import level.
        /// </summary>
        public string ImportLevel
        {
            // The import fields fill Cust1 to Cust3S72 in order: level, mode, then the signature
            // of the imported object.
            get { return Get(AuditCustomColumn.Cust1S72); }
            set { Set(AuditCustomColumn.Cust1S72, value); }
        }

        /// <summary>
        /// Gets or sets import mode.
        /// </summary>
        public string ImportMode
        {
            get { return Get(AuditCustomColumn.Cust2S72); }
            set { Set(AuditCustomColumn.Cust2S72, value); }
        }

        /// <summary>
        /// Gets or sets imported object qualified signature.
        /// </summary>
        public string ImportedObject
        {
            get { return Get(AuditCustomColumn.Cust3S72); }
            set { Set(AuditCustomColumn.Cust3S72, value); }
        }
    }
    

}
