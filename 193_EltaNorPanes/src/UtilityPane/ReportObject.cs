/*
 * Represents one report object and its current list as a utility-pane node, and offers it to the
 * clipboard and to drag and drop. The node listens to the report object's Changed event and to the
 * Updated event of its list. It moves the list subscription whenever the report object reports a
 * new list, and it refreshes on any change except an alias change. Opening the branch adds
 * children: five built-in attributes, then one custom attribute per list column, with up to three
 * built-ins renamed after column captions. Data formats expose the report object's name as plain
 * text, as a report-object format, or as encoded pane drag data. Commands preview the list,
 * refresh the node or show its properties.
 */
using System;
using Olap = Torvodex.Olap;
using ListType = Torvodex.Olap.ObjectModel.ListType;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using QuaneRa.Executor.ListObjectModel;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.Panes.Resources;
using ValueType=QuaneRa.Executor.ListObjectModel.ValueType;

namespace EltaNor.Panes.UtilityPane
{
    internal sealed class ReportObject : UtilityPaneObjectBase
    {
        #region Fields

        private IReportObject        _reportObject;
        /// <summary>
        /// Holds the list last read from _reportObject, so the Updated handler can be removed from
        /// it once the report object holds a different list.
        /// </summary>
        private Olap.ObjectModel.IList _list;

        #endregion

        #region Constructors

        public ReportObject(PaneObjectBase parentPaneObject, IReportObject @object)
            : base(parentPaneObject)
        {
            _reportObject = @object;
            _reportObject.Changed += new EventHandler<ReportObjectChangedEventArgs>(Object_Changed);
            // Runs once so the first list gets subscribed; _list is still null here, so nothing is
            // unhooked.
            OnListChanged();
        }

        #endregion

        #region Events Handlers

        private void Object_Changed(object sender, ReportObjectChangedEventArgs e)
        {
            // A List change moves the subscription and then refreshes, an Alias change returns
            // without a refresh, and any other property only refreshes.
            switch (e.Property)
            {
                case ReportObjectProperty.List:
                    OnListChanged();
                    break;
                case ReportObjectProperty.Alias:
                    return;
            }
            Refresh();
        }

        private void OnListChanged()
        {
            // The old list is unhooked first so a replaced list stops triggering refreshes; if the
            // new list is null, no subscription is left.
            if (_list != null)
            {
                _list.Updated -= new EventHandler<EventArgs>(List_Updated);
            }
            _list = _reportObject.List;
            if (_list != null)
            {
                _list.Updated += new EventHandler<EventArgs>(List_Updated);
            }
        }

        private void List_Updated(object sender, EventArgs e)
        {
            Refresh();
        }

        #endregion

        #region PaneObjectBase Members

        /// <summary>
        /// Removes both subscriptions, the one from the constructor and the one from OnListChanged.
        /// </summary>
        protected override void UnsubscribeEvents()
        {
            _reportObject.Changed -= new EventHandler<ReportObjectChangedEventArgs>(Object_Changed);
            if (_list != null)
            {
                _list.Updated -= new EventHandler<EventArgs>(List_Updated);
            }
        }

        public override object Object
        {
            get
            {
                return _reportObject;
            }
        }

        public override string Name
        {
            get
            {
                return _reportObject.Name;
            }
        }

        /// <summary>
        /// The description is the same text as the name.
        /// </summary>
        public override string Description
        {
            get
            {
                return Name;
            }
        }

        public override int CompareTo(PaneObjectBase paneObjectBase)
        {
            // Only other ReportObject nodes can be compared, by name, case-sensitively, in the
            // current UI culture; any other node type throws NotImplementedException.
            if (paneObjectBase is ReportObject)
            {
                return String.Compare(Name, paneObjectBase.Name, false,System.Threading.Thread.CurrentThread.CurrentUICulture);
            }
            throw new NotImplementedException();
        }

        protected override int GetNodeIconIndex(QuaneRaControls.IconType icon)
        {
            int iconIndex = -1;

            // The icon depends on the type of the context object's ID, either dimension or
            // element; any other type keeps -1.
            if (_reportObject.ContextObject.ID.Type == ContextObjectType.ContextDimension)
            {
                iconIndex = (int)Images.ContextDimensionElement;
            }
            else if (_reportObject.ContextObject.ID.Type == ContextObjectType.ContextElement)
            {
                iconIndex = (int)Images.ContextElement;
            }
            return iconIndex;
        }

