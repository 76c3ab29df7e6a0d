/*
 * Builds a right-click menu for one of six permission-management views, chosen by the
 * PermissionManagementType given to a constructor, and hands it to a ListViewTree through the
 * IListViewLocalMenu and ITreeItemLocalMenu interfaces. Construction runs InitializeContextMenu,
 * which picks one Initialize method. That method fills two collections: menuItems, the ordered
 * list the tree enumerates, and m_menuItems, a table from item type (or -1 and -2 for the two
 * separators) to the same ToolStrip items. Every item starts hidden, and callers then show or hide
 * items with EnableMenuItem and DisableMenuItem, passing MenuItemType flags that SwitchMenuItem
 * tests bit by bit. Every item sends its click to ContextMenuItem_Click, which raises this class's
 * Click event with the item's type and the management type.
 */
using System;
using System.Collections;

using System.Collections.Generic;
using System.Text;

using System.Windows.Forms;

using QuateTo.Tools;
using QuateTo.Resources;
using QuateTo.Controls;

using QuaneRaControls;

using AlnoLix.Resource;
using AlnoLix.Controls;

namespace AlnoLix.Controls
{
    /// <summary>
    /// One set of items serves both interfaces; the ITreeItemLocalMenu members are implemented
    /// explicitly, so they can be reached only through an ITreeItemLocalMenu reference.
    /// </summary>
    public class PermissionManagementContextMenu : IListViewLocalMenu, ITreeItemLocalMenu
    {
        /// <summary>
        /// Subscribers get the menu object itself as sender, not the clicked ToolStripMenuItem; the
        /// clicked item's type arrives in the event args.
        /// </summary>
        public delegate void ClickEventHandler(object sender, PermissionManagementContextMenuEventArgs e);
        /// <summary>
        /// Raised only from ContextMenuItem_Click; when nothing is subscribed, clicks have no
        /// effect.
        /// </summary>
        public event ClickEventHandler Click;

        ControlPart m_ControlPart;
        ITreeNodeCollection m_Nodes;

        int m_ColumnID;
        /// <summary>
        /// Fixed at construction; it selects which Initialize method builds the items and is copied
        /// into the args of every Click event.
        /// </summary>
        PermissionManagementType m_PermissionManagementType;

        /// <summary>
        /// Items and separators in display order, as built by the chosen Initialize method; this is
        /// the list the tree enumerates.
        /// </summary>
        ArrayList menuItems;
        /// <summary>
        /// Maps the int value of a MenuItemType to its ToolStripMenuItem, with the first separator
        /// under -1 and the second under -2. SwitchMenuItem, SwitchAllMenuItems and RenameMenuItem
        /// reach items only through this table.
        /// </summary>
        Hashtable m_menuItems;

        /// <summary>
        /// The tree that hosts the menu; if its MenuToolbarImageList is empty, initialization fills
        /// it.
        /// </summary>
        ListViewTree m_ListViewTree;

        /// <summary>
        /// Only the three-argument constructor sets this. The three Project menus read captions
        /// from it, so with the two-argument constructor it stays null and building those menus
        /// throws NullReferenceException.
        /// </summary>
        DWCoreObject m_DWCoreObject;

        /// <summary>
        /// Constructor
        /// </summary>
        public PermissionManagementContextMenu(PermissionManagementType ePermissionManagementType, ref ListViewTree oListViewTree)
        {
            // Use this overload only for SSO_Object, SSO_Group and SSO_Role, because it leaves
            // m_DWCoreObject null.
            m_PermissionManagementType = ePermissionManagementType;
            m_ListViewTree = oListViewTree;

            // Must run after the fields are set, because the Initialize methods read
            // m_PermissionManagementType and m_ListViewTree, and for the Project types
            // m_DWCoreObject.
            InitializeContextMenu();
        }

      
        ///<summary>
        /// Construktor
        /// </summary>
        public PermissionManagementContextMenu(PermissionManagementType ePermissionManagementType, ref ListViewTree oListViewTree, DWCoreObject oDWCoreObject)
        {
            m_PermissionManagementType = ePermissionManagementType;
            m_ListViewTree = oListViewTree;
            // Required for Project_Object, Project_Role and Project_Permission; each of those
            // menus takes one caption from this object.
            m_DWCoreObject = oDWCoreObject;

            InitializeContextMenu();
        }



        /// <summary>
        /// Returns the tree that was given to the constructor.
        /// </summary>
        public ListViewTree Parent
        {
            get
            {
                return m_ListViewTree;
            }
        }
       
        /// <summary>
        /// Yields menuItems in build order, separators included; hidden items are still yielded
        /// with Visible set to false.
        /// </summary>
        IEnumerator ITreeItemLocalMenu.GetEnumerator()
        {
            return menuItems.GetEnumerator();
        }
       
