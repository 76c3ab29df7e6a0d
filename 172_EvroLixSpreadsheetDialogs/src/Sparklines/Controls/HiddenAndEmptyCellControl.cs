/*
 * Wraps a check box and a combo box that set how hidden and empty cells are treated. Each is
 * exposed as a property and raises its own change event whenever the user or code alters it. The
 * combo lists the DisplayEmptyCellsAs names, and its selected index is used directly as the enum
 * value.
 */
#region

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using EvroLix.SpreadsheetDialogs.Sparklines.Model;

#endregion

namespace EvroLix.SpreadsheetDialogs.Sparklines.Controls
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public sealed partial class HiddenAndEmptyCellControl : UserControl
    {
        // Fields
        private EventHandler<EventArgs> showDataInHiddenCellsChanged;
        /// <summary>
        /// Backing delegates for the explicit event accessors below; they stay null until a handler
        /// subscribes.
        /// </summary>
        private EventHandler<EventArgs> displayEmptyCellsChanged;

        #region Constructors

        public HiddenAndEmptyCellControl()
        {
            InitializeComponent();
            // Enum.GetNames orders names by underlying value, so index n matches enum value n only
            // while the values run 0, 1, 2 without gaps.
            comboBoxShowEmptyCell.Items.AddRange(Enum.GetNames(typeof (DisplayEmptyCellsAs)));
            // Setting either property from code also passes through these handlers, so assigning a
            // different value raises the matching change event.
            checkBoxShowHidden.CheckedChanged += checkBoxShowHidden_CheckedChanged;
            comboBoxShowEmptyCell.SelectedIndexChanged += comboBoxShowEmptyCell_SelectedIndexChanged;
        }

        #endregion

        #region Properties

        [Browsable(false)]
        public bool ShowDataInHiddenCells
        {
            get { return checkBoxShowHidden.Checked; }
            set { checkBoxShowHidden.Checked = value; }
        }

        [Browsable(false)]
        public DisplayEmptyCellsAs DisplayEmptyCellsAs
        {
            // With nothing selected, SelectedIndex is -1 and the getter returns -1 cast to the
            // enum, which is not a declared member.
            get { return (DisplayEmptyCellsAs) comboBoxShowEmptyCell.SelectedIndex; }
            // A value outside the item range makes the combo throw ArgumentOutOfRangeException.
            set { comboBoxShowEmptyCell.SelectedIndex = (int) value; }
        }

        #endregion

        #region Events

        public event EventHandler<EventArgs> ShowDataInHiddenCellsChanged
        {
            add { showDataInHiddenCellsChanged += value; }
            remove { showDataInHiddenCellsChanged -= value; }
        }

        public event EventHandler<EventArgs> DisplayEmptyCellsChanged
        {
            add { displayEmptyCellsChanged += value; }
            remove { displayEmptyCellsChanged -= value; }
        }

        #endregion

        #region Private Methods

        private void checkBoxShowHidden_CheckedChanged(object sender, EventArgs e)
        {
            OnShowDataInHiddenCellsChanged();
        }

        private void comboBoxShowEmptyCell_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnDisplayEmptyCellsChanged();
        }

        #endregion

        #region Virtuals

        /// <summary>
        /// Raised with this control as sender and empty args, so subscribers read the property to
        /// learn the new value.
        /// </summary>
        private void OnShowDataInHiddenCellsChanged()
        {
            if (showDataInHiddenCellsChanged != null)
            {
                showDataInHiddenCellsChanged(this, EventArgs.Empty);
            }
        }

        private void OnDisplayEmptyCellsChanged()
        {
            if (displayEmptyCellsChanged != null)
            {
                displayEmptyCellsChanged(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
