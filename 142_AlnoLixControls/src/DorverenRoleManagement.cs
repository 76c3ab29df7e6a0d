/*
 * Keeps single-sign-on custom groups in a tree in step with the authorization objects and roles
 * built from them. CheckOrAdd finds or creates the custom group for an SsoGroup and then its
 * authorization object. It hands that object to the repository-level role step and to every
 * project, and each project passes it on to each of its reportings and aleas. Remove walks the
 * same tree in the same order and deletes what it finds. GetDorverenGroups reads back the custom
 * groups whose SSO type equals the configured provider's id, and all methods share the root and
 * provider given to the constructor.
 */
namespace AlnoLix.Controls
{
    using ZalneZa.Repository.Sso;
    using ZalneZa.Repository.SsoApi;
    using AlnoLix.Tree;
    using System;
    using System.Collections;

    internal class DorverenRoleManagement
    {
        /// <summary>
        /// Tree root that every method reads and changes: it holds the custom groups, authorization
        /// objects, repository roles, projects, permissions and type info.
        /// </summary>
        private AlnoLix.Tree.Root m_Root;
        /// <summary>
        /// Provider whose id filters the groups in GetDorverenGroups and selects the authorization
        /// object type in GetObjectTypeDorverenGroup.
        /// </summary>
        private SsoDefinition.Provider _provider;

        /// <summary>
        /// Stores both arguments as given; nothing is checked or loaded here.
        /// </summary>
        public DorverenRoleManagement(AlnoLix.Tree.Root root, SsoDefinition.Provider provider)
        {
            this.m_Root = root;
            this._provider = provider;
        }

        /// <summary>
        /// Deletes the custom group, then its authorization object, then every role named after the
        /// group at repository, project, reporting and alea level. The authorization object is
        /// searched only when a group was found, because its match keys come from that group. The
        /// result is true when a group was found and at least one authorization object was passed
        /// over without matching. It is false when no group matched, the list was empty, or the
        /// first object matched.
        /// </summary>
        public bool Remove(SsoGroup inforrole)
        {
            bool flag = false;
            AlnoLix.Tree.SsoCustomGroup objectToRemove = null;
            AlnoLix.Tree.AuthorizationObject obj3 = null;
            int index = 0;
            while (index < this.m_Root.SsoManagement.CustomGroups.Count)
            {
                // A custom group matches on description and provider type, not on name. For
                // example, with group A (description x, type P) and group B (description x, type
                // Q), a role with description x and type Q removes only B.
                if ((this.m_Root.SsoManagement.CustomGroups[index].Description == inforrole.Description) && (this.m_Root.SsoManagement.CustomGroups[index].SSOType == inforrole.ProviderType()))
                {
                    objectToRemove = this.m_Root.SsoManagement.CustomGroups[index];
                    // Deletion runs between a recursive checkout and a recursive checkin of the
                    // same object; every deletion in this class uses this three-step order.
                    objectToRemove.CheckoutRecursive(false, true);
                    objectToRemove.DeleteRecursive(true);
                    objectToRemove.CheckinRecursive(true);
                    // Only the first matching group is removed; any later group with the same
                    // description and type stays in the tree.
                    break;
                }
                index++;
            }
            index = 0;
            // This loop is skipped entirely when no group was found, which leaves obj3 null for
            // the calls below.
            while ((objectToRemove != null) && (index < this.m_Root.AuthorizationObjects.Count))
            {
                // The authorization object must agree with the removed group on description, on
                // name, and on Identity against the group's Identifier.
                if (((this.m_Root.AuthorizationObjects[index].Description == objectToRemove.Description) && (this.m_Root.AuthorizationObjects[index].Name == objectToRemove.Name)) && (this.m_Root.AuthorizationObjects[index].Identity == objectToRemove.Identifier))
                {
                    obj3 = this.m_Root.AuthorizationObjects[index];
                    obj3.CheckoutRecursive(false, true);
                    obj3.DeleteRecursive(true);
                    obj3.CheckinRecursive(true);
                    break;
                }
                // Set for each authorization object that does not match, so reaching this line
                // once makes the method return true.
                flag = true;
                index++;
            }
            // Repository and project roles are matched by the role's own name and description, so
            // these removals run whether or not a group or authorization object was found.
            this.RemoveRoleFromCOS(inforrole, obj3);
            for (index = 0; index < this.m_Root.Projects.Count; index++)
            {
                this.RemoveRoleFromProject(this.m_Root.Projects[index], inforrole, obj3);
            }
            return flag;
        }

