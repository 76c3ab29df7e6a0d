/*
 * Defines the nested types of the SSO management control: a help-button delegate, enums for its
 * tabs, tree node kinds and toolbar actions, and DeleteConfirmer, which builds and shows the
 * confirmation text before deleting tree items. DeleteConfirmer loads its localized message
 * templates once, in its constructor. Each ConfirmDelete_* method first asks
 * CreateMessage_DeleteParnets for a message about top-level nodes. Only if that returns empty text
 * does it fall back to CreateMessage_DeleteChildren, which groups nested nodes by parent type,
 * child type and parent name. The user's answer in a Yes/No/Cancel warning box decides the result.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ZalneZa.Repository.SsoApi;
using QuateTo.Controls;
using QuateTo.Resources;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools;
using AlnoLix.Tree;
using QuaneRaControls;
using AlnoLix.Resource;

namespace AlnoLix.Controls
{
    /// <summary>
	/// User control for managing SSO objects, manual groups and roles
	/// </summary>
	public partial class ctlSso : System.Windows.Forms.UserControl, ISsoProviderHelp
	{
        #region Nested Types

        /// <summary>
        /// Signature for handlers notified when the help button is pressed; SsoEventArgs carries
        /// the event data.
        /// </summary>
        public delegate void OnButtonHelp(object sender, SsoEventArgs e);

        public enum SsoControlTab
        {
            /// <summary>
            /// Unknown comes first, so it has value 0 and is the default of an unassigned
            /// SsoControlTab.
            /// </summary>
            Unknown,
            SsoObjects,
            CosGroups,
            SsoRoles,
            // Tabs the admin snap-in's (138) help handler names.
            Providers,
            DatabaseSetup,
            AccessPrivilege
        }

        private enum NodeTypesEnum
        {
            Members,
            Groups,
            Roles,
            Permissions,
            /// <summary>
            /// ManualGroup is explicitly 0, so it has the same underlying value as Members and the
            /// two compare equal.
            /// </summary>
            ManualGroup = 0,
        }

        private enum ToolbarButtonAction
        {
            New,
            Import,
            Properties,
            SecurityListing,
            PermissionOverview,
            Delete,
            Synchronize,
            AssignToMember,
            AssignToGroup,
            AssignToRole,
            Expand,
            Collapse,
            Search,
            Refresh,
            RefreshCancel,
            Help,
        }

        #endregion

        #region Nested Classes

        /// <summary>
        /// Responsible for the messages that are displayed to the user, when deleting SsoObjects or ManualGroups.
        /// </summary>
        private partial class DeleteConfirmer
        {
            #region Fields

            /// <summary>
            /// Composite format templates filled with AppendFormat: a single name or a
            /// separator-joined list of names goes into the {0}/{1} placeholders. They start empty
            /// and are replaced in the constructor.
            /// </summary>
            private string m_strShouldTheSsoObjectsBeDeleted = String.Empty;
            private string m_strShouldTheSsoObjectsBeRemovedFromTheManualGroup = String.Empty;
            private string m_strShouldTheSsoObjectBeRemovedFromTheManualGroups = String.Empty;
            private string m_strShouldTheSsoObjectsBeRemovedFromTheRole = String.Empty;
            private string m_strShouldTheSsoObjectBeRemovedFromTheRoles = String.Empty;
            private string m_strShouldTheManualGroupsBeDeleted = String.Empty;
            private string m_strShouldTheManualGroupsBeRemovedFromTheRole = String.Empty;
            private string m_strShouldTheManualGroupBeRemovedFromTheRoles = String.Empty;

            #endregion Fields
            #region Construction & Destruction

            public DeleteConfirmer(string productName, string culture, Icon dialogIcon)
            {
                m_strProductName = productName;
                m_strCulture = culture;
                m_refDialogIcon = dialogIcon;

                // All eight templates are read here by resource key through the shared
                // StringResource instance. These lookups take only the key, not the culture passed
                // in.
                m_strShouldTheSsoObjectsBeDeleted = StringResource.Singleton.GetStringWithReplace("Msg_ShouldTheSsoObjectsBeDeleted");
                m_strShouldTheSsoObjectsBeRemovedFromTheManualGroup = StringResource.Singleton.GetStringWithReplace("Msg_ShouldTheSsoObjectsBeRemovedFromTheManualGroup");
                m_strShouldTheSsoObjectBeRemovedFromTheManualGroups = StringResource.Singleton.GetStringWithReplace("Msg_ShouldTheSsoObjectBeRemovedFromTheManualGroups");
                m_strShouldTheSsoObjectsBeRemovedFromTheRole = StringResource.Singleton.GetStringWithReplace("Msg_ShouldTheSsoObjectsBeRemovedFromTheRole");
                m_strShouldTheSsoObjectBeRemovedFromTheRoles = StringResource.Singleton.GetStringWithReplace("Msg_ShouldTheSsoObjectBeRemovedFromTheRoles");

                m_strShouldTheManualGroupsBeDeleted = StringResource.Singleton.GetStringWithReplace("Msg_ShouldTheManualGroupsBeDeleted");
                m_strShouldTheManualGroupsBeRemovedFromTheRole = StringResource.Singleton.GetStringWithReplace("Msg_ShouldTheManualGroupsBeRemovedFromTheRole");
                m_strShouldTheManualGroupBeRemovedFromTheRoles = StringResource.Singleton.GetStringWithReplace("Msg_ShouldTheManualGroupBeRemovedFromTheRoles");
            }

            #endregion Construction & Destruction
            #region Methods

            /// <summary>
            /// Combines the two message builders and asks the user. Any answer other than Yes,
            /// including Cancel, returns false, so the caller must not delete anything unless this
            /// returns true.
            /// </summary>
            public bool ConfirmDelete_SsoObjectTree(ITreeNodeCollection nodes)
            {
                StringBuilder oMessageBuilder = new StringBuilder();

                oMessageBuilder.Append(CreateMessage_DeleteParnets(nodes));

                // CreateMessage_DeleteParnets returns empty only when some node is nested below
                // another item. Otherwise it returns at least "\n\n", even for an empty
                // collection. So the child message is used only for selections that contain nested
                // nodes.
                if (oMessageBuilder.Length == 0)
                    oMessageBuilder.Append(CreateMessage_DeleteChildren(nodes));
                if (CommonBox.ShowWarning(this.m_strProductName, oMessageBuilder.ToString(), CommonBoxButtons.YesNoCancel, this.m_refDialogIcon) != CommonBoxResult.Yes)
                    return false;
                return true;
            }

            /// <summary>
            /// Same flow as ConfirmDelete_SsoObjectTree; the node types in the collection decide
            /// which templates appear in the text.
            /// </summary>
            public bool ConfirmDelete_ManualGroupTree(ITreeNodeCollection nodes)
            {
                StringBuilder oMessageBuilder = new StringBuilder();

                oMessageBuilder.Append(CreateMessage_DeleteParnets(nodes));

                if (oMessageBuilder.Length == 0)
                    oMessageBuilder.Append(CreateMessage_DeleteChildren(nodes));
                if (CommonBox.ShowWarning(m_strProductName, oMessageBuilder.ToString(), CommonBoxButtons.YesNoCancel, this.m_refDialogIcon) != CommonBoxResult.Yes)
                    return false;
                return true;
            }

            /// <summary>
            /// Same flow again, for the role tree; top-level role nodes get no template, so only
            /// their names are shown.
            /// </summary>
            public bool ConfirmDelete_RoleTree(ITreeNodeCollection nodes)
            {
                StringBuilder oMessageBuilder = new StringBuilder();

                oMessageBuilder.Append(CreateMessage_DeleteParnets(nodes));

                if (oMessageBuilder.Length == 0)
                    oMessageBuilder.Append(CreateMessage_DeleteChildren(nodes));
                if (CommonBox.ShowWarning(m_strProductName, oMessageBuilder.ToString(), CommonBoxButtons.YesNoCancel, this.m_refDialogIcon) != CommonBoxResult.Yes)
                    return false;
                return true;
            }

            /// <summary>
            /// Builds the text for deleting top-level items. For example, top-level SSO objects "A"
            /// and "B" give the SSO-object template formatted with "A", Const_Separator, "B",
            /// followed by "\n\n".
            /// </summary>
            private string CreateMessage_DeleteParnets(ITreeNodeCollection nodes)
            {
                StringBuilder oMessageBuilder = new StringBuilder();
                StringBuilder oMessageBuilderTemp = new StringBuilder();
                string strMessage = null;
                string name = string.Empty;

                foreach (ITreeNode node in nodes)
                {
                    // A node whose Parent has a Parent of its own counts as nested. The method
                    // stops at the first such node, even if earlier nodes were top-level, and
                    // leaves the whole selection to CreateMessage_DeleteChildren.
                    if (node.Parent.Parent != null)
                        // Only if all nodes are on the root/parent level, a message is created here
                        return string.Empty;
                    else if (node.UserData is SsoObject)
                    {
                        name = ((SsoObject)node.UserData).Name;
                        // The template is taken from the first SSO object or manual group met.
                        // Later nodes of another kind only add their names and do not change it.
                        if (strMessage == null)
                            strMessage = this.m_strShouldTheSsoObjectsBeDeleted;
                    }
                    else if (node.UserData is SsoManualGroup)
                    {
                        name = ((SsoManualGroup)node.UserData).Name;
                        if (strMessage == null)
                            strMessage = this.m_strShouldTheManualGroupsBeDeleted;
                    }
                    else if (node.UserData is SsoRole)
                    {
                        // Roles have no template here; if every node is a role, the message is
                        // just the joined names.
                        name = ((SsoRole)node.UserData).Name;
                    }

                    if (oMessageBuilder.Length > 0)
                        oMessageBuilder.Append(Const_Separator);
                    oMessageBuilder.Append(name);
                }

                // Complete the messages...
                if (strMessage != null)
                    oMessageBuilderTemp.AppendFormat(strMessage, oMessageBuilder.ToString());
                else
                    oMessageBuilderTemp.Append(oMessageBuilder.ToString());
                oMessageBuilderTemp.Append("\n\n");
                return oMessageBuilderTemp.ToString();
            }

            private string CreateMessage_DeleteChildren(ITreeNodeCollection nodes)
            {
                // Two-level table: the outer key is "ParentType_ChildType" and the inner key is
                // the parent name. Each inner value is a StringBuilder holding the child names
                // joined by Const_Separator.
                Hashtable countByParentAndChild = new Hashtable();
                Hashtable countByChild = null;
                string strChild = string.Empty;
                string strParent = string.Empty;
                string key = string.Empty;

                StringBuilder returnMessageBuilder = new StringBuilder();

                foreach (ITreeNode node in nodes)
                {
                    // Top-level nodes are skipped; they are handled by
                    // CreateMessage_DeleteParnets.
                    if (node.Parent.Parent == null)
                        continue;
                    GetParentChildKey(node, ref strChild, ref strParent, ref key);
                    if (!countByParentAndChild.ContainsKey(key))
                        countByParentAndChild.Add(key, new Hashtable());
                    // Example: SSO objects "U1" and "U2" under manual group "G1" give key
                    // "ManualGroup_SsoObject" with inner entry "G1" -> "U1" + separator + "U2".
                    countByChild = (Hashtable)countByParentAndChild[key];
                    if (!countByChild.ContainsKey(strParent))
                        countByChild.Add(strParent, new StringBuilder());
                    else
                        ((StringBuilder)countByChild[strParent]).Append(Const_Separator);
                    ((StringBuilder)countByChild[strParent]).Append(strChild);
                }

                // Each parent yields one paragraph ending in "\n\n". Hashtable enumeration order
                // is not defined, so paragraphs are not ordered by selection.
                foreach (string childParentKey in countByParentAndChild.Keys)
                {
                    countByChild = (Hashtable)countByParentAndChild[childParentKey];
                    // Only these six type pairs produce text; any other key, such as an item under
                    // a parent of the same type, adds nothing.
                    switch (childParentKey)
                    {
                        case "SsoObject_ManualGroup":
                            foreach (string gpn in countByChild.Keys)
                            {
                                // Here the parent is the SSO object, so {0} is its single name and
                                // {1} is the list of its manual groups.
                                returnMessageBuilder.AppendFormat(m_strShouldTheSsoObjectBeRemovedFromTheManualGroups, gpn, ((StringBuilder)countByChild[gpn]).ToString());
                                returnMessageBuilder.Append("\n\n");
                            }
                            break;
                        case "SsoObject_Role":
                            foreach (string rn in countByChild.Keys)
                            {
                                returnMessageBuilder.AppendFormat(m_strShouldTheSsoObjectBeRemovedFromTheRoles, rn, ((StringBuilder)countByChild[rn]).ToString());
                                returnMessageBuilder.Append("\n\n");
                            }
                            break;
                        case "ManualGroup_SsoObject":
                            foreach (string son in countByChild.Keys)
                            {
                                // Here the children are the SSO objects, so the argument order is
                                // reversed: {0} is the joined child list and {1} is the group
                                // name.
                                returnMessageBuilder.AppendFormat(m_strShouldTheSsoObjectsBeRemovedFromTheManualGroup, ((StringBuilder)countByChild[son]).ToString(), son);
                                returnMessageBuilder.Append("\n\n");
                            }
                            break;
                        case "ManualGroup_Role":
                            foreach (string rn in countByChild.Keys)
                            {
                                returnMessageBuilder.AppendFormat(m_strShouldTheManualGroupBeRemovedFromTheRoles, rn, ((StringBuilder)countByChild[rn]).ToString());
                                returnMessageBuilder.Append("\n\n");
                            }
                            break;
                        case "Role_SsoObject":
                            foreach (string son in countByChild.Keys)
                            {
                                returnMessageBuilder.AppendFormat(m_strShouldTheSsoObjectsBeRemovedFromTheRole, ((StringBuilder)countByChild[son]).ToString(), son);
                                returnMessageBuilder.Append("\n\n");
                            }
                            break;
                        case "Role_ManualGroup":
                            foreach (string gpn in countByChild.Keys)
                            {
                                returnMessageBuilder.AppendFormat(m_strShouldTheManualGroupsBeRemovedFromTheRole, ((StringBuilder)countByChild[gpn]).ToString(), gpn);
                                returnMessageBuilder.Append("\n\n");
                            }
                            break;
                    }
                }

                return returnMessageBuilder.ToString();
            }

            /// <summary>
            /// Fills the child's name and builds the key from the types of the node and of
            /// node.Parent.Parent, the same grandparent that CreateMessage_DeleteParnets tests.
            /// </summary>
            private void GetParentChildKey(ITreeNode node, ref string strChildName, ref string strParentName, ref string childParentKey)
            {
                string subkeyParent = string.Empty;
                string subkeyChild = string.Empty;

                GetNameAndSubkey(node, ref strChildName, ref subkeyChild);

                // Find type of parent...
                GetNameAndSubkey(node.Parent.Parent as ITreeNode, ref strParentName, ref subkeyParent);

                // The parent type comes first, e.g. a role holding a manual group gives
                // "Role_ManualGroup".
                childParentKey = string.Format("{0}_{1}", subkeyParent, subkeyChild);
            }

            /// <summary>
            /// Maps the node's UserData type to a name and a subkey. For any other type both ref
            /// values are left as they were passed in.
            /// </summary>
            private void GetNameAndSubkey(ITreeNode node, ref string strName, ref string strSubkey)
            {
                if (node.UserData is SsoObject)
                {
                    strName = ((SsoObject)node.UserData).Name;
                    strSubkey = "SsoObject";
                }
                else if (node.UserData is SsoManualGroup)
                {
                    strName = ((SsoManualGroup)node.UserData).Name;
                    strSubkey = "ManualGroup";
                }
                else if (node.UserData is SsoRole)
                {
                    strName = ((SsoRole)node.UserData).Name;
                    strSubkey = "Role";
                }
            }

            #endregion Methods
        }

        #endregion Nested Classes
    }
}
