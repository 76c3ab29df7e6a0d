/*
 * Shows a palette of colors in an 8 by 8 grid of panels next to a color editor. Selecting a panel
 * loads its color into the editor, and a color chosen in the editor is written back to the current
 * panel. The palette can be exported to an XML file of #RRGGBB entries. It can be imported from
 * that same format or from the color settings in a spreadsheet workbook's XML, or reset to a list
 * passed to the constructor. In eyedropper mode the dialog captures the mouse, and the next click
 * anywhere on screen reads that pixel through GDI, applies it to the current panel and the editor,
 * and copies it to the clipboard. Pressing Escape leaves that mode without sampling.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;
using System.IO;
using System.Text;
using EltaNor.Common;
using EltaNor.Controls;
using EvroLix.SpreadsheetDialogs.Resources;

namespace EvroLix.SpreadsheetDialogs.ColorDialog
{
	public class ColorDlg : System.Windows.Forms.Form
	{
        /// <summary>
        /// Windows message number for a key press, compared in ProcessCmdKey so that only an Escape
        /// key-down ends picker mode.
        /// </summary>
        private const int WM_KEYDOWN = 0x100;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private ColorPanelControl colorPanelControl;
        private System.Windows.Forms.Button buttonExport;
        private System.Windows.Forms.Button buttonImport;
        private System.Windows.Forms.Button buttonDefault;
		private System.Windows.Forms.Label label1;		
		private CustomColorEditor colorEditor;
		private System.ComponentModel.Container _components = null;

        /// <summary>
        /// Maps a spreadsheet palette index 0–55 to a panel slot in this dialog; FillExcelColors
        /// fills it once in the constructor, before any import can run.
        /// </summary>
        private int[] ExcelColorShift;
        private System.Windows.Forms.RadioButton radioColorPicker;
        /// <summary>
        /// Palette restored by the Default button; when the constructor receives null, that button
        /// is disabled instead.
        /// </summary>
        private ArrayList defaultColors;
        /// <summary>
        /// Cursor that was current when picker mode started, put back when the mode ends by a click
        /// or by Escape.
        /// </summary>
        private Cursor _backupCursor;
        private System.Windows.Forms.ToolTip _toolTip;
		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Eyedropper cursor loaded from the embedded resource, or the cross cursor if loading it
        /// fails.
        /// </summary>
        private Cursor _pickerCursor;
		
        /// <summary>
        /// GetDC, GetPixel and ReleaseDC are used together in GetPixelColor to read a single pixel
        /// from the whole screen.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetDC(IntPtr hwnd);
        
        [DllImport("gdi32.dll")]
        private static extern uint GetPixel(IntPtr hdc, int x, int y);

        [DllImport("user32.dll")]
        private static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);
        
        public ColorDlg(ArrayList defaultColors)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Paints double-buffered and entirely within WM_PAINT, so redraws of the palette do
            // not flicker.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer, true);
            // These two handlers keep panel and editor in step: editor choices go to the current
            // panel, and a panel change loads its color into the editor.
            this.colorEditor.ColorChosen += new CustomColorEditor.ColorDelegate(this.ColorChanged);
			this.colorPanelControl.colorPanelChanged += new ColorPanelControl.ColorPanelDelegate( this.ColorPanelChanged);
			this.colorPanelControl.setCurrentPanel( 0 );
            // Must run before any import, because GetDefaultColorsFromExcel places every color
            // through ExcelColorShift.
            this.FillExcelColors();
            this.defaultColors = defaultColors;
            if (defaultColors == null)
            {
                this.buttonDefault.Enabled = false;
            }
            // The eyedropper radio button starts picker mode when clicked; OnMouseDown or Escape
            // turns it off again.
            this.radioColorPicker.Image = ImageManager.Singleton.GetImage(EltaNor.Common.Images.Eyedropper);
            InitializeColorPickerCursor();
            //Apply the new Tooltip
            this._toolTip.SetToolTip(this.radioColorPicker, Strings.ColorDialog_PickColor);
		}
        private void InitializeColorPickerCursor()
        {
            // Any exception while loading the embedded cursor falls through to the catch, which
            // uses the cross cursor.
            try
            {
                Stream cursorStream = Assembly.GetExecutingAssembly().GetManifestResourceStream( "EvroLix.SpreadsheetDialogs.Resources.ColorPicker.cur" );
                this._pickerCursor = new Cursor(cursorStream);
            }
            catch (Exception)
            {
                if (this._pickerCursor == null)
                {
                    this._pickerCursor = Cursors.Cross;
                }
            }
        }
        /// <summary>
        /// Handler for the editor's ColorChosen event, also called by the picker; it writes the
        /// color into whichever panel is current.
        /// </summary>
        public void ColorChanged(Color c)
		{
			this.colorPanelControl.CurrentPanel.Color = c;
		}

        /// <summary>
        /// Builds the 56-entry map used by ExcelIndexToOvIndex; every slot 0–55 appears exactly
        /// once, so each spreadsheet index gets its own panel slot, e.g. index 1 goes to slot 39
        /// and index 52 to slot 1.
        /// </summary>
        protected void FillExcelColors()
        {
            this.ExcelColorShift = new int[56];
            this.ExcelColorShift[ 0 ] = 0;
            this.ExcelColorShift[ 1 ] = 39;
            this.ExcelColorShift[ 2 ] = 16;
            this.ExcelColorShift[ 3 ] = 27;
            this.ExcelColorShift[ 4 ] = 13;
            this.ExcelColorShift[ 5 ] = 26;
            this.ExcelColorShift[ 6 ] = 24;
            this.ExcelColorShift[ 7 ] = 28;
            this.ExcelColorShift[ 8 ] = 8;
            this.ExcelColorShift[ 9 ] = 11;
            this.ExcelColorShift[ 10 ] = 5;
            this.ExcelColorShift[ 11 ] = 10;
            this.ExcelColorShift[ 12 ] = 22;
            this.ExcelColorShift[ 13 ] = 12;
            this.ExcelColorShift[ 14 ] = 31;
            this.ExcelColorShift[ 15 ] = 15;
            this.ExcelColorShift[ 16 ] = 40;
            this.ExcelColorShift[ 17 ] = 41;
            this.ExcelColorShift[ 18 ] = 42;
            this.ExcelColorShift[ 19 ] = 43;
            this.ExcelColorShift[ 20 ] = 44;
            this.ExcelColorShift[ 21 ] = 45;
            this.ExcelColorShift[ 22 ] = 46;
            this.ExcelColorShift[ 23 ] = 47;
            this.ExcelColorShift[ 24 ] = 48;
            this.ExcelColorShift[ 25 ] = 49;
            this.ExcelColorShift[ 26 ] = 50;
            this.ExcelColorShift[ 27 ] = 51;
            this.ExcelColorShift[ 28 ] = 52;
            this.ExcelColorShift[ 29 ] = 53;
            this.ExcelColorShift[ 30 ] = 54;
            this.ExcelColorShift[ 31 ] = 55;
            this.ExcelColorShift[ 32 ] = 29;
            this.ExcelColorShift[ 33 ] = 36;
            this.ExcelColorShift[ 34 ] = 35;
            this.ExcelColorShift[ 35 ] = 34;
            this.ExcelColorShift[ 36 ] = 37;
            this.ExcelColorShift[ 37 ] = 32;
            this.ExcelColorShift[ 38 ] = 38;
            this.ExcelColorShift[ 39 ] = 33;
            this.ExcelColorShift[ 40 ] = 21;
            this.ExcelColorShift[ 41 ] = 20;
            this.ExcelColorShift[ 42 ] = 18;
            this.ExcelColorShift[ 43 ] = 25;
            this.ExcelColorShift[ 44 ] = 17;
            this.ExcelColorShift[ 45 ] = 9;
            this.ExcelColorShift[ 46 ] = 14;
            this.ExcelColorShift[ 47 ] = 23;
            this.ExcelColorShift[ 48 ] = 4;
            this.ExcelColorShift[ 49 ] = 19;
            this.ExcelColorShift[ 50 ] = 3;
            this.ExcelColorShift[ 51 ] = 2;
            this.ExcelColorShift[ 52 ] = 1;
            this.ExcelColorShift[ 53 ] = 30;
            this.ExcelColorShift[ 54 ] = 6;
            this.ExcelColorShift[ 55 ] = 7;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( this._components != null )
					this._components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColorDlg));
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonExport = new System.Windows.Forms.Button();
            this.buttonImport = new System.Windows.Forms.Button();
            this.buttonDefault = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.radioColorPicker = new System.Windows.Forms.RadioButton();
            this._toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.colorPanelControl = new ColorPanelControl();
            this.colorEditor = new CustomColorEditor();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            // 
            // buttonExport
            // 
            resources.ApplyResources(this.buttonExport, "buttonExport");
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // buttonImport
            // 
            resources.ApplyResources(this.buttonImport, "buttonImport");
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // buttonDefault
            // 
            resources.ApplyResources(this.buttonDefault, "buttonDefault");
            this.buttonDefault.Name = "buttonDefault";
            this.buttonDefault.Click += new System.EventHandler(this.buttonDefault_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.Name = "label1";
            // 
            // radioColorPicker
            // 
            resources.ApplyResources(this.radioColorPicker, "radioColorPicker");
            this.radioColorPicker.Name = "radioColorPicker";
            this.radioColorPicker.TabStop = true;
            this.radioColorPicker.UseVisualStyleBackColor = true;
            this.radioColorPicker.Click += new System.EventHandler(this.OnRadioPickColorClick);
            // 
            // colorPanelControl
            // 
            this.colorPanelControl.Colors = ((System.Collections.ArrayList)(resources.GetObject("colorPanelControl.Colors")));
            this.colorPanelControl.DistancePercent = 20;
            resources.ApplyResources(this.colorPanelControl, "colorPanelControl");
            this.colorPanelControl.Name = "colorPanelControl";
            this.colorPanelControl.ReadOnly = false;
            this.colorPanelControl.TabStop = false;
            this.colorPanelControl.x_count = 8;
            this.colorPanelControl.x_pos = 0;
            this.colorPanelControl.y_count = 8;
            this.colorPanelControl.y_pos = 0;
            // 
            // colorEditor
            // 
            this.colorEditor.Color = System.Drawing.Color.Empty;
            resources.ApplyResources(this.colorEditor, "colorEditor");
            this.colorEditor.Name = "colorEditor";
            // 
            // ColorDlg
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.radioColorPicker);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonImport);
            this.Controls.Add(this.buttonDefault);
            this.Controls.Add(this.buttonExport);
            this.Controls.Add(this.colorPanelControl);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.colorEditor);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColorDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Handler for the panel control's change event; loads the newly current panel's color into
		/// the editor.
		/// </summary>
		private void ColorPanelChanged(ColorPanel c)
		{
			this.colorEditor.SetColor( c.Color );
		}

        //**********************************XML_Export*************************************
        public bool XMLExport(string fileName)
        {
            // Writes a Colors root holding one Color element per palette entry, in panel order,
            // each with an RGB child of the form #RRGGBB. Alpha is dropped, so Color.FromArgb(128,
            // 255, 128, 0) is written as #FF8000. Write errors are thrown to the caller rather
            // than reported as false.
            XmlTextWriter textWriter = new XmlTextWriter(fileName, Encoding.UTF8);
            textWriter.Formatting = Formatting.Indented;
            textWriter.Indentation = 4;
            textWriter.WriteStartDocument(true);
            // Goes through the Colors property, so the export works on a copy of the panel list.
            ArrayList colors = this.Colors;
            textWriter.WriteStartElement("Colors");
            foreach (Color c in colors)
            {
                textWriter.WriteStartElement("Color");

                // X2 gives two uppercase hex digits, e.g. R=10 becomes 0A; this is the exact
                // layout that XMLImport parses back.
                string hexLine = '#' + 
                    c.R.ToString("X2") + 
                    c.G.ToString("X2") + 
                    c.B.ToString("X2");

                textWriter.WriteElementString("RGB", hexLine);

                textWriter.WriteEndElement();
            }
            textWriter.WriteEndElement();
            textWriter.Close();
            return true;
        }

        /// <summary>
        /// Export uses the same filter and .xml default as import; if the file dialog is cancelled,
        /// nothing is written.
        /// </summary>
        private void buttonExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*";
            dlg.FilterIndex = 1;
            dlg.DefaultExt = ".xml";
            if (dlg.ShowDialog() == DialogResult.OK)
                XMLExport(dlg.FileName);
        }

        /// <summary>
        /// Replaces the whole palette with the list that was given to the constructor.
        /// </summary>
        private void buttonDefault_Click(object sender, EventArgs e)
        {
            if (defaultColors != null)
            {
                this.Colors = defaultColors;
            }
        }

        /// <summary>
        /// Returns the panel slot for a spreadsheet index; any index outside 0–55 gives 56, one of
        /// the spare slots past the mapped range in the 64-entry palette.
        /// </summary>
        protected int ExcelIndexToOvIndex(int excelindex)
        {
            if (excelindex < 0 || excelindex > 55)
                return 56;

            return this.ExcelColorShift[excelindex];
        }

        /// <summary>
        /// Builds the 64-slot starting palette for a workbook import. The 56 standard colors below
        /// are each placed at ExcelIndexToOvIndex of their list position, then slots 56–63 are
        /// filled with white. Because the map uses each slot once, every slot 0–55 is written
        /// exactly once, and colors read from the workbook later overwrite entries by index.
        /// </summary>
        protected ArrayList GetDefaultColorsFromExcel()
        {
            Color[] c = new Color[ 64 ];

            // i counts list positions; after the 56 assignments below it is 56, which is where the
            // white-fill loop picks up.
            int i = 0;
            Color cl;

            cl = Color.FromArgb(255, 0, 0, 0);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 255, 255, 255);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 255, 0, 0);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 0, 255, 0);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 0, 0, 255);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 255, 255, 0);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 255, 0, 255);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 0, 255, 255);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 128, 0, 0);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 0, 128, 0);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 0, 0, 128);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 128, 128, 0);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 128, 0, 128);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 0, 128, 128);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 192, 192, 192);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 128, 128, 128);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 153, 153, 255);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 153, 51, 102);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 255, 255, 204);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 204, 255, 255);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 102, 0, 102);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 255, 128, 128);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 0, 102, 204);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 204, 204, 255);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 0, 0, 128);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 255, 0, 255);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 255, 255, 0);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 0, 255, 255);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 128, 0, 128);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 128, 0, 0);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 0, 128, 128);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 0, 0, 255);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 0, 204, 255);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 204, 255, 255);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 204, 255, 204);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 255, 255, 153);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 153, 204, 255);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 255, 153, 204);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 204, 153, 255);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 255, 204, 153);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 51, 102, 255);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 51, 204, 204);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 153, 204, 0);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 255, 204, 0);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 255, 153, 0);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 255, 102, 0);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 102, 102, 153);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 150, 150, 150);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 0, 51, 102);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 51, 153, 102);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 0, 51, 0);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 51, 51, 0);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 153, 51, 0);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 153, 51, 102);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 51, 51, 153);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            cl = Color.FromArgb(255, 51, 51, 51);
            c[this.ExcelIndexToOvIndex(i++)] = cl;

            // Fills the slots past the mapped range, from 56 through 63.
            for (; i < 64; i++)
            {
                cl = Color.FromArgb(255, 255, 255, 255);
                c[i] = cl;
            }

            return new ArrayList(c);
        }

        public bool XMLImport(string fileName)
        {
            string tmpStr;
            string strr;
            ArrayList ExampleColors = new ArrayList();

            XmlDocument XmlDocument = new XmlDocument();
            // With no resolver, loading does not fetch external entities or DTDs that the file
            // refers to.
            XmlDocument.XmlResolver = null;
            XmlNodeReader reader = null;
            try
            {
                XmlDocument.Load(fileName);

                reader = new XmlNodeReader(XmlDocument);
                // Skips the declaration and whitespace to the root element, whose name selects the
                // format.
                reader.MoveToContent();
                //for excel
                if (reader.Name == "Workbook")
                {
                    // Workbook colors start from the standard palette, so an index the file leaves
                    // out keeps its default color.
                    ExampleColors = this.GetDefaultColorsFromExcel();

                    reader.ReadStartElement("Workbook");									//Workbook
                    // Skip moves past whole sibling elements until the wanted one is reached; if
                    // it never appears, the reader reaches EOF and the next ReadStartElement
                    // throws into the catch.
                    while (!reader.EOF && reader.Name != "OfficeDocumentSettings")
                        reader.Skip();
                    reader.ReadStartElement("OfficeDocumentSettings");					//OfficeDocumentSettings
                    while (!reader.EOF && reader.Name != "Colors")
                        reader.Skip();
                    reader.ReadStartElement("Colors");									//Colors
                    // Loops while the current element is Color; the first element with another
                    // name ends the list, and the Colors end tag is then expected.
                    while (reader.Name == "Color")
                    {
                        reader.ReadStartElement("Color");								//Color
                        // Each Color must hold Index before RGB; the index goes through the map,
                        // so Index 1 sets slot 39, and an index outside 0–55 lands in slot 56.
                        int index = Convert.ToInt32(reader.ReadElementString("Index"));
                        int mapIndex = this.ExcelIndexToOvIndex(index);

                        if (mapIndex != -1)
                        {
                            // Reads characters 1–6, leaving position 0 unread: #FF8000 gives
                            // R=255, G=128, B=0; a shorter string throws and the import fails.
                            tmpStr = reader.ReadElementString("RGB");
                            strr = "";
                            int k = 1;
                            strr += tmpStr[k++];
                            strr += tmpStr[k++];
                            int R = int.Parse(strr, System.Globalization.NumberStyles.HexNumber);
                            strr = "";
                            strr += tmpStr[k++];
                            strr += tmpStr[k++];
                            int G = int.Parse(strr, System.Globalization.NumberStyles.HexNumber);
                            strr = "";
                            strr += tmpStr[k++];
                            strr += tmpStr[k++];
                            int B = int.Parse(strr, System.Globalization.NumberStyles.HexNumber);
                            Color newcolor = Color.FromArgb(255, R, G, B);
                            ExampleColors[mapIndex] = newcolor;
                        }
                        // Only Index and RGB are consumed, so an extra child inside Color makes
                        // this end-tag read throw.
                        reader.ReadEndElement();										//Color
                    }
                    reader.ReadEndElement();											//Colors
                    reader.ReadEndElement();											//OfficeDocumentSettings
                }
                else if (reader.Name == "Colors")										//our internal format
                {
                    // Internal format written by XMLExport: colors are appended in file order, so
                    // the palette gets as many entries as the file has Color elements.
                    reader.ReadStartElement("Colors");									//Colors
                    while (reader.Name == "Color")
                    {
                        reader.ReadStartElement("Color");								//Color
                        tmpStr = reader.ReadElementString("RGB");
                        strr = "";
                        int j = 1;
                        strr += tmpStr[j++];
                        strr += tmpStr[j++];
                        int R = int.Parse(strr, System.Globalization.NumberStyles.HexNumber);
                        strr = "";
                        strr += tmpStr[j++];
                        strr += tmpStr[j++];
                        int G = int.Parse(strr, System.Globalization.NumberStyles.HexNumber);
                        strr = "";
                        strr += tmpStr[j++];
                        strr += tmpStr[j++];
                        int B = int.Parse(strr, System.Globalization.NumberStyles.HexNumber);
                        Color newcolor = Color.FromArgb(255, R, G, B);
                        ExampleColors.Add(newcolor);
                        reader.ReadEndElement();										//Color
                    }
                    reader.ReadEndElement();											//Colors
                }
            }
            catch (Exception)
            {
                if (reader != null)
                    reader.Close();
                return false;
            }
            // A root element that is neither Workbook nor Colors leaves the list empty, and that
            // empty list is still applied and true returned.
            reader.Close();
            this.Colors = ExampleColors;
            return true;
        }

        /// <summary>
        /// The result of XMLImport is not checked here, so a failed import leaves the palette
        /// unchanged with no message.
        /// </summary>
        private void buttonImport_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*";
                dlg.FilterIndex = 1;
                dlg.DefaultExt = ".xml";

                if (dlg.ShowDialog() == DialogResult.OK)
                    XMLImport(dlg.FileName);
            }
        }
        //*****************************************************************************

        //************************************PUBLIC***********************************

        public ArrayList Colors
		{
			// Returns a shallow copy of the panel's list, so callers can change the list without
			// altering the panels; Color is a struct, so the entries are copied as well.
			get
			{
				return this.colorPanelControl.Colors.Clone() as ArrayList;
			}
			// The setter hands the given list itself to the panel control.
			set
			{
				this.colorPanelControl.Colors = value;
			}
		}
        //*****************************************************************************

        //*************************COLOR_PICKER_CONTROL********************************
        private void OnRadioPickColorClick(object sender, EventArgs e)
        {
            // Capture routes the next mouse click to this form even when the pointer is outside
            // it, which lets the picker sample anywhere on screen.
            this.Capture = true;
            this._backupCursor = Cursor.Current;
            Cursor.Current = this._pickerCursor;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Acts only in picker mode: the mode is ended and the cursor restored before sampling,
            // then the color goes to the clipboard under its type name as the format, to the
            // current panel and to the editor.
            if ( this.radioColorPicker.Checked )
            {
                this.radioColorPicker.Checked = false;
                this.Capture = false;
                Cursor.Current = this._backupCursor;
                // Cursor.Position is in screen coordinates, which matches the screen device
                // context that GetPixelColor reads.
                Point coordinates = Cursor.Position;
                Color color = this.GetPixelColor(coordinates);
                Clipboard.SetData( color.GetType().ToString(), color );
                this.ColorChanged(color);
                this.colorEditor.SetColor(color);
            }
            base.OnMouseDown(e);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape during picker mode cancels it without sampling; returning true marks the key
            // as handled, so it does not go on to the CancelButton and close the dialog.
            if (msg.Msg == ColorDlg.WM_KEYDOWN && keyData == Keys.Escape
                && this.radioColorPicker.Checked)
            {
                this.radioColorPicker.Checked = false;
                this.Capture = false;
                Cursor.Current = this._backupCursor;
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// GetPixel returns a COLORREF laid out as 0x00BBGGRR, so red is the low byte: 0x0000FF80
        /// gives R=128, G=255, B=0.
        /// </summary>
        private Color GetPixelColor(Point position)
        {
            // A zero window handle gives the device context of the whole screen, released right
            // after the single read.
            IntPtr hdc = GetDC( IntPtr.Zero );
            uint pixel = GetPixel( hdc, position.X, position.Y );
            ReleaseDC(IntPtr.Zero, hdc);
            return Color.FromArgb( (int)(pixel & 0x000000FF),
                (int)(pixel & 0x0000FF00) >> 8, (int)( pixel & 0x00FF0000 ) >> 16 );
        }
    }
}