        /// <summary>
        /// Deletes the first alea role whose name and description equal the group's and reports
        /// whether one was found.
        /// </summary>
        private bool RemoveRoleFromAlea(Alea alea, SsoGroup inforrole, AuthorizationObject authobj)
        {
            bool flag = false;
            for (int i = 0; i < alea.AleaRoles.Count; i++)
            {
                if ((alea.AleaRoles[i].Name == inforrole.Name) && (alea.AleaRoles[i].Description == inforrole.Description))
                {
                    AlnoLix.Tree.AleaRole objectToRemove = alea.AleaRoles[i];
                    objectToRemove.CheckoutRecursive(false, true);
                    objectToRemove.DeleteRecursive(true);
                    objectToRemove.CheckinRecursive(true);
                    flag = true;
                    break;
                }
            }
            return flag;
        }

        /// <summary>
        /// Deletes the first reporting role whose name and description equal the group's; true when
        /// one was deleted.
        /// </summary>
        private bool RemoveRoleFromReporting(AlnoLix.Tree.Reporting reporting, SsoGroup inforrole, AuthorizationObject authobj)
        {
            bool flag = false;
            for (int i = 0; i < reporting.ReportingRoles.Count; i++)
            {
                if ((reporting.ReportingRoles[i].Name == inforrole.Name) && (reporting.ReportingRoles[i].Description == inforrole.Description))
                {
                    AlnoLix.Tree.ReportingRole objectToRemove = reporting.ReportingRoles[i];
                    objectToRemove.CheckoutRecursive(false, true);
                    objectToRemove.DeleteRecursive(true);
                    objectToRemove.CheckinRecursive(true);
                    flag = true;
                    break;
                }
            }
            return flag;
        }

        /// <summary>
        /// Deletes the first matching project role, then repeats the search in every reporting and
        /// alea of the project. The returned flag reflects only the project role, not the nested
        /// removals.
        /// </summary>
        private bool RemoveRoleFromProject(AlnoLix.Tree.Project project, SsoGroup inforrole, AuthorizationObject authobj)
        {
            bool flag = false;
            for (int i = 0; i < project.ProjectRoles.Count; i++)
            {
                if ((project.ProjectRoles[i].Name == inforrole.Name) && (project.ProjectRoles[i].Description == inforrole.Description))
                {
                    AlnoLix.Tree.ProjectRole objectToRemove = project.ProjectRoles[i];
                    objectToRemove.CheckoutRecursive(false, true);
                    objectToRemove.DeleteRecursive(true);
                    objectToRemove.CheckinRecursive(true);
                    flag = true;
                    break;
                }
            }
            for (int j = 0; j < project.Reportings.Count; j++)
            {
                this.RemoveRoleFromReporting(project.Reportings[j], inforrole, authobj);
            }
            for (int j = 0; j < project.Aleas.Count; j++)
            {
                this.RemoveRoleFromAlea(project.Aleas[j], inforrole, authobj);
            }
            return flag;
        }

