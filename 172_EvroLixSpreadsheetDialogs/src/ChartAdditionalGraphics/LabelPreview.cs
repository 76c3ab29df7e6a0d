using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.ChartDrawingObjects;
using EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.Model;
using EvroLix.Forms.Colors;
using Label = EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.ChartDrawingObjects.Label;

namespace EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics
{
	/// <summary>
	/// Preview-Windows Steuerelement. Zeigt die Benutzerdefinierten Einstellungen an.
	/// </summary>
	public partial class LabelPreview : System.Windows.Forms.UserControl
	{
		private Brush _bacgroundBrush;
		private Label _label;
		private LabelInfo _labelInfo;
		private IColorTable _colorTable = ColorTable.Empty;

		/// <summary>
		/// Erzeugt eine neue Standardinstanz der <see cref="LabelPreview">LabelPreview-Klasse</see>.
		/// </summary>
		public LabelPreview()
		{
			//
			// Erforderlich für die Unterstützung des Windows Form-Designers
			//
			InitializeComponent();

			Initialize();
		}

		/// <summary>
		/// Erzeugt eine neue Instanz der <see cref="LabelPreview">LabelPreview-Klasse</see>
		/// mit der angegebenen Containerinstanz.
		/// </summary>
		/// <param name="container"></param>
		public LabelPreview(IContainer container)
		{
			///
			/// Erforderlich für die Unterstützung des Windows Form-Designers
			///
			container.Add(this);

			InitializeComponent();

			Initialize();
		}

		/// <summary>
		/// Stellt den <see cref="IColorTable"/> ein, der zur Lokalisierung von Farben des Lagendiagramms verwendet werden soll.
		/// </summary>
		/// <param name="colorTable"></param>
		public void SetColorTable(IColorTable colorTable)
		{
			// Null falls back to ColorTable.Empty, so GetColorTable never returns null.
			if (colorTable != null)
			{
				this._colorTable = colorTable;
			}
			else
			{
				this._colorTable = ColorTable.Empty;
			}
		}

		/// <summary>
		/// Gibt den <see cref="IColorTable"/> zurück, den das Lagendiagramm verwendet, um auf lokalisierte Farben zuzugreifen. 
		/// </summary>
		/// <returns></returns>
		public IColorTable GetColorTable()
		{
			return this._colorTable;
		}

		/// <summary>
		/// Entsorgt nicht verwaltete Ressourcen, die vom <see cref="LabelPreview"/> verwendet werden, und optional auch verwaltete Ressourcen.
		/// </summary>
		/// <param name="disposing">true, um sowohl verwaltete als auch nicht verwaltete Ressourcen freizugeben, false, um nur nicht verwaltete Ressourcen freizugeben.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Detach before disposing, so the info no longer holds this control through its
				// handler.
				UnbindEvents();
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Properties

		/// <summary>
		/// Set/Get die angezeigte Bezeichnungsinfo
		/// </summary>
		public LabelInfo LabelInfo
		{
			get
			{
				return _labelInfo;
			}
			set
			{
				if (_labelInfo != null && value != _labelInfo)
				{
					// Detach from the previous info so its changes no longer repaint this preview.
					_labelInfo.Changed -= new ChangedHandler(_label_Changed);
				}
				Invalidate();

				if ((value != _labelInfo) && (value is LabelInfo))
				{
					_labelInfo = value;
					_labelInfo.Changed += new ChangedHandler(_label_Changed);
					// The label takes the colour table current at this moment. A later
					// SetColorTable only stores the table and does not reach an existing label.
					_label = new Label(_labelInfo, _colorTable);
					// Centre of the control in integer pixels: 200×100 gives (100, 50), and odd
					// sizes round down, so 201 wide also gives x = 100.
					_label.Loacation = new Point(Bounds.Width / 2, Bounds.Height / 2);
				}

			}
		}

		/// <summary>
		/// Set/Get the displayed Text
		/// </summary>
		[Browsable(true), Description("The displayed Text")]
		public override string Text
		{
			get
			{
				if (_label != null)
				{
					return _label.Text;
				}
				else
				{
					return string.Empty;
				}
			}
			set
			{
				if (_label != null)
				{
					_label.Text = value;
				}
			}
		}

		#endregion Properties

		#region Private Methods

		/// <summary>
		/// Erstellt eine neue <see cref="Label"/>-Instanz. Diese wird im preview Fenster angezeigt.
		/// </summary>
		private void Initialize()
		{
			// Together these make OnPaint do all drawing into a buffer, with no separate
			// background erase, so redraws on every Changed event do not flicker.
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
			
			_bacgroundBrush = new SolidBrush(BackColor);
			// Placeholder label with empty info, so OnSizeChanged, Text and OnPaint have a label
			// before LabelInfo is ever set. The colour table here is still ColorTable.Empty.
			_label = new Label(new LabelInfo(null), _colorTable);
		}

		/// <summary>
		/// <see cref="Label"/>-Instanz wird im preview Fenster angezeigt.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			// OnPaint paints its own background because all painting happens in WM_PAINT.
			e.Graphics.FillRectangle(_bacgroundBrush, e.ClipRectangle);

			//Label wird gezeichnet.
			if (_label == null)
			{
				return;
			}

			DrawingObjects.DrawLabel(e.Graphics, _label);
		}

		/// <summary>
		/// Hintergrundfarbe des preview Fensters wird gesetzt.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged(e);
			// The brush is built from the colour at creation, so it is rebuilt here or the old
			// colour would keep being painted.
			_bacgroundBrush = new SolidBrush(BackColor);
		}

		/// <summary>
		/// Ausrichtung des Labels wird gesetzt.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			_label.Loacation = new Point(Bounds.Width / 2, Bounds.Height / 2);
		}

		/// <summary>
		///  Zeichnet die Vorschau neuf, bei änderungn der Eigenschaften.
		/// </summary>
		/// <param name="sender"></param>
		private void _label_Changed(object sender)
		{
			Invalidate();
		}

		/// <summary>
		/// Löst den Handle von der Änderungsbehandlung.
		/// </summary>
		public void UnbindEvents()
		{
			if (_labelInfo != null)
			{
				_labelInfo.Changed -= new ChangedHandler(_label_Changed);
			}
		}

		#endregion Private Methods

	}
}
