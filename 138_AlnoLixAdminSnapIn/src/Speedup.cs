using AlnoLix.ServerAPI.Database;
using AlnoLix.Tree;

namespace AlnoLix.Admin.SnapIn
{
    /// <summary>
    /// Speedup
    /// The speedup class initializes the tree for Authentication Systems with fast loaded Users, Groups and Roles;
    /// or for Roles with fast loaded Users, Groups and Roles.
    /// To call the init methods, create a Speedup object with the reference to a tree.
    /// </summary>
    internal class Speedup
    {
        /// <summary>
        /// Source for fast loading of the plain object tree.
        /// </summary>
        private IDWCoreDataObject m_IDWCoreDataObject;
        /// <summary>
        /// Source for fast loading of the SSO tree. Every Init method works on this one.
        /// </summary>
        private IDWCoreDataObject m_IDWCoreDataObjectSso;

        /// <summary>
        /// Standard constructor
        /// </summary>
        /// <param name="refConnection">RepositoryConnection</param>
        public Speedup(RepositoryConnection refConnection)
        {
            // Both data objects come from the same connection.
            m_IDWCoreDataObject = refConnection.FlatRoot;
            m_IDWCoreDataObjectSso = refConnection.FlatRootSso;
        }

        /// <summary>
        /// Close any fastload operation
        /// </summary>
        /// <remarks>
        /// Can be called several times.
        /// </remarks>
        public void Close()
        {
            // Deactivates fast load on the plain and the SSO data object.
            m_IDWCoreDataObject.DeactivateFastLoad();
            m_IDWCoreDataObjectSso.DeactivateFastLoad();
        }

        /// <summary>
        /// Initialize fast load of the SSO repository for the manual users node
        /// </summary>
        public void InitSsoLoadManualUsers()
        {
            IDWCoreFastLoad fastLoad = m_IDWCoreDataObjectSso.ActivateFastLoad();
            // When ActivateFastLoad returns null, nothing is preloaded.
            if (fastLoad != null)
            {
                // The list covers the node's own object kind plus every related kind its
                // references point to, so all of them come in one load.
                string[] objects = new string[] {
                        SsoManualUser.ObjectName(),                 // manual user
                        SsoManualUserManualGroup.ObjectName(),      // membership of manual user to manual group
                        SsoManualUserRole.ObjectName(),             // role of manual user
                        SsoManualGroup.ObjectName(),                // manual group required by manual user
                        SsoRole.ObjectName()                        // role required by manual user
                                            };
                fastLoad.Load(true, objects);
            }
        }

        /// <summary>
        /// Initialize fast load of the SSO repository for the manual groups node
        /// </summary>
        public void InitSsoLoadManualGroups()
        {
            IDWCoreFastLoad fastLoad = m_IDWCoreDataObjectSso.ActivateFastLoad();
            if (fastLoad != null)
            {
                // Custom users and groups are included because they can be members of a manual
                // group.
                string[] objects = new string[] {
                        SsoManualUser.ObjectName(),                 // manual user, required for manual user manual group
                        SsoManualUserManualGroup.ObjectName(),      // membership of manual user to manual group
                        SsoManualGroupRole.ObjectName(),            // role for manual group
                        SsoManualGroup.ObjectName(),                // manual group required for id
                        SsoCustomUser.ObjectName(),                 // custom user that is member of manual group
                        SsoCustomUserManualGroup.ObjectName(),      // membership of custom user to manual group
                        SsoCustomGroup.ObjectName(),                // custom group that is member of manual group
                        SsoCustomGroupManualGroup.ObjectName(),     // membership of custom group to manual group
                        SsoRole.ObjectName()                        // role required by manual group
                                            };
                fastLoad.Load(true, objects);
            }
        }

        /// <summary>
        /// Initialize fast load of the SSO repository for the windows users node
        /// </summary>
        public void InitSsoLoadWindowsUsers()
        {
            IDWCoreFastLoad fastLoad = m_IDWCoreDataObjectSso.ActivateFastLoad();
            if (fastLoad != null)
            {
                // Windows users are held as custom users, together with their memberships and
                // roles.
                string[] objects = new string[] {
                        SsoCustomUser.ObjectName(),                 // custom user
                        SsoCustomUserManualGroup.ObjectName(),      // membership of custom user to manual group
                        SsoManualGroup.ObjectName(),                // manual group required by custom user
                        SsoRole.ObjectName(),                       // role required by custom user
                        SsoCustomUserRole.ObjectName(),             // role of custom user
                        SsoCustomGroup.ObjectName()                 // custom group required by custom user
                                            };
                fastLoad.Load(true, objects);
            }
        }
    
        /// <summary>
        /// Initialize fast load of the SSO repository for the windows groups node
        /// </summary>
        public void InitSsoLoadWindowsGroups()
        {
            IDWCoreFastLoad fastLoad = m_IDWCoreDataObjectSso.ActivateFastLoad();
            if (fastLoad != null)
            {
                // Windows groups are held as custom groups. Custom users are added because groups
                // refer to them.
                string[] objects = new string[] {
                        SsoCustomGroup.ObjectName(),                    // custom group
                        SsoCustomGroupManualGroup.ObjectName(),         // membership of custom group to manual group
                        SsoManualGroup.ObjectName(),                    // manual group required by custom group
                        SsoRole.ObjectName(),                           // role required by custom group
                        SsoCustomGroupRole.ObjectName(),                // role of custom group
                        SsoCustomUser.ObjectName()                      // custom user required by custom group
                                            };
                fastLoad.Load(true, objects);
            }
        }

        /// <summary>
        /// Initialize fast load of the SSO repository for the roles node
        /// </summary>
        public void InitSsoLoadRoles()
        {
            IDWCoreFastLoad fastLoad = m_IDWCoreDataObjectSso.ActivateFastLoad();
            if (fastLoad != null)
            {
                // The widest set of all: every user and group kind, their role links, and the
                // permissions behind each role.
                string[] objects = new string[] {
                        SsoManualUser.ObjectName(),                     // manual user
                        SsoManualUserRole.ObjectName(),                 // role of manual user
                        SsoManualGroupRole.ObjectName(),                // role of manual group
                        SsoManualGroup.ObjectName(),                    // manual group
                        SsoCustomUser.ObjectName(),                     // custom user
                        SsoCustomUserRole.ObjectName(),                 // role of custom user
                        SsoCustomGroup.ObjectName(),                    // custom group
                        SsoCustomGroupRole.ObjectName(),                // role of custom group
                        SsoRole.ObjectName(),                           // role
                        SsoPermission.ObjectName(),                     // and permissions for the role also
                        SsoRolePermission.ObjectName()                  // how the relationship between role and permission is defined
                                            };
                fastLoad.Load(true, objects);
            }
        }
    }
}