        /// <summary>
        /// Removes the first repository-level role that matches the group's name and description;
        /// true when one was deleted.
        /// </summary>
        private bool RemoveRoleFromCOS(SsoGroup inforrole, AuthorizationObject authobj)
        {
            bool flag = false;
            for (int i = 0; i < this.m_Root.RepositoryRoles.Count; i++)
            {
                if ((this.m_Root.RepositoryRoles[i].Name == inforrole.Name) && (this.m_Root.RepositoryRoles[i].Description == inforrole.Description))
                {
                    AlnoLix.Tree.RepositoryRole objectToRemove = this.m_Root.RepositoryRoles[i];
                    objectToRemove.CheckoutRecursive(false, true);
                    objectToRemove.DeleteRecursive(true);
                    objectToRemove.CheckinRecursive(true);
                    flag = true;
                    break;
                }
            }
            return flag;
        }

        /// <summary>
        /// Builds an SsoGroup from each custom group whose SSO type equals the configured
        /// provider's id, copying its name, description and identifier. With no match the result is
        /// an empty array, not null.
        /// </summary>
        public SsoGroup[] GetDorverenGroups()
        {
            ArrayList list = new ArrayList();
            // Computed once here, whereas GetObjectTypeDorverenGroup recomputes it on each pass of
            // its loop.
            Guid providerId = SsoDefinition.GetProviderId(this._provider);
            for (int i = 0; i < this.m_Root.SsoManagement.CustomGroups.Count; i++)
            {
                if (this.m_Root.SsoManagement.CustomGroups[i].SSOType == providerId)
                {
                    AlnoLix.Tree.SsoCustomGroup group = this.m_Root.SsoManagement.CustomGroups[i];
                    SsoGroup o = new SsoGroup(SsoProviderTypes.Definition(providerId), group.Name, group.Description, group.Identifier);
                    list.Add(o);
                }
            }
            // The ArrayList is copied into a typed array one element at a time; the cast holds
            // because only SsoGroup instances were added.
            SsoGroup[] groupArray = new SsoGroup[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                groupArray[i] = (SsoGroup) list[i];
            }
            return groupArray;
        }

        /// <summary>
        /// Ensures that the group, its authorization object and a role at every level exist,
        /// creating whatever is missing. Returns true only when this call created a new
        /// authorization object; creating a new group alone does not change the result. Role
        /// creation runs on every call, and each helper skips a level that already holds a role
        /// with the same name and description, so repeated calls add no duplicate roles.
        /// </summary>
        public bool CheckOrAdd(SsoGroup inforrole)
        {
            bool flag = false;
            AlnoLix.Tree.SsoCustomGroup group = null;
            AlnoLix.Tree.AuthorizationObject obj2 = null;
            int index = 0;
            while (index < this.m_Root.SsoManagement.CustomGroups.Count)
            {
                // Uses the same matching rule as Remove: description and provider type.
                if ((this.m_Root.SsoManagement.CustomGroups[index].Description == inforrole.Description) && (this.m_Root.SsoManagement.CustomGroups[index].SSOType == inforrole.ProviderType()))
                {
                    group = this.m_Root.SsoManagement.CustomGroups[index];
                    break;
                }
                index++;
            }
            // A new group takes its name, description, identifier and provider type from the
            // argument and is checked in before the authorization search.
            if (group == null)
            {
                group = this.m_Root.SsoManagement.CustomGroups.Add();
                group.Name = inforrole.Name;
                group.Description = inforrole.Description;
                group.Identifier = inforrole.Identifier;
                group.SSOType = inforrole.ProviderType();
                group.Checkin(true);
            }
            index = 0;
            while (index < this.m_Root.AuthorizationObjects.Count)
            {
                // When an existing group was found, its own name and identifier are used here.
                // These can differ from the argument's, because the group was matched on
                // description and type alone.
                if (((this.m_Root.AuthorizationObjects[index].Description == group.Description) && (this.m_Root.AuthorizationObjects[index].Name == group.Name)) && (this.m_Root.AuthorizationObjects[index].Identity == group.Identifier))
                {
                    obj2 = this.m_Root.AuthorizationObjects[index];
                    break;
                }
                index++;
            }
            if (obj2 == null)
            {
                obj2 = this.m_Root.AuthorizationObjects.Add();
                obj2.Name = group.Name;
                obj2.Description = group.Description;
                obj2.Identity = group.Identifier;
                // GetObjectTypeDorverenGroup returns null when the tree has no authorization
                // object type for this provider with type value 2, and that null is assigned as it
                // is.
                obj2.AuthorizationObjectType = this.GetObjectTypeDorverenGroup();
                obj2.Active = true;
                obj2.Checkin(true);
                flag = true;
            }
            // Each new role below is linked to the authorization object that was found or created
            // above.
            this.AddRoleToCOS(inforrole, obj2);
            for (index = 0; index < this.m_Root.Projects.Count; index++)
            {
                this.AddRoleToProject(this.m_Root.Projects[index], inforrole, obj2);
            }
            return flag;
        }

