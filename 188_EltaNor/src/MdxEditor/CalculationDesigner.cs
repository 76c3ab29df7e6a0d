/*
 * A borderless, maximised form that edits the MDX expression of one ICalculation in a coloured
 * editor below a two-button toolbar. The Calculation property switches the edited object. It first
 * offers to save unsaved edits to the old one. It then refreshes the new one and loads its
 * expression, or clears and disables everything when given null. The toolbar either writes the
 * editor text back and calls Update, or calls Refresh and reloads the text. Dropped text is
 * spliced into the editor at the caret.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Torvodex.Olap.ObjectModel;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.MdxEditor.Resources;
using QuateTo.Controls;
using QuateTo.Tools;


namespace EltaNor.MdxEditor
{
	public class CalculationDesigner : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ToolBar toolBar;
		private System.ComponentModel.IContainer components;

		private ColouredMDXEditor colouredMDXEditor;
		private ToolBarButton toolButRefresh;
		private ToolBarButton toolButSave;

		private ICalculation m_Calculation;
		private IApplicationContext m_context;

		/// <summary>
		/// Creates a calculation designer form
		/// </summary>
		public CalculationDesigner(IApplicationContext context)
			: this(context, null)
		{
		}


		/// <summary>
		/// Creates a calculation designer form
		/// </summary>
		public CalculationDesigner(IApplicationContext context, ICalculation calculation)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_context = context;

			// set toolbar image list
			try
			{
				// If the image list can't be loaded, the error is swallowed so the form still
				// opens; the image indexes below are set anyway.
				toolBar.ImageList = ImageManager.Singleton.ImageList;
			}
			catch(Exception) {}
			toolButRefresh.ImageIndex = (int)Common.Images.Refresh;
			toolButSave.ImageIndex = (int)Common.Images.Save;

			// set titles
			Text				= Strings.CALCULATION_DESIGNER;
			toolButRefresh.ToolTipText	= Strings.TOOLTIP_REFRESH;
			toolButSave.ToolTipText		= Strings.TOOLTIP_SAVE;

			// Goes through the setter; since the field is still null, no save prompt can appear
			// here.
			Calculation	= calculation;

			// Needed because the setter skips a null assigned over a null field, which would leave
			// the editor and buttons enabled.
			if(m_Calculation == null)
			{
				colouredMDXEditor.Text = "";
				toolButRefresh.Enabled = false;
				toolButSave.Enabled = false;
				colouredMDXEditor.Enabled = false;
			}

		}

		public ICalculation Calculation
		{
			get
			{
				return m_Calculation;
			}

			set
			{
				if(m_Calculation != value)
				{
					// save the current calculation
					if(m_Calculation != null)
					{
						// Unsaved edits are detected only by comparing the editor text with the
						// stored expression; the switch to the new calculation happens whatever
						// the user answers.
						if(m_Calculation.Expression != colouredMDXEditor.Text)
						{
							if(m_context.Messages.Question(Strings.WARNING_SAVE_CHANGES, new object[]{m_Calculation.UniqueName}) == QuestionResult.Yes)
							{
								m_Calculation.Expression = colouredMDXEditor.Text;
								m_Calculation.Update();
							}
						}
					}

					m_Calculation = value;
					if(m_Calculation != null)
					{
						m_Calculation.Refresh();
						colouredMDXEditor.Text	= m_Calculation.Expression;
						toolButRefresh.Enabled	= true;
						toolButSave.Enabled		= true;
						colouredMDXEditor.Enabled  = true;
					}
					else
					{
						colouredMDXEditor.Text = "";
						toolButRefresh.Enabled = false;
						toolButSave.Enabled = false;
						colouredMDXEditor.Enabled = false;
					}
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.toolBar = new System.Windows.Forms.ToolBar();
			this.toolButSave = new System.Windows.Forms.ToolBarButton();
			this.toolButRefresh = new System.Windows.Forms.ToolBarButton();
			this.colouredMDXEditor = new ColouredMDXEditor();
			this.SuspendLayout();
			// 
			// toolBar
			// 
			this.toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.toolButSave,
																					   this.toolButRefresh});
			this.toolBar.DropDownArrows = true;
			this.toolBar.Location = new System.Drawing.Point(0, 0);
			this.toolBar.Name = "toolBar";
			this.toolBar.ShowToolTips = true;
			this.toolBar.Size = new System.Drawing.Size(292, 28);
			this.toolBar.TabIndex = 1;
			this.toolBar.Wrappable = false;
			this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
			// 
			// toolButSave
			// 
			this.toolButSave.ImageIndex = 0;
			// 
			// toolButRefresh
			// 
			this.toolButRefresh.ImageIndex = 1;
			// 
			// colouredMDXEditor
			// 
			this.colouredMDXEditor.AcceptsReturn = true;
			this.colouredMDXEditor.AllowDrop = true;
			this.colouredMDXEditor.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.colouredMDXEditor.CausesValidation = false;
			this.colouredMDXEditor.DetectUrls = false;
			this.colouredMDXEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.colouredMDXEditor.FunctionsColor = System.Drawing.Color.FromArgb(255, 192, 128);
			this.colouredMDXEditor.IdentifiersColor = System.Drawing.Color.FromArgb(192, 192, 0);
			this.colouredMDXEditor.KeywordsColor = System.Drawing.Color.Blue;
			this.colouredMDXEditor.Location = new System.Drawing.Point(0, 28);
			this.colouredMDXEditor.Name = "colouredMDXEditor";
			this.colouredMDXEditor.NumbersColor = System.Drawing.Color.Magenta;
			this.colouredMDXEditor.PropertiesColor = System.Drawing.Color.Green;
			this.colouredMDXEditor.Size = new System.Drawing.Size(292, 245);
			this.colouredMDXEditor.SymbolsColor = System.Drawing.Color.Red;
			this.colouredMDXEditor.TabIndex = 0;
			this.colouredMDXEditor.Text = "";
			this.colouredMDXEditor.WordWrap = false;
			this.colouredMDXEditor.DragDrop += new System.Windows.Forms.DragEventHandler(this.colouredMDXEditor_DragDrop);
			this.colouredMDXEditor.DragEnter += new System.Windows.Forms.DragEventHandler(this.colouredMDXEditor_DragEnter);
			// 
			// CalculationDesigner
			// 
			this.AllowDrop = true;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.colouredMDXEditor,
																		  this.toolBar});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "CalculationDesigner";
			this.Text = "Calculation Designer";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.ResumeLayout(false);

		}
		#endregion

		private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(m_Calculation != null)
			{
				// Buttons are told apart by position, matching the AddRange order in
				// InitializeComponent: index 0 is Save and index 1 is Refresh, so reordering the
				// buttons swaps the actions.
				switch(toolBar.Buttons.IndexOf(e.Button))
				{
					case 0:
						m_Calculation.Expression = this.colouredMDXEditor.Text;
						m_Calculation.Update();
						break;
					case 1:
						m_Calculation.Refresh();
						this.colouredMDXEditor.Text = m_Calculation.Expression;
						break;
				}
			}
		}

		#region Drap events
		private void colouredMDXEditor_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			int selStart = this.colouredMDXEditor.SelectionStart;
			// Splits the text at the caret, e.g. "A+B" with the caret at 2 gives "A+" and "B", and
			// the dropped text is placed between them.
			String leftStr = this.colouredMDXEditor.Text.Substring(selStart);
			this.colouredMDXEditor.Text = this.colouredMDXEditor.Text.Substring(0, 
				this.colouredMDXEditor.SelectionStart);

			this.colouredMDXEditor.Text += e.Data.GetData(System.Windows.Forms.DataFormats.Text).ToString();
			this.colouredMDXEditor.Text += leftStr;
		}

		private void colouredMDXEditor_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Only text drags get the Copy effect, so DragDrop reads the Text format.
			if(e.Data.GetDataPresent(System.Windows.Forms.DataFormats.Text))
				e.Effect = System.Windows.Forms.DragDropEffects.Copy;
			else
				e.Effect = System.Windows.Forms.DragDropEffects.None;
		}
		#endregion
	}
}
