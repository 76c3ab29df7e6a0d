/*
 * A read-only user control that shows XML as coloured RTF in a docked RichTextBox. Both
 * SetXmlDocument overloads have the Document build RTF and then assign it to the box. The colour
 * and indent properties write straight into the Document's FormatStore and indentTags, and the RTF
 * is rebuilt only inside SetXmlDocument, so changes show from the next call on. A context menu
 * item copies the selection.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;
using EltaNor.XMLViewer.Document;

namespace EltaNor.XMLViewer
{
	public class XMLViewer : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Created in the constructor after InitializeComponent; holds the format settings and the
		/// last generated RTF.
		/// </summary>
		private Document.Document document;
		private RichTextBox richTextBox;
		private ContextMenu contextMenu1;
		private MenuItem menuItem1;
		private System.ComponentModel.Container components = null;
		
        [Category("Appearance")]
        [Description("Specifies the attribute color.")]
		public Color ColorAttribute
		{
			get	{ return document.formatStore.Attribute; }
			set	{ document.formatStore.Attribute = value; }
		}						
		
        [Category("Appearance")]
        [Description("Specifies the attribute text color.")]
		public Color ColorAttributeText
		{
			get	{ return document.formatStore.AttributeText; }
			set	{ document.formatStore.AttributeText = value; }
		}												

	    [Category("Appearance")]
        [Description("Specifies the symbol color.")]
		public Color ColorSymbol
		{
			get	{ return document.formatStore.Symbol; }
			set	{ document.formatStore.Symbol = value; }
		}

    	[Category("Appearance")]
        [Description("Specifies the tag color.")]
		public Color ColorTag
		{
			get	{ return document.formatStore.Tag; }
			set { document.formatStore.Tag = value; }
		}

	    [Category("Appearance")]
        [Description("Specifies the tag text color.")]
	    public Color ColorTagText
		{
			get	{  return document.formatStore.TagText; }
			set	{ document.formatStore.TagText = value; }
		}

        [Category("Appearance")]
        [Description("Specifies the comment color.")]
	    public Color ColorComment
		{
			get	{ return document.formatStore.Comment; }
			set	{ document.formatStore.Comment = value; }
		}

		[Category("Appearance")]
        [Description("Specifies the cdata section color.")]
		public Color ColorCdata
		{
			get	{ return document.formatStore.Cdata; }
			set { document.formatStore.Cdata = value; }
		}
		
		[Category("Appearance")]
        [Description("Indent tags.")]
		public bool IndetTags
		{
			// Takes effect on the next SetXmlDocument call, when the RTF is rebuilt.
			get	{ return document.indentTags; }
			set	{ document.indentTags = value; }
		}						

		public XMLViewer()
		{
			InitializeComponent();
			document = new EltaNor.XMLViewer.Document.Document();
		}
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.richTextBox = new System.Windows.Forms.RichTextBox();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // richTextBox
            // 
            this.richTextBox.ContextMenu = this.contextMenu1;
            this.richTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox.Location = new System.Drawing.Point(0, 0);
            this.richTextBox.Name = "richTextBox";
            this.richTextBox.ReadOnly = true;
            this.richTextBox.Size = new System.Drawing.Size(200, 216);
            this.richTextBox.TabIndex = 0;
            this.richTextBox.Text = "";
            this.richTextBox.WordWrap = false;
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.Text = "Copy";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // XMLViewer
            // 
            this.Controls.Add(this.richTextBox);
            this.Name = "XMLViewer";
            this.Size = new System.Drawing.Size(200, 216);
            this.ResumeLayout(false);

		}
		#endregion

		public void SetXmlDocument(XmlDocument xmlDocument)
		{
			document.SetXmlDocument(xmlDocument);
			// Replaces the box's whole content with the newly built RTF.
			richTextBox.Rtf = document.XmlRtfDocument;
		}
		
		public void SetXmlDocument(string xmlDefinition)
		{
			XmlDocument doc = new XmlDocument();

            // because '{' and '}' are used on Rtf tags they must be translated on Rtf 
            // syntaxwithin internal string.
            xmlDefinition = xmlDefinition.Replace("\\", "\\\\");
            // Backslashes are doubled before braces are escaped. Otherwise the backslashes just
            // added would be doubled too, turning '{' into "\\\\{" instead of "\\{".
            xmlDefinition = xmlDefinition.Replace("{", "\\{");
            xmlDefinition = xmlDefinition.Replace("}", "\\}");
            
            // Escaping happens before parsing, so the added backslashes become part of the text
            // and attribute values in the DOM, and reach the RTF as \\, \{ and \}.
            doc.LoadXml(xmlDefinition);
			document.SetXmlDocument(doc);
			richTextBox.Rtf = document.XmlRtfDocument;
		}

		private void menuItem1_Click(object sender, EventArgs e)
		{
			// Copies the current selection of the read-only box to the clipboard.
			richTextBox.Copy();
		}
	}
}