        /// <summary>
        /// Adds an alea role only when no role with the group's name and description exists. The
        /// new role is checked in, then linked to the authorization object and given the View
        /// permission, and each child is checked in separately. Any exception in these steps is
        /// caught, and the method then returns false.
        /// </summary>
        private bool AddRoleToAlea(Alea alea, SsoGroup inforrole, AuthorizationObject authobj)
        {
            bool flag = false;
            bool flag2 = false;
            for (int i = 0; i < alea.AleaRoles.Count; i++)
            {
                if ((alea.AleaRoles[i].Name == inforrole.Name) && (alea.AleaRoles[i].Description == inforrole.Description))
                {
                    flag2 = true;
                    break;
                }
            }
            if (!flag2)
            {
                try
                {
                    AlnoLix.Tree.AleaRole role = alea.AleaRoles.Add();
                    role.Name = inforrole.Name;
                    role.Description = inforrole.Description;
                    role.Checkin(true);
                    AlnoLix.Tree.AleaRoleAuthorizationObject obj2 = role.AleaRoleAuthorizationObjects.Add();
                    obj2.AuthorizationObject = authobj;
                    obj2.Checkin(true);
                    AlnoLix.Tree.AleaRolePermission permission = role.AleaRolePermissions.Add();
                    // The permission is taken from the root's permission set by the View
                    // identifier, so each role created in this class that gets a permission gets
                    // View.
                    permission.Permission = this.m_Root.Permissions[PermissionID.ObjectPermission.View];
                    permission.Checkin(true);
                    flag = true;
                }
                catch (Exception)
                {
                }
            }
            return flag;
        }

        /// <summary>
        /// Follows the same steps as AddRoleToAlea for a reporting: an existence check by name and
        /// description, then the role, the authorization-object link and the View permission.
        /// </summary>
        private bool AddRoleToReporting(AlnoLix.Tree.Reporting reporting, SsoGroup inforrole, AuthorizationObject authobj)
        {
            bool flag = false;
            bool flag2 = false;
            for (int i = 0; i < reporting.ReportingRoles.Count; i++)
            {
                if ((reporting.ReportingRoles[i].Name == inforrole.Name) && (reporting.ReportingRoles[i].Description == inforrole.Description))
                {
                    flag2 = true;
                    break;
                }
            }
            if (!flag2)
            {
                try
                {
                    // Every creation step sits inside the try, so a failure at any point makes the
                    // method return false.
                    AlnoLix.Tree.ReportingRole role = reporting.ReportingRoles.Add();
                    role.Name = inforrole.Name;
                    role.Description = inforrole.Description;
                    role.Checkin(true);
                    AlnoLix.Tree.ReportingRoleAuthorizationObject obj2 = role.ReportingRoleAuthorizationObjects.Add();
                    obj2.AuthorizationObject = authobj;
                    obj2.Checkin(true);
                    AlnoLix.Tree.ReportingRolePermission permission = role.ReportingRolePermissions.Add();
                    permission.Permission = this.m_Root.Permissions[PermissionID.ObjectPermission.View];
                    permission.Checkin(true);
                    flag = true;
                }
                catch (Exception)
                {
                }
            }
            return flag;
        }

