/*
 * Represents one member property of an OLAP level as a leaf in the database pane tree. Name,
 * description and the underlying object all come from the wrapped IMemberProperty. The node always
 * reports zero children, so it never expands. Its context menu (Refresh, with F5 as the shortcut)
 * and its toolbar (the shared default items) are built on first request and cached for the node's
 * lifetime.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.Panes.Resources;
using IMemberProperty = Torvodex.Olap.ObjectModel.IMemberProperty;

namespace EltaNor.Panes.DatabasePane
{
    /// <summary>
    /// The leaf node of one member property of a level.
    /// </summary>
    internal sealed class MemberProperty : PaneObjectBase
    {
        /// <summary>
        /// The wrapped property. Name and Description read it on every request, so they always show
        /// its current values.
        /// </summary>
        private readonly IMemberProperty _property;

        public MemberProperty(PaneObjectBase parentPaneObject, IMemberProperty property)
            : base(parentPaneObject)
        {
            _property = property;
        }

        public override object Object
        {
            get { return _property; }
        }

        public override string Name
        {
            get { return _property.DisplayName; }
        }

        public override string Description
        {
            get { return _property.Description; }
        }

        protected override int GetNodeIconIndex(IconType icon)
        {
            return (int)Images.MemberProperties;
        }

        protected override int OnGetChildCount()
        {
            // Returning 0 keeps the node a leaf whatever the property holds.
            return 0;
        }

        protected override IEnumerator ContextMenuItems
        {
            get
            {
                if (_contextMenuItems == null)
                {
                    MenuBuilder menuBuilder = new MenuBuilder();
                    _contextMenuItems = menuBuilder.CreateContainer();
                    menuBuilder.AddItem(Strings.MI_Refresh, CommandIndexes.Refresh, (int)Images.Refresh, Keys.F5);
                }
                return _contextMenuItems.GetEnumerator();
            }
        }

        protected override IEnumerator ToolbarItems
        {
            get
            {
                if (_toolbarItems == null)
                {
                    ToolbarBuilder builder = new ToolbarBuilder();
                    _toolbarItems = builder.CreateContainer();
                    // The database pane nodes pass true here, while Variable in the utility pane
                    // passes false.
                    AddDefaultToolbarItems(builder, true);
                }
                return _toolbarItems.GetEnumerator();
            }
        }
    }
}
