/*
 * Shows a dialog for managing the points of view (POVs) of a reporting folder tree: a report
 * browser on the left picks a folder or report, and a list on the right shows that item's POVs
 * with name, unique name, visibility and selected value. The form is the list's event callback and
 * its sorting comparer, so edits, adds, deletes and row order all pass through its interface
 * methods, which write changes back to each POV by checking it out and calling Update. Structural
 * changes (add, delete, reorder, settings) are enabled only while a root folder is selected.
 * Member browser documents are cached per list ID for the selection combo, and modifiedPovs tells
 * NodeEditing when a cached combo must be rebuilt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuateTo.Controls;
using Torvodex.Olap.ObjectModel;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.ObjectModel.bridaLor;
using IReport = EltaNor.ObjectModel.bridaLor.IReport;
using IFolder = EltaNor.ObjectModel.bridaLor.IFolder;
using EltaNor.ObjectModel;
using QuateTo.SplashScreen;
using AlnoLix.ObjectModel;
using EltaNor.OlapObjectModel;


namespace EvroLix.Forms.Reporting
{
	/// <summary>
	/// Summary description for POVSetting.
	/// </summary>
	public class POVSettingForm : Form, IEventCallbackExt2, System.Collections.IComparer
	{
		/// <summary>
		/// Data column IDs registered with ldPOVs; they start at 1 and are used both as column IDs
		/// and as the switch keys in the editing callbacks.
		/// </summary>
		private enum Columns
		{
			Name = 0x01,
			UniqueName = 0x02,
			Visible = 0x03,
			Selection = 0x04
		}

		private enum CommandIds
		{
			MoveUp,
			MoveDown,
			AddNode,
			RemoveNode,
			Settings,
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private QuaneRaControls.ListViewTree lvPOVs;
		private QuaneRaControls.ListDocTree ldPOVs;
		private Button buttonClose;
		private SplitContainer split;
		private ReportBrowser browser;
		/// <summary>
		/// POVs whose list was changed in the settings dialog; NodeEditing removes an entry and
		/// rebuilds the selection combo instead of reusing the one already attached to the node.
		/// </summary>
		private List<IPointOfView> modifiedPovs = new List<IPointOfView>();
		private IFolder _folder;
		private Button buttonHelp;
		private Panel panel1;
		private ListViewToolbar<CommandIds> _toolbar ;
		/// <summary>
		/// Re-entry guard so that a NodeAdding raised while the new-POV dialog is open does not
		/// open a second dialog.
		/// </summary>
		private bool _adding;
		/// <summary>
		/// Member browser documents keyed by list ID, created on first edit of a selection cell and
		/// reused for every POV sharing that list; NodeEdited reads the active item back from the
		/// same entry.
		/// </summary>
		private Dictionary<Guid, MemberBrowserExternalDocument> _memberBrowserDocs;

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(POVSettingForm));
            this.lvPOVs = new QuaneRaControls.ListViewTree();
            this.ldPOVs = new QuaneRaControls.ListDocTree();
            this.buttonClose = new System.Windows.Forms.Button();
            this.split = new System.Windows.Forms.SplitContainer();
            this.browser = new EltaNor.Controls.ReportBrowser();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.split)).BeginInit();
            this.split.Panel1.SuspendLayout();
            this.split.Panel2.SuspendLayout();
            this.split.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvPOVs
            // 
            resources.ApplyResources(this.lvPOVs, "lvPOVs");
            this.lvPOVs.Caption = false;
            this.lvPOVs.FitLastColumn = true;
            this.lvPOVs.Header = true;
            this.lvPOVs.HelpIcons = false;
            this.lvPOVs.Name = "lvPOVs";
            this.lvPOVs.NodeDoubleClicked += new System.EventHandler<QuaneRaControls.ListControlEventArgs>(this.lvPOVs_NodeDoubleClicked);
            // 
            // ldPOVs
            // 
            this.ldPOVs.AllowColumnEdit = true;
            this.ldPOVs.AllowNodeAdding = true;
            this.ldPOVs.AllowNodeDeleting = true;
            this.ldPOVs.AllowSubControls = true;
            this.ldPOVs.DataBufferSize = -1;
            this.ldPOVs.NodeEditMode = QuaneRaControls.EditMode.ColumnEdit;
            this.ldPOVs.ShowChildrensOfInvisibleNode = false;
            this.ldPOVs.SortingComparer = null;
            this.ldPOVs.SortingMode = QuaneRaControls.SortMode.Custom;
            this.ldPOVs.SortingOrder = QuaneRaControls.SortOrder.Ascending;
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // split
            // 
            resources.ApplyResources(this.split, "split");
            this.split.Name = "split";
            // 
            // split.Panel1
            // 
            this.split.Panel1.Controls.Add(this.browser);
            // 
            // split.Panel2
            // 
            this.split.Panel2.Controls.Add(this.lvPOVs);
            // 
            // browser
            // 
            this.browser.CheckboxSelectionMode = false;
            this.browser.CheckSpecialPermission = false;
            resources.ApplyResources(this.browser, "browser");
            this.browser.Name = "browser";
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonHelp);
            this.panel1.Controls.Add(this.buttonClose);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // POVSettingForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.Controls.Add(this.split);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "POVSettingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.POVSettingForm_FormClosing);
            this.Shown += new System.EventHandler(this.OnFormShown);
            this.split.Panel1.ResumeLayout(false);
            this.split.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.split)).EndInit();
            this.split.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Wires the browser to the connection and folder, registers the four data columns with
		/// their headers, and builds the toolbar before loading the folder's POVs.
		/// </summary>
		public POVSettingForm(IApplicationConnection connection, IFolder folder)
		{
			_folder = folder;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The designer title is a format string; the folder's localized name fills its
			// placeholder.
			this.Text = String.Format(this.Text, folder.LocalizedName);
			browser.ApplicationConnection = connection;
			browser.SelectionMode = SelectionMode.One;
			browser.Document.StructureMode = ReportingStructureMode.Folder | ReportingStructureMode.StandardReportPath;
			browser.Document.SelectionStructureMode = ReportingStructureMode.Folder | ReportingStructureMode.StandardReportPath;
			browser.SelectionChanged += new EventHandler(browser_SelectionChanged);
			browser.Document.SetStructureContext(folder);
			browser.Reload(false);

			ldPOVs.AddDataColumn((int) Columns.Name);
			ldPOVs.AddDataColumn((int) Columns.UniqueName);
			ldPOVs.AddDataColumn((int) Columns.Visible);
			ldPOVs.AddDataColumn((int) Columns.Selection);
			// Routes all list events to this form and sorts rows with Compare, so POV Position
			// decides the order.
			ldPOVs.Events = this;
			ldPOVs.SortingComparer = this;

			lvPOVs.UsedDocument = ldPOVs;
			// The first list view column is hidden; only the four added columns are shown.
			lvPOVs.Columns[0].Visible = false;
			lvPOVs.Columns.AddColumn((int) Columns.Name, EvroLix.Forms.Resources.Strings.POV_Name, 150);
			lvPOVs.Columns.AddColumn((int) Columns.UniqueName, EvroLix.Forms.Resources.Strings.POV_UniqueName, 150);
			lvPOVs.Columns.AddColumn((int) Columns.Visible, EvroLix.Forms.Resources.Strings.POV_Visible, 50).ItemAlignment = HorizontalAlignment.Center;
			lvPOVs.Columns.AddColumn((int)Columns.Selection, EvroLix.Forms.Resources.Strings.POV_Value, 150);

			this._toolbar = new ListViewToolbar<CommandIds>(this.OnToolbarCommand);                        
			this._toolbar.Builder.AddButton(CommandIds.AddNode, 63,Resources.Strings.POV_Tooltip_New);
			this._toolbar.Builder.AddButton(CommandIds.RemoveNode, 28, Resources.Strings.POV_Tooltip_Delete);
			this._toolbar.Builder.AddSeparator();
			this._toolbar.Builder.AddButton(CommandIds.MoveUp, 17, Resources.Strings.POV_Tooltip_MoveUp);
			this._toolbar.Builder.AddButton(CommandIds.MoveDown, 14, Resources.Strings.POV_Tooltip_MoveDown);
			this._toolbar.Builder.AddSeparator();
			this._toolbar.Builder.AddButton(CommandIds.Settings, 90, Resources.Strings.POV_Tooltip_Settings);

			lvPOVs.MenuToolbarImageList = ImageManager.Singleton.ImageList;
			lvPOVs.AttachToolbar(this._toolbar);
			lvPOVs.ToolbarVisible = true;

			_memberBrowserDocs = new Dictionary<Guid, MemberBrowserExternalDocument>();

			// Loads the POVs of the given folder before the browser selection is set, so the list
			// is populated from the start.
			FillPOVs(folder.PointOfViews);
			browser.SelectItem(folder);
			browser.ExpandItem(folder, true);

			// save size and position of the form:
			var registryKey = this.ApplicationContext.ApplicationInfo.RegistryRoot + this.ApplicationContext.ApplicationInfo.ShortVersion;
			var settings = new FormsManager(this, registryKey);
			PersistentControlsSettings.Lock(this, lvPOVs);
		}

		/// <summary>
		/// Maps toolbar buttons to list commands or local handlers; true means the command was
		/// handled, false for any id not listed.
		/// </summary>
		private bool OnToolbarCommand(CommandIds id)
		{
			switch (id)
			{
				case CommandIds.AddNode:
					this.lvPOVs.ExecuteCommand(ListViewCommands.AddNode);
					return true;
				case CommandIds.RemoveNode:
					this.lvPOVs.ExecuteCommand(ListViewCommands.RemoveNode);
					return true;
				case CommandIds.MoveUp:
					this.UpClick();
					return true;
				case CommandIds.MoveDown:
					this.DownClick();
					return true;
				case CommandIds.Settings:
					this.SettingsClick();
					return true;
			}

			return false;
		}

		private IFolder SelectedFolder
		{
			get
			{
				// Null when nothing in the browser is a folder; otherwise only the first selected
				// folder counts.
				return browser.SelectedFolders.Count < 1 ? null : browser.SelectedFolders[0];
			}
		}

		/// <summary>
		/// False when no folder is selected, for example when a report is selected, which disables
		/// all editing buttons and hides the add row.
		/// </summary>
		private bool RootFolderSelected
		{
			get
			{
				IFolder f = SelectedFolder;
				if (f == null)
				{
					return false;
				}
				else
				{
					return f.IsRootFolder;
				}

			}
		}

		private IReport SelectedReport
		{
			get
			{
				// Null when no report is selected or the first selection is not an IReport.
				return browser.SelectedReports.Count < 1 ? null : browser.SelectedReports[0] as IReport;
			}
		}
		
		private IApplicationContext ApplicationContext
		{
			get 
			{
				return browser.ApplicationConnection.Parent;
			}
		}

		private IApplicationConnection ApplicationConnection
		{
			get
			{
				return browser.ApplicationConnection; // not null !
			}
		}

        /// <summary>
        /// Only the add row created in FillPOVs has no UserData, so double-clicking it opens the
        /// new-POV dialog; double-clicks on POV rows do nothing here.
        /// </summary>
        private void lvPOVs_NodeDoubleClicked(object sender, ListControlEventArgs e)
        {
            if (e.Node.UserData == null)
                InsertNewPOV();
        }

		/// <summary>
		/// Refills the list only when exactly one kind is selected, a folder without a report or a
		/// report without a folder; any other mix leaves the list as it was.
		/// </summary>
		private void browser_SelectionChanged(object sender, EventArgs e)
		{
			Cursor cc = this.Cursor;
			this.Cursor = Cursors.WaitCursor;

			if (SelectedFolder != null && SelectedReport == null)
			{
				FillPOVs(SelectedFolder.PointOfViews);
			}
			else if (SelectedFolder == null && SelectedReport != null)
			{
				FillPOVs(SelectedReport.PointOfViews);
			}

			// The column at index 2 is shown in normal text color for a root folder and dimmed
			// otherwise.
			if (RootFolderSelected)
			{
				lvPOVs.Columns[2].ItemColor = SystemColors.WindowText;
			}
			else
			{
				lvPOVs.Columns[2].ItemColor = SystemColors.ControlDark;
			}

			// Restores the cursor saved before the wait cursor was set.
			this.Cursor = cc;
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			Close();
		}

		private void buttonHelp_Click(object sender, EventArgs e)
		{
			this.ApplicationConnection.Parent.ApplicationHelp.Open(HelpIDs.POVSetting);
		}

		/// <summary>
		/// Checks every POV of the root folder above the current selection and reports an error for
		/// the first POV that has no list or whose non-variable list has no alias, then stops
		/// checking.
		/// </summary>
		private void POVSettingForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			IFolder f;
			if (this.SelectedReport != null)
			{
				f = SelectedReport.Parent.RootFolder;
			}
			else
			{
				f = SelectedFolder.RootFolder;
			}


			if (f != null)
			{
				IPointOfViews col = f.PointOfViews;
				foreach (IPointOfView pov in col)
				{
					if (pov.List == null)
					{
						this.ApplicationConnection.Parent.Messages.Error(Resources.Strings.Error_POV_NoList, pov.UniqueName);
						return;
					}

					bool isAliasOk = true;
					// Variable lists skip the alias check; for other lists the type flags are
					// tested in the order Olap, Relational, DataLink, BIS, and a type matching
					// none keeps isAliasOk true.
					if (!pov.List.IsVariable)
					{
						if ((pov.List.Type & ListType.Olap) == ListType.Olap)
						{
							isAliasOk = (((pov.List as IOlapList).Alias != null));
						}
						else if ((pov.List.Type & ListType.Relational) == ListType.Relational)
						{
							isAliasOk = ((pov.List as IRelationalList).Alias != null);
						}
						else if ((pov.List.Type & ListType.DataLink) == ListType.DataLink)
						{
							isAliasOk = ((pov.List as IDataLinkList).Alias != null);
						}
						else if ((pov.List.Type & ListType.BIS) == ListType.BIS)
						{
							isAliasOk = ((pov.List as IBISList).Alias != null);
						}
					}

					if (!isAliasOk)
					{
						this.ApplicationConnection.Parent.Messages.Error(Resources.Strings.Error_POV_Alias, pov.UniqueName);
						return;
					}
				}
			}
		}

		/// <summary>
		/// Swaps the active POV with the one whose Position is one higher; a POV at Position 2
		/// trades places with the one at Position 3.
		/// </summary>
		private void DownClick()
		{
			ITreeNodeExt2 node;
			// Reached only through the MoveDown button, which UpdateToolbar enables only when a
			// POV row is active, so pov is not null here.
			var pov = GetActivePOV(out node);
			pov.CheckOut();

			IPointOfViews col;

			// When a folder is selected its POVs are used, otherwise those of the selected report.
			if (SelectedFolder != null)
			{
				col = SelectedFolder.PointOfViews;
			}
			else
			{
				col = SelectedReport.PointOfViews;
			}

			IPointOfView pov2 = null;
			foreach (IPointOfView p in col)
			{
				if (p.Position == pov.Position + 1)
				{
					pov2 = p;
					pov2.CheckOut();
					break;
				}
			}

			if (pov2 != null)
			{
				// The conditions short-circuit: if Swap or the first Update fails, the rest is
				// skipped and the row keeps its index.
				if (col.Swap(pov, pov2)
					&& pov2.Update()
					&& pov.Update())
				{
					node.Index = node.Index + 1;
				}
			}

			UpdateToolbar();
		}

		/// <summary>
		/// Mirror of DownClick: the neighbour is the POV whose Position is one lower, and the row
		/// moves up only if the swap and both updates succeed.
		/// </summary>
		private void UpClick()
		{
			ITreeNodeExt2 node;
			var pov = GetActivePOV(out node);
			pov.CheckOut();

			IPointOfViews col;
			
			if (SelectedFolder != null)
			{
				col = SelectedFolder.PointOfViews;
			}
			else
			{
				col = SelectedReport.PointOfViews;
			}
			
			IPointOfView pov2 = null;
			foreach (IPointOfView p in col)
			{
				if (p.Position == pov.Position - 1)
				{
					pov2 = p;
					pov2.CheckOut();
					break;
				}
			}

            if (pov2 != null)
            {
                if (col.Swap(pov, pov2)
                    && pov2.Update()
                    && pov.Update())
                {
                    node.Index = node.Index - 1;
                }
            }

			UpdateToolbar();
		}

		/// <summary>
		/// Opens the POV settings dialog and, on OK, checks the POV in and refreshes the row cells
		/// whose values changed.
		/// </summary>
		private void SettingsClick()
		{
			ITreeNodeExt2 node;
			var pov = GetActivePOV(out node);
			pov.CheckOut();

			POVForm dlg = new POVForm(this.ApplicationConnection, pov);

			// The unique name, caption and list are captured before the dialog so they can be
			// compared afterwards.
			string uniqueName = pov.UniqueName;
			string caption = pov.Name.LocalizedText;
			IGlobalList list = pov.List;

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				pov.CheckIn();

				// When the list changed, POVs with the same ID in the direct subfolders of the
				// selected folder and in their reports are reset to inherit settings.
				if (list != dlg.PointOfView.List)
				{
					foreach (IFolder f in this.SelectedFolder.Folders)
					{
						foreach (IPointOfView p in f.PointOfViews)
						{
							if (p.ID == pov.ID)
							{
								p.InheritSettings = true;
								p.Update();
							}
						}
						foreach (IReport r in f.Reports)
						{
							foreach (IPointOfView p in r.PointOfViews)
							{
								if (p.ID == pov.ID)
								{
									p.InheritSettings = true;
									p.Update();
								}
							}
						}
					}

					node.SetColumnText((int)Columns.Selection, GetSelectionString(pov));
					// Recording the POV makes the next NodeEditing of its selection cell rebuild
					// the combo for the new list.
					if (!modifiedPovs.Contains(pov))
					{
						modifiedPovs.Add(pov);
					}
				}

				if (uniqueName != dlg.PointOfView.UniqueName)
				{
					node.SetColumnText((int)Columns.UniqueName, dlg.PointOfView.UniqueName);
				}
				if (caption != dlg.PointOfView.Name.LocalizedText)
				{
					node.SetColumnText((int)Columns.Name, pov.Name.LocalizedText);
				}
			}
		}

		private void OnFormShown(object sender, EventArgs e)
		{
			PersistentControlsSettings.Lock(this, split);
		}

		#region private Methods

		/// <summary>
		/// Enables commands only for a root folder: Add always, Remove for any row holding a POV,
		/// Settings for a POV row, and the move buttons depending on row index.
		/// </summary>
		private void UpdateToolbar()
		{
			if (_toolbar != null)
			{
				var collection = this.ldPOVs.GetSelection();
				var node = collection.Count > 0 ? collection.ActiveNode : null;
				var pov = node != null ? node.UserData as IPointOfView : null;

				_toolbar.EnableButton(CommandIds.AddNode, this.RootFolderSelected);
				_toolbar.EnableButton(CommandIds.RemoveNode, this.RootFolderSelected && node != null && node.UserData != null);
				_toolbar.EnableButton(CommandIds.MoveUp, this.RootFolderSelected && pov != null && node.Index > 0);
				// The last row is the add row from FillPOVs, so POV rows span 0 to Count-2; with
				// three POVs Count is 4 and MoveDown is enabled only for indices 0 and 1.
				_toolbar.EnableButton(CommandIds.MoveDown, this.RootFolderSelected && pov != null && node.Index < this.ldPOVs.Count - 2);
				_toolbar.EnableButton(CommandIds.Settings, this.RootFolderSelected && pov != null);
			}
		}

		/// <summary>
		/// Creates the POV through POVForm for the selected folder and adds a row only when the
		/// dialog returns OK.
		/// </summary>
		private void InsertNewPOV()
		{
			POVForm dlg = new POVForm(this.ApplicationConnection, SelectedFolder);
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				InsertPOV(dlg.PointOfView);
			}
		}

		private void InsertPOV(IPointOfView pov)
		{
			// Name and unique name are editable only under a root folder, the unique-name cell
			// gaining a button handled by ButtonSubControlClick; Visible is a checkbox and
			// Selection an extended combo filled in NodeEditing.
			ColumnType[] types = new ColumnType[] { RootFolderSelected ? ColumnType.EditBox : ColumnType.StaticText, RootFolderSelected ? ColumnType.EditBoxWithButton : ColumnType.StaticText, ColumnType.CheckBox, ColumnType.ExtendedComboBox };
			string[] texts = new string[] { string.Empty, string.Empty, string.Empty, string.Empty };
			texts[0] = pov.Name.LocalizedText;
			texts[1] = pov.UniqueName;
			texts[2] = pov.Visible.ToString();

			// The POV is stored as the node's UserData, which every callback uses to find the POV
			// behind a row.
			ITreeNodeExt2 node = ((ITreeNodeExt2)this.ldPOVs.RootNode).AddChild(string.Empty, texts, types, false, 0, pov);
			string value = GetSelectionString(pov);

			node.SetColumnText((int) Columns.Selection, value);
			UpdateToolbar();
		}


		/// <summary>
		/// Inheritance takes priority over the selection mode; a mode not listed yields an empty
		/// string.
		/// </summary>
		private static string GetSelectionString(IPointOfView pov)
		{
			if (pov.InheritSettings)
			{
				return MemberBrowserDocumentBase.GetExtraItemText(MemberBrowserExtraItems.Inherit);
			}
			else
			{
				switch (pov.SelectionMode)
				{
					case POVSelectionMode.All:
						return MemberBrowserDocumentBase.GetExtraItemText(MemberBrowserExtraItems.AllElements);
					case POVSelectionMode.NA:
						return MemberBrowserDocumentBase.GetExtraItemText(MemberBrowserExtraItems.NoValue);
					case POVSelectionMode.UserDefined:
						return GetStringForPOVSelectionUserDefinedMode(pov);
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Turns the stored member unique name into a caption where the list can resolve it,
		/// otherwise returns the stored selection as is.
		/// </summary>
		private static string GetStringForPOVSelectionUserDefinedMode(IPointOfView pov)
		{
			if (pov.List != null)
			{
				if ((pov.List.Type & ListType.Olap) == ListType.Olap)
				{
					var OLAPList = pov.List as IOlapList;
					// A variable OLAP list uses its calculated hierarchy when one exists and falls
					// back to the raw selection otherwise.
					if (OLAPList.IsVariable)
					{
						return OLAPList.GetCalcedHierarchy() != null
							? OLAPList.GetCalcedHierarchy().GetMemberCaption(pov.Selection)
							: pov.Selection;
					}
					else if ((OLAPList.Alias != null)
						&& OLAPList.Alias.Connected)
					{
						return OLAPList.GetCalcedHierarchy().GetMemberCaption(pov.Selection);
					}
					else
					{
						return pov.Selection;
					}
				}
				else if ((pov.List.Type & ListType.String) == ListType.String)
				{
					return (pov.List as IStringList).GetCalculatedHierarchy().GetMemberCaption(pov.Selection);
				}
			}

			return pov.Selection;
		}

		/// <summary>
		/// Clears the list and refills it with list updates paused, so rows are drawn once when
		/// Update is set back to true.
		/// </summary>
		private void FillPOVs(IPointOfViews povs)
		{
			ldPOVs.RemoveAll();
            ldPOVs.Update = false;

            foreach (IPointOfView pov in povs)
            {
                InsertPOV(pov);
            }

			{
				// Under a root folder a dimmed "add" row without UserData is appended; Compare
				// sorts it after every POV and double-clicking it adds a POV.
				if (RootFolderSelected)
				{
					string[] texts = new string[] { Resources.Strings.POV_AddPov, string.Empty, string.Empty, string.Empty };
					ColumnType[] types = new ColumnType[] { ColumnType.StaticText, ColumnType.StaticText, ColumnType.StaticText, ColumnType.StaticText };
					ITreeNodeExt2 node = ((ITreeNodeExt2)this.ldPOVs.RootNode).AddChild(String.Empty, texts, types);

					node.ItemColor = SystemColors.ControlDark;
				}			
			}
			ldPOVs.Update = true;
			UpdateToolbar();
		}

		/// <summary>
		/// Deletes a point of view.
		/// </summary>
		/// <remarks>
		/// No node is deleted ! Only a POV is deleted from the database!
		/// </remarks>
		private bool DeletePOV(IPointOfView pov)
		{
			// Returns false without prompting when no POV is given.
			if (pov == null)
			{
				return false;
			}

			// prompt the user:
			if (this.ApplicationContext.Messages.Question(Resources.Strings.Question_DeletePOV) != QuestionResult.Yes)
			{
				return false;
			}
			// The folder is checked out only if the current user does not already hold it, and the
			// delete runs only when checkout succeeds.
			bool checkedOut = SelectedFolder.CheckStatus == AlnoLix.ObjectModel.CheckStatus.CheckedOutByMe;
			if (!checkedOut)
			{
				checkedOut = SelectedFolder.CheckOut(true);
			}

			bool ok = checkedOut && pov.Delete();

			UpdateToolbar();

			return ok;
		}

		/// <summary>
		/// Returns the POV of the active row and that row; both stay null when nothing is selected
		/// or the active row is the add row.
		/// </summary>
		private IPointOfView GetActivePOV(out ITreeNodeExt2 node)
		{
			node = null;
			IPointOfView pov = null;

			ITreeNodeCollection nodes = this.ldPOVs.GetSelection();
			if (nodes != null && nodes.Count > 0 && nodes.ActiveNode.UserData != null)
			{
				node = nodes.ActiveNode as ITreeNodeExt2;
				pov = nodes.ActiveNode.UserData as IPointOfView;
			}

			return pov;
		}


		#endregion

		#region IEventCallbackExt2 Members

		/// <summary>
		/// Keeps the toolbar buttons in step with the active row.
		/// </summary>
		public void SelectionChanged(ITreeNode newNode)
		{
            UpdateToolbar();
		}

		/// <summary>
		/// For the selection column, prepares the combo with a member browser for the POV's list;
		/// every column returns true, except a selection cell whose row has no POV or list, which
		/// returns false.
		/// </summary>
		public bool NodeEditing(ITreeNodeExt2 node, int columnID)
		{
			if (columnID == (int)Columns.Selection)
			{
				// get the pov:
				IPointOfView pov = node.UserData as IPointOfView;
				if (pov == null || pov.List == null)
				{
					return false;
				}

				// checkout the pov:
				pov.CheckOut();

                // A POV marked by SettingsClick is unmarked and its combo rebuilt; otherwise an
                // already attached combo is reused and editing proceeds at once.
                if (modifiedPovs.Contains(pov))
                {
                    modifiedPovs.Remove(pov);
                }
                else
                {
                    // if the dialog is poped up from double-clicking the item, ignore editing.
                    IListBaseDocument emb;
                    bool b0, b1;
                    node.GetComboBoxExtControlData(columnID, out emb, out b0, out b1);

                    if (emb != null)
                    {
                        return true;
                    }
                }

				// create the member browser:

				MemberBrowserExternalDocument doc = null;
                // One document is built per list ID; on first use it is given the All, No Value
                // and Inherit extra items, attached and reloaded.
                if (_memberBrowserDocs.ContainsKey(pov.List.ID))
				{
					doc = _memberBrowserDocs[pov.List.ID];
				}
				else
				{					
					doc = new MemberBrowserExternalDocument();

					_memberBrowserDocs.Add(pov.List.ID, doc);

					doc.ExtraItems = MemberBrowserExtraItems.AllElements | MemberBrowserExtraItems.NoValue | MemberBrowserExtraItems.Inherit;
					doc.ShowExtraItems = true; 
					doc.ShowIcons = false;
					doc.List = pov.List;

					doc.Attach();
					doc.Reload();
				}

				// select previosly selected items
				MemberBrowserExtraItems hilitedItem = MemberBrowserExtraItems.None;
				if (pov.InheritSettings)
				{
					hilitedItem = MemberBrowserExtraItems.Inherit;
				}
				else if (pov.SelectionMode == POVSelectionMode.All)
				{
					hilitedItem = MemberBrowserExtraItems.AllElements;
				}
				else if (pov.SelectionMode == POVSelectionMode.NA)
				{
					hilitedItem = MemberBrowserExtraItems.NoValue;
				}

				if (hilitedItem != MemberBrowserExtraItems.None)
				{
					doc.SelectExtraItem(hilitedItem);
				}
				else if (pov.SelectionMode == POVSelectionMode.UserDefined)
				{
					doc.SelectItems(new string[]{pov.Selection});
				}

				// show the inherit from inform option only if the folder is a real folder.
				doc.ShowExtraItem(MemberBrowserExtraItems.Inherit, !RootFolderSelected);

				// Attaches the document's list view to the node's combo cell.
				node.SetComboBoxExtControlData(
					columnID,
					doc.ListViewDocument,
					false,  // IsVirtual
					false); // HasConnectedControl
			}

			return true;
		}

		/// <summary>
		/// Returning false rejects the edit; the unique name must pass UniqueNameValidator for POV
		/// names and the name must not be empty.
		/// </summary>
		public bool ValidateNodeChange(ITreeNodeExt2 node, int columnID, ref object newValue)
		{	
			if (columnID == (int)Columns.UniqueName)
			{
				if (!UniqueNameValidator.IsValid(this.ApplicationContext.Messages,(string)newValue, 50, UniqueNameType.PointOfViewName))
				{
					return false;
				}
			}
			else if (columnID == (int)Columns.Name)
			{
				if (string.IsNullOrEmpty(newValue.ToString()))
				{
					this.ApplicationContext.Messages.Warning(EvroLix.Forms.Resources.Strings.WarningNotUniqueNameEmpty);
					return false;
				}
			}

			return true;
		}
		/// <summary>
		/// Writes the edited cell back to its POV and always finishes with Update.
		/// </summary>
		public void NodeEdited(ITreeNodeExt2 node, int columnID)
		{
			IPointOfView pov = node.UserData as IPointOfView;
			pov.CheckOut();

			switch ((Columns)columnID)
			{
				case Columns.Name:
					pov.LocalizedName = node.GetColumnText(columnID);
					break;
				case Columns.UniqueName:
					pov.UniqueName = node.GetColumnText(columnID);
					break;
				case Columns.Visible:
					// For an inheriting POV the current mode, and for user-defined mode the
					// selection, are assigned back to the POV before Visible is set.
					if (pov.InheritSettings)
					{
						POVSelectionMode m = pov.SelectionMode;
						string s = pov.Selection;

						pov.SelectionMode = m;
						if (m == POVSelectionMode.UserDefined)
						{
							pov.Selection = s;
						}
					}

					pov.Visible = node.IsCheckBoxChecked(columnID);
					break;
				case Columns.Selection:
				{
					// Uses the document cached in NodeEditing for this POV's list.
					MemberBrowserExternalDocument doc = _memberBrowserDocs[pov.List.ID];

					// get extra item:
					MemberBrowserExtraItems item = doc.GetActiveExtraItem();
					if (item != MemberBrowserExtraItems.None)
					{
						switch (item)
						{
							// A Loading item changes nothing, so only Update runs.
							case MemberBrowserExtraItems.Loading:
								//ignore this item !
								break;
							case MemberBrowserExtraItems.AllElements:
								pov.SelectionMode = POVSelectionMode.All;
								break;
							case MemberBrowserExtraItems.NoValue:
								pov.SelectionMode = POVSelectionMode.NA;
								break;
							case MemberBrowserExtraItems.Inherit:
								pov.InheritSettings = true;
								break;
						}
					}
					else
					{
						// No extra item active: the active member becomes a user-defined
						// selection; without an active member the POV is left unchanged.
						MemberBrowserDocumentBase.Member m = doc.GetActiveMember();
						if (m != null)
						{
							pov.SelectionMode = POVSelectionMode.UserDefined;
							pov.Selection = m.UniqueName;
						}
					}
					break;
				}
			}

			pov.Update();
		}

		/// <summary>
		/// Always returns false with null outputs so the control adds no node itself; the row is
		/// added by InsertPOV after the dialog.
		/// </summary>
		public bool NodeAdding(ITreeNodeExt2 sourceNode, out QuaneRaControls.ITreeItemData itemData, out ITreeNodeExt2 parent)
		{
			if (!this._adding && this.RootFolderSelected)
			{
				this._adding = true;
				InsertNewPOV();
				this._adding = false;
				UpdateToolbar();
			}

			parent = null;
			itemData = null;
			return false;
		}

		public void NodeDeleted(ITreeNodeExt2 node)
		{
		}
		public void BranchOpening(ITreeNode node)
		{

		}
		/// <summary>
		/// Deletion is allowed only under a root folder and for rows holding a POV; the result of
		/// DeletePOV decides whether the control removes the row.
		/// </summary>
		public bool NodeDeleting(ITreeNodeExt2 node, ref bool recursive)
		{
			if(!this.RootFolderSelected)
			{
				return false;
			}

			var pov = node.UserData as IPointOfView;
			if (pov == null)
			{
				return false;
			}

			return DeletePOV(pov);
		}

		/// <summary>
		/// Handles the button in the unique-name cell: a rename dialog edits the unique and
		/// localized names, and on OK both cells are refreshed and the POV checked in.
		/// </summary>
		public void ButtonSubControlClick(ITreeNodeExt2 node, int columnID)
		{
			IPointOfView pov = node.UserData as IPointOfView;
			pov.CheckOut();

			using (RenameForm dlg = new RenameForm(this.browser.ApplicationConnection))
			{
				dlg.Id = pov.ID.ToString();
				dlg.UniqueName = pov.UniqueName;
				dlg.SetLocalizedName(pov.Name);

				if (dlg.ShowDialog() == DialogResult.OK)
				{
					pov.UniqueName = dlg.UniqueName;
					node.SetColumnText((int)Columns.UniqueName, pov.UniqueName);

					dlg.UpdateLocalizedName(pov.Name);
					pov.CheckIn();
					node.SetColumnText((int)Columns.Name, pov.Name.LocalizedText);
				}
			}
		}

		public bool DataDropping(ITreeNodeExt2 parent, IDataObject data)
		{
			return false;
		}		
		public void NodeAdded(ITreeNodeExt2 node)
		{

		}
		public void NodeAdded(ITreeNode node)
		{
		}
		public void NodeDropped(ITreeNodeExt2 node)
		{
		}
		public bool NodeDropping(ITreeNodeExt2 parent, IDataObject nodeData)
		{
			return false;
		}
		public void NodeMoved(ITreeNodeExt2 node)
		{
		}

		public bool NodeMoving(ITreeNodeExt2 node, ITreeNodeExt2 target)
		{
			return false;
		}

		public void ColumnSized(int idColumn)
		{

		}
		public void ColumnSizing(int idColumn, out bool allowSize)
		{
			allowSize = true;
		}
		public void ColumnSorted(int idColumn, QuaneRaControls.SortOrder sortOrder)
		{
		}
		/// <summary>
		/// Header sorting is refused, so row order always comes from Compare.
		/// </summary>
		public void ColumnSorting(int idColumn, out bool allowSort)
		{
			allowSort = false;
		}
		public void BranchClosed(ITreeNode node)
		{
		}
		public void BranchClosing(ITreeNode node)
		{
		}
		public void BranchOpened(ITreeNode node)
		{

		}
		public int NeedDynamicCount(ITreeNode node)
		{
			return 0;
		}
		public void NeedDynamicData(ITreeNode node, int startIndex, int count, QuaneRaControls.SortOrder sortOrder)
		{

		}
		public string NeedTooltip(ITreeNode node)
		{
			return null;
		}
		public void NodeCheckStateChanged(ITreeNode node)
		{

		}
		public void NodeDragged(ITreeNodeCollection nodes)
		{

		}
		public IDataObject NodeDragging(ITreeNodeCollection nodes)
		{
			return null;
		}
		public bool SelectionChanging(ITreeNode newNode)
		{
			return true;
		}
		public IListBaseDocument Sender
		{
			set
			{
			}
		}
		public void TextChanged(string newText)
		{

		}
		public bool TextChanging(ref string newText)
		{
			return false;
		}
		public bool DataPasting(ITreeNodeExt2 node, IDataObject data)
		{
			return false;
		}
		public IDataObject NodeCopying(ITreeNodeExt2 node)
		{
			return null;
		}

		#endregion

		#region IComparer Members

		/// <summary>
		/// Orders rows by POV Position, with rows lacking a POV, such as the add row, placed after
		/// all POVs; equal positions compare as 0.
		/// </summary>
		public int Compare(object x, object y)
		{
			IPointOfView
				pov1 = (x as ITreeNode).UserData != null ? (x as ITreeNode).UserData as IPointOfView : null,
				pov2 = (y as ITreeNode).UserData != null ? (y as ITreeNode).UserData as IPointOfView : null;

			if (pov1 == null && pov2 == null) return 0;
			if (pov1 == null && pov2 != null) return 1;
			if (pov1 != null && pov2 == null) return -1;

			if (pov1.Position < pov2.Position)
			{
				return -1;
			}
			else if (pov1.Position > pov2.Position)
			{
				return 1;
			}
			else
			{
				return 0;
			}
		}

		#endregion

	}

}
