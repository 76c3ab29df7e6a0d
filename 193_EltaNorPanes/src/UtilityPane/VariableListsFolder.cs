/*
 * Provides the tree node for a folder of variable lists, plus a proxy object for its property
 * view. Both Count in the proxy and the node's child creation keep only lists whose Type has all
 * three flags GlobalString, Volatile and User set, so the count matches the children shown.
 * Children are built when the branch opens, and each is hooked to its list's Deleted event so that
 * removing a list removes its node. Refresh reloads the underlying collection before rebuilding
 * the node, and the toolbar and context menu are built once and then cached.
 */
using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;

using EltaNor.Common;
using EltaNor.CommonObjectModel;
using EltaNor.ObjectModel;
using EltaNor.Panes.Resources;
using EltaNor.DatabaseObjectModel;
using EltaNor.Controls;
using EltaNor.ObjectProperties;
using QuaneRa.Executor;

using EltaNor.Panes.Events;
using Torvodex.Olap.ObjectModel;
using AlnoLix.ObjectModel;
using IList = Torvodex.Olap.ObjectModel.IList;

namespace EltaNor.Panes.UtilityPane
{
    /// <summary>
    /// Lightweight wrapper returned by VariableLists.GetProxyObject for the Properties command; it
    /// exposes the same lists collection.
    /// </summary>
    public class VariableListsFolder : IObjectFolder
    {
        private ILists _lists;

        #region IObjectFolder Members

        /// <summary>
        /// Inner object.
        /// </summary>
        public object InnerCollection
        {
            get { return _lists; }
        }

        /// <summary>
        /// Count of lists inside.
        /// </summary>
        public int Count
        {
            get
            {
                int count = 0;
                foreach (IList list in _lists)
                {
                    // The masked value must equal the full mask, so all three flags are required:
                    // a list typed GlobalString | User without Volatile is not counted. Each read
                    // walks the whole collection.
                    if ((list.Type & (ListType.GlobalString | ListType.Volatile | ListType.User)) == (ListType.GlobalString | ListType.Volatile | ListType.User))
                    {
                        ++count;
                    }
                }
                return count;
            }
        }
        #endregion


        public VariableListsFolder(ILists lists)
        {
            _lists = lists;
        }
    }

    internal sealed class VariableLists : UtilityPaneObjectBase
    {
        private ILists _lists;

        public VariableLists(PaneObjectBase parent, ILists lists)
            :
         base(null)
        {
            // Null goes to the base constructor, so the parent is set directly on the field.
            m_parentPaneObject = parent;
            _lists = lists;
        }

        #region Properties
        public override object Object
        {
            get { return _lists; }
        }

        protected override IApplicationConnection Connection
        {
            get { return this.Document.ApplicationConnection; }
        }

        protected override IApplicationContext ApplicationContext
        {
            // Reads through the document's connection, so it requires a connection to be present.
            get { return this.Document.ApplicationConnection.Parent; }
        }

        /// <summary>
        /// Gets node Name (text).
        /// </summary>
        public override string Name
        {
            get
            {
                return Strings.Name_VariableLists;
            }
        }

        /// <summary>
        /// Gets node Description (text for tooltip).
        /// </summary>
        public override string Description
        {
            get { return Strings.Description_VariableLists; }
        }
        #endregion

        #region Methods
        public override object GetProxyObject()
        {
            return new VariableListsFolder(_lists);
        }

        public override int CompareTo(PaneObjectBase paneObjectBase)
        {
            //we compare only with other folders
            if (paneObjectBase is StringHierarchy)
                return 1;
            if (paneObjectBase is VariableLists)
                return String.Compare(Name, paneObjectBase.Name, false, Thread.CurrentThread.CurrentUICulture);
            else
                throw new NotImplementedException();
        }

        protected override int GetNodeIconIndex(QuaneRaControls.IconType icon)
        {
            // The open-list icon is used when the node is selected, with or without focus;
            // otherwise the closed icon.
            if (icon == QuaneRaControls.IconType.Selected || icon == QuaneRaControls.IconType.SelectedFocused)
                return (int)Images.iStringListOpen;
            return (int)Images.iStringListClosed;
        }

        protected override bool OnBranchOpening()
        {
            // Uses the same filter as Count. Each matching list is cast to IGlobalStringList, and
            // its Deleted event is hooked before the child node is added.
            foreach (IList list in _lists)
            {
                if ((list.Type & (ListType.GlobalString | ListType.Volatile | ListType.User)) == (ListType.GlobalString | ListType.Volatile | ListType.User))
                {
                    IGlobalStringList stringList = list as IGlobalStringList;
                    stringList.Deleted += new EventHandler<EventArgs>(OnListDeleted);

                    AddChild(new StringList(this, stringList));
                }
            }

            return true;
        }



        protected override bool OnCommand(CommandIndexes cmdID, int position)
        {
            // The base handler runs first and takes precedence for any command it handles.
            if (base.OnCommand(cmdID, position))
                return true;

            switch (cmdID)
            {
                case CommandIndexes.Refresh:
                    // The underlying lists are reloaded before Refresh rebuilds the node, so the
                    // rebuilt children come from fresh data; RefreshInternal's result is ignored.
                    RefreshInternal();
                    Refresh();
                    return true;
                case CommandIndexes.Properties:
                    // Sends a new VariableListsFolder proxy over the same lists to the parent pane
                    // as the properties target.
                    Document.ParentPane.OnCommand(this, new PaneCommandEventArgs(PaneCommand.NodeProperties, this.GetProxyObject()));
                    return true;
            }
            return false;
        }

        protected override bool RefreshInternal()
        {
            return _lists.Refresh();
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Called when List is deleted.
        /// </summary>
        internal void OnListDeleted(Object sender, EventArgs e)
        {
            // sender is the deleted list, which is used to find and remove the matching child
            // node.
            RemoveChildByInternalObject(sender);
        }
        #endregion

        #region Menus
        protected override IEnumerator ToolbarItems
        {
            get
            {
                // Built on first access and cached in the base field, so later reads return the
                // same items.
                if (_toolbarItems == null)
                {
                    ToolbarBuilder builder = new ToolbarBuilder();
                    _toolbarItems = builder.CreateContainer();
                    PaneObjectBase.AddDefaultToolbarItems(builder, false);

                }
                return _toolbarItems.GetEnumerator();
            }
        }

        protected override IEnumerator ContextMenuItems
        {
            get
            {
                if (_contextMenuItems == null)
                {
                    // The context menu holds a single entry, Refresh bound to F5, which reaches
                    // OnCommand as CommandIndexes.Refresh.
                    MenuBuilder builder = new MenuBuilder();
                    _contextMenuItems = builder.CreateContainer();
                    builder.AddItem(Strings.MI_Refresh, CommandIndexes.Refresh, Images.iRefresh, System.Windows.Forms.Keys.F5);

                }
                return _contextMenuItems.GetEnumerator();
            }
        }
        #endregion
    }
}
