/*
 * Shows a drop-down of aggregation functions beside a fill button, and reports user choices
 * through AggregationFunctionChanged and clicks through FillButtonClicked. The combo's item order
 * matches the Functions array, so a selected index maps straight to a function and back. Changes
 * made by code, either through CurrentAggregationFunction or by disabling the combo, do not raise
 * the change event.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using QuaneRaControls;
using QuaneRa.Executor.ListObjectModel;
using EltaNor.Controls.Resources;

namespace EltaNor.Controls.DesignerCommon
{
	/// <summary>
	/// The header row of the dataspace list: the dataspace's aggregation function, enabled while the
	/// dataspace has entries, and the button that fills the dataspace.
	/// </summary>
	internal class DataspaceHeader : UserControl, ICustomControl
	{
		private readonly ComboBox cbAggregation = new ComboBox();
		private readonly Button btFill = new Button();
		private bool _setting;

		/// <summary>
		/// Must stay in the same order as the combo items added in the constructor.
		/// </summary>
		private static readonly AggregationFunction[] Functions =
			{ AggregationFunction.Sum, AggregationFunction.Min, AggregationFunction.Max, AggregationFunction.Avg };

		public event EventHandler FillButtonClicked;
		public event EventHandler AggregationFunctionChanged;

		public DataspaceHeader()
		{
			cbAggregation.DropDownStyle = ComboBoxStyle.DropDownList;
			cbAggregation.Items.AddRange(new object[] {
				Strings.DataspaceAggregationFunctionSum, Strings.DataspaceAggregationFunctionMinimum,
				Strings.DataspaceAggregationFunctionMaximum, Strings.DataspaceAggregationFunctionAverage });
			cbAggregation.Dock = DockStyle.Fill;
			cbAggregation.SelectedIndexChanged += (sender, e) =>
			{
				// Only user changes are reported: a change on a disabled combo, or one made while
				// _setting is true, stays silent.
				if (AggregationFunctionChanged != null && cbAggregation.Enabled && !_setting)
					AggregationFunctionChanged(this, EventArgs.Empty);
			};
			btFill.Text = "...";
			btFill.Width = 24;
			btFill.Dock = DockStyle.Right;
			btFill.Click += (sender, e) =>
			{
				if (FillButtonClicked != null)
					FillButtonClicked(this, EventArgs.Empty);
			};
			// The fill-docked combo is added before the right-docked button, so docking places the
			// button first and the combo takes the remaining width.
			Controls.Add(cbAggregation);
			Controls.Add(btFill);
			Height = cbAggregation.PreferredHeight + 2;
			DisableAggregationFunctionInput();
		}

		public AggregationFunction CurrentAggregationFunction
		{
			// No selection, as after disabling, reads as Max.
			get { return cbAggregation.SelectedIndex < 0 ? AggregationFunction.Max : Functions[cbAggregation.SelectedIndex]; }
			set
			{
				// Set by the control from its dataspace: no change to report back.
				_setting = true;
				// A value not in Functions gives index -1 and clears the selection.
				cbAggregation.SelectedIndex = Array.IndexOf(Functions, value);
				_setting = false;
			}
		}

		public void EnableAggregationFunctionInput()
		{
			cbAggregation.Enabled = true;
		}

		public void DisableAggregationFunctionInput()
		{
			cbAggregation.Enabled = false;
			// Clearing while disabled raises no change event.
			cbAggregation.SelectedIndex = -1;
		}

		#region Implementation of ICustomControl

		bool ICustomControl.Visible
		{
			get { return true; }
		}

		int ICustomControl.Height
		{
			get { return Height; }
		}

		ICollection ICustomControl.Controls
		{
			get { return new Control[] { this }; }
		}

		public void OnResize(Size size)
		{
			Size = size;
		}

		public void OnPaint(Graphics g)
		{
		}

		#endregion
	}
}