        int ITreeItemLocalMenu.ColumnID
        {
            set
            {
                m_ColumnID = value;
            }
        }

        /// <summary>
        /// Reports false unconditionally; clicks are delivered through the ToolStripMenuItem Click
        /// handlers and this class's Click event instead.
        /// </summary>
        bool ITreeItemLocalMenu.RouteCommand
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Ignores both arguments and returns true.
        /// </summary>
        bool ITreeItemLocalMenu.OnCommand(int itemCmd, int position)
        {
            return true;
        }

        public ControlPart ControlPart
        {
            set
            {
                m_ControlPart = value;
            }
        }

        public ITreeNodeCollection Nodes
        {
            set
            {
                m_Nodes = value;
            }
        }



        /// <summary>
        /// Erstellt das Kontextmenü.
        /// </summary>
        private void InitializeContextMenu()
        {
            try
            {
                // Assigns the shared ImageManager list only when none is set, so an image list the
                // caller assigned earlier is kept.
                if (m_ListViewTree.MenuToolbarImageList == null)
                {
                    m_ListViewTree.MenuToolbarImageList = ImageManager.Singleton.ImageList;
                }

                // Each case rebuilds both menuItems and m_menuItems from scratch. A type not
                // listed here leaves both null, and DisableAllMenuItems below then throws
                // NullReferenceException.
                switch (m_PermissionManagementType)
                {
                    case PermissionManagementType.SSO_Object:
                        this.InitializeSSOObject();
                        break;

                    case PermissionManagementType.SSO_Group:
                        this.InitializeSSOGroup();
                        break;

                    case PermissionManagementType.SSO_Role:
                        this.InitializeSSORole();
                        break;



                    case PermissionManagementType.Project_Object:
                        this.InitializeProjectObject();
                        break;

                    case PermissionManagementType.Project_Role:
                        this.InitializeProjectRole();
                        break;

                    case PermissionManagementType.Project_Permission:
                        this.InitializeProjectPermission();
                        break;


                }

                // Hides every item and separator straight after building, so nothing appears until
                // the caller calls EnableMenuItem or EnableAllMenuItems.
                this.DisableAllMenuItems();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Erstellt die Kontextmenü-Einträge für das Arbeiten mit SSO-Objekten.
        /// </summary>
        private void InitializeSSOObject()
        {
            // Creates fresh collections for each build; the table keys registered below must match
            // what SwitchMenuItem looks up for each flag a caller passes.
            menuItems = new ArrayList();
            m_menuItems = new Hashtable();
            try
            {
                // The separators are created first so that the same instances can be both placed
                // into menuItems and registered under -1 and -2.
                ToolStripSeparator sep_1 = new ToolStripSeparator();
                ToolStripSeparator sep_2 = new ToolStripSeparator();

                MenuBuilder oMenuBuilder = new MenuBuilder();
                // menuItems takes the container from MenuBuilder; the separators added below go
                // into this same list.
                menuItems = oMenuBuilder.CreateContainer();

                // Eigenschaften
                ToolStripMenuItem tsmi_Properties = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Sso_Toolbar_Objects_Properties"), (int)MenuItemType.Properties, (int)ImageType.Properties);
                // Every item shares ContextMenuItem_Click, which tells items apart by their Tag
                // and not by which object sent the click.
                tsmi_Properties.Click += new EventHandler(this.ContextMenuItem_Click);

                // Berechtigungsübersicht
                ToolStripMenuItem tsmi_PermissionOverview = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Sso_Toolbar_Objects_PermissionOverview"), (int)MenuItemType.PermissionOverview, (int)ImageType.PermissionOverview);
                tsmi_PermissionOverview.Click += new EventHandler(this.ContextMenuItem_Click);

                // Löschen
                ToolStripMenuItem tsmi_Delete = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Sso_Toolbar_Objects_Delete"), (int)MenuItemType.Delete, (int)ImageType.Delete);
                tsmi_Delete.Click += new EventHandler(this.ContextMenuItem_Click);


                // Separator after the Properties/Overview/Delete group; SwitchMenuItem shows it
                // whenever it shows any of Properties, PermissionOverview, Constraint or Delete.
                menuItems.Add(sep_1);

                // Gruppen zuordnen
                ToolStripMenuItem tsmi_AssignGroup = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Sso_Toolbar_Objects_AssignGroups"), (int)MenuItemType.AssignGroup, (int)ImageType.AssignGroup);
                tsmi_AssignGroup.Click += new EventHandler(this.ContextMenuItem_Click);

                //Rollen zuordnen
                ToolStripMenuItem tsmi_AssignRoles = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Sso_Toolbar_Objects_AssignRoles"), (int)MenuItemType.AssignRole, (int)ImageType.AssignRole);
                tsmi_AssignRoles.Click += new EventHandler(this.ContextMenuItem_Click);


                // Separator before Refresh and Help; SwitchMenuItem shows it whenever it shows any
                // of the assign items.
                menuItems.Add(sep_2);

                // Werte erneut einlesen und anzeigen
                ToolStripMenuItem tsmi_Refresh = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Sso_Toolbar_Roles_Refresh"), (int)MenuItemType.Refresh, (int)ImageType.Refresh);
                tsmi_Refresh.Click += new EventHandler(this.ContextMenuItem_Click);

                // Hilfe
                ToolStripMenuItem tsmi_Help = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Sso_Toolbar_Objects_Help"), (int)MenuItemType.Help, (int)ImageType.Help);
                tsmi_Help.Click += new EventHandler(this.ContextMenuItem_Click);


                // Registers each item under its MenuItemType so the flag methods can find it. This
                // menu has no Constraint, AssignObject, AssignProjectRole or AssignPerm entry, so
                // passing any of those flags to EnableMenuItem or DisableMenuItem here throws
                // NullReferenceException.
                this.AddToInternStore((int)MenuItemType.Properties, tsmi_Properties);
                this.AddToInternStore((int)MenuItemType.PermissionOverview, tsmi_PermissionOverview);
                this.AddToInternStore((int)MenuItemType.Delete, tsmi_Delete);

                this.AddToInternStore((int)MenuItemType.AssignGroup, tsmi_AssignGroup);
                this.AddToInternStore((int)MenuItemType.AssignRole, tsmi_AssignRoles);

                this.AddToInternStore((int)MenuItemType.Refresh, tsmi_Refresh);
                this.AddToInternStore((int)MenuItemType.Help, tsmi_Help);

                // Separators take the fixed keys -1 and -2, which SwitchMenuItem reads directly.
                this.AddToInternStore(-1, sep_1);
                this.AddToInternStore(-2, sep_2);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Erstellt die Kontextmenü-Einträge für das Arbeiten mit SSO-Gruppen.
        /// </summary>
        private void InitializeSSOGroup()
        {
            menuItems = new ArrayList();
            m_menuItems = new Hashtable();
            try
            {
                ToolStripSeparator sep_1 = new ToolStripSeparator();
                ToolStripSeparator sep_2 = new ToolStripSeparator();

                MenuBuilder oMenuBuilder = new MenuBuilder();
                menuItems = oMenuBuilder.CreateContainer();

                // Eigenschaften
                ToolStripMenuItem tsmi_Properties = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Sso_Toolbar_Groups_Properties"), (int)MenuItemType.Properties, (int)ImageType.Properties);
                tsmi_Properties.Click += new EventHandler(this.ContextMenuItem_Click);

                // löschen
                ToolStripMenuItem tsmi_Delete = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Sso_Toolbar_Groups_Delete"), (int)MenuItemType.Delete, (int)ImageType.Delete);
                tsmi_Delete.Click += new EventHandler(this.ContextMenuItem_Click);


                // Same layout as the object menu, but without PermissionOverview, and with
                // AssignObject in place of AssignGroup.
                menuItems.Add(sep_1);

                // Objekt zuordnen
                ToolStripMenuItem tsmi_AssignObjekt = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Sso_Toolbar_Groups_AssignObjects"), (int)MenuItemType.AssignObject, (int)ImageType.AssignObject);
                tsmi_AssignObjekt.Click += new EventHandler(this.ContextMenuItem_Click);

                //Rollen zuordnen
                ToolStripMenuItem tsmi_AssignRoles = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Sso_Toolbar_Groups_AssignRoles"), (int)MenuItemType.AssignRole, (int)ImageType.AssignRole);
                tsmi_AssignRoles.Click += new EventHandler(this.ContextMenuItem_Click);


                menuItems.Add(sep_2);

                // Werte erneut einlesen und anzeigen
                ToolStripMenuItem tsmi_Refresh = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Sso_Toolbar_Roles_Refresh"), (int)MenuItemType.Refresh, (int)ImageType.Refresh);
                tsmi_Refresh.Click += new EventHandler(this.ContextMenuItem_Click);

                // Hilfe
                ToolStripMenuItem tsmi_Help = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Sso_Toolbar_Groups_Help"), (int)MenuItemType.Help, (int)ImageType.Help);
                tsmi_Help.Click += new EventHandler(this.ContextMenuItem_Click);


                // This menu registers no PermissionOverview, Constraint, AssignGroup,
                // AssignProjectRole or AssignPerm key; callers must not pass those flags while
                // this type is active.
                this.AddToInternStore((int)MenuItemType.Properties, tsmi_Properties);
                this.AddToInternStore((int)MenuItemType.Delete, tsmi_Delete);

                this.AddToInternStore((int)MenuItemType.AssignObject, tsmi_AssignObjekt);
                this.AddToInternStore((int)MenuItemType.AssignRole, tsmi_AssignRoles);

                this.AddToInternStore((int)MenuItemType.Refresh, tsmi_Refresh);
                this.AddToInternStore((int)MenuItemType.Help, tsmi_Help);

                this.AddToInternStore(-1, sep_1);
                this.AddToInternStore(-2, sep_2);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Erstellt die Kontextmenü-Einträge für das Arbeiten mit SSO-Rollen.
        /// </summary>
        private void InitializeSSORole()
        {
            // Role menu: its first group holds only Properties and the remove-assignments item.
            menuItems = new ArrayList();
            m_menuItems = new Hashtable();
            try
            {
                ToolStripSeparator sep_1 = new ToolStripSeparator();
                ToolStripSeparator sep_2 = new ToolStripSeparator();

                MenuBuilder oMenuBuilder = new MenuBuilder();
                menuItems = oMenuBuilder.CreateContainer();

                // Eigenschaften
                ToolStripMenuItem tsmi_Properties = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Sso_Toolbar_Roles_Properties"), (int)MenuItemType.Properties, (int)ImageType.Properties);
                tsmi_Properties.Click += new EventHandler(this.ContextMenuItem_Click);

                // Zuordnungen entfernen
                ToolStripMenuItem tsmi_removeAll = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Sso_Toolbar_Roles_RemoveAssignments"), (int)MenuItemType.Delete, (int)ImageType.Delete);
                // The remove-assignments item is created with the Delete type and registered under
                // the Delete key below. DisableMenuItem(MenuItemType.Delete) therefore hides it,
                // and its clicks arrive as Delete.
                tsmi_removeAll.Click += new EventHandler(this.ContextMenuItem_Click);


                menuItems.Add(sep_1);

                // Objekte zuordnen
                ToolStripMenuItem tsmi_AssignObjekt = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Sso_Toolbar_Roles_AssignObjects"), (int)MenuItemType.AssignObject, (int)ImageType.AssignObject);
                tsmi_AssignObjekt.Click += new EventHandler(this.ContextMenuItem_Click);

                //Gruppen zuordnen
                ToolStripMenuItem tsmi_AssignGroup = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Sso_Toolbar_Roles_AssignGroups"), (int)MenuItemType.AssignGroup, (int)ImageType.AssignGroup);
                tsmi_AssignGroup.Click += new EventHandler(this.ContextMenuItem_Click);


                menuItems.Add(sep_2);

                // Werte erneut einlesen und anzeigen
                ToolStripMenuItem tsmi_Refresh = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Sso_Toolbar_Roles_Refresh"), (int)MenuItemType.Refresh, (int)ImageType.Refresh);
                tsmi_Refresh.Click += new EventHandler(this.ContextMenuItem_Click);

                // Hilfe
                ToolStripMenuItem tsmi_Help = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Sso_Toolbar_Roles_Help"), (int)MenuItemType.Help, (int)ImageType.Help);
                tsmi_Help.Click += new EventHandler(this.ContextMenuItem_Click);


                // Registered keys: Properties, Delete, AssignObject, AssignGroup, Refresh and
                // Help.
                this.AddToInternStore((int)MenuItemType.Properties, tsmi_Properties);
                this.AddToInternStore((int)MenuItemType.Delete, tsmi_removeAll);

                this.AddToInternStore((int)MenuItemType.AssignObject, tsmi_AssignObjekt);
                this.AddToInternStore((int)MenuItemType.AssignGroup, tsmi_AssignGroup);

                this.AddToInternStore((int)MenuItemType.Refresh, tsmi_Refresh);
                this.AddToInternStore((int)MenuItemType.Help, tsmi_Help);

                this.AddToInternStore(-1, sep_1);
                this.AddToInternStore(-2, sep_2);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Erstellt die Kontextmenü-Einträge für das Arbeiten mit Projekt/Repository-Elementen.
        /// </summary>
        private void InitializeProjectObject()
        {
            // Project objects get the same first group as SSO objects but only one assign item,
            // which is AssignProjectRole.
            menuItems = new ArrayList();
            m_menuItems = new Hashtable();
            try
            {
                ToolStripSeparator sep_1 = new ToolStripSeparator();
                ToolStripSeparator sep_2 = new ToolStripSeparator();

                MenuBuilder oMenuBuilder = new MenuBuilder();
                menuItems = oMenuBuilder.CreateContainer();

                // Eigenschaften
                ToolStripMenuItem tsmi_Properties = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Tip_RepoSecurity_BTN_AuthObjEdit"), (int)MenuItemType.Properties, (int)ImageType.Properties);
                tsmi_Properties.Click += new EventHandler(this.ContextMenuItem_Click);

                // Berechtigungsübersicht
                ToolStripMenuItem tsmi_PermissionOverview = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Sso_Toolbar_Objects_PermissionOverview"), (int)MenuItemType.PermissionOverview, (int)ImageType.PermissionOverview);
                tsmi_PermissionOverview.Click += new EventHandler(this.ContextMenuItem_Click);

                // Löschen
                ToolStripMenuItem tsmi_Delete = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Tip_RepoSecurity_BTN_AuthObjDelete"), (int)MenuItemType.Delete, (int)ImageType.Delete);
                tsmi_Delete.Click += new EventHandler(this.ContextMenuItem_Click);


                menuItems.Add(sep_1);

                // Rollen zuordnen
                ToolStripMenuItem tsmi_AssignRoles = oMenuBuilder.AddItem(m_DWCoreObject.GetToolbarButtonTooltipText_SsoObjects_AssignRole(), (int)MenuItemType.AssignProjectRole, (int)ImageType.AssignRole);
                // The caption above comes from m_DWCoreObject, not the string resources, which is
                // why this menu needs the three-argument constructor. The item uses
                // AssignProjectRole, not AssignRole, so callers must pass that flag to toggle it.
                tsmi_AssignRoles.Click += new EventHandler(this.ContextMenuItem_Click);


                menuItems.Add(sep_2);

                // Werte erneut einlesen und anzeigen
                ToolStripMenuItem tsmi_Refresh = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Cap_Refresh"), (int)MenuItemType.Refresh, (int)ImageType.Refresh);
                tsmi_Refresh.Click += new EventHandler(this.ContextMenuItem_Click);

                // Hilfe
                ToolStripMenuItem tsmi_Help = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Cap_Help"), (int)MenuItemType.Help, (int)ImageType.Help);
                tsmi_Help.Click += new EventHandler(this.ContextMenuItem_Click);


                // Registered keys: Properties, PermissionOverview, Delete, AssignProjectRole,
                // Refresh and Help.
                this.AddToInternStore((int)MenuItemType.Properties, tsmi_Properties);
                this.AddToInternStore((int)MenuItemType.PermissionOverview, tsmi_PermissionOverview);
                this.AddToInternStore((int)MenuItemType.Delete, tsmi_Delete);

                this.AddToInternStore((int)MenuItemType.AssignProjectRole, tsmi_AssignRoles);

                this.AddToInternStore((int)MenuItemType.Refresh, tsmi_Refresh);
                this.AddToInternStore((int)MenuItemType.Help, tsmi_Help);

                this.AddToInternStore(-1, sep_1);
                this.AddToInternStore(-2, sep_2);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Erstellt die Kontextmenü-Einträge für das Arbeiten mit Repository-Rollen.
        /// </summary>
        private void InitializeProjectRole()
        {
            // Project roles add Constraint to the first group and offer AssignObject and
            // AssignPerm as assign items.
            menuItems = new ArrayList();
            m_menuItems = new Hashtable();
            try
            {
                ToolStripSeparator sep_1 = new ToolStripSeparator();
                ToolStripSeparator sep_2 = new ToolStripSeparator();

                MenuBuilder oMenuBuilder = new MenuBuilder();
                menuItems = oMenuBuilder.CreateContainer();

                // Eigenschaften
                ToolStripMenuItem tsmi_Properties = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Tip_RepoSecurity_BTN_RoleEdit"), (int)MenuItemType.Properties, (int)ImageType.Properties);
                tsmi_Properties.Click += new EventHandler(this.ContextMenuItem_Click);

                // Bedingung (Constraint)
                ToolStripMenuItem tsmi_Constraint = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Sso_Toolbar_Objects_Constraint"), (int)MenuItemType.Constraint, (int)ImageType.Constraint);
                // Constraint belongs to the first group, so showing it also shows separator -1.
                tsmi_Constraint.Click += new EventHandler(this.ContextMenuItem_Click);


                // Löschen
                ToolStripMenuItem tsmi_Delete = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Tip_RepoSecurity_BTN_RoleDelete"), (int)MenuItemType.Delete, (int)ImageType.Delete);
                tsmi_Delete.Click += new EventHandler(this.ContextMenuItem_Click);


                menuItems.Add(sep_1);

                // SSO-Objekte zuordnen
                ToolStripMenuItem tsmi_AssignSsoObject = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Tip_RepoSecurity_BTN_RoleAddSsoObj"), (int)MenuItemType.AssignObject, (int)ImageType.AssignGroup);
                // Typed AssignObject but drawn with the AssignGroup image; SwitchMenuItem and the
                // Click event see it as AssignObject.
                tsmi_AssignSsoObject.Click += new EventHandler(this.ContextMenuItem_Click);

                // Caption comes from m_DWCoreObject; if that field is null, this line throws.
                ToolStripMenuItem tsmi_AssignPermissions = oMenuBuilder.AddItem(this.m_DWCoreObject.GetToolbarButtonTooltipText_Roles_AssignPermission(), (int)MenuItemType.AssignPerm, (int)ImageType.AssignPermission);
                tsmi_AssignPermissions.Click += new EventHandler(this.ContextMenuItem_Click);


                menuItems.Add(sep_2);

                // Werte erneut einlesen und anzeigen
                ToolStripMenuItem tsmi_Refresh = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Cap_Refresh"), (int)MenuItemType.Refresh, (int)ImageType.Refresh);
                tsmi_Refresh.Click += new EventHandler(this.ContextMenuItem_Click);

                // Hilfe
                ToolStripMenuItem tsmi_Help = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Cap_Help"), (int)MenuItemType.Help, (int)ImageType.Help);
                tsmi_Help.Click += new EventHandler(this.ContextMenuItem_Click);


                // Registered keys: Properties, Constraint, Delete, AssignObject, AssignPerm,
                // Refresh and Help.
                this.AddToInternStore((int)MenuItemType.Properties, tsmi_Properties);
                this.AddToInternStore((int)MenuItemType.Constraint, tsmi_Constraint);
                this.AddToInternStore((int)MenuItemType.Delete, tsmi_Delete);

                this.AddToInternStore((int)MenuItemType.AssignObject, tsmi_AssignSsoObject);
                this.AddToInternStore((int)MenuItemType.AssignPerm, tsmi_AssignPermissions);

                this.AddToInternStore((int)MenuItemType.Refresh, tsmi_Refresh);
                this.AddToInternStore((int)MenuItemType.Help, tsmi_Help);

                this.AddToInternStore(-1, sep_1);
                this.AddToInternStore(-2, sep_2);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Erstellt die Kontextmenü-Einträge für das Arbeiten mit Repository-Zugriffsrechten.
        /// </summary>
        private void InitializeProjectPermission()
        {
            // Project permissions match project roles in the first group, but their only assign
            // item is AssignProjectRole.
            menuItems = new ArrayList();
            m_menuItems = new Hashtable();
            try
            {
                ToolStripSeparator sep_1 = new ToolStripSeparator();
                ToolStripSeparator sep_2 = new ToolStripSeparator();

                MenuBuilder oMenuBuilder = new MenuBuilder();
                menuItems = oMenuBuilder.CreateContainer();

                // Eigenschaften
                ToolStripMenuItem tsmi_Properties = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Tip_RepoSecurity_BTN_PermissionEdit"), (int)MenuItemType.Properties, (int)ImageType.Properties);
                tsmi_Properties.Click += new EventHandler(this.ContextMenuItem_Click);

                // Bedingung (Constraint)
                ToolStripMenuItem tsmi_Constraint = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Sso_Toolbar_Objects_Constraint"), (int)MenuItemType.Constraint, (int)ImageType.Constraint);
                tsmi_Constraint.Click += new EventHandler(this.ContextMenuItem_Click);

                // Löschen
                ToolStripMenuItem tsmi_Delete = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Tip_RepoSecurity_BTN_PermissionDelete"), (int)MenuItemType.Delete, (int)ImageType.Delete);
                tsmi_Delete.Click += new EventHandler(this.ContextMenuItem_Click);


                menuItems.Add(sep_1);

                // Rollen zuordnen
                ToolStripMenuItem tsmi_AssignRoles = oMenuBuilder.AddItem(this.m_DWCoreObject.GetToolbarButtonTooltipText_Permissions_AssignRole(), (int)MenuItemType.AssignProjectRole, (int)ImageType.AssignRole);
                // Registered as AssignProjectRole, with its caption taken from m_DWCoreObject.
                tsmi_AssignRoles.Click += new EventHandler(this.ContextMenuItem_Click);


                menuItems.Add(sep_2);

                // Werte erneut einlesen und anzeigen
                ToolStripMenuItem tsmi_Refresh = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Cap_Refresh"), (int)MenuItemType.Refresh, (int)ImageType.Refresh);
                tsmi_Refresh.Click += new EventHandler(this.ContextMenuItem_Click);

                // Hilfe
                ToolStripMenuItem tsmi_Help = oMenuBuilder.AddItem(StringResource.Singleton.GetString("Cap_Help"), (int)MenuItemType.Help, (int)ImageType.Help);
                tsmi_Help.Click += new EventHandler(this.ContextMenuItem_Click);


                // Registered keys: Properties, Constraint, Delete, AssignProjectRole, Refresh and
                // Help.
                this.AddToInternStore((int)MenuItemType.Properties, tsmi_Properties);
                this.AddToInternStore((int)MenuItemType.Constraint, tsmi_Constraint);
                this.AddToInternStore((int)MenuItemType.Delete, tsmi_Delete);

                this.AddToInternStore((int)MenuItemType.AssignProjectRole, tsmi_AssignRoles);

                this.AddToInternStore((int)MenuItemType.Refresh, tsmi_Refresh);
                this.AddToInternStore((int)MenuItemType.Help, tsmi_Help);

                this.AddToInternStore(-1, sep_1);
                this.AddToInternStore(-2, sep_2);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        /// <summary>
        /// Kopiert einen Zeiger auf Kontextmenü-Eintrag in einen internen Speicher.
        /// </summary>
        /// <param name="ID">Schlüssel zur Identifizierung des Eintrags</param>
        /// <param name="oItem">ToolStripMenuItem-Element</param>
        private void AddToInternStore(int ID, ToolStripMenuItem oItem)
        {
            try
            {
                // A second registration under an existing ID is ignored, so the first item stored
                // for a key is the one every flag method reaches.
                if (!m_menuItems.ContainsKey(ID))
                {
                    m_menuItems.Add(ID, oItem);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Kopiert einen Zeiger auf Kontextmenü-Eintrag-Seperator in einen internen Speicher.
        /// </summary>
        /// <param name="ID">Schlüssel zur Identifizierung des Eintrags</param>
        /// <param name="oItem">ToolStripSeperator-Element</param>
        private void AddToInternStore(int ID, ToolStripSeparator oItem)
        {
            try
            {
                // Writes to the same table as the menu-item overload; callers register the
                // separators under -1 and -2.
                if (!m_menuItems.ContainsKey(ID))
                {
                    m_menuItems.Add(ID, oItem);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        /// <summary>
        /// Wechselt den Schalter eines Kontextmenü-Eintrages.
        /// </summary>
        /// <param name="flg">Element MenuItemType enum</param>
        /// <param name="bVisible">Sichtbarschalter</param>
        private void SwitchMenuItem(MenuItemType flg, bool bVisible)
        {
            // bFirst and bSecond decide whether the group separators are touched. Each ends up
            // equal to bVisible if at least one flag of its group matched, and false otherwise. So
            // a separator is shown when any item of its group is shown, but this method never
            // hides it; only SwitchAllMenuItems does.
            bool bFirst = false;
            bool bSecond = false;

            try
            {
                ToolStripMenuItem oItem;
                // MenuItemType is tested as bit flags, so one call can switch several items. A
                // matched flag whose key is not in m_menuItems gets null from the Hashtable
                // indexer and throws NullReferenceException when Visible is set.
                if ((MenuItemType.Properties & flg) != 0)
                {
                    oItem = (this.m_menuItems[(int)MenuItemType.Properties] as ToolStripMenuItem);
                    oItem.Visible = bVisible;
                    bFirst = bVisible;
                }

                if ((MenuItemType.PermissionOverview & flg) != 0)
                {
                    oItem = (this.m_menuItems[(int)MenuItemType.PermissionOverview] as ToolStripMenuItem);
                    oItem.Visible = bVisible;
                    bFirst = bVisible;
                }

                if ((MenuItemType.Constraint & flg) != 0)
                {
                    oItem = (this.m_menuItems[(int)MenuItemType.Constraint] as ToolStripMenuItem);
                    oItem.Visible = bVisible;
                    bFirst = bVisible;
                }

                if ((MenuItemType.Delete & flg) != 0)
                {
                    oItem = (this.m_menuItems[(int)MenuItemType.Delete] as ToolStripMenuItem);
                    oItem.Visible = bVisible;
                    bFirst = bVisible;
                }

                // Example: EnableMenuItem(Properties | AssignRole) on an SSO_Object menu shows
                // Properties, sets bFirst and shows separator -1, then shows AssignRole, sets
                // bSecond and shows separator -2. DisableMenuItem(Delete) hides Delete but leaves
                // separator -1 as it was.
                if (bFirst)
                {
                    ToolStripSeparator oSep = (this.m_menuItems[-1] as ToolStripSeparator);
                    oSep.Visible = bVisible;
                }

                // Second group: the assign items, which separator -2 follows.
                if ((MenuItemType.AssignObject & flg) != 0)
                {
                    oItem = (this.m_menuItems[(int)MenuItemType.AssignObject] as ToolStripMenuItem);
                    oItem.Visible = bVisible;
                    bSecond = bVisible;
                }

                if ((MenuItemType.AssignGroup & flg) != 0)
                {
                    oItem = (this.m_menuItems[(int)MenuItemType.AssignGroup] as ToolStripMenuItem);
                    oItem.Visible = bVisible;
                    bSecond = bVisible;
                }

                if ((MenuItemType.AssignRole & flg) != 0)
                {
                    oItem = (this.m_menuItems[(int)MenuItemType.AssignRole] as ToolStripMenuItem);
                    oItem.Visible = bVisible;
                    bSecond = bVisible;
                }

                if ((MenuItemType.AssignProjectRole & flg) != 0)
                {
                    oItem = (this.m_menuItems[(int)MenuItemType.AssignProjectRole] as ToolStripMenuItem);
                    oItem.Visible = bVisible;
                    bSecond = bVisible;
                }

                if ((MenuItemType.AssignPerm & flg) != 0)
                {
                    oItem = (this.m_menuItems[(int)MenuItemType.AssignPerm] as ToolStripMenuItem);
                    oItem.Visible = bVisible;
                    bSecond = bVisible;
                }

                if (bSecond)
                {
                    ToolStripSeparator oSep = (this.m_menuItems[-2] as ToolStripSeparator);
                    oSep.Visible = bVisible;
                }


                // Refresh and Help have no separator of their own, so they change only their own
                // visibility.
                if ((MenuItemType.Refresh & flg) != 0)
                {
                    oItem = (this.m_menuItems[(int)MenuItemType.Refresh] as ToolStripMenuItem);
                    oItem.Visible = bVisible;
                }

                if ((MenuItemType.Help & flg) != 0)
                {
                    oItem = (this.m_menuItems[(int)MenuItemType.Help] as ToolStripMenuItem);
                    oItem.Visible = bVisible;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Wechselt die Schalter aller Kontextmenü-Einträge.
        /// </summary>
        /// <param name="bVisible">Sichtbarschalter</param>
        private void SwitchAllMenuItems(bool bVisible)
        {
            try
            {
                // Switches every registered entry, separators included, in Hashtable order. Only
                // Visible changes, not the table, so enumerating Keys during the loop is fine.
                foreach (int id in this.m_menuItems.Keys)
                {
                    if (this.m_menuItems[id] is ToolStripMenuItem)
                    {
                        ToolStripMenuItem oItem = this.m_menuItems[id] as ToolStripMenuItem;
                        oItem.Visible = bVisible;
                    }
                    else if (this.m_menuItems[id] is ToolStripSeparator)
                    {
                        ToolStripSeparator oItem = this.m_menuItems[id] as ToolStripSeparator;
                        oItem.Visible = bVisible;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Aktiviert einen Kontextmenü-Eintrag.
        /// </summary>
        /// <param name="flg">Ein oder mehrere Elemente MenuItemType enum</param>
        public void EnableMenuItem(MenuItemType flg)
        {
            try
            {
                // Shows the flagged items; it sets Visible, not Enabled, so hidden items disappear
                // from the menu instead of being greyed out.
                this.SwitchMenuItem(flg, true);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deaktiviert einen Kontextmenü-Eintrag.
        /// </summary>
        /// <param name="flg">Ein oder mehrere Elemente MenuItemType enum</param>
        public void DisableMenuItem(MenuItemType flg)
        {
            try
            {
                // Hides the flagged items; their group separators keep whatever visibility they
                // had.
                this.SwitchMenuItem(flg, false);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Aktiviert alle Kontextmenü-Einträge.
        /// </summary>
        public void EnableAllMenuItems()
        {
            try
            {
                // Shows every item and both separators, whatever the menu type.
                this.SwitchAllMenuItems(true);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deaktiviert alle Kontextmenü-Einträge.
        /// </summary>
        public void DisableAllMenuItems()
        {
            try
            {
                // Also called once during construction, so the menu starts fully hidden.
                this.SwitchAllMenuItems(false);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Ändert die Beschriftung eines Kontextmenü-Eintrages.
        /// </summary>
        /// <param name="eMenuItemType">Element MenuItemType enum</param>
        /// <param name="sText">Text</param>
        public void RenameMenuItem(MenuItemType eMenuItemType, string sText)
        {
            // Types with no entry in this menu are ignored without error. Example: on an SSO_Role
            // menu, RenameMenuItem(MenuItemType.Delete, text) relabels the remove-assignments
            // item, because that item is stored under Delete.
            if (this.m_menuItems.ContainsKey((int)eMenuItemType))
            {
                ToolStripMenuItem oMenuItem = (ToolStripMenuItem)m_menuItems[(int)eMenuItemType];
                oMenuItem.Text = sText;
            }
        }



        /// <summary>
        /// EventHandler des Kontextmenüs
        /// </summary>
        /// <param name="sender">ToolStripMenuItem</param>
        private void ContextMenuItem_Click(object sender, EventArgs arg)
        {
            // When the click comes from the subscriptions made in the Initialize methods, sender
            // is the clicked ToolStripMenuItem; any other sender gives null, and no event is
            // raised.
            ToolStripMenuItem oItem = sender as ToolStripMenuItem;

            try
            {
                if (Click != null && oItem != null)
                {
                    // Tag is unboxed to MenuItemType: a null Tag throws NullReferenceException,
                    // and a Tag of an unrelated type throws InvalidCastException. The args pair
                    // the item type with this menu's management type, so one handler can serve all
                    // six menus.
                    PermissionManagementContextMenuEventArgs e = new PermissionManagementContextMenuEventArgs((MenuItemType)oItem.Tag, m_PermissionManagementType);
                    Click(this, e);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
