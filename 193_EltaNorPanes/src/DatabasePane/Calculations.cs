/*
 * Shows a folder node under a hierarchy that lists the hierarchy's calculations and lets the user
 * add, paste, import and refresh them. Each child is a Calculation node. Every model calculation
 * that gets a node, or is created here, has its Deleted event wired to OnCalculationDeleted, which
 * removes the matching child; UnsubscribeEventsForChild detaches that handler again. New and
 * pasted calculations are created through the database alias reached as the hierarchy's
 * Parent.Parent.Parent, with the hierarchy passed along. Adding, pasting and importing all need
 * Insert permission on the calculations collection, and the node is visible only when the user
 * setting to show calculations is on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Panes.Events;
using AlnoLix.ObjectModel;
using Images = EltaNor.Common.Images;
using XmlLoader = QuateTo.Tools.Xml.XmlLoader;
using XmlBuilder = QuateTo.Tools.Xml.XmlBuilder;

namespace EltaNor.Panes.DatabasePane
{
    internal sealed class Calculations : PaneObjectBase
    {
        /// <summary>
        /// The hierarchy this folder belongs to. Its third Parent is the database alias used for
        /// the existence test, for adding and for pasting.
        /// </summary>
        private IHierarchy _hierarchy;
        /// <summary>
        /// The model collection behind the children. It is also this node's Object and the source
        /// of every Insert permission check.
        /// </summary>
        private ICalculations _calculations;

        public Calculations(PaneObjectBase parentPaneObject, IHierarchy hierarchy, ICalculations calculations)
            : base(parentPaneObject)
        {
            _hierarchy = hierarchy;
            _calculations = calculations;
        }

        public override object Object
        {
            get { return _calculations; }
        }

        public override ObjectDatabaseExistenceTestResult ExistsInDatabase(ObjectDatabaseExistenceTestOperation operation)
        {
            // Only the Adding operation is tested; any other operation returns NotTested.
            var result = ObjectDatabaseExistenceTestResult.NotTested;

            switch (operation)
            {
                case ObjectDatabaseExistenceTestOperation.Adding:
                    {
                        // The hierarchy's Parent chain leads to the alias. If that alias is
                        // deleted, the folder counts as nonexistent for adding.
                        IDatabaseAlias iDatabaseAlias = _hierarchy.Parent.Parent.Parent;
                        if (iDatabaseAlias.IsDeleted)
                            result = ObjectDatabaseExistenceTestResult.DoesNotExist;
                        else
                            result = ObjectDatabaseExistenceTestResult.Exists;
                        break;
                    }
            }
            return result;
        }

        public override string Name
        {
            get
            {
                return Resources.Strings.Name_Calculations;
            }
        }

        public override string Description
        {
            get
            {
                return Resources.Strings.Description_Calculations;
            }
        }

        public override int CompareTo(PaneObjectBase paneObjectBase)
        {
            // Sibling order: two Calculations folders compare by name, case-sensitively, in the
            // current UI culture. A Calculations folder goes before a List and after a Level or a
            // NamedSets.
            if (paneObjectBase is Calculations)
                return String.Compare(Name, paneObjectBase.Name, false, System.Threading.Thread.CurrentThread.CurrentUICulture);

            if (paneObjectBase is List)
                return -1;

            if (paneObjectBase is Level)
                return 1;

            if (paneObjectBase is NamedSets)
                return 1;

            // Any other sibling type throws NotSupportedException.
            throw new NotSupportedException();
        }

        protected override int GetNodeIconIndex(IconType icon)
        {
            // The Open and OpenDrop states show the opened folder icon; every other state shows
            // the closed one.
            if (icon == IconType.Open || icon == IconType.OpenDrop)
                return (int) Images.FolderOpened;

            return (int) Images.FolderClosed;
        }

        protected override bool OnBranchOpening()
        {
            // Each calculation's Deleted event is subscribed before its node is added, so a
            // deletion in the model removes the node.
            foreach (ICalculation calculation in _calculations)
            {
                calculation.Deleted += OnCalculationDeleted;
                AddChild(new Calculation(this, calculation));
            }
            return true;
        }

        protected override bool OnCommand(CommandIndexes cmdID, int position)
        {
            if (base.OnCommand(cmdID, position))
                return true;

            switch (cmdID)
            {
                case CommandIndexes.Refresh:
                    // The model is refreshed first, then Refresh rebuilds the children from it.
                    RefreshInternal();
                    Refresh();
                    return true;

                case CommandIndexes.Properties:
                    Document.ParentPane.OnCommand(this, new PaneCommandEventArgs(PaneCommand.NodeProperties, m_treeNode.UserData));
                    return true;
            }
            return false;
        }

        protected internal override void Paste()
        {
            // Clipboard paste and data-object import both yield calculation XML and share the
            // private Paste below.
            Paste(_copyPasteManager.Paste(PanesDataFormats.Calculation));
        }

        protected internal override void Import(IDataObject data)
        {
            Paste(_copyPasteManager.Import(data, PanesDataFormats.Calculation));
        }

        protected internal override bool CanImport
        {
            get
            {
                // Import is allowed only with Insert permission on the collection.
                return (_calculations.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) == AlnoLix.ObjectModel.CollectionPermissionAccess.Insert;
            }
        }

        private void Paste(string xml)
        {
            // A null or empty string does nothing.
            if (!String.IsNullOrEmpty(xml))
            {
                var xmlLoader = new XmlLoader(xml, false);
                // Accepts XML rooted at either a Calculations list or a single Calculation
                // element; anything else is ignored.
                if (xmlLoader.SelectElement("Calculations") || xmlLoader.SelectElement("Calculation"))
                {
                    // Pasting goes through the alias's Calculations collection rather than
                    // _calculations, with this hierarchy as the target. The result is the list of
                    // created calculations.
                    var all = (((IOlapDatabaseAlias)_hierarchy.Parent.Parent.Parent).Calculations.Paste(xmlLoader, _hierarchy));

                    // The model and the tree are refreshed before the search, so the pasted
                    // calculation already has a child node.
                    RefreshInternal();
                    Refresh();

                    // Only the first pasted calculation is selected and scrolled into view. A null
                    // or empty result leaves the selection as it is.
                    if (all != null && all.Count > 0)
                    {
                        var ical = all[0];

                        if (ical != null)
                        {

                            var p = FindChildByInternalObject(ical);
                            if (p != null && p.TreeNode != null && Document != null)
                            {
                                Document.SelectNode(p.TreeNode.ID);
                                Document.EnsureSelectionVisible();
                            }
                        }
                    }
                }
            }
        }


        protected internal override IDataObject Copy()
        {
            // Copy produces data only in the Designer application; every other application type
            // gets null.
            if (Connection.Parent.ApplicationInfo.Type == ApplicationType.Designer)
            {
                // The calculations are serialised under a Clipboard root element, then wrapped in
                // the calculation data format.
                XmlBuilder builder = new XmlBuilder("Clipboard", 1);
                _calculations.Copy(builder);
                return _copyPasteManager.Copy(builder.Result, PanesDataFormats.Calculation);
            }
            return null;
        }

        protected override IDataObject OnNodeCopying()
        {
            return Copy();
        }

        protected override bool OnDataPasting()
        {
            // Pastes directly and returns false; the new nodes come from the refresh done inside
            // Paste.
            Paste();
            return false;
        }

        protected override bool RefreshInternal()
        {
            return _calculations.Refresh();
        }

        protected override bool OnNodeAdding(out ITreeItemData itemData, out ITreeNodeExt2 parent)
        {
            itemData = null;
            parent = null;

            // Adding is refused silently without Insert permission. It is refused with a warning
            // naming this node when the alias has been deleted.
            if ((_calculations.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) != AlnoLix.ObjectModel.CollectionPermissionAccess.Insert)
                return false;

            if (ExistsInDatabase(ObjectDatabaseExistenceTestOperation.Adding) == ObjectDatabaseExistenceTestResult.DoesNotExist)
            {
                ApplicationContext.Messages.Warning(Resources.Strings.MB_Message_Nonexistent_Object_Adding, m_treeNode.Text);
                return false;
            }

            // The new calculation gets the default new-calculation name and is created on the
            // alias for this hierarchy. Its node is flagged _justAdded, and the item data from
            // AddChild goes back to the caller.
            var calculation = ((IOlapDatabaseAlias)_hierarchy.Parent.Parent.Parent).Calculations.Add(Resources.Strings.Name_NewCalculation, _hierarchy);
            calculation.Deleted += OnCalculationDeleted;
            var newPaneObjectBase = new Calculation(this, calculation) { _justAdded = true };
            itemData = AddChild(newPaneObjectBase);
            return true;
        }

        /// <summary>
        /// The body is empty: the only handlers this class attaches are per calculation, and
        /// UnsubscribeEventsForChild removes them.
        /// </summary>
        protected override void UnsubscribeEvents()
        {
        }

        protected override void UnsubscribeEventsForChild(PaneObjectBase child)
        {
            // Only Calculation children carry the Deleted handler; other child types are ignored.
            if (child is Calculation)
                ((ICalculation)((Calculation)child).Object).Deleted -= OnCalculationDeleted;
        }

        internal void OnCalculationDeleted(object sender, EventArgs e)
        {
            // Casts the sender to ICalculation and removes the child node whose internal object
            // matches it.
            RemoveChildByInternalObject(sender as ICalculation);
        }

        public ICalculation AddCalculation(string name)
        {
            // Adds to _calculations with an empty second argument and subscribes to Deleted, but
            // adds no tree node; the caller gets the model object.
            var calc = _calculations.Add(name, "", _hierarchy);
            calc.Deleted += OnCalculationDeleted;
            return calc;
        }

        protected override IEnumerator ContextMenuItems
        {
            get
            {
                // The menu is built once and cached; only the Paste item's enabled state is
                // recomputed on every access, below.
                if (_contextMenuItems == null)
                {
                    var menuBuilder = new MenuBuilder();
                    _contextMenuItems = menuBuilder.CreateContainer();

                    menuBuilder.BeginSubMenu(Resources.Strings.MI_New);
                    menuBuilder.AddItem(
                            Resources.Strings.MI_OP_Calculations_NewCalculation,
                            Enum.ToObject(typeof (ListViewCommands), (int) ListViewCommands.Custom1),
                            (Images) 282,
                            GetNewItemShortcut())
                        .Enabled = (_calculations.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) == AlnoLix.ObjectModel.CollectionPermissionAccess.Insert;

                    menuBuilder.EndSubMenu();

                    menuBuilder.AddSeparator();

                    menuBuilder.AddItem(
                        Resources.Strings.MI_Paste,
                        Enum.ToObject(typeof (ListViewCommands), (int) ListViewCommands.Paste),
                        Images.Paste,
                        Keys.V | Keys.Control);

                    menuBuilder.AddSeparator();
                    menuBuilder.AddItem(
                        Resources.Strings.MI_Refresh,
                        CommandIndexes.Refresh,
                        Images.Refresh,
                        Keys.F5);
                }

                // CanPaste depends on the clipboard contents, so it is read again each time the
                // menu is requested.
                GetContextMenuItem(Enum.ToObject(typeof (ListViewCommands),
                                                 (int) ListViewCommands.Paste)).Enabled = CanPaste;


                return _contextMenuItems.GetEnumerator();
            }
        }

        protected override IEnumerator ToolbarItems
        {
            get
            {
                // The toolbar is built once, but FixCopyPasteToolbar is called on every access,
                // not only on the first.
                if (_toolbarItems == null)
                {
                    var builder = new ToolbarBuilder();
                    _toolbarItems = builder.CreateContainer();

                    builder.AddButton((Enum)Enum.ToObject(typeof(ListViewCommands), (int)ListViewCommands.Custom1),
                        282,
                        Resources.Strings.TI_DP_Calculations_NewCalculation)
                        .Enabled = (_calculations.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) == AlnoLix.ObjectModel.CollectionPermissionAccess.Insert;

                    builder.AddSeparator();
                    AddCopyPasteToToolbar(builder, 
                        ListViewCommands.Paste);

                    AddDefaultToolbarItems(builder, true);
                }
                FixCopyPasteToolbar();
                return _toolbarItems.GetEnumerator();
            }
        }

        protected internal override bool CanCopy
        {
            get
            {
                // Always false, so the folder itself is never offered for copying.
                return false;
            }
        }

        protected internal override bool CanPaste
        {
            get
            {
                // Paste needs both Insert permission and calculation-format data available in the
                // copy-paste manager.
                return (_calculations.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) == AlnoLix.ObjectModel.CollectionPermissionAccess.Insert
                    && _copyPasteManager.CanPaste(PanesDataFormats.Calculation);
            }
        }

        protected override void OnSetTreeNode(ITreeNodeExt2 treeNode)
        {
            base.OnSetTreeNode(treeNode);

            // Visibility follows the ShowCalculationsInOlapPane user setting as it stands when the
            // tree node is assigned.
            treeNode.Visible = Connection.ReportCatalog.UserSettings.ShowCalculationsInOlapPane;
        }
    }
}
