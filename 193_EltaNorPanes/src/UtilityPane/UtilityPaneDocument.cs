using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using EltaNor.Common;

using QuaneRaControls;

namespace EltaNor.Panes.UtilityPane
{
	internal class UtilityPaneDocument : PaneDocument
    {
        internal UtilityPaneDocument(Pane parent, IApplicationConnection connection)
            : base(parent, DocDataMode.Custom, 0)
        {
            // The connection is set before the editing setup so that it is in place even if a
            // later step throws.
            this.ApplicationConnection = connection;

            // A failure here is reported through the application's messages and not rethrown, so
            // the document is still created with whatever settings had been applied before the
            // failure.
            try
            {
                // The edit mode lets nodes stay editable on all columns and on the label without
                // an explicit edit start.
                NodeEditMode = EditMode.AlwaysEdit | EditMode.AllColumns | EditMode.Label;
                // No sorting is applied, so nodes keep the order they were added in.
                SortingOrder = QuaneRaControls.SortOrder.None;
                base.AddNodeAsChild = true;
                AllowSubControls = true;
                // One shared sub-control instance serves every cell, because it keeps no per-cell
                // state that it returns.
                AttachSubControlData(new UtilityPaneSubControl());
            }
            catch (Exception ex)
            {
                parent.ApplicationContext.Messages.Error(ex);
            }
        }

        /// <summary>
        /// Subcontrols(s) that will be displayed in when editing.
        /// </summary>
        internal class UtilityPaneSubControl : ISubControl, ISubControlData
        {

            #region ISubControl Members

            #region not used...
            public void GenerateColorItems(bool sysColors, bool webColors)
            {

            }

            public Color GetItem(int index)
            {
                return Color.GreenYellow;
            }

            public void SetItem(int index, Color item)
            {

            }

            public ArrayList GetItems()
            {
                return null;
            }

            public void SetItems(System.Collections.ICollection items)
            {

            }

            #region properties
            public bool ComboBoxAllowAdd
            {
                get
                {
                    return false;
                }
                set
                {
                    // Nothing just made cause c# says it needs it otherwise
                }
            }

            public bool ComboBoxAllowRename
            {
                get
                {
                    return false;
                }
                set
                {
                    // Nothing just made cause c# says it needs it otherwise
                }
            }

            public IListBaseDocument ComboBoxDocument
            {
                get
                {
                    return null;
                }
                set
                {
                    // Nothing just made cause c# says it needs it otherwise
                }
            }

            public Control CustomControl
            {
                get
                {
                    // Every read creates a new TextBox, so callers get a separate instance each
                    // time.
                    return new TextBox();
                }
                set
                {
                    // Nothing just made cause c# says it needs it otherwise
                }
            }

            public bool CustomControlShowAlways
            {
                get
                {
                    return false;
                }
                set
                {
                    // Nothing just made cause c# says it needs it otherwise
                }
            }

            public DateTime DateTimeEnd
            {
                get
                {
                    return DateTime.Now;
                }
                set
                {
                    // Nothing just made cause c# says it needs it otherwise
                }
            }

            public DateTimePickerFormat DateTimeFormat
            {
                get
                {
                    return DateTimePickerFormat.Time;
                }
                set
                {
                    // Nothing just made cause c# says it needs it otherwise
                }
            }

            public DateTime DateTimeStart
            {
                get
                {
                    return DateTime.Now;
                }
                set
                {
                    // Nothing just made cause c# says it needs it otherwise
                }
            }

            // used by ISubControl 
            public object this[int index]
            {
                get
                {
                    return null;
                }
                set
                {

                }
            }

            // nothing just made so c# doesn't complain
            public int ColumnID
            {
                set
                {
                    // The column and node IDs are stored but never read in this class.
                    _columnID = value;
                }
            }

            int _columnID;

            // nothing just made so that c# doesn't complain
            public int NodeID
            {
                set
                {
                    _nodeID = value;
                }
            }

            int _nodeID;
            #endregion
            #endregion


            #endregion

            #region ISubControlData Members

            #region not used...
            public int ID
            {
                // The ID is fixed at 1 whatever the column or node.
                get { return 1; }
            }

            public decimal NumericMaximum
            {
                get
                {
                    return 0;
                }
                set
                {
                    //Do nothing basically implemented so c# won't complain otherwise
                }
            }

            public decimal NumericMinimum
            {
                get
                {
                    return 0;
                }
                set
                {
                    //Do nothing basically implemented so c# won't complain otherwise
                }
            }

            public decimal NumericStep
            {
                get
                {
                    return 0;
                }
                set
                {
                    //Do nothing basically implemented so c# won't complain otherwise
                }
            }

            public ColumnType Type
            {
                // The column type is reported as Font.
                get { return ColumnType.Font; }
            }
            #endregion

            #endregion
        }
    }
}
