/*
 * Wraps a global data link list as a database-pane tree node that tracks which database alias it
 * sits under. The constructor records the current alias through SetPlacement, MustMove later
 * compares it with the live alias, and FindNewParent looks among the root node's children for the
 * node carrying the new alias. In editor mode, double-click and the context menu route to creating
 * an ad hoc report; other modes defer to the base list behaviour.
 */
using System.Collections;

using QuateTo.Controls;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Panes.Resources;
using EltaNor.ViewExecutor.ViewObjectModel;

namespace EltaNor.Panes.DatabasePane
{
    internal class DataLinkList : List
    {
        #region Private fields
        /// <summary>
        /// The same object as the base list receives, kept with its data-link-specific type so
        /// Alias and IsVariable can be read.
        /// </summary>
        IDataLinkList _dataLinkList;
        /// <summary>
        /// Alias recorded at placement time; it stays null when the list is variable, because
        /// SetPlacement then skips the assignment.
        /// </summary>
        IDataLinkDatabaseAlias _dataLinkAlias;
        #endregion

        #region Construction & Finalization
        public DataLinkList(PaneObjectBase parentPaneObject, IGlobalDataLinkList dataLinkList)
            : base(parentPaneObject, dataLinkList)
        {
            _dataLinkList = dataLinkList;
            SetPlacement();
        }
        #endregion

        #region Protected methods
        protected override int GetNodeIconIndex(IconType icon)
        {
            // DataLinkList
            return IconCatalog.DataLink;
        }

        protected override void SetPlacement()
        {
            // Variable lists leave the recorded alias untouched, so for them MustMove reports a
            // move whenever the current alias is non-null.
            if (!_dataLinkList.IsVariable)
            {
                _dataLinkAlias = _dataLinkList.Alias;
            }
        }

        protected override bool MustMove()
        {
            // Interface-typed operands make the comparison below reference equality: only a
            // different alias object counts as a move, not an equal-looking one.
            IDataLinkDatabaseAlias alias = _dataLinkList.Alias;
            if (alias != _dataLinkAlias)
            {
                return true;
            }
            return false;
        }

        protected override PaneObjectBase FindNewParent()
        {
            PaneObjectBase newParent = null;
            IDataLinkDatabaseAlias alias = _dataLinkList.Alias;
            // Scans the nodes GetChilds(false) returns on the root and takes the first whose
            // UserData is the very alias object; null is returned when none matches or the match's
            // Provider is not a PaneObjectBase.
            foreach (ITreeNode child in Document.RootNode.GetChilds(false))
            {
                if (child.UserData == alias)
                {
                    newParent = child.Provider as PaneObjectBase;
                    break;
                }
            }
            return newParent;
        }

        protected override ListViewCommands OnNodeDoubleClick()
        {
            if (ApplicationContext.ApplicationInfo.Type == ApplicationType.EditorMode)
            {
                // Returning None after the command keeps the base list from also running its own
                // double-click action.
                OnCommand(CommandIndexes.NewAdhocReport, 0);
                return ListViewCommands.None;
            }
            else
            {
                return base.OnNodeDoubleClick();
            }
        }

        protected override IEnumerator ContextMenuItems
        {
            get
            {
                if (ApplicationContext.ApplicationInfo.Type == ApplicationType.EditorMode)
                {
                    // The menu is built once and cached in _contextMenuItems; only the Enabled
                    // flags below are recomputed on every read.
                    if (_contextMenuItems == null)
                    {
                        MenuBuilder menuBuilder = new MenuBuilder();
                        _contextMenuItems = menuBuilder.CreateContainer();

                        menuBuilder.AddItem(Strings.MI_NewDataLinkAdhocReport, CommandIndexes.NewAdhocReport, IconCatalog.NewAdhocReport);
                        menuBuilder.AddSeparator();
                        menuBuilder.AddItem(Strings.MI_Edit,
                          CommandIndexes.Edit);
                        // Preview is wired to the Open command and uses a numeric icon index
                        // instead of a catalog entry.
                        menuBuilder.AddItem(Strings.MI_Preview, CommandIndexes.Open, 68);
                        menuBuilder.AddSeparator();
                        menuBuilder.AddItem(Strings.MI_Rename, ListViewCommands.Rename, null, System.Windows.Forms.Keys.F2);
                        menuBuilder.AddItem(Strings.MI_Delete, ListViewCommands.DeleteObject, Images.Delete, System.Windows.Forms.Keys.Delete);
                        menuBuilder.AddSeparator();
                        menuBuilder.AddItem(Strings.MI_Cut, ListViewCommands.CutCommand, Images.Cut, System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X);
                        menuBuilder.AddItem(Strings.MI_Copy, ListViewCommands.CopyCommand, Images.Copy, System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C);
                        menuBuilder.AddItem(Strings.MI_Duplicate, CommandIndexes.Duplicate, Images.DuplicateReportObject, System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D);
                        menuBuilder.AddSeparator();
                        menuBuilder.AddItem(Strings.MI_Refresh, CommandIndexes.Refresh, Images.Refresh, System.Windows.Forms.Keys.F5);
                    }


                    // Edit and Rename need write permission and Delete needs delete permission,
                    // checked on each menu request so permission changes show up the next time the
                    // menu opens.
                    GetContextMenuItem(CommandIndexes.Edit).Enabled = Can(AlnoLix.ObjectModel.ObjectPermissionAccess.PermWrite);
                    GetContextMenuItem(ListViewCommands.Rename).Enabled = Can(AlnoLix.ObjectModel.ObjectPermissionAccess.PermWrite);
                    GetContextMenuItem(ListViewCommands.DeleteObject).Enabled = Can(AlnoLix.ObjectModel.ObjectPermissionAccess.PermDelete);

                    GetContextMenuItem(ListViewCommands.CutCommand).Enabled = CanCut;
                    GetContextMenuItem(ListViewCommands.CopyCommand).Enabled = CanCopy;
                    // Duplicate is offered only when this list can be exported and the parent node
                    // can take an import, because duplication needs both.
                    GetContextMenuItem(CommandIndexes.Duplicate).Enabled = CanExport && ParentPaneObject.CanImport;

                    return _contextMenuItems.GetEnumerator();
                }
                // Outside editor mode the whole menu, including enabled states, comes from the
                // base list.
                return base.ContextMenuItems;
            }
        }
        #endregion
    }
}
