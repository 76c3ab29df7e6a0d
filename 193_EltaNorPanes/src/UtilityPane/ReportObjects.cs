/*
 * Utility-pane tree node for a collection of report objects that can be replaced or cleared at
 * runtime. SetReportObjects closes the node, drops its children, moves the Added, Deleted and
 * Refreshed handlers from the old collection to the new one, and hides the node when the
 * collection is null. Each of those events triggers a refresh. Opening the branch adds a child
 * only for objects that are not inherited. Dispose detaches the handlers from the current
 * collection.
 */
using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.Panes.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace EltaNor.Panes.UtilityPane
{
    sealed internal class ReportObjects : UtilityPaneObjectBase, IDisposable
    {
        private PaneDocument _paneDocument;
        /// <summary>
        /// Null until SetReportObjects supplies a collection and may be reset to null later, so
        /// every use checks it first.
        /// </summary>
        private IReportObjects _objects;

        public ReportObjects(PaneDocument document) : base(null)
        {
            _paneDocument = document;
            
        }

        #region IDisposable Members

        public void Dispose()
        {
            UnsubscribeEvents();
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Does nothing, and stores nothing, when the node has no TreeNode. The old handlers are
        /// detached before the field changes, because UnsubscribeEvents works on the current field.
        /// For example, setting null on an open node clears and hides it; a later non-null call
        /// shows it but leaves it closed, since the captured open state is then false.
        /// </summary>
        public void SetReportObjects(IReportObjects objects)
        {
            if (TreeNode != null)
            {
                bool opened = TreeNode.Opened;
                TreeNode.Opened = false;
                RemoveCollapseChildren();
                UnsubscribeEvents();
                _objects = objects;
                SubscribeEvents();
                TreeNode.Refresh();
                if (_objects != null)
                {
                    TreeNode.Visible = true;
                    if (opened)
                        TreeNode.Opened = true;
                }
                else
                    TreeNode.Visible = false;
            }
        }

        /// <summary>
        /// Added, Deleted and Refreshed are all handled the same way, by refreshing this node.
        /// </summary>
        private void _objects_Deleted(object sender, ReportObjectEventArgs e)
        {
            Refresh();
        }

        private void _objects_Added(object sender, ReportObjectEventArgs e)
        {
            Refresh();
        }

        private void _objects_Refreshed(object sender, EventArgs e)
        {
            Refresh();
        }

        public override object Object
        {
            get { return _objects; }
        }
        protected override IApplicationConnection Connection
        {
            get { return _paneDocument.ApplicationConnection; }
        }

        protected override PaneDocument Document
        {
            get { return _paneDocument; }
        }

        protected override IApplicationContext ApplicationContext
        {
            get { return _paneDocument.ApplicationContext; }
        }

        public override string Name
        {
            get { return Resources.Strings.Name_ReportObjects; }
        }

        public override string Description
        {
            get { return Resources.Strings.Description_ReportObjects; }
        }

        public override int CompareTo(PaneObjectBase paneObjectBase)
        {
            // Two ReportObjects nodes are ordered by name, case-sensitive, under the current UI
            // culture.
            if (paneObjectBase is ReportObjects)
                return string.Compare(Name, paneObjectBase.Name, false, Thread.CurrentThread.CurrentUICulture);
            // Sorts after Variables, StringHierarchies and ReportVariables nodes; any other node
            // type throws.
            if (paneObjectBase is Variables)
                return 1;
            if (paneObjectBase is StringHierarchies)
                return 1;
            if (paneObjectBase is ReportVariables)
                return 1;
            throw new NotImplementedException();
        }

        protected override int GetNodeIconIndex(IconType icon)
        {
            if (icon == IconType.Selected || icon == IconType.SelectedWithFocus)
                return (int)Images.VariableSelected;
            return (int)Images.Variable;
        }

        protected override bool OnBranchOpening()
        {
            // Opening is refused when no collection is set. Otherwise it succeeds even when every
            // object is inherited and no child is added.
            if (_objects == null)
                return false;
            foreach (IReportObject ro in _objects)
            {
                if (!ro.Inherited)
                {
                    AddChild(new ReportObject(this, ro));
                }
            }
            return true;
        }

        protected override bool OnCommand(CommandIndexes cmdID, int position)
        {
            if (base.OnCommand(cmdID, position))
                return true;

            switch (cmdID)
            {
                case CommandIndexes.Properties:
                    // The tree node's UserData is sent as the property target.
                    Document.ParentPane.OnCommand(this, new PaneCommandEventArgs(PaneCommand.NodeProperties, m_treeNode.UserData));
                    return true;
                default:
                    break;
            }
            return false;
        }

        protected override bool RefreshInternal()
        {
            // With no collection this is a no-op, but it still reports success.
            if (_objects != null)
                _objects.Refresh();

            return true;
        }

        private void SubscribeEvents()
        {
            if (_objects != null)
            {
                _objects.Added += new EventHandler<ReportObjectEventArgs>(_objects_Added);
                _objects.Deleted += new EventHandler<ReportObjectEventArgs>(_objects_Deleted);
                _objects.Refreshed += new EventHandler<EventArgs>(_objects_Refreshed);
            }
        }

        /// <summary>
        /// Removal matches on the same handler methods, so it must run while the field still holds
        /// the collection the handlers were added to.
        /// </summary>
        protected override void UnsubscribeEvents()
        {
            if (_objects != null)
            {
                _objects.Added -= new EventHandler<ReportObjectEventArgs>(_objects_Added);
                _objects.Deleted -= new EventHandler<ReportObjectEventArgs>(_objects_Deleted);
                _objects.Refreshed -= new EventHandler<EventArgs>(_objects_Refreshed);
            }
        }
        /// <summary>
        /// Children get no event handlers from this node, so there is nothing to detach.
        /// </summary>
        protected override void UnsubscribeEventsForChild(PaneObjectBase child)
        {
        }
        

        protected override System.Collections.IEnumerator ContextMenuItems
        {
            get
            {
                // The menu container is built once and stays empty.
                if (_contextMenuItems == null)
                {
                    MenuBuilder tb = new MenuBuilder();
                    _contextMenuItems = tb.CreateContainer();
                }
                return _contextMenuItems.GetEnumerator();
            }
        }

        protected override System.Collections.IEnumerator ToolbarItems
        {
            get
            {
                if(_toolbarItems == null)
                {
                    ToolbarBuilder tb = new ToolbarBuilder();
                    _toolbarItems = tb.CreateContainer();
                    // Only the default toolbar items are added, once, and then cached.
                    PaneObjectBase.AddDefaultToolbarItems(tb, false);
                }
                return _toolbarItems.GetEnumerator();
            }
        }
    }
}
