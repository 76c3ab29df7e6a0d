using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Ixritra.PM.CUXStyling
{
	/// <summary>
	/// CUXStyleForm - Base class for CUX styled forms
	/// </summary>
	public class CUXStyleForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private CUXStyleTitleBar _cuxTitleBar;
		/// <summary>
		/// Auto styling is on by default and applies only to controls added after
		/// InitializeComponent wires the ControlAdded handler.
		/// </summary>
		private bool _autoStyle = true;

		/// <summary>
		/// CUXBar - The form's CUX Title-Bar
		/// </summary>
		public CUXStyleTitleBar CUXBar
		{
			// Setting this only swaps the reference. The new bar is not added to Controls, and its
			// double-click and close events are not wired to this form.
			get
			{
				return _cuxTitleBar;
			}
			set
			{
				_cuxTitleBar = value;
			}
		}

		/// <summary>
		/// CUXCaption - The CUX style window's caption
		/// </summary>
		[Localizable(true)]
		public string CUXCaption
		{
			get
			{
				// Only the caption tolerates a null bar. Every other title bar property below
				// dereferences _cuxTitleBar directly.
				if(_cuxTitleBar != null)
					return _cuxTitleBar.CUXCaption;
				else
					return string.Empty;
			}
			set
			{
				if(_cuxTitleBar != null)
					_cuxTitleBar.CUXCaption = value;
			}
		}

		/// <summary>
		/// When set to true will automatically restyle any control that is added to the form
		/// </summary>
		public bool CUXAutoStyle
		{
			get
			{
				return _autoStyle;
			}
			set
			{
				_autoStyle = value;
			}
		}

		/// <summary>
		/// True will enable the module title bar 'Minimize' button, false will disable it.
		/// </summary>
		public bool CUXModuleOtherButtonEnabled
		{
			// This maps to the title bar's minimize button.
			get
			{
				return _cuxTitleBar.CUXModuleMinimizeButtonEnabled;
			}
			set
			{
				_cuxTitleBar.CUXModuleMinimizeButtonEnabled = value;
			}
		}

		/// <summary>
		/// True willenable the module title bar 'Maximize/Restore' button, false will disable it.
		/// </summary>
		public bool CUXModuleMinButtonEnabled
		{
			// This maps to the title bar's maximize/restore button.
			get
			{
				return _cuxTitleBar.CUXModuleMaximizeButtonEnabled;
			}
			set
			{
				_cuxTitleBar.CUXModuleMaximizeButtonEnabled = value;
			}
		}

		/// <summary>
		/// True will enable the module title bar 'Close' button, false will disable it.
		/// </summary>
		public bool CUXModuleCloseButtonEnabled
		{
			get
			{
				return _cuxTitleBar.CUXModuleCloseButtonEnabled;
			}
			set
			{
				_cuxTitleBar.CUXModuleCloseButtonEnabled = value;
			}
		}

		/// <summary>
		/// True will enable the dialog title bar 'Close' button, false will disable it.
		/// </summary>
		public bool CUXDialogCloseButtonEnabled
		{
			get
			{
				return _cuxTitleBar.CUXDialogCloseButtonEnabled;
			}
			set
			{
				_cuxTitleBar.CUXDialogCloseButtonEnabled = value;
			}
		}

		/// <summary>
		/// Sets the height of title bar (If the TitleBarStyle is set to TitleBarStlye.DialogStyle)
		/// </summary>
		[Localizable(true)]
		public CUXDialogHeight CUXStyleDialogHeight
		{
			get
			{
				return _cuxTitleBar.CUXStyleDialogHeight;
			}
			set
			{
				_cuxTitleBar.CUXStyleDialogHeight = value;
			}
		}

		/// <summary>
		/// Sets which type of title bar to use (or hide), either only the ModuleStyle, only the Dialog style, Both, or Hidden
		/// </summary>
		public CUXTitleBarStyle CUXTitleBarStyle
		{
			get
			{
				return _cuxTitleBar.CUXTitleBarStyle;
			}
			set
			{
				_cuxTitleBar.CUXTitleBarStyle = value;
			}
		}

		/// <summary>
		/// Sets/Gets whether or not to use the gradients in the Module style title bar
		/// </summary>
		public bool CUXModuleUseGradient
		{
			get
			{
				return _cuxTitleBar.CUXModuleUseGradient;
			}
			set
			{
				_cuxTitleBar.CUXModuleUseGradient = value;
			}
		}

		/// <summary>
		/// Sets/Gets the top gradient color of the title bar's gradient
		/// </summary>
		public Color CUXStyleTopGradientColor
		{
			get
			{
				return _cuxTitleBar.CUXStyleTopGradientColor;
			}
			set
			{
				_cuxTitleBar.CUXStyleTopGradientColor = value;
			}
		}

		/// <summary>
		/// Sets/Gets the bottom gradient color of the title bar's gradient
		/// </summary>
		public Color CUXStyleBottomGradientColor
		{
			get
			{
				return _cuxTitleBar.CUXStyleBottomGradientColor;
			}
			set
			{
				_cuxTitleBar.CUXStyleBottomGradientColor = value;
				// Only this color setter invalidates the form. The other color setters do not
				// repaint it here.
				this.Invalidate();
			}
		}

		/// <summary>
		/// Sets/Gets the top accent color of the title bar's bottom line
		/// </summary>
		public Color CUXStyleTopAccentColor
		{
			get
			{
				return _cuxTitleBar.CUXStyleTopAccentColor;
			}
			set
			{
				_cuxTitleBar.CUXStyleTopAccentColor = value;
			}
		}

		/// <summary>
		/// Sets/Gets the bottom accent color of the title bar's bottom line
		/// </summary>
		public Color CUXStyleBottomAccentColor
		{
			get
			{
				return _cuxTitleBar.CUXStyleBottomAccentColor;
			}
			set
			{
				_cuxTitleBar.CUXStyleBottomAccentColor = value;
			}
		}

		/// <summary>
		/// Sets/Gets the title bar fill color when not using the gradient
		/// </summary>
		public Color CUXStyleBackColor
		{
			get
			{
				return _cuxTitleBar.CUXStyleBackColor;
			}
			set
			{
				_cuxTitleBar.CUXStyleBackColor = value;
			}
		}

		/// <summary>
		/// Base form constructor.
		/// </summary>
		public CUXStyleForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Closes the dialog
		/// </summary>
		private void _cuxBar_DialogClose_ClickEvent(object sender, System.EventArgs e)
		{
			// Raised by the title bar's dialog close button, because ControlBox is off and the
			// form has no system close button.
			Close();
		}

		/// <summary>
		/// Control is added to the form so we have to restyle it - Simple huh?
		/// </summary>
		private void CUXStyleForm_ControlAdded(object sender, System.Windows.Forms.ControlEventArgs e)
		{
			// The handler is attached after the title bar is added, so the title bar itself is
			// never passed to the styler. The event fires only for controls added directly to the
			// form.
			if(CUXAutoStyle)
				CUXControlStyler.StyleControl(e.Control);
		}

		/// <summary>
		/// Allows double clicking the title bar to maximize the form
		/// </summary>
		private void _cuxBar_DoubleClick(object sender, System.EventArgs e)
		{
			// Double-clicking toggles between maximized and normal. A minimized form is maximized.
			if(WindowState == FormWindowState.Maximized)
				WindowState = FormWindowState.Normal;
			else
				WindowState = FormWindowState.Maximized;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CUXStyleForm));
			this._cuxTitleBar = new CUXStyleTitleBar();
			this.SuspendLayout();
			// 
			// _cuxTitleBar
			// 
			this._cuxTitleBar.CUXCaption = "CAPTION";
			this._cuxTitleBar.CUXDialogCloseButtonEnabled = true;
			this._cuxTitleBar.CUXModuleCloseButtonEnabled = true;
			this._cuxTitleBar.CUXModuleMaximizeButtonEnabled = true;
			this._cuxTitleBar.CUXModuleMinimizeButtonEnabled = true;
			this._cuxTitleBar.CUXModuleUseGradient = false;
			this._cuxTitleBar.CUXStyleBackColor = System.Drawing.Color.FromArgb(253, 245, 219);
			this._cuxTitleBar.CUXStyleBottomAccentColor = System.Drawing.Color.FromArgb(253, 243, 214);
			this._cuxTitleBar.CUXStyleBottomGradientColor = System.Drawing.Color.FromArgb(252, 237, 194);
			this._cuxTitleBar.CUXStyleDialogHeight = Ixritra.PM.CUXStyling.CUXDialogHeight.DialogShort;
			this._cuxTitleBar.CUXStyleTopAccentColor = System.Drawing.Color.FromArgb(246, 195, 49);
			this._cuxTitleBar.CUXStyleTopGradientColor = System.Drawing.Color.FromArgb(254, 246, 224);
			this._cuxTitleBar.CUXTitleBarStyle = Ixritra.PM.CUXStyling.CUXTitleBarStyle.DialogStyle;
			resources.ApplyResources(this._cuxTitleBar, "_cuxTitleBar");
			this._cuxTitleBar.Name = "_cuxTitleBar";
			this._cuxTitleBar.DoubleClick += new System.EventHandler(this._cuxBar_DoubleClick);
			this._cuxTitleBar.DialogClose_ClickEvent += new System.EventHandler(this._cuxBar_DialogClose_ClickEvent);
			// 
			// CUXStyleForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ControlBox = false;
			this.Controls.Add(this._cuxTitleBar);
			this.Name = "CUXStyleForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.CUXStyleForm_ControlAdded);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
