/*
 * Represents one variable as a leaf in the utility pane, showing its unique name and putting its
 * value in a text column. The indexer returns the variable's value whatever column id is asked
 * for, and the column type is fixed to text in the constructor. ExistsInDatabase answers from the
 * variable's deleted flag for selecting, deleting and editing, and reports every other operation
 * as not tested. The context menu offers only Help, and the toolbar gets the default items with
 * false, unlike the database pane nodes.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using QuateTo.ObjectModel;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.Panes.Resources;

namespace EltaNor.Panes.UtilityPane
{
    /// <summary>
    /// The leaf node of one global (project) variable under the Variables node: its name, and its
    /// value in the value column.
    /// </summary>
    internal sealed class Variable : UtilityPaneObjectBase
    {
        private readonly IVariable _variable;

        public Variable(PaneObjectBase parentPaneObject, IVariable variable)
            : base(parentPaneObject)
        {
            _variable = variable;
            // This is set once here, and OnGetColumnType returns it for every column id.
            _columnType = ColumnType.Text;
        }

        public override string this[int id]
        {
            // The id is ignored, so every column asked for shows the same value.
            get { return _variable.Value; }
        }

        public override object Object
        {
            get { return _variable; }
        }

        public override ObjectDatabaseExistenceTestResult ExistsInDatabase(ObjectDatabaseExistenceTestOperation operation)
        {
            switch (operation)
            {
                case ObjectDatabaseExistenceTestOperation.Selecting:
                case ObjectDatabaseExistenceTestOperation.Deleting:
                case ObjectDatabaseExistenceTestOperation.Editing:
                    // A variable flagged as deleted is reported as not existing; any other is
                    // reported as existing.
                    return _variable.IsDeleted ? ObjectDatabaseExistenceTestResult.DoesNotExist : ObjectDatabaseExistenceTestResult.Exists;
            }
            // Any operation other than the three above falls through to NotTested.
            return ObjectDatabaseExistenceTestResult.NotTested;
        }

        public override string Name
        {
            // The node is named by UniqueName, not by a display name.
            get { return _variable.UniqueName; }
        }

        public override string Description
        {
            get { return _variable.Description; }
        }

        protected override ColumnType OnGetColumnType(int id)
        {
            return _columnType;
        }

        protected override int GetNodeIconIndex(IconType icon)
        {
            return (int)Images.Variable;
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
                    MenuBuilder menuBuilder = new MenuBuilder();
                    _contextMenuItems = menuBuilder.CreateContainer();
                    menuBuilder.AddItem(Strings.TI_Help, CommandIndexes.Help, (int)Images.Help);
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
    }
}