        /// <summary>
        /// Creates the project role if it is missing, then always walks the project's reportings
        /// and aleas, so nested roles are added even when the project role already existed. The
        /// result reflects only the project role.
        /// </summary>
        private bool AddRoleToProject(AlnoLix.Tree.Project project, SsoGroup inforrole, AuthorizationObject authobj)
        {
            bool flag = false;
            bool flag2 = false;
            for (int i = 0; i < project.ProjectRoles.Count; i++)
            {
                if ((project.ProjectRoles[i].Name == inforrole.Name) && (project.ProjectRoles[i].Description == inforrole.Description))
                {
                    flag2 = true;
                    break;
                }
            }
            if (!flag2)
            {
                try
                {
                    AlnoLix.Tree.ProjectRole role = project.ProjectRoles.Add();
                    role.Name = inforrole.Name;
                    role.Description = inforrole.Description;
                    role.Checkin(true);
                    AlnoLix.Tree.ProjectRoleAuthorizationObject obj2 = role.ProjectRoleAuthorizationObjects.Add();
                    obj2.AuthorizationObject = authobj;
                    obj2.Checkin(true);
                    AlnoLix.Tree.ProjectRolePermission permission = role.ProjectRolePermissions.Add();
                    permission.Permission = this.m_Root.Permissions[PermissionID.ObjectPermission.View];
                    permission.Checkin(true);
                    flag = true;
                }
                catch (Exception)
                {
                }
            }
            int index = 0;
            while (index < project.Reportings.Count)
            {
                this.AddRoleToReporting(project.Reportings[index], inforrole, authobj);
                index++;
            }
            index = 0;
            while (index < project.Aleas.Count)
            {
                this.AddRoleToAlea(project.Aleas[index], inforrole, authobj);
                index++;
            }
            return flag;
        }

        /// <summary>
        /// Creates the repository-level role, linked to the authorization object like the others
        /// but given no permission entry. An exception during creation is caught and yields false.
        /// </summary>
        private bool AddRoleToCOS(SsoGroup inforrole, AuthorizationObject authobj)
        {
            bool flag = false;
            bool flag2 = false;
            for (int i = 0; i < this.m_Root.RepositoryRoles.Count; i++)
            {
                if ((this.m_Root.RepositoryRoles[i].Name == inforrole.Name) && (this.m_Root.RepositoryRoles[i].Description == inforrole.Description))
                {
                    flag2 = true;
                    break;
                }
            }
            if (!flag2)
            {
                try
                {
                    AlnoLix.Tree.RepositoryRole role = this.m_Root.RepositoryRoles.Add();
                    role.Name = inforrole.Name;
                    role.Description = inforrole.Description;
                    role.Checkin(true);
                    AlnoLix.Tree.AuthorizationObjectRepositoryRole role2 = role.AuthorizationObjectRepositoryRoles.Add();
                    role2.AuthorizationObject = authobj;
                    role2.Checkin(true);
                    flag = true;
                }
                catch (Exception)
                {
                }
            }
            return flag;
        }

        /// <summary>
        /// Returns the first authorization object type whose SSO type equals the provider's id and
        /// whose Type is 2, or null if none matches.
        /// </summary>
        private AuthorizationObjectType GetObjectTypeDorverenGroup()
        {
            AuthorizationObjectType type = null;
            for (int i = 0; i < this.m_Root.TypeInfo.AuthorizationObjectTypes.Count; i++)
            {
                if ((this.m_Root.TypeInfo.AuthorizationObjectTypes[i].SsoType == SsoDefinition.GetProviderId(this._provider)) && (this.m_Root.TypeInfo.AuthorizationObjectTypes[i].Type == 2))
                {
                    type = this.m_Root.TypeInfo.AuthorizationObjectTypes[i];
                    break;
                }
            }
            return type;
        }
    }
}
