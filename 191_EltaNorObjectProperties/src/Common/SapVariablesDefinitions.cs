/*
 * A constructor builds the grid and a click handler writes the links back. The constructor reads
 * the cube's SAP variables, or none when the cube's parent is not an SAP alias, together with the
 * project's variables. It adds one read-only row per SAP variable in array order, and because the
 * grid forbids adding and deleting rows, row i stands for _sapVariables[i]. The last column is a
 * combo of variable unique names, with an empty entry meaning "not linked". On OK, every row is
 * checked before anything is written, so a rejected OK leaves every SAP variable unchanged.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using QuateTo.ObjectModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.ObjectProperties.Resources;

namespace EltaNor.ObjectProperties.Common
{
    /// <summary>
    /// Dialog that links the SAP BW variables of a cube to the project's variables: one row per
    /// SAP variable, its linked variable chosen from the common subsystem's variables. A mandatory
    /// variable left unlinked is reported and the dialog stays open.
    /// </summary>
    public class SapVariablesDefinitions : Form
    {
        private readonly ISapVariable[] _sapVariables;
        private readonly IVariable[] _variables;
        private readonly DataGridView _grid;

        public SapVariablesDefinitions(IApplicationConnection connection, ICube cube)
        {
            ISapDatabaseAlias alias = cube.Parent as ISapDatabaseAlias;
            // With a non-SAP parent the array is empty, so the grid has no rows and OK simply
            // closes the dialog.
            _sapVariables = alias == null ? new ISapVariable[0] : alias.GetSapVariables(cube).ToArray();
            _variables = connection.CommonSubSystem.Variables.ToArray();

            var link = new DataGridViewComboBoxColumn { HeaderText = Strings.Name_SapVariables, Width = 180 };
            // The empty item lets a combo cell hold string.Empty for an unlinked variable; a combo
            // cell whose value is not among its items makes the DataGridView report a data error.
            link.Items.Add(string.Empty);
            link.Items.AddRange(_variables.Select(v => (object)v.UniqueName).ToArray());
            _grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false
            };
            _grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = Strings.Name_Name, ReadOnly = true, Width = 150 });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = Strings.Name_Description, ReadOnly = true, Width = 200 });
            // Shows the Mandatory flag; it is read-only, so OkClick can rely on the variable's own
            // flag.
            _grid.Columns.Add(new DataGridViewCheckBoxColumn { ReadOnly = true, Width = 30 });
            _grid.Columns.Add(link);
            foreach (ISapVariable sapVariable in _sapVariables)
            {
                IVariable linked = sapVariable.Variable;
                // Cell values go in column order: name, description, mandatory flag, then the
                // linked variable's unique name, or the empty string when nothing is linked.
                int row = _grid.Rows.Add(sapVariable.Name, sapVariable.Description, sapVariable.Mandatory, linked == null ? string.Empty : linked.UniqueName);
                if (linked == null)
                    _grid.Rows[row].Cells[3].ToolTipText = Strings.SAPVariables_Node_NotLinked;
            }

            // OK has no DialogResult, so the form only closes when OkClick sets one; Cancel closes
            // directly.
            var ok = new Button { Text = "OK" };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            ok.Click += OkClick;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(_grid);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            Text = Strings.Name_SapVariables;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Width = 600;
            Height = 360;
        }

        private void OkClick(object sender, EventArgs e)
        {
            // Commits a combo edit still in progress, so Cells[3].Value holds the user's last
            // choice.
            _grid.EndEdit();
            // This first pass only validates; one mandatory variable with no link stops the
            // handler before any link is changed.
            for (int i = 0; i < _sapVariables.Length; i++)
            {
                string name = _grid.Rows[i].Cells[3].Value as string;
                if (_sapVariables[i].Mandatory && String.IsNullOrEmpty(name))
                {
                    MessageBox.Show(this, Strings.SAPVariables_MandatoryNotLinked, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            for (int i = 0; i < _sapVariables.Length; i++)
            {
                string name = _grid.Rows[i].Cells[3].Value as string;
                // The unique name came from the combo items built from _variables, so First finds
                // it; if two variables share a unique name, the first one in the array is used.
                IVariable variable = String.IsNullOrEmpty(name) ? null : _variables.First(v => v.UniqueName == name);
                // A link is assigned only when it actually differs by reference, so unchanged rows
                // are not written back.
                if (!ReferenceEquals(variable, _sapVariables[i].Variable))
                    _sapVariables[i].Variable = variable;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
