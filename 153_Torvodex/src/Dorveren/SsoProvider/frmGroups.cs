/*
 * Two dialogs list names in a list view. frmGroups shows the groups of one member, and frmUsers
 * shows the members of one group. Both use providerUI.Ldap.LoadInheritedRoles. frmGroups calls it
 * once. frmUsers calls it once for every member that GetAllMembers returns, so its cost grows with
 * the size of the directory. An exception while loading goes to providerUI.LOG, and the list keeps
 * whatever names were added before the failure.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Torvodex.Dorveren.SsoProvider
{
    /// <summary>
    /// Lists the groups (roles and accounting entities of the security service) a user belongs to.
    /// </summary>
    internal class frmGroups : Form
    {
        public frmGroups(DorverenSsoProviderUI providerUI, frmProvider owner, DorverenMember member)
        {
            var list = new ListView { Dock = DockStyle.Fill, View = View.List };
            Controls.Add(list);
            Text = member.Name;
            StartPosition = FormStartPosition.CenterParent;
            Width = 320;
            Height = 360;

            try
            {
                // A member without a SecurityUser gets an empty list and never reaches Ldap.
                List<DorverenMember> groups = member.SecurityUser == null ? new List<DorverenMember>() : providerUI.Ldap.LoadInheritedRoles(member);
                foreach (DorverenMember group in groups)
                    list.Items.Add(group.Name);
            }
            catch (Exception ex)
            {
                providerUI.LOG(ex);
            }
        }
    }

    /// <summary>
    /// Lists the users that belong to a group: the users whose groups include it.
    /// </summary>
    internal class frmUsers : Form
    {
        public frmUsers(DorverenSsoProviderUI providerUI, frmProvider owner, DorverenMember member)
        {
            var list = new ListView { Dock = DockStyle.Fill, View = View.List };
            Controls.Add(list);
            Text = member.Name;
            StartPosition = FormStartPosition.CenterParent;
            Width = 320;
            Height = 360;

            try
            {
                foreach (DorverenMember user in providerUI.Ldap.GetAllMembers())
                {
                    // Members without a SecurityUser are never listed, because their roles are not
                    // loaded.
                    if (user.SecurityUser == null)
                        continue;
                    foreach (DorverenMember group in providerUI.Ldap.LoadInheritedRoles(user))
                    {
                        // Groups are matched by Name, not by reference. The break lists a user
                        // once, even when two of its groups carry that name.
                        if (group.Name == member.Name)
                        {
                            list.Items.Add(user.Name);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                providerUI.LOG(ex);
            }
        }
    }
}
