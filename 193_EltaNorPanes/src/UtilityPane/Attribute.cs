/*
 * Represents one attribute of a report object as a leaf node in the utility pane and as
 * drag-and-drop data. The column name supplies the node's name, description and object value,
 * while the unique name and attribute type make up what a drag carries. Siblings sort by their
 * order number, and the GetData and GetFormats overrides add text and two custom formats on top of
 * the base formats.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;

using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Panes.Events;
using EltaNor.Panes.Resources;

namespace EltaNor.Panes.UtilityPane
{
    internal sealed class Attribute : UtilityPaneObjectBase
    {
        #region Private fields
        /// <summary>
        /// Sort key for CompareTo and the switch for the node icon.
        /// </summary>
        int _order;
        string _reportObjectColumn;
        /// <summary>
        /// Returned for text formats and placed in the custom formats; ChangeName does not change
        /// it.
        /// </summary>
        string _uniqueName;
        AttributeType _type;
        #endregion

        #region Construction & Finalization
        public Attribute(PaneObjectBase parentPaneObject, int order, string reportObjectColumn, string uniqueName, AttributeType type)
            : base(parentPaneObject)
        {
            _order = order;
            _reportObjectColumn = reportObjectColumn;
            _uniqueName = uniqueName;
            _type = type;
        }
        #endregion

        #region Public properties
        public override string Description
        {
            get
            {
                return _reportObjectColumn;
            }
        }

        public override object Object
        {
            get
            {
                return _reportObjectColumn;
            }
        }

        public override string Name
        {
            get
            {
                return _reportObjectColumn;
            }
        }

        /// <summary>
        /// Renames only the displayed column name; drag data built from the unique name stays the
        /// same.
        /// </summary>
        internal void ChangeName(string newName)
        {
            _reportObjectColumn = newName;
        }
        public int Order
        {
            get
            {
                return _order;
            }
        }
        #endregion

        #region Public methods
        public override int CompareTo(PaneObjectBase paneObjectBase)
        {
            Attribute att = paneObjectBase as Attribute;
            if (att != null)
                return _order - att.Order;
            throw new System.NotSupportedException();
        }
        #endregion

        #region Protected methods
        protected override int GetNodeIconIndex(IconType icon)
        {
            // attributes
            if (_order < 5)
                return IconCatalog.Information;

            return IconCatalog.MeasureGroup;
        }
        #endregion

        #region Public methods
        public override bool GetDataPresent(string format)
        {
            return GetDataPresent(format, false);
        }

        public override bool GetDataPresent(string format, bool autoConvert)
        {
            // The pane drag format is reported only outside editor mode; in editor mode that
            // format is left to the base check.
            if (ApplicationContext.ApplicationInfo.Type != ApplicationType.EditorMode && format == CustomDataFormats.PaneDaDDataFormat)
                return true;

            // Text formats and the report-object-member format are reported as present in every
            // mode.
            if (format == DataFormats.UnicodeText || format == DataFormats.Text || format == CustomDataFormats.ReportObjectMember)
                return true;
            
            return base.GetDataPresent(format, autoConvert);
        }

        public override string[] GetFormats()
        {
            return GetFormats(false);
        }

        public override string[] GetFormats(bool autoConvert)
        {
            StringCollection baseFormats = new StringCollection();
            // Both custom formats are appended after the base formats, whatever the application
            // mode.
            baseFormats.AddRange(base.GetFormats(autoConvert));
            baseFormats.Add(CustomDataFormats.ReportObjectMember);
            baseFormats.Add(CustomDataFormats.PaneDaDDataFormat);

            string[] formats = new string[baseFormats.Count];
            baseFormats.CopyTo(formats, 0);

            return formats;
        }

        public override object GetData(string format)
        {
            return GetData(format, false);
        }

        public override object GetData(string format, bool autoConvert)
        {
            // Text requests return the unique name, not the displayed column name.
            if (format == DataFormats.UnicodeText || format == DataFormats.Text)
                return _uniqueName;

            // For any format other than text, data supplied by the base class takes precedence
            // over the strings built below.
            object data = base.GetData(format, autoConvert);
            if (data != null)
                return data;

            if (format == CustomDataFormats.ReportObjectMember)
                return string.Format("{0};{1};{2}", (int)_type, ParentPaneObject.Name, _uniqueName);

            if (format == CustomDataFormats.PaneDaDDataFormat)
                return CustomDataFormats.Encode(string.Format("{0};{1};{2}", (int)_type, ParentPaneObject.Name, _uniqueName));
            // Any other format yields null.
            return null;
        }

        #endregion
		
		#region Protected methods
        protected override ListViewCommands OnNodeDoubleClick()
        {
            // Do nothing
            return ListViewCommands.None;
        }
        
        /// <summary>
        /// Reporting zero children marks attributes as leaves that never expand.
        /// </summary>
        protected override int OnGetChildCount()
        {
            return 0;
        }
        
        protected override bool OnCommand(CommandIndexes cmdID, int position)
		{
			if (base.OnCommand(cmdID, position)) return true;

            switch (cmdID)
            {
                case CommandIndexes.Properties:
                    // The properties request carries the tree node's UserData.
                    Document.ParentPane.OnCommand(this, new PaneCommandEventArgs(PaneCommand.NodeProperties, m_treeNode.UserData));
                    break;
                default:
                    return false;
            }
			return true;
        }

        protected override IEnumerator ContextMenuItems
        {
            get
            {
                if (_contextMenuItems == null)
                {
                    MenuBuilder menuBuilder = new MenuBuilder();
                    // The container stays empty, so attributes have no context-menu entries.
                    _contextMenuItems = menuBuilder.CreateContainer();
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

                    AddDefaultToolbarItems(toolbarBuilder, false);
                }
                return _toolbarItems.GetEnumerator();
            }
        }
        #endregion

        /// <summary>
        /// Enters the drag strings by its integer value, 0 for BuildIn and 1 for Custom, so
        /// reordering the members changes that data.
        /// </summary>
        public enum AttributeType
        {
            BuildIn,
            Custom
        }

        public const string ATTRIBUTE1 = "ATTRIBUTE1";
        public const string ATTRIBUTE2 = "ATTRIBUTE2";
        public const string ATTRIBUTE3 = "ATTRIBUTE3";
        public const string UNIQUE_NAME = "UNIQUE_NAME";
        public const string CAPTION = "CAPTION";
    }
}
