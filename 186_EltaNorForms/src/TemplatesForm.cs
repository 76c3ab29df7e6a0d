/*
 * Modal dialog for picking a report from the report catalog, in template mode or open-report mode.
 * Template mode shows the first templates folder's tree, lists only Excel reports and offers a
 * no-template check box. Open mode shows all top-level folders and lists every report.
 * InitializeForm sets _folderGuid before the tree is built, FillStructure selects that folder's
 * node, AfterSelect refills the list, and FillReports preselects the given template once. Callers
 * read Template, Report or NoTemplate after closing, and the view style and last folder are
 * written to a per-user registry key on close.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using QuateTo.Controls;
using EltaNor.Common;
using EltaNor.ObjectModel;
using Microsoft.Win32;

namespace EltaNor.Forms
{
	public class TemplatesForm : Form
	{
		/// <summary>
		/// Value names under rkGeneral: the list view style, and the ID of the folder selected when
		/// the form closed.
		/// </summary>
		private const string listViewType = "DisplayListViewType_Templates";
		private const string selectedFolderGuid = "SelectedFolderGuid_SaveAs";

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TreeView tvStructure;
		private System.Windows.Forms.ListView lvTemplates;
		private System.Windows.Forms.TextBox tbDescription;
		private System.Windows.Forms.RadioButton rbSmallIcons;
		private System.Windows.Forms.RadioButton rbBigIcons;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.CheckBox chbNoTemplate;
		private System.ComponentModel.IContainer components;

		private IApplicationConnection _appConnection;
		private IFolder _templateFolder;
		private IExcelReport _templateReport;
		private IReport _report;
		private ErrorProvider _epTemplates;
				
		/// <summary>
		/// Switches the tree contents, the report filter, the labels and which result field is
		/// filled.
		/// </summary>
		private bool _OpenDialog = false;
		/// <summary>
		/// ID of the folder whose node FillStructure selects; Guid.Empty means no preference, so
		/// FillStructureTree falls back to the first root node.
		/// </summary>
		private Guid _folderGuid = Guid.Empty;

		/// <summary>
		/// Cleared once FillReports preselects the template, so the preselection only happens the
		/// first time that item is listed.
		/// </summary>
		private bool initialization = true;
		private Microsoft.Win32.RegistryKey rkGeneral;
		private ToolTip toolTipButtons;
		private Label label4;
		
		public TemplatesForm(IApplicationConnection connection)
		{
			InitializeForm(connection, null, null);
		}

		public TemplatesForm(IApplicationConnection connection, IFolder templateFolder)
		{
			InitializeForm(connection, templateFolder, null);
		}

		public TemplatesForm(IApplicationConnection connection, IReport templateReport)
		{
			InitializeForm(connection, null, templateReport);
		}

		/// <summary>
		/// Choosing this overload gives open-report mode; _OpenDialog is set before InitializeForm
		/// because InitializeForm reads it.
		/// </summary>
		public TemplatesForm(IApplicationConnection connection, IFolder selectedFolder, bool openDialog)
		{
			_OpenDialog = true;
			InitializeForm(connection, selectedFolder, null);
		}

		private void InitializeForm(IApplicationConnection connection, IFolder selectedFolder, IReport templateReport)
		{
			_appConnection = connection;

			System.Text.StringBuilder sbRegistryKey = new System.Text.StringBuilder();
			sbRegistryKey.Append(_appConnection.Parent.ApplicationInfo.RegistryRoot);
			sbRegistryKey.Append(_appConnection.Parent.ApplicationInfo.ShortVersion);			
			sbRegistryKey.Append("\\axlc\\General");

			// CreateSubKey opens the key or creates it when absent, so the later GetValue and
			// SetValue calls always have a key to use.
			rkGeneral = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(sbRegistryKey.ToString());
			
			if (!_OpenDialog)
			{
				// Takes the first top-level folder of type ftTemplates; if there is none,
				// _templateFolder stays null.
				IEnumerator folders = connection.ReportCatalog.Folders.GetEnumerator();
				while (folders.MoveNext())
				{
					IFolder folder = folders.Current as IFolder;

					if (folder != null && folder.FolderType == FolderTypeEnum.ftTemplates)
					{
						_templateFolder = folder;
						break;
					}
				}
			}

			//Open selectedFolder with selected template report
			//OR Open selectedFolder based on last user selection
			if (selectedFolder != null)
			{
				_folderGuid = selectedFolder.ID;
			}
			//Open folder and report with selected template report
			else if (templateReport != null)
			{
				IFolder parentFolder = templateReport.Parent;
				if (parentFolder != null)
				{
					_folderGuid = parentFolder.ID;
				}

				// The cast gives null for a non-Excel report, and then nothing is preselected.
				_templateReport = templateReport as IExcelReport;
			}
			//Open folder with last user selection
			else if (_OpenDialog)
			{
				// Third choice, after an explicit folder and the template's parent: the folder
				// stored at the last close. The empty default means nothing is stored.
				string selectedFolderString = (string)rkGeneral.GetValue(selectedFolderGuid, "");
				if (selectedFolderString != null && !selectedFolderString.Equals(string.Empty))
				{
					Guid selectedFolderGuid = new Guid(selectedFolderString);
					if (!selectedFolderGuid.Equals(Guid.Empty))
					{
						_folderGuid = selectedFolderGuid;
					}
				}
			}

			// The controls exist only after this call, so every step below that touches them must
			// stay after it.
			InitializeComponent();
				
			_epTemplates = new ErrorProvider();
			_epTemplates.SetIconAlignment(lvTemplates, ErrorIconAlignment.TopRight);
			_epTemplates.SetIconPadding(lvTemplates, 2);
			_epTemplates.BlinkRate = 500;
			_epTemplates.BlinkStyle = ErrorBlinkStyle.NeverBlink;

			// Its CheckedChanged handler sets the large-icon view; LoadListViewTypeSettings may
			// then switch it to the list view.
			rbBigIcons.Checked = true;

			tvStructure.ImageList = EltaNor.Controls.ImageManager.Singleton.ImageList;
			lvTemplates.LargeImageList = EltaNor.Controls.ImageManager.Singleton.GetImageList(2);
			lvTemplates.SmallImageList = EltaNor.Controls.ImageManager.Singleton.GetImageList(0);

			// Selecting a node fires AfterSelect, which fills the list, so the checks below see
			// the filled list.
			FillStructureTree();
			tvStructure.ExpandAll();

			LoadListViewTypeSettings();
			SetButtonIcons();

			//Open Template dialog
			if (!_OpenDialog)
			{
				TreeNode node = tvStructure.SelectedNode;
				// No template is the default when nothing is selected or the selected folder holds
				// no reports of any type. Checking the box fires its handler, which disables both
				// lists.
				if (node == null ||
					(node != null &&
						node.Tag is IFolder &&
						(node.Tag as IFolder).Reports.Count == 0))
				{
					chbNoTemplate.Checked = true;
				}
				else
					chbNoTemplate.Checked = false;
			}
			//Open Report Dialog
			else
			{
				// The box stays unchecked, so NoTemplate is false and OK demands a selection.
				chbNoTemplate.Visible = false;
			}
		}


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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TemplatesForm));
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.tvStructure = new System.Windows.Forms.TreeView();
			this.lvTemplates = new System.Windows.Forms.ListView();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tbDescription = new System.Windows.Forms.TextBox();
			this.rbSmallIcons = new System.Windows.Forms.RadioButton();
			this.rbBigIcons = new System.Windows.Forms.RadioButton();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.chbNoTemplate = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.toolTipButtons = new System.Windows.Forms.ToolTip(this.components);
			this.label4 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// tvStructure
			// 
			this.tvStructure.FullRowSelect = true;
			this.tvStructure.HideSelection = false;
			resources.ApplyResources(this.tvStructure, "tvStructure");
			this.tvStructure.ItemHeight = 16;
			this.tvStructure.Name = "tvStructure";
			this.tvStructure.Sorted = true;
			this.tvStructure.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvStructure_AfterSelect);
			// 
			// lvTemplates
			// 
			this.lvTemplates.HideSelection = false;
			resources.ApplyResources(this.lvTemplates, "lvTemplates");
			this.lvTemplates.MultiSelect = false;
			this.lvTemplates.Name = "lvTemplates";
			this.lvTemplates.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvTemplates.UseCompatibleStateImageBehavior = false;
			this.lvTemplates.DoubleClick += new System.EventHandler(this.lvTemplates_DoubleClick);
			this.lvTemplates.SelectedIndexChanged += new System.EventHandler(this.lvTemplates_SelectedIndexChanged);
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			// 
			// tbDescription
			// 
			resources.ApplyResources(this.tbDescription, "tbDescription");
			this.tbDescription.BackColor = System.Drawing.SystemColors.Control;
			this.tbDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tbDescription.ForeColor = System.Drawing.Color.Black;
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.ReadOnly = true;
			// 
			// rbSmallIcons
			// 
			resources.ApplyResources(this.rbSmallIcons, "rbSmallIcons");
			this.rbSmallIcons.Name = "rbSmallIcons";
			this.rbSmallIcons.CheckedChanged += new System.EventHandler(this.rbSmallIcons_CheckedChanged);
			// 
			// rbBigIcons
			// 
			resources.ApplyResources(this.rbBigIcons, "rbBigIcons");
			this.rbBigIcons.Name = "rbBigIcons";
			this.rbBigIcons.CheckedChanged += new System.EventHandler(this.rbBigIcons_CheckedChanged);
			// 
			// buttonHelp
			// 
			resources.ApplyResources(this.buttonHelp, "buttonHelp");
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// chbNoTemplate
			// 
			resources.ApplyResources(this.chbNoTemplate, "chbNoTemplate");
			this.chbNoTemplate.Name = "chbNoTemplate";
			this.chbNoTemplate.CheckedChanged += new System.EventHandler(this.chbNoTemplate_CheckedChanged);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label4
			// 
			this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// TemplatesForm
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.chbNoTemplate);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.rbBigIcons);
			this.Controls.Add(this.rbSmallIcons);
			this.Controls.Add(this.tbDescription);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lvTemplates);
			this.Controls.Add(this.tvStructure);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TemplatesForm";
			this.ShowInTaskbar = false;
			this.Closed += new System.EventHandler(this.TemplatesForm_Closed);
			this.Load += new System.EventHandler(this.TemplatesForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public IExcelReport Template
		{
			get { return _templateReport; }
		}

		public IReport Report
		{
			get { return _report; }
		}

		public bool NoTemplate
		{
			get { return chbNoTemplate.Checked; }
		}

		public bool ShowTemplateChecbox
		{
			set { chbNoTemplate.Visible = value; }
		}

		#region Event Handlers

		private void TemplatesForm_Load(object sender, EventArgs e)
		{
			// bind tooltips
			toolTipButtons.SetToolTip(rbBigIcons, EltaNor.Forms.Resources.Strings.ToolTip_LargeIcons);
			toolTipButtons.SetToolTip(rbSmallIcons, EltaNor.Forms.Resources.Strings.ToolTip_SmallIcons);
			
			//	fix TreeView scroll problem at the right hand side
			Size size = tvStructure.Size;
			tvStructure.Size = new Size(10, 10);
			// Setting a different size first makes this assignment a real change, so the tree lays
			// out again.
			tvStructure.Size = size;

			if (_OpenDialog)
			{
				this.Text = Resources.Strings.OpenReport;
				label2.Text = Resources.Strings.Reports;
			}
		}

		private void TemplatesForm_Closed(object sender, EventArgs e)
		{
			SaveListViewTypeSettings();
		}

		private void chbNoTemplate_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chbNoTemplate.Checked)
			{
				// Clearing the selection fires SelectedIndexChanged, which sets _templateReport to
				// null, so Template is null once no template is chosen.
				lvTemplates.SelectedItems.Clear();
				tvStructure.Enabled = false;
				lvTemplates.Enabled = false;
				tvStructure.BackColor = SystemColors.Control;
				lvTemplates.BackColor = SystemColors.Control;
			}
			else
			{
				tvStructure.Enabled = true;
				lvTemplates.Enabled = true;
				tvStructure.BackColor = SystemColors.Window;
				lvTemplates.BackColor = SystemColors.Window;
			}
		}

		private void rbBigIcons_CheckedChanged(object sender, System.EventArgs e)
		{
			lvTemplates.View = View.LargeIcon;
		}

		private void rbSmallIcons_CheckedChanged(object sender, System.EventArgs e)
		{
			lvTemplates.View = View.List;
		}

		private void tvStructure_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			try
			{
				tbDescription.Text = string.Empty;
				if (tvStructure.SelectedNode != null)
				{
					// Every node's Tag is the IFolder that FillStructure stored; any exception
					// here is shown as a message instead of being thrown.
					tbDescription.Text = (tvStructure.SelectedNode.Tag as IFolder).Description;

					lvTemplates.Items.Clear();
					FillReports(tvStructure.SelectedNode);
				}
			}
			catch (Exception ex)
			{
				_appConnection.Parent.Messages.Error(Resources.Strings.Msg_FillStructure, ex);
			}
		}

		private void lvTemplates_DoubleClick(object sender, System.EventArgs e)
		{
			// The selection was already stored by SelectedIndexChanged, so the form only needs to
			// close.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void lvTemplates_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lvTemplates.SelectedItems.Count == 1)
			{
				// The mode chooses which result field receives the item's report.
				if (_OpenDialog)
					_report = lvTemplates.SelectedItems[0].Tag as IReport;
				else
					_templateReport = lvTemplates.SelectedItems[0].Tag as IExcelReport;

				tbDescription.Text = (lvTemplates.SelectedItems[0].Tag as IReport).Description;
			}
			else
			{
				_templateReport = null;
				tbDescription.Text = string.Empty;
			}
		}

		private void buttonHelp_Click(object sender, EventArgs e)
		{
			_appConnection.Parent.ApplicationHelp.Open(HelpIDs.TemplateSelectionDialog);
		}


		private void btnOK_Click(object sender, EventArgs e)
		{
			// btnOK already closes the form with OK; setting None instead keeps the form open
			// while the error icon shows the message.
			this.DialogResult = DialogResult.OK;

			if (!CheckOKErrorProvider())
			    this.DialogResult = DialogResult.None;
		}

		#endregion Event Handlers

		#region private methods

		private void SetButtonIcons()
		{
			try
			{
				ImageList imageList = EltaNor.Controls.ImageManager.Singleton.ImageList;
				// Indices into the shared image list that also serves the tree.
				rbBigIcons.Image = imageList.Images[186];
				rbSmallIcons.Image = imageList.Images[229];
			}
			catch (Exception ex)
			{
				_appConnection.Parent.Messages.Error("Loading resources failed.", ex);
			}
		}

		private void LoadListViewTypeSettings()
		{
			// The stored int is cast back to View, and LargeIcon is used when no value is stored;
			// any other stored view leaves the radio buttons unchanged.
			View view = (View)rkGeneral.GetValue(listViewType, (int)View.LargeIcon);

			switch (view)
			{
				case View.List:
					rbSmallIcons.Checked = true;
					break;
				case View.LargeIcon:
					rbBigIcons.Checked = true;
					break;	
				default:
					break;
			}
		}

		private void SaveListViewTypeSettings()
		{
			// Runs on Closed. The view is stored as an int and the folder ID as a string;
			// InitializeForm reads the folder back only in open mode.
			rkGeneral.SetValue(listViewType, (int)lvTemplates.View);

			IFolder folder = null;
			if (tvStructure.SelectedNode != null && tvStructure.SelectedNode.Tag != null)
			{
				folder = tvStructure.SelectedNode.Tag as IFolder;
				rkGeneral.SetValue(selectedFolderGuid, folder.ID.ToString());
			}
		}

		private bool CheckOKErrorProvider()
		{
			string msg = string.Empty;

			// Example: in template mode with the box unchecked and no item selected, msg becomes
			// the select-template text, the icon appears and false is returned. An empty msg
			// clears the icon.
			if (!chbNoTemplate.Checked && lvTemplates.SelectedItems.Count != 1)
			{
				if (_OpenDialog)
					msg = Resources.Strings.Msg_SelectReport;
				else
					msg = Resources.Strings.Msg_SelectTemplate;
			}
			
			_epTemplates.SetError(lvTemplates, msg);

			return msg.Equals(string.Empty);
		}

		private void FillStructureTree()
		{
			// Open mode adds every top-level folder as a root; template mode adds only the
			// templates folder.
			if (_OpenDialog)
			{
				foreach (IFolder folder in _appConnection.ReportCatalog.Folders)
				{
					FillStructure(folder, tvStructure.Nodes);
				}
			}
			else
			{
				FillStructure(_templateFolder, tvStructure.Nodes);
			}

			// Used when no folder matched _folderGuid.
			if (tvStructure.SelectedNode == null && tvStructure.Nodes.Count > 0)
			{
				tvStructure.SelectedNode = tvStructure.Nodes[0];
			}
		}

		private void FillStructure(IFolder folder, TreeNodeCollection nodes)
		{
			try
			{
				// Default tree image indices; category, public and templates folders get their own
				// pair.
				int iSmall = 41;
				int iLarge = 43;
				switch (folder.FolderType)
				{
					case FolderTypeEnum.ftCategory:
					case FolderTypeEnum.ftPublic:
						iSmall = 54;
						iLarge = 53;
						break;
					case FolderTypeEnum.ftTemplates:
						iSmall = 100;
						iLarge = 99;
						break;
				}

				TreeNode node = new TreeNode(folder.LocalizedName, iSmall, iLarge);
				node.Tag = folder;

				nodes.Add(node);

				// Child folders are added below this node before the selection check, so the
				// subtree is complete when the node is selected.
				nodes = node.Nodes;
				foreach (IFolder f in folder.Folders)
				{
					FillStructure(f, nodes);
				}

				if (_folderGuid != Guid.Empty && folder.ID == _folderGuid)
					tvStructure.SelectedNode = node;
			}
			catch (Exception ex)
			{
				_appConnection.Parent.Messages.Error(Resources.Strings.Msg_FillStructure, ex);
			}
		}

		private void FillReports(TreeNode node)
		{
			IFolder folder = node.Tag as IFolder;

			foreach (IReport report in folder.Reports)
			{
				// Template mode lists only Excel reports. A report type not matched below keeps
				// index -1, so its item has no image.
				if (_OpenDialog || report.Type == ReportType.rtExcelReport)
				{
					int index = -1;
					if (report.Type == ReportType.rtExcelReport)
					{
						index = 34;
					}
					else if (report.Type == ReportType.rtGridReport)
					{
						index = 8;
					}
					else if (report.Type == ReportType.rtChartReport)
					{
						index = 76;
					}
					else if (report.Type == ReportType.rtMultiReport)
					{
						index = 18;
					}

					ListViewItem item = lvTemplates.Items.Add(report.LocalizedName, index);

					item.Tag = report;

					//Pre-select template report when loading the list
					if (initialization && _templateReport != null && _templateReport == report)
					{
						item.Selected = true;
						initialization = false;
					}
				}
			}
		}

		#endregion private methods
	}
}
