using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EvroLix.Forms.Chart.Interfaces.Interiors;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;
using EvroLix.Forms.Colors;
using EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics;
using EvroLix.SpreadsheetDialogs.Properties;

namespace EvroLix.SpreadsheetDialogs.ChartForms
{
	/// <summary>
	/// Control to display the settings for the fill.
	/// </summary>
	public class FillSettings : UserControl
	{
		#region fields
		/// <summary>
		/// Settings control for solid colored interiors.
		/// </summary>
		private SolidSettings _solidSettings = null;
		/// <summary>
		/// Settings control for picture interiors.
		/// </summary>
		private ImageSettings _imageSettings = null;
		/// <summary>
		/// Settings control for gradient interiors.
		/// </summary>
		private Gradient _gradientSettings = null;
		/// <summary>
		/// Settings control for pattern interiors.
		/// </summary>
		private PatternSettings _paternSettings = null;
		/// <summary>
		/// Settings control for automatic interiors.
		/// </summary>
		private AutomaticSettings _automaticSettings = null;
		/// <summary>
		/// Interior of the settings.
		/// </summary>
		private IInteriorDefinition _interior;
		#endregion

		#region constuction
		/// <summary>
		/// Initializes a new instance of the <see cref="FillSettings"/> class.
		/// </summary>
		public FillSettings()
		{
			InitializeComponent();
		}
		#endregion

		#region methods
		/// <summary>
		/// Shows the settings control by interior definition type.
		/// </summary>
		/// <param name="type">Type of the interior definition.</param>
		private void ShowControl(InteriorDefinitionType type)
		{
			// Hiding every child first keeps at most one settings control visible, and a type not
			// listed below leaves the panel empty.
			this.HideAllControls();
			switch (type)
			{
				case InteriorDefinitionType.Automatic:
					this.ShowAutomaticSettings();
					break;
				case InteriorDefinitionType.Solid:
					this.ShowSolidSettings();
					break;
				case InteriorDefinitionType.Image:
					this.ShowImageSettings();
					break;
				case InteriorDefinitionType.Gradient:
					this.ShowGradientSettings();
					break;
				case InteriorDefinitionType.Pattern:
					this.ShowPatternSettings();
					break;
			}
		}
		#endregion

		#region properties
		/// <summary>
		/// Gets or sets the interior.
		/// </summary>
		/// <value>The interior.</value>
		public IInteriorDefinition Interior
		{
			set
			{
				// A null value is ignored, so the previous interior and the visible settings
				// control stay in place.
				if (value != null)
				{
					_interior = value;
					// _interior must be stored before ShowControl, since the Show method it calls
					// casts _interior to its control's interior type.
					ShowControl(value.InteriorDefinitionType);
				}
			}
		}
		/// <summary>
		/// Packing of available colors for selecting by the user.
		/// </summary>
		IColorTable _colorTable = EvroLix.Forms.Colors.ColorTable.Empty;
		/// <summary>
		/// Gets or sets the color table of this dialog.
		/// </summary>
		/// <value>The color table.</value>
		public IColorTable ColorTable
		{
			get
			{
				return _colorTable;
			}
			set
			{
				_colorTable = value;
			}
		}
		#endregion

		#region event methods
		private void gradientSettings_GradientTypeChanged(object sender, PainterEventArgs e)
		{
			if (this.GradientTypeChanged != null)
			{
				// Re-raised with this control as sender, so listeners see FillSettings rather than
				// the inner gradient control.
				this.GradientTypeChanged(this, e);
			}
		}
		#endregion

		#region events
		/// <summary>
		/// This Event is raised, whenever the selected gradienttype is Changed
		/// </summary>
		public event GradientTypeChangedEventHandler GradientTypeChanged;
		#endregion

