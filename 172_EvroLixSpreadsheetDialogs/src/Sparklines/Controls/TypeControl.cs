/*
 * Shows one toggle-style radio button per SparklineType value, in enum order, and keeps
 * sparklineType in step with the checked button. Every change goes through checking a button,
 * whether it comes from a click, the SparklineType setter or an arrow key. OnButtonCheckedChanged
 * is therefore the single place that updates the field and raises SparklineTypeChanged.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using EvroLix.SpreadsheetDialogs.Sparklines.Model;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Controls
{
	/// <summary>
	/// Picks the sparkline type: one picture button per SparklineType; Left and Right step through them.
	/// </summary>
	public class TypeControl : UserControl
	{
		private static readonly SparklineType[] Types = (SparklineType[])Enum.GetValues(typeof(SparklineType));
		private readonly RadioButton[] buttons = new RadioButton[Types.Length];
		private SparklineType sparklineType;

		public TypeControl()
		{
			for (int i = 0; i < Types.Length; i++)
			{
				// Buttons are 62 pixels wide and placed 63 apart, so button 0 sits at x 2 and
				// button 1 at x 65, leaving a one-pixel gap.
				RadioButton button = new RadioButton
				{
					Appearance = Appearance.Button,
					Image = LoadImage(Types[i]),
					ImageAlign = ContentAlignment.TopCenter,
					TextAlign = ContentAlignment.BottomCenter,
					TextImageRelation = TextImageRelation.ImageAboveText,
					Text = Types[i].ToString(),
					Tag = Types[i],
					Size = new Size(62, 62),
					Location = new Point(2 + i * 63, 2)
				};
				button.CheckedChanged += OnButtonCheckedChanged;
				buttons[i] = button;
				Controls.Add(button);
			}
			// If Types[0] equals the field's default value, the handler's guard finds no change
			// and no event is raised.
			buttons[0].Checked = true;
		}

		public event EventHandler<EventArgs> SparklineTypeChanged;

		public SparklineType SparklineType
		{
			get { return sparklineType; }
			// A value not in Types gives an IndexOf result of -1 and then an
			// IndexOutOfRangeException. Setting the current value raises nothing, because its
			// button is already checked.
			set { buttons[Array.IndexOf(Types, value)].Checked = true; }
		}

		public Image SparklineTypeImage
		{
			get { return buttons[Array.IndexOf(Types, sparklineType)].Image; }
		}

		public string SparklineTypeText
		{
			get { return sparklineType.ToString(); }
		}

		public override bool PreProcessMessage(ref Message msg)
		{
			const int WM_KEYDOWN = 0x100;
			if (msg.Msg == WM_KEYDOWN)
			{
				// The low 16 bits of WParam hold the key code. From index 2, Left selects index 1;
				// Left at index 0 or Right at the last index falls through to the base handling.
				Keys key = (Keys)((int)msg.WParam & 0xFFFF);
				int index = Array.IndexOf(Types, sparklineType);
				if (key == Keys.Left && index > 0)
				{
					SparklineType = Types[index - 1];
					return true;
				}
				if (key == Keys.Right && index < Types.Length - 1)
				{
					SparklineType = Types[index + 1];
					return true;
				}
			}
			return base.PreProcessMessage(ref msg);
		}

		private void OnButtonCheckedChanged(object sender, EventArgs e)
		{
			RadioButton button = (RadioButton)sender;
			// Checking one radio button unchecks its sibling, which also fires this handler; the
			// Checked test drops those calls.
			if (!button.Checked || sparklineType == (SparklineType)button.Tag)
				return;
			sparklineType = (SparklineType)button.Tag;
			if (SparklineTypeChanged != null)
				SparklineTypeChanged(this, EventArgs.Empty);
		}

		/// <summary>The type's picture, as SparklineTypeComboBox loads it.</summary>
		internal static Image LoadImage(SparklineType type)
		{
			// A missing resource yields a null image rather than an exception.
			using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("EvroLix.SpreadsheetDialogs.Resources.SparklineType_" + type + ".png"))
				return stream == null ? null : new Bitmap(stream);
		}
	}
}
