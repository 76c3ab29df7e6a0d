/*
 * Shows a modal dialog that lists the report catalog's folders, and optionally their reports, as a
 * tree, and lets the user pick one node. The ObjectType flags given to the constructor decide
 * which nodes are built and when OK is enabled. Callers preset a choice through the Selected*
 * setters and SortedStructure before the form loads. The Load handler then builds the tree
 * recursively and selects the matching node. Afterwards the getters read the choice back from the
 * selected node's Tag, not from the stored fields.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using QuateTo.Controls;
using EltaNor.Common;
using EltaNor.ObjectModel;
using EltaNor.Controls;
using EltaNor.Forms.Resources;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace EltaNor.Forms
{
	public class ObjectPathForm : Form
	{
		private Button btnCancel;
		private Button btnOK;
		private TreeView tvStructure;
		private Label labelHeader;
		private Container components = null;
		private IApplicationConnection appConnection;
		private ObjectType objectType = ObjectType.Folder;
		private IFolder selectedFolder = null;
		private IReport selectedReport = null;
		private Label label4;

		private string reportGuid = string.Empty;
		private string reportUniqueName = string.Empty;

		/// <summary>
		/// Bit flags, so values can be combined: PlainReport is 0x02|0x04|0x10 = 0x16, and
		/// AnyReport adds 0x08 for 0x1E.
		/// </summary>
		[Flags]
		public enum ObjectType
		{
			Folder = 0x01,
			Report = 0x02,
			AdhocReport = 0x04,
			onVisionReport = 0x08,
			BISAdHocReport = 0x10,
			PlainReport = Report | AdhocReport | BISAdHocReport,
			AnyReport = Report | AdhocReport | onVisionReport | BISAdHocReport
		}

		public ObjectPathForm(
			IApplicationConnection connection,
			ObjectType objectType)
		{            
			appConnection = connection;
			this.objectType = objectType;

			InitializeComponent();
			
			// The node image indices used in FillFoldersAndReports refer to this shared image
			// list.
			tvStructure.ImageList = EltaNor.Controls.ImageManager.Singleton.ImageList;

			// Only the single-flag values Folder, AdhocReport, Report and onVisionReport get new
			// texts. BISAdHocReport and combined values keep the title and header applied from
			// resources.
			switch (objectType)
			{
				case ObjectType.Folder:
					this.Text = Strings.Title_SelectFolder;
					labelHeader.Text = Strings.Label_Folders;
					break;
				case ObjectType.AdhocReport:
                    this.Text = Strings.Title_SelectAdhocReport;
					labelHeader.Text = Strings.Label_AdhocReports;
					break;
                case ObjectType.Report:
				case ObjectType.onVisionReport:
					this.Text = Strings.Title_SelectReport;
					labelHeader.Text = Strings.Label_Reports;
					break;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjectPathForm));
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.tvStructure = new System.Windows.Forms.TreeView();
			this.labelHeader = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			// 
			// tvStructure
			// 
			this.tvStructure.HideSelection = false;
			resources.ApplyResources(this.tvStructure, "tvStructure");
			this.tvStructure.ItemHeight = 16;
			this.tvStructure.Name = "tvStructure";
			this.tvStructure.ShowRootLines = false;
			this.tvStructure.Sorted = true;
			this.tvStructure.DoubleClick += new System.EventHandler(this.tvStructure_DoubleClick);
			this.tvStructure.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvStructure_AfterSelect);
			// 
			// labelHeader
			// 
			resources.ApplyResources(this.labelHeader, "labelHeader");
			this.labelHeader.Name = "labelHeader";
			// 
			// label4
			// 
			this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// ObjectPathForm
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.label4);
			this.Controls.Add(this.labelHeader);
			this.Controls.Add(this.tvStructure);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ObjectPathForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.ObjectPathForm_Load);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// The getter reflects the tree, not the stored field, and is null unless the selected node
		/// holds an IFolder, so a report node yields null. The setter records a folder to preselect
		/// only when Folder is among the flags, and it only has an effect if called before Load.
		/// </summary>
		public IFolder SelectedFolder
		{
			get
			{
				return tvStructure.SelectedNode != null && tvStructure.SelectedNode.Tag != null ?
					tvStructure.SelectedNode.Tag as IFolder : null;
			}
			set
			{
				selectedFolder = (ShowFolder) ? value : null;
			}
		}

		public IReport SelectedReport
		{
			get
			{
				return tvStructure.SelectedNode != null && tvStructure.SelectedNode.Tag != null ?
					tvStructure.SelectedNode.Tag as IReport : null;
			}
			set
			{
				// The value is kept only when the Report or AdhocReport flag is set; with only
				// BISAdHocReport or onVisionReport the preset is dropped.
				selectedReport = (ShowReport || ShowAdhocReport) ? value : null;
			}
		}

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "EltaNor.Forms.ObjectPathForm.get_SelectedReportGuidPath():System.String", Justification = "Nothing to localize, guids and backslashes only.")]
		[SuppressMessage("Microsoft.Globalization", "CA1305:Specify IFormatProvider", MessageId = "System.String.Substring(System.Int32,System.Int32)", Justification = "Nothing to localize, guids and backslashes only.")]
		[SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.String.IndexOf(System.Char)", Justification = "Nothing to localize, guids and backslashes only.")]
		[SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.String.LastIndexOf(System.Char)", Justification = "Nothing to localize, guids and backslashes only.")]
        public string SelectedReportGuidPath
		{
			get
			{
                // Builds catalog\folder...\report from GUIDs by prepending each ancestor. For
                // example, catalog C with folder A, containing folder B, containing report R gives
                // "C\A\B\R". The result is empty when no report node is selected.
                StringBuilder path = new StringBuilder();

                IReport selectedReport = SelectedReport;

                if (selectedReport != null)
                {
                    Guid guid = selectedReport.ID;
                    path = new StringBuilder(guid.ToString());
                    IFolder folder = selectedReport.Parent;

                    while (folder != null)
                    {
                        path.Insert(0, '\\');
                        path.Insert(0, folder.ID.ToString());

                        // Stops on the topmost folder so that folder is still in hand for reading
                        // its ReportCatalog below.
                        if (folder.Parent == null)
                            break;

                        folder = folder.Parent;
                    }

                    path.Insert(0, '\\');
                    path.Insert(0, folder.ReportCatalog.ID.ToString());
                }

                return path.ToString();
			}
			set
			{
				// Only the last backslash-separated segment is kept, as the report GUID to match
				// while the tree is filled. "C\A\R" yields "R"; a value with no backslash gives
				// LastIndexOf -1 and is kept whole.
				string searchValue = value;

				// Clears the other two preselection inputs first. A null or empty value returns
				// right after this, leaving any earlier reportGuid as it was.
				selectedReport = null;
				reportUniqueName = string.Empty;

				if (searchValue == null || searchValue.Equals(string.Empty))
				{
					return;
				}

                int lastIndex = searchValue.LastIndexOf('\\');

                reportGuid = searchValue.Substring(lastIndex + 1, searchValue.Length - lastIndex - 1);
			}
		}

		public string SelectedReportUniqueName
		{
			get
			{
				IReport selectedReport = SelectedReport;
				return selectedReport != null ? selectedReport.UniqueName : "";
			}
			set
			{
				// Clears the report object and the GUID so that only the unique name drives
				// preselection; the name is compared case-insensitively during filling.
				selectedReport = null;
				reportGuid = string.Empty;
				reportUniqueName = value;
			}
		}

		/// <summary>
		/// Each Show* property tests one flag of objectType, so several can be true at once for
		/// combined values.
		/// </summary>
		private bool ShowFolder
		{
			get
			{
				return (objectType & ObjectType.Folder) == ObjectType.Folder;
			}
		}

		private bool ShowReport
		{
			get
			{
				return (objectType & ObjectType.Report) == ObjectType.Report;
			}
		}

		private bool ShowAdhocReport
		{
			get
			{
				return (objectType & ObjectType.AdhocReport) == ObjectType.AdhocReport;
			}
		}

		private bool ShowBISAdHocReport
		{
			get
			{
				return (objectType & ObjectType.BISAdHocReport) == ObjectType.BISAdHocReport;
			}
		}

		private bool ShowonVisionReport
		{
			get
			{
				return (objectType & ObjectType.onVisionReport) == ObjectType.onVisionReport;
			}
		}

		/// <summary>
		/// FillFoldersAndReports reads this to choose between tree-sorted order and catalog
		/// position order, so it must be set before the form loads.
		/// </summary>
		public bool SortedStructure
		{
			get
			{
				return tvStructure.Sorted;
			}
			set
			{
				tvStructure.Sorted = value;
			}
		}

		private void ObjectPathForm_Load(object sender, EventArgs e)
		{
			try
			{
				// Starts from the catalog's top-level folders. Expanding everything makes any
				// preselected nested node visible.
				FillFoldersAndReports(appConnection.ReportCatalog.Folders, tvStructure.Nodes);
				tvStructure.ExpandAll();
			}
			catch (Exception exception)
			{
				// Failures are reported through the connection's message service instead of
				// propagating, and any nodes already added stay in the tree.
				appConnection.Parent.Messages.Error(Strings.Msg_FillStructure, exception);
			}
		}

		private void tvStructure_AfterSelect(object sender, TreeViewEventArgs e)
		{
			EnableOK();
		}

		private void tvStructure_DoubleClick(object sender, EventArgs e)
		{
			// A double-click accepts only when EnableOK has allowed the current node.
			if (btnOK.Enabled)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void EnableOK()
		{
			// Folder mode takes precedence: when Folder is set, only a folder node enables OK,
			// even if report flags are also set.
			if (ShowFolder)
			{
				btnOK.Enabled = SelectedFolder != null;
			}
			else if (ShowReport || ShowAdhocReport || ShowBISAdHocReport)
			{
				btnOK.Enabled = SelectedReport != null;
			}
			else if (ShowonVisionReport)
			{
				btnOK.Enabled = SelectedReport != null;
			}
			else
			{
				btnOK.Enabled = false;
			}
		}

		private void FillFoldersAndReports(IFolderCollection folderCollection, TreeNodeCollection nodeCollection)
		{
			IEnumerable foldersEnum = null;
			// When the tree sorts itself, catalog order does not matter. Otherwise the collection
			// is refreshed and its position order is used, since an unsorted tree keeps insertion
			// order.
			if (tvStructure.Sorted)
				foldersEnum = folderCollection;
			else
			{
				folderCollection.Refresh();
				foldersEnum = folderCollection.SortedByPosition;
			}

			foreach (IFolder folder in foldersEnum)
			{
				TreeNode folderNode = new TreeNode(folder.LocalizedName,
					41,
					43);
				folderNode.Tag = folder;
				nodeCollection.Add(folderNode);
				// In folder mode no report nodes are added at all; only folder preselection is
				// checked.
				if (ShowFolder) //Show just Folders
				{
					if (selectedFolder != null && selectedFolder.Equals(folder))
					{
						tvStructure.SelectedNode = folderNode;
					}
				}
				else
				{
					IEnumerable reportsEnum;
					if (tvStructure.Sorted)
						reportsEnum = folder.Reports;
					else
					{
						folder.Reports.Refresh();
						reportsEnum = folder.Reports.SortedByPosition;
					}
					foreach (IReport report in reportsEnum)
					{
						// Report admits the GridAndChart and Crystal types, AdhocReport admits
						// Matrix, BISAdHocReport admits BISR and onVisionReport admits OnVision;
						// other types are skipped.
						if (
							(ShowReport && report.Type == ReportType.GridAndChart)
							|| (ShowReport && report.Type == ReportType.Crystal)
							|| (ShowAdhocReport && report.Type == ReportType.Matrix)
							|| (ShowBISAdHocReport && report.Type == ReportType.BISR)
							|| (ShowonVisionReport && report.Type == ReportType.OnVision)
							)
						{
							// Each admitted type gets its own image index into the shared image
							// list.
							int imageindex = -1;
							switch (report.Type)
							{
								case ReportType.GridAndChart:
									imageindex = 34;
									break;
								case ReportType.Crystal:
									imageindex = 8;
									break;
								case ReportType.Matrix:
                                    imageindex = 76;
									break;
								case ReportType.BISR:
									imageindex = 18;
									break;
								case ReportType.OnVision:
									imageindex = 75;
									break;
							}
							TreeNode reportNode = new TreeNode(report.LocalizedName,
								imageindex, imageindex);
							reportNode.Tag = report;
							folderNode.Nodes.Add(reportNode);
							// For each report, a preset report object wins, then the unique name,
							// then the GUID. If several reports match, the last one visited ends
							// up selected.
							if (selectedReport != null && selectedReport.Equals(report))
							{
								tvStructure.SelectedNode = reportNode;
							}
							else if (string.Compare(report.UniqueName, reportUniqueName, true) == 0)
							{
								tvStructure.SelectedNode = reportNode;
							}
							else if (string.Compare(report.ID.ToString(), reportGuid, true) == 0)
							{
								tvStructure.SelectedNode = reportNode;
							}
						}
					}
				}
				// Recurses into subfolders after this folder's reports, so the reports are
				// inserted before the nested folders.
				FillFoldersAndReports(folder.Folders, folderNode.Nodes);
			}
		}
	}
}