        #region IDataObject Members

        public override bool GetDataPresent(string format)
        {
            return GetDataPresent(format, false);
        }

        public override bool GetDataPresent(string format, bool autoConvert)
        {
            // The pane drag format is reported as present only outside Alea applications, text and
            // report-object formats always are, and other formats go to the base.
            if (ApplicationContext.ApplicationInfo.Type != ApplicationType.Alea && format == CustomDataFormats.PaneDaDDataFormat)
            {
                return true;
            }
            if (format == DataFormats.UnicodeText ||
                format == DataFormats.Text ||
                format == CustomDataFormats.ReportObject)
            {
                return true;
            }
            return base.GetDataPresent(format, autoConvert);
        }

        public override string[] GetFormats()
        {
            return GetFormats(false);
        }

        public override string[] GetFormats(bool autoConvert)
        {
            // Base formats are gathered first, the two custom formats are appended, and the
            // collection is copied into a plain array for the return.
            StringCollection list = new StringCollection();
            list.AddRange(base.GetFormats(autoConvert));
            list.Add(CustomDataFormats.ReportObject);
            list.Add(CustomDataFormats.PaneDaDDataFormat);

            string[] result = new string[list.Count];
            list.CopyTo(result, 0);
            return result;
        }

        public override object GetData(string format)
        {
            return GetData(format, false);
        }

        public override object GetData(string format, bool autoConvert)
        {
            // Text formats return the name before the base is asked. For other formats base data
            // wins, and the custom formats apply only when the base returns null, so ReportObject
            // with null base data gives the name.
            if (format == DataFormats.UnicodeText ||
                format == DataFormats.Text)
            {
                return _reportObject.Name;
            }

            object baseData = base.GetData(format, autoConvert);
            if (baseData != null)
            {
                return baseData;
            }
            if (format == CustomDataFormats.ReportObject)
            {
                return _reportObject.Name;
            }
            if (format == CustomDataFormats.PaneDaDDataFormat)
            {
                // The drag payload is the name passed through CustomDataFormats.Encode.
                return CustomDataFormats.Encode(_reportObject.Name);
            }

            // A format that the base does not recognise and this node does not handle gives null.
            return null;
        }

        #endregion

        protected override ListViewCommands OnNodeDoubleClick()
        {
            // A double-click sends no list-view command.
            return ListViewCommands.None;
        }