		#region showSettings
		/// <summary>
		/// Shows the settings for filling a solid color interior.
		/// </summary>
		public void ShowSolidSettings()
		{
			// Each settings control is created and docked once, on first use, and is then reused
			// by toggling Visible.
			if (_solidSettings == null)
			{
				_solidSettings = new SolidSettings();
				_solidSettings.Dock = DockStyle.Fill;
				this.pnlFillSettings.Controls.Add(_solidSettings);
			}
			_solidSettings.Visible = true;
			// The color table is handed over on every show, so a table set after creation still
			// reaches the control.
			_solidSettings.ColorTable = _colorTable;
			// Throws InvalidCastException if _interior is not an ISolidColorInterior. The same
			// holds for each Show method and its interior type, so callers of these public methods
			// must have set a matching Interior first.
			_solidSettings.SolidColorInterior = (ISolidColorInterior)_interior;
		}
		/// <summary>
		/// Shows the settings for filling a image interior.
		/// </summary>
		public void ShowImageSettings()
		{
			if (_imageSettings == null)
			{
				_imageSettings = new ImageSettings();
				_imageSettings.Dock = DockStyle.Fill;
				this.pnlFillSettings.Controls.Add(_imageSettings);
			}
			_imageSettings.Visible = true;
			_imageSettings.ColorTable = _colorTable;
			_imageSettings.PictureInterior = (IPictureTextureInterior)_interior;
		}
		/// <summary>
		/// Initialized the interiorDescriptorFactory.
		/// </summary>
		private IInteriorFactory _interiorFactory;
		/// <summary>
		/// Gets or sets the interiorDescriptorFactory.
		/// </summary>
		/// <value>The Interior descriptor factory.</value>
		public IInteriorFactory Factory
		{
			get { return _interiorFactory; }
			set { _interiorFactory = value; }
		}
		/// <summary>
		/// Shows the settings for filling a gradient interior.
		/// </summary>
		public void ShowGradientSettings()
		{
			if (_gradientSettings == null)
			{
				_gradientSettings = new Gradient();
				// Factory is read only when the gradient control is first created. A Factory
				// assigned after that does not reach it.
				_gradientSettings.Factory = _interiorFactory;
				_gradientSettings.Dock = DockStyle.Fill;
				// Subscribed only at creation, so each gradient type change is forwarded once, not
				// once per show.
				_gradientSettings.GradientTypeChanged += new GradientTypeChangedEventHandler(gradientSettings_GradientTypeChanged);
				this.pnlFillSettings.Controls.Add(_gradientSettings);
			}
			_gradientSettings.Visible = true;
			_gradientSettings.ColorTable = this._colorTable;
			_gradientSettings.GradientInterior = (IGradientInterior)_interior;
		}
		/// <summary>
		/// Shows the settings for filling a pattern interior.
		/// </summary>
		public void ShowPatternSettings()
		{
			if (_paternSettings == null)
			{
				_paternSettings = new PatternSettings();
				_paternSettings.Dock = DockStyle.Fill;
				this.pnlFillSettings.Controls.Add(_paternSettings);
			}
			_paternSettings.Visible = true;
			_paternSettings.ColorTable = _colorTable;
			_paternSettings.PatternInterior = (IPatternInterior)_interior;
		}
		/// <summary>
		/// Shows the settings for filling an automatic interior.
		/// </summary>
		public void ShowAutomaticSettings()
		{
			if (_automaticSettings == null)
			{
				_automaticSettings = new AutomaticSettings();
				_automaticSettings.Dock = DockStyle.Fill;
				this.pnlFillSettings.Controls.Add(_automaticSettings);
			}
			_automaticSettings.Visible = true;
			_automaticSettings.ColorTable = _colorTable;
			_automaticSettings.AutomaticInterior = (IAutomaticInterior)_interior;
		}
		#endregion

		#region helpers
		/// <summary>
		/// Hides all controls.
		/// </summary>
		private void HideAllControls()
		{
			foreach (Control control in this.pnlFillSettings.Controls)
			{
                // Hidden controls are not removed, so their state and event subscriptions survive
                // switching between fill types.
                if (control != null && control.Visible)
                {
                    control.Visible = false;
                }
			}
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;
		private GroupBox grpBoxFillSettings;
		private Panel pnlFillSettings;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FillSettings));
			this.grpBoxFillSettings = new GroupBox();
			this.pnlFillSettings = new Panel();
			this.grpBoxFillSettings.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpBoxFillSettings
			// 
			this.grpBoxFillSettings.Controls.Add(this.pnlFillSettings);
			resources.ApplyResources(this.grpBoxFillSettings, "grpBoxFillSettings");
			this.grpBoxFillSettings.Name = "grpBoxFillSettings";
			this.grpBoxFillSettings.TabStop = false;
			// 
			// pnlFillSettings
			// 
			resources.ApplyResources(this.pnlFillSettings, "pnlFillSettings");
			this.pnlFillSettings.Name = "pnlFillSettings";
			// 
			// FillSettingsControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.grpBoxFillSettings);
			this.Name = "FillSettingsControl";
			this.grpBoxFillSettings.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
