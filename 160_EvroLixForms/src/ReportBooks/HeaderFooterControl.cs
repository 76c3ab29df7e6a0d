/*
 * An editor page for a report book's printed page header and footer, plus a global page numbering
 * switch. Initialize builds the controls and adds a small toolbar above each text box whose
 * drop-down inserts placeholder tokens. LoadContent copies header and footer text and separator
 * flags from ReportBook into the controls, and SaveContent writes them back under the same
 * condition. UpdateContent enables or disables the two edit groups, and ApplyMode hides page
 * numbering in single-report mode.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using QuateTo.Controls;
using QuateTo.Tools;
using EltaNor.Common;
using EltaNor.Controls;
using Resources_Strings = EvroLix.Forms.Resources.Strings;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;


namespace EvroLix.Forms.ReportBooks
{
	/// <summary>
	/// Header &amp; Footer
	/// </summary>
	internal class HeaderFooterControl : BaseControl
	{
		#region Fields

		/// <summary>
		/// Command values are stored as menu item tags and read back by casting the Tag in
		/// OnToolbarItemClicked; InsertItem names the drop-down button and has no case of its own
		/// there.
		/// </summary>
		private enum CommandIDs
		{
			InsertItem,
			InsertDate,
			InsertDate2,
			InsertTime,
			InsertName,
			InsertPage,
			InsertPageCount
		}

		private System.ComponentModel.IContainer components;
		private GroupBox groupH;
		private TextBox textHeader;
		private TextBox textFooter;
		private CheckBox checkHeaderSeparator;
		private CheckBox checkFooterSeparator;
		private GroupBox groupF;
		private GroupBox groupPageNumbers;
		private CheckBox checkGlobalPageNumbering;
		private ToolStrip toolbarH;
		private ToolStrip toolbarF;

		#endregion


		#region Construction/Destruction/Initialization

		/// <summary>
		/// Initializes a new instance of the <see cref="HeaderFooterControl"/> class.
		/// </summary>
		public HeaderFooterControl()
		{
			InitializeComponent();
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="HeaderFooterControl"/> class.
		/// </summary>
		public HeaderFooterControl( IApplicationConnection connection, ReportBookEditorMode mode )
			: base( connection, mode )
		{
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
				components.Dispose( );
			base.Dispose( disposing );
		}


		/// <summary>
		/// This constructor path builds its controls here rather than in the constructor, because
		/// the connection constructor does not call InitializeComponent.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();

			InitializeComponent();

			// Insert Item

			MenuBuilder builder = new MenuBuilder();
			// The header and footer toolbars get separate lists with identical items, because a
			// WinForms ToolStripItem can have only one owner.
			ArrayList details = builder.CreateContainer();
			builder.AddItem( Resources_Strings.PrintLayout_Menu_Date,				CommandIDs.InsertDate );
			builder.AddItem( Resources_Strings.PrintLayout_Menu_Date2,				CommandIDs.InsertDate2 );
			builder.AddItem( Resources_Strings.PrintLayout_Menu_Time,				CommandIDs.InsertTime );
			builder.AddItem( Resources_Strings.PrintLayout_Menu_Name,				CommandIDs.InsertName );
			builder.AddItem( Resources_Strings.PrintLayout_Menu_Page,				CommandIDs.InsertPage );
			builder.AddItem( Resources_Strings.PrintLayout_Menu_PageCount,			CommandIDs.InsertPageCount );

			ArrayList footer = builder.CreateContainer();
			builder.AddItem( Resources_Strings.PrintLayout_Menu_Date,				CommandIDs.InsertDate );
			builder.AddItem( Resources_Strings.PrintLayout_Menu_Date2,				CommandIDs.InsertDate2 );
			builder.AddItem( Resources_Strings.PrintLayout_Menu_Time,				CommandIDs.InsertTime );
			builder.AddItem( Resources_Strings.PrintLayout_Menu_Name,				CommandIDs.InsertName );
			builder.AddItem( Resources_Strings.PrintLayout_Menu_Page,				CommandIDs.InsertPage );
			builder.AddItem( Resources_Strings.PrintLayout_Menu_PageCount,			CommandIDs.InsertPageCount );


			// Toolbar H

			ToolbarBuilder toolbarBuilder = new ToolbarBuilder();
			toolbarH = toolbarBuilder.CreateToolbar( groupH, EltaNor.Controls.ImageManager.Singleton.ImageList, OnToolbarItemClicked );
			toolbarBuilder.AddButton( CommandIDs.InsertItem, (int)Images.MenuItem, Resources_Strings.PrintLayout_Toolbar_Item, (ToolStripItem[])details.ToArray( typeof( ToolStripItem ) ) );
			toolbarH.Dock = DockStyle.None;
			// The toolbar sits 3 pixels above the text box; with textHeader.Top at 40 and a
			// toolbar 25 high, Y is 40 - 28 = 12.
			toolbarH.Location = new Point( textHeader.Left, textHeader.Top - ( toolbarH.Height + 3 ) );

			// Toolbar F

			toolbarBuilder = new ToolbarBuilder();
			toolbarF = toolbarBuilder.CreateToolbar( groupF, EltaNor.Controls.ImageManager.Singleton.ImageList, OnToolbarItemClicked );
			toolbarBuilder.AddButton( CommandIDs.InsertItem, (int)Images.MenuItem, Resources_Strings.PrintLayout_Toolbar_Item, (ToolStripItem[])footer.ToArray( typeof( ToolStripItem ) ) );
			toolbarF.Dock = DockStyle.None;
			toolbarF.Location = new Point( textFooter.Left, textFooter.Top - ( toolbarF.Height + 3 ) );
		}

		#endregion


		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( HeaderFooterControl ) );
			groupH = new GroupBox();
			checkHeaderSeparator = new CheckBox();
			textHeader = new TextBox();
			checkFooterSeparator = new CheckBox();
			textFooter = new TextBox();
			groupF = new GroupBox();
			groupPageNumbers = new GroupBox();
			checkGlobalPageNumbering = new CheckBox();
			groupH.SuspendLayout();
			groupF.SuspendLayout();
			groupPageNumbers.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupH
			// 
			groupH.Controls.Add( checkHeaderSeparator );
			groupH.Controls.Add( textHeader );
			resources.ApplyResources( groupH, "groupH" );
			groupH.Name = "groupH";
			groupH.TabStop = false;
			// 
			// checkHeaderSeparator
			// 
			resources.ApplyResources( checkHeaderSeparator, "checkHeaderSeparator" );
			checkHeaderSeparator.Name = "checkHeaderSeparator";
			checkHeaderSeparator.UseVisualStyleBackColor = true;
			// 
			// textHeader
			// 
			textHeader.AcceptsReturn = true;
			resources.ApplyResources( textHeader, "textHeader" );
			textHeader.Name = "textHeader";
			// 
			// checkFooterSeparator
			// 
			resources.ApplyResources( checkFooterSeparator, "checkFooterSeparator" );
			checkFooterSeparator.Name = "checkFooterSeparator";
			checkFooterSeparator.UseVisualStyleBackColor = true;
			// 
			// textFooter
			// 
			textFooter.AcceptsReturn = true;
			resources.ApplyResources( textFooter, "textFooter" );
			textFooter.Name = "textFooter";
			// 
			// groupF
			// 
			groupF.Controls.Add( checkFooterSeparator );
			groupF.Controls.Add( textFooter );
			resources.ApplyResources( groupF, "groupF" );
			groupF.Name = "groupF";
			groupF.TabStop = false;
			// 
			// groupPageNumbers
			// 
			groupPageNumbers.Controls.Add( checkGlobalPageNumbering );
			resources.ApplyResources( groupPageNumbers, "groupPageNumbers" );
			groupPageNumbers.Name = "groupPageNumbers";
			groupPageNumbers.TabStop = false;
			// 
			// checkGlobalPageNumbering
			// 
			resources.ApplyResources( checkGlobalPageNumbering, "checkGlobalPageNumbering" );
			checkGlobalPageNumbering.Name = "checkGlobalPageNumbering";
			checkGlobalPageNumbering.UseVisualStyleBackColor = true;
			// 
			// HeaderFooterControl
			// 
			resources.ApplyResources( this, "$this" );
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add( groupPageNumbers );
			this.Controls.Add( groupF );
			this.Controls.Add( groupH );
			this.Name = "HeaderFooterControl";
			groupH.ResumeLayout( false );
			groupH.PerformLayout();
			groupF.ResumeLayout( false );
			groupF.PerformLayout();
			groupPageNumbers.ResumeLayout( false );
			groupPageNumbers.PerformLayout();
			this.ResumeLayout( false );
		}

		#endregion


		#region Properties

		protected override string			PageCaption				{ get { return Resources_Strings.PageHeaderFooter_Caption; } }
		protected override string			PageTitle				{ get { return Resources_Strings.PageHeaderFooter_Title; } }
		protected override string			PageDescription			{ get { return Resources_Strings.PageHeaderFooter_Desc; } }
		protected override HelpIDs			HelpContext				{ get { return HelpIDs.IDH_ReportBook_HeaderFooter; } }

		#endregion


		#region Methods

		protected override void LoadContent()
		{
			// Header and footer are read only outside definition mode or when the layout comes
			// from the book; otherwise the controls keep their cleared values.
			if ( !IsDefinitionMode || ReportBook.ReportLayoutMode == EltaNor.ObjectModel.bridaLor.ReportLayoutMode.FromBook )
			{
				// Page Header & Footer

				EltaNor.ObjectModel.bridaLor.IBookReportLayout rl = ReportBook.ReportLayout;
				textHeader.Text = rl.Header.Text;
				checkHeaderSeparator.Checked = rl.Header.Separator;

				textFooter.Text = rl.Footer.Text;
				checkFooterSeparator.Checked = rl.Footer.Separator;
			}

			// The page numbering setting applies only to a whole book, so single-report mode skips
			// it, matching the hidden group in ApplyMode.
			if ( !IsSingleReportMode )
			{
				// Page Numbering

				checkGlobalPageNumbering.Checked = ReportBook.Settings.UseGlobalPageNumbering;
			}
		}


		protected override void UpdateContent()
		{
			// Editing needs both conditions: not a read-only definition, and a book-level layout
			// or single-report mode. For example, a writable definition whose layout is not
			// FromBook, outside single-report mode, disables both groups.
			bool enabled = ( !IsDefinitionMode || !Editor.ReadOnly ) && ( ReportBook.ReportLayoutMode == EltaNor.ObjectModel.bridaLor.ReportLayoutMode.FromBook || IsSingleReportMode );
			groupF.Enabled = enabled;
			groupH.Enabled = enabled;
		}


		protected override bool SaveContent( bool fullSave )
		{
			// The same condition as LoadContent, so settings are written back only where they were
			// loaded.
			if ( !IsDefinitionMode || ReportBook.ReportLayoutMode == EltaNor.ObjectModel.bridaLor.ReportLayoutMode.FromBook )
			{
				// Page Header & Footer

				EltaNor.ObjectModel.bridaLor.IBookReportLayout rl = ReportBook.ReportLayout;
				rl.Header.Text		= textHeader.Text;
				rl.Header.Separator	= checkHeaderSeparator.Checked;
				rl.Footer.Text		= textFooter.Text;
				rl.Footer.Separator	= checkFooterSeparator.Checked;
			}

			if ( !IsSingleReportMode )
			{
				// Page Numbering

				ReportBook.Settings.UseGlobalPageNumbering = checkGlobalPageNumbering.Checked;
			}
			// No validation is done, so the save always reports success.
			return true;
		}


		protected override void ClearContent()
		{
			base.ClearContent ();
			// Alignment is reset after the base clear so a later load starts from left-aligned
			// text.
			textHeader.TextAlign = HorizontalAlignment.Left;
			textFooter.TextAlign = HorizontalAlignment.Left;
		}


		protected override void ApplyMode()
		{
			base.ApplyMode ();
			groupPageNumbers.Visible = !IsSingleReportMode;
		}

		#endregion


		#region Event Handlers

		private void OnToolbarItemClicked( object sender, ToolStripItemClickedEventArgs args )
		{
			// Items without a Tag carry no command and are ignored; this also keeps the enum cast
			// below from failing on null.
			if ( args.ClickedItem.Tag == null )
				return;
			// A click counts as the header's when it comes from toolbarH or from a drop-down
			// button it owns; any other sender targets the footer.
			bool header = sender == toolbarH || ( sender is ToolStripDropDownButton && ( sender as ToolStripDropDownButton ).Owner == toolbarH );
			TextBox textbox =  header ? textHeader : textFooter;
			switch ( (CommandIDs)args.ClickedItem.Tag )
			{
				case CommandIDs.InsertDate:
					// The token goes in through the clipboard and Paste, so it replaces the
					// current selection or lands at the caret. Whatever the user had on the
					// clipboard is overwritten.
					Clipboard.SetText ( "&[date]" );
					textbox.Paste();
					break;		

				case CommandIDs.InsertDate2:
					Clipboard.SetText ( "&[date2]" );
					textbox.Paste();
					break;

				case CommandIDs.InsertTime:
					Clipboard.SetText ( "&[time]" );
					textbox.Paste();
					break;

				case CommandIDs.InsertName:
					Clipboard.SetText ( "&[view]" );
					textbox.Paste();
					break;

				case CommandIDs.InsertPage:
					Clipboard.SetText ( "&[page]" );
					textbox.Paste();
					break;

				case CommandIDs.InsertPageCount:
					Clipboard.SetText ( "&[pages]" );
					textbox.Paste();
					break;
			}
		}

		#endregion
	}
}