        protected override bool OnBranchOpening()
        {
            // With no report object or no list, the branch still opens but gets no children.
            if (_reportObject == null || _list == null)
                return true;

            // Document updates are switched off while the children are added and switched back on
            // at the end.
            Document.Update = false;

            // i numbers the children in order, so the built-ins take 0 to 4 and the columns go on
            // from 5.
            int i = 0;
            // The three ATTRIBUTE built-ins are kept here so they can be renamed after list
            // columns further down.
            Attribute[] knownAttributes = new Attribute[3];
            AddChild(new Attribute(this, i++, Strings.UtilityPane_UniqueName,"UNIQUE_NAME", Attribute.AttributeType.BuildIn));
            AddChild(new Attribute(this, i++, Strings.UtilityPane_Caption,    "CAPTION",     Attribute.AttributeType.BuildIn));
            knownAttributes[0] = AddChild(new Attribute(this, i++, Strings.UtilityPane_Attribute1, "ATTRIBUTE1", Attribute.AttributeType.BuildIn)) as Attribute;
            knownAttributes[1] = AddChild(new Attribute(this, i++, Strings.UtilityPane_Attribute2, "ATTRIBUTE2", Attribute.AttributeType.BuildIn)) as Attribute;
            knownAttributes[2] = AddChild(new Attribute(this, i++, Strings.UtilityPane_Attribute3, "ATTRIBUTE3", Attribute.AttributeType.BuildIn)) as Attribute;

            // The flag is set to the negation of the model's line-number-as-index or
            // row-number-as-index value, chosen by the list type bits; a model of another class
            // leaves it false.
            Boolean xAxisContainsLevelNumber = false;

            if ((_list.Type & ListType.BIS) == ListType.BIS)
            {
                RelationalListModel model = _list.Model as RelationalListModel;
                if (model != null)
                {
                    xAxisContainsLevelNumber = !(bool)model.LineNumberAsIndex;
                }
            }
            else if ((_list.Type & ListType.DataLink) == ListType.DataLink)
            {
                DataLinkListModel model = _list.Model as DataLinkListModel;
                if (model != null)
                {
                    xAxisContainsLevelNumber = !(bool)model.RowNumberAsIndex;
                }
            }
            else if ((_list.Type & ListType.BIS) == ListType.BIS)
            {
                BISListModel model = _list.Model as BISListModel;
                if (model != null)
                {
                    xAxisContainsLevelNumber = !(bool)model.RowNumberAsIndex;
                }
            }

            int knownAttributeIndex = 0;
            foreach (TypedString column in _list.Columns)
            {
                String columnCaption;
                // A member property gets its caption from the formula parser with the report's
                // context object, an OLAP property from the shared translator, and any other type
                // gets an empty caption.
                if (column.Type == ValueType.MemberProperty)
                {
                    columnCaption = Document.ApplicationContext.FormulaParser.ToCaption(column.Value, _reportObject.ContextObject);
                }
                else if (column.Type == ValueType.OlapProperty)
                {
                    columnCaption = Olap.ObjectModel.MemberPropertiesTranslator.Instance.GetCaption(column.Value);
                }
                else
                {
                    columnCaption = String.Empty;
                }

                // When the flag is set, the first column skips renaming and the flag is cleared.
                // For example, with the flag true and columns A to D, B, C and D rename ATTRIBUTE1
                // to ATTRIBUTE3; with it false, A, B and C do, and D renames nothing.
                if (xAxisContainsLevelNumber)
                {
                    xAxisContainsLevelNumber = false;
                }
                else if (knownAttributeIndex < 3)
                {
                    // The new name is the old name followed by the column caption in parentheses.
                    knownAttributes[knownAttributeIndex].ChangeName(string.Format("{0} ({1})", knownAttributes[knownAttributeIndex].Name, columnCaption));
                    knownAttributeIndex++;
                }
                // Every column becomes a custom attribute, including one that skipped renaming.
                AddChild(new Attribute(this, i++, columnCaption, column.Value, Attribute.AttributeType.Custom));
            }
            Document.Update = true;
            return true;
        }

        protected override bool OnCommand(CommandIndexes cmdID, int position)
        {
            // Base command handling runs first, so only commands it leaves unhandled reach the
            // switch; any other command returns false.
            if (base.OnCommand(cmdID, position))
            {
                return true;
            }

            switch (cmdID)
            {
                case CommandIndexes.Open:
                    // Open asks the parent pane for a node preview and passes the list as its
                    // data.
                    Document.ParentPane.OnCommand(this, new Events.PaneCommandEventArgs(Events.PaneCommand.NodePreview,_list));
                    return true;
                case CommandIndexes.Refresh:
                    Refresh();
                    return true;
                case CommandIndexes.Properties:
                    // Properties passes the tree node's user data to the parent pane.
                    Document.ParentPane.OnCommand(this, new Events.PaneCommandEventArgs(Events.PaneCommand.NodeProperties, m_treeNode.UserData));
                    return true;
            }
            return false;
        }

        protected override System.Collections.IEnumerator ContextMenuItems
        {
            get
            {
                // The menu is built on first access and cached in _contextMenuItems, holding
                // Preview, a separator and Refresh bound to F5.
                if (_contextMenuItems == null)
                {
                    MenuBuilder menuBuilder = new MenuBuilder();
                    _contextMenuItems = menuBuilder.CreateContainer();

                    menuBuilder.AddItem(Strings.MI_Preview, CommandIndexes.Open, (int)Images.FileEdit);
                    menuBuilder.AddSeparator();
                    menuBuilder.AddItem(Strings.MI_Refresh, CommandIndexes.Refresh, Images.Refresh, Keys.F5);
                }
                return _contextMenuItems.GetEnumerator();
            }
        }

        protected override System.Collections.IEnumerator ToolbarItems
        {
            get
            {
                // The toolbar is built once and cached, and it holds only the default items.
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
    }
}
