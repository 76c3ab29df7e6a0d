/*
 * Represents one export-service parameter as a leaf node. Its name and description come from the
 * wrapped IExportServiceParameter, and it never has children. Unlike the other leaves, it
 * overrides CompareTo, so sibling parameters order by display name under the current UI culture.
 * Its context menu is an empty container, while its toolbar carries the shared default items.
 */
using System;
using System.Collections;
using System.Threading;
using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using Torvodex.Olap.ObjectModel;
using QuaneRaControls;

namespace EltaNor.Panes.DatabasePane.Nodes
{
    /// <summary>
    /// The leaf node of one parameter of an export service.
    /// </summary>
    internal sealed class Parameter : PaneObjectBase
    {
        private readonly IExportServiceParameter _parameter;

        public Parameter(PaneObjectBase parentPaneObject, IExportServiceParameter parameter)
            : base(parentPaneObject)
        {
            _parameter = parameter;
        }

        public override object Object
        {
            get { return _parameter; }
        }

        public override string Name
        {
            get { return _parameter.DisplayName; }
        }

        public override string Description
        {
            get { return _parameter.Description; }
        }

        protected override int GetNodeIconIndex(IconType icon)
        {
            // The icon enum is fully qualified because this file does not import EltaNor.Common.
            return (int)EltaNor.Common.Images.Parameters;
        }

        public override int CompareTo(PaneObjectBase paneObjectBase)
        {
            // The comparison is case-sensitive (ignoreCase is false) and uses the UI thread's
            // culture rather than ordinal order. Only Name is compared, so two parameters with
            // equal names compare as 0, and a negative result puts this parameter first.
            return string.Compare(Name, paneObjectBase.Name, false, Thread.CurrentThread.CurrentUICulture);
        }

        protected override int OnGetChildCount()
        {
            return 0;
        }

        protected override IEnumerator ContextMenuItems
        {
            get
            {
                if (_contextMenuItems == null)
                {
                    // No items are added, yet the empty container is still cached, so later
                    // requests reuse it.
                    _contextMenuItems = new MenuBuilder().CreateContainer();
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
                    ToolbarBuilder toolbarBuilder = new ToolbarBuilder();
                    _toolbarItems = toolbarBuilder.CreateContainer();
                    AddDefaultToolbarItems(toolbarBuilder, true);
                }
                return _toolbarItems.GetEnumerator();
            }
        }
    }
}
