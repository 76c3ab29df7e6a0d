/*
 * Lets a user browse and maintain a project's shared media files. The files appear in a
 * three-column list (name, description, type with extension) that is filtered by media type, and
 * the selected picture or icon is previewed beside the list. Initialize wires the list view and
 * the MediaFilesToolbar, then loads data. Toolbar events lead to add, replace, delete and export
 * routines that change the project's ProjectSharedMedias collection inside Checkout/Checkin pairs,
 * then call Reload to re-read the collection and rebuild the list. Selection, click and edit
 * events refresh the button states and the preview. Rows are matched back to media entries by the
 * name text in column ID 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using QuateTo.Controls;
using QuateTo.Resources;
using QuateTo.Tools;
using AlnoLix.Resource;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tree;
using QuaneRaControls;

namespace AlnoLix.Controls
{
    public partial class ManageMediaFiles : UserControl
    {
        /// <summary>
        /// A read-only record of one shared media entry, used only to fill a list row.
        /// FileExtension is held in upper case without its leading dot.
        /// </summary>
        private class ObjectInfo
        {
            public ObjectInfo(string name, string description, EProjectMediaType mediaType, string fileExtension)
            {
                Name = name;
                Description = description;
                MediaType = mediaType;
                FileExtension = fileExtension;
            }

            public string Name { get; private set; }

            public string Description { get; private set; }

            public EProjectMediaType MediaType { get; private set; }

            public string FileExtension { get; private set; }
        }


        /// <summary>
        /// Each pair is a caption followed by its patterns. Files chosen under the Picture group
        /// are later classified by pictureExtensions, and .ico files by iconExtensions.
        /// </summary>
        const string constDialogFilter = "Picture (*.jpg;*.bmp;*.gif;*.png)|*.jpg;*.gif;*.bmp;*.png|Icon (*.ico)|*.ico";
        /// <summary>
        /// Used as an unanchored regex alternation against Path.GetExtension, so it matches when
        /// any of these letter runs appears anywhere in the extension. For example, ".PNG" matches
        /// because IgnoreCase is set.
        /// </summary>
        const string pictureExtensions = "gif|jpg|bmp|png";
        const string iconExtensions = "ico";
        System.ComponentModel.IContainer components;
        /// <summary>
        /// Rebuilt on every LoadData from GetObjectTypes, keyed and sorted by media name.
        /// </summary>
        private SortedList objects;

        private ListDocTree m_refHistoryObjectsListDocTree;
        private Panel pnlMediaFiles;
        private ListViewTree m_refHistoryObjectsListViewTree;
        private Project m_project;
        private ImageList imageList;
        private bool m_hasEditPermission;
        private PictureBox pbImage;
        private OpenFileDialog fileDialog;
        private SaveFileDialog fileDialogSave;
        /// <summary>
        /// Name of the row as it was before an edit. ValidateNodeChange records it, and NodeEdited
        /// uses it to find the media entry, because by then the cell already holds the new name.
        /// </summary>
        string _oldEditedNodeName;
        private SplitContainer splitContainer;
        private Panel panelPreview;
        private Panel _panelDescriptions;
        private TextBox _textBoxWidth;
        private Label lblPreviewError;
        /// <summary>
        /// Created in InitializeToolbars. LoadData, ShowPreview and both button-state methods
        /// dereference it, so none of them may run before Initialize.
        /// </summary>
        private MediaFilesToolbar _toolbar;

        public event HelpNotificationHandler OnHelpEvent;

        #region Construction + Init

        /// <summary>
        /// Creates only the designer controls. Initialize must be called afterwards before the
        /// list, the toolbar or any data exist.
        /// </summary>
        public ManageMediaFiles()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        public ManageMediaFiles(Project proj, IDWCoreDataObject dataObj, bool hasEditPermission, IMessages messages)
        {
            InitializeComponent();
            Initialize(proj, dataObj, hasEditPermission, messages);
        }

        /// <summary>
        /// The order matters. The list view must exist before the toolbar is attached to it.
        /// SetButtonState and LoadData both read the toolbar, so they come last.
        /// </summary>
        public void Initialize(Project proj, IDWCoreDataObject dataObj, bool hasEditPermission, IMessages messages)
        {
            Messages = messages;
            m_project = proj;
            m_hasEditPermission = hasEditPermission;
            lblPreviewError.Visible = false;

            InitializeListControl();
            InitializeToolbars();

            SetButtonState();
            LoadData();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer-generated layout. The preview image is capped at 250 x 250 by MaximumSize, and
        /// the preview panel's SizeChanged event drives PanelPreviewSizeChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageMediaFiles));
            this.pnlMediaFiles = new System.Windows.Forms.Panel();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.panelPreview = new System.Windows.Forms.Panel();
            this._panelDescriptions = new System.Windows.Forms.Panel();
            this._textBoxWidth = new System.Windows.Forms.TextBox();
            this.lblPreviewError = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.panelPreview.SuspendLayout();
            this._panelDescriptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMediaFiles
            // 
            resources.ApplyResources(this.pnlMediaFiles, "pnlMediaFiles");
            this.pnlMediaFiles.Name = "pnlMediaFiles";
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imageList, "imageList");
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // pbImage
            // 
            resources.ApplyResources(this.pbImage, "pbImage");
            this.pbImage.BackColor = System.Drawing.SystemColors.Window;
            this.pbImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbImage.MaximumSize = new System.Drawing.Size(250, 250);
            this.pbImage.Name = "pbImage";
            this.pbImage.TabStop = false;
            // 
            // splitContainer
            // 
            resources.ApplyResources(this.splitContainer, "splitContainer");
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.pnlMediaFiles);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.panelPreview);
            // 
            // panelPreview
            // 
            this.panelPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelPreview.Controls.Add(this._panelDescriptions);
            this.panelPreview.Controls.Add(this.lblPreviewError);
            this.panelPreview.Controls.Add(this.pbImage);
            resources.ApplyResources(this.panelPreview, "panelPreview");
            this.panelPreview.Name = "panelPreview";
            this.panelPreview.SizeChanged += new System.EventHandler(this.PanelPreviewSizeChanged);
            // 
            // _panelDescriptions
            // 
            resources.ApplyResources(this._panelDescriptions, "_panelDescriptions");
            this._panelDescriptions.Controls.Add(this._textBoxWidth);
            this._panelDescriptions.Name = "_panelDescriptions";
            // 
            // _textBoxWidth
            // 
            resources.ApplyResources(this._textBoxWidth, "_textBoxWidth");
            this._textBoxWidth.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._textBoxWidth.Name = "_textBoxWidth";
            this._textBoxWidth.ReadOnly = true;
            // 
            // lblPreviewError
            // 
            resources.ApplyResources(this.lblPreviewError, "lblPreviewError");
            this.lblPreviewError.BackColor = System.Drawing.SystemColors.Window;
            this.lblPreviewError.Name = "lblPreviewError";
            // 
            // ManageMediaFiles
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.splitContainer);
            this.Name = "ManageMediaFiles";
            this.Click += new System.EventHandler(this.ManageMediaFiles_Click);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ManageMediaFiles_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.panelPreview.ResumeLayout(false);
            this._panelDescriptions.ResumeLayout(false);
            this._panelDescriptions.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private IMessages Messages { get; set; }

        #endregion

        #region Init

        /// <summary>
        /// Builds the list view over an externally managed document tree and hooks its events. The
        /// client-busy state is cleared in the finally block even if setup throws.
        /// </summary>
        private void InitializeListControl()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();

                m_refHistoryObjectsListDocTree = new ListDocTree(DocDataMode.ExternalManaged, 3);
                m_refHistoryObjectsListViewTree = new ListViewTree(m_refHistoryObjectsListDocTree);
                m_refHistoryObjectsListDocTree.AllowSubControls = true;
                m_refHistoryObjectsListViewTree.Dock = DockStyle.Fill;
                pnlMediaFiles.Controls.Add(m_refHistoryObjectsListViewTree);
                m_refHistoryObjectsListViewTree.UseStandardHelpIcons = true;
                m_refHistoryObjectsListViewTree.Caption = false;
                m_refHistoryObjectsListViewTree.ClientAreaColumnSizing = true;
                m_refHistoryObjectsListViewTree.Header = true;
                m_refHistoryObjectsListViewTree.CheckBoxes = false;
                m_refHistoryObjectsListViewTree.HelpIcons = true;
                m_refHistoryObjectsListViewTree.SelectionMode = SelectionMode.MultiExtended;
                m_refHistoryObjectsListViewTree.FullRowSelect = true;
                m_refHistoryObjectsListViewTree.FullRowSelectEdit = true;
                m_refHistoryObjectsListViewTree.FitLastColumn = true;
                m_refHistoryObjectsListViewTree.InitialIndent = 0;
                m_refHistoryObjectsListViewTree.TreeLinesForRootItem = false;
                m_refHistoryObjectsListViewTree.TreeLines = false;
                m_refHistoryObjectsListViewTree.IconImageList = imageList;
                m_refHistoryObjectsListViewTree.ColumnImageList = imageList;
                m_refHistoryObjectsListDocTree.SortingOrder = QuaneRaControls.SortOrder.Ascending;
                m_refHistoryObjectsListDocTree.AllowNodeEdit = false;
                m_refHistoryObjectsListDocTree.AllowColumnEdit = true;
                m_refHistoryObjectsListDocTree.AllowSubControls = true;

                m_refHistoryObjectsListViewTree.Click += new EventHandler(ManageMediaFiles_Click);
                m_refHistoryObjectsListViewTree.NodeEdited += ManageMediaFiles_NodeEdited;
                m_refHistoryObjectsListViewTree.ValidateNodeChange += ManageMediaFiles_ValidateNodeChange;
                m_refHistoryObjectsListViewTree.SelectionChanged += ManageMediaFiles_SelectionChanged;

                // The default first column is given ID 1 and the added columns get IDs 2 and 3.
                // GetColumnText(1), GetColumnText(2) and CurrentColumnID elsewhere in the class
                // rely on these IDs for name, description and type.
                IColumnNode colName = m_refHistoryObjectsListViewTree.Columns[0];
                colName.HeaderText = StringResource.Singleton.GetString("Cap_Name");
                colName.IsSortable = true;
                colName.IsSizable = true;
                colName.HeaderColor = SystemColors.ControlText;
                colName.Width = 100;
                colName.ID = 1;

                colName = m_refHistoryObjectsListViewTree.Columns.AddColumn(2, StringResource.Singleton.GetString("Cap_Description"), 200);
                colName.IsSortable = true;
                colName.HeaderColor = SystemColors.ControlText;

                colName = m_refHistoryObjectsListViewTree.Columns.AddColumn(3, StringResource.Singleton.GetString("Cap_MediaType"), 150);
                colName.IsSortable = true;
                colName.HeaderColor = SystemColors.ControlText;
                // Rows start sorted by the name column, in the ascending order set above.
                m_refHistoryObjectsListDocTree.SortColumnID = 1;
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Attaches the toolbar to the list view and routes every toolbar event to a handler in
        /// this control.
        /// </summary>
        private void InitializeToolbars()
        {
            _toolbar = new MediaFilesToolbar();
            m_refHistoryObjectsListViewTree.MenuToolbarImageList = _toolbar.ImageList;
            m_refHistoryObjectsListViewTree.AttachToolbar(_toolbar);
            m_refHistoryObjectsListViewTree.ToolbarVisible = true;

            _toolbar.AddMediaClicked += AddNewMedia;
            _toolbar.ReplaceMediaClicked += ReplaceMedia;
            _toolbar.DeleteMediaClicked += DeleteMedia;
            _toolbar.RefreshMediaClicked += RefreshMedia;
            _toolbar.ExportMediaClicked += ExportMedia;
            _toolbar.PreviewChanged += TogglePreview;
            _toolbar.FilterChanged += FilterSettingsChanged;
        }
        #endregion

        #region methodes

        /// <summary>
        /// Sets all four edit buttons from the permission and the current selection. Without edit
        /// permission even Add is disabled. This is the only method that sets the Add button.
        /// </summary>
        private void SetButtonState()
        {
            if (m_hasEditPermission)
            {
                if (m_refHistoryObjectsListDocTree.GetSelection().Count == 0)
                {
                    _toolbar.ButtonReplaceMedia.Enabled = false;
                    _toolbar.ButtonDeleteMedia.Enabled = false;
                    _toolbar.ButtonExportMedia.Enabled = false;
                }
                else
                {
                    _toolbar.ButtonReplaceMedia.Enabled = true;
                    _toolbar.ButtonDeleteMedia.Enabled = true;
                    _toolbar.ButtonExportMedia.Enabled = true;
                }
                _toolbar.ButtonAddMedia.Enabled = true;
            }
            else
            {
                _toolbar.ButtonReplaceMedia.Enabled = false;
                _toolbar.ButtonDeleteMedia.Enabled = false;
                _toolbar.ButtonExportMedia.Enabled = false;
                _toolbar.ButtonAddMedia.Enabled = false;
            }
        }

        /// <summary>
        /// Raises OnHelpEvent with empty event arguments, if anyone has subscribed.
        /// </summary>
        private void ShowHelp()
        {
            if (OnHelpEvent != null)
            {
                OnHelpEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// Re-reads the shared media collection from the project before rebuilding, so changes made
        /// by other code show up. Every add, replace, delete, filter change and refresh ends here.
        /// </summary>
        public void Reload()
        {
            m_project.ProjectSharedMedias.Refresh();

            LoadData();

            if (m_refHistoryObjectsListDocTree != null)
            {
                m_refHistoryObjectsListDocTree.Update = true;
            }
            if (m_refHistoryObjectsListViewTree != null)
            {
                m_refHistoryObjectsListViewTree.Refresh();
                m_refHistoryObjectsListViewTree.Update();
                m_refHistoryObjectsListViewTree.Focus();
            }
        }

        /// <summary>
        /// Rebuilds every row from scratch. Redraw is switched off during the rebuild. A failure in
        /// reading or adding rows is shown in a message box, leaving any rows added before the
        /// failure in place. Button states and the preview are re-evaluated afterwards against the
        /// rebuilt list.
        /// </summary>
        private void LoadData()
        {
            m_refHistoryObjectsListDocTree.Update = false;
            m_refHistoryObjectsListDocTree.RemoveAll();

            try
            {
                DWFormsUtilities.SetClientBusy();

                ColumnType[] colType = new ColumnType[3]{ColumnType.Text, ColumnType.Text, default(ColumnType)};
                string[] colValue = new string[3];
                var mediaTypesForDisplay = new List<EProjectMediaType>();
                // Turns the three toolbar flags into the set of media types to show. With all
                // flags false the list stays empty.
                if (_toolbar.FilterShowIcons)
                {
                    mediaTypesForDisplay.Add(EProjectMediaType.Icon);
                }
                if (_toolbar.FilterShowPictures)
                {
                    mediaTypesForDisplay.Add(EProjectMediaType.Picture);
                }
                if (_toolbar.FilterShowUnknown)
                {
                    mediaTypesForDisplay.Add(EProjectMediaType.Unknown);
                }

                // Only entries whose MediaType is in mediaTypesForDisplay get a row, and each type
                // gets its own icon.
                objects = GetObjectTypes();
                foreach (ObjectInfo o in objects.Values)
                {
                    if (mediaTypesForDisplay.Contains(o.MediaType))
                    {
                        colValue[0] = o.Name;
                        colValue[1] = o.Description ?? String.Empty;
                        colValue[2] = String.Format("{0} ({1})", o.MediaType, o.FileExtension);
                        ITreeNode item = ((ITreeNodeExt2)m_refHistoryObjectsListDocTree.RootNode).AddChild(o.MediaType.ToString(), colValue, colType);
                        switch (o.MediaType)
                        {
                            case EProjectMediaType.Icon:
                                item.SetNodeIcon((int) Images.MF_Icon);
                                break;
                            case EProjectMediaType.Picture:
                                item.SetNodeIcon((int) Images.MF_Picture);
                                break;
                            case EProjectMediaType.Unknown:
                                item.SetNodeIcon((int) Images.MF_Unknown);
                                break;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }

            m_refHistoryObjectsListDocTree.Update = true;
            m_refHistoryObjectsListViewTree.Update();

            SetDeleteChangeMediaButton();
            ShowPreview();
        }

        private SortedList GetObjectTypes()
        {
            SortedList o = new SortedList();

            foreach (ProjectSharedMedia projectSharedMedia in m_project.ProjectSharedMedias)
            {
                var info = new FileInfo(projectSharedMedia.Filename);
                // The extension is taken from the stored file name. For example, "logo.png" gives
                // ".png", which becomes "png" after TrimStart and "PNG" after ToUpper, so the type
                // column reads "Picture (PNG)".
                var item = new ObjectInfo(projectSharedMedia.Name, projectSharedMedia.Description, projectSharedMedia.ProjectMediaTypeEnum, info.Extension.TrimStart('.').ToUpper());
                // SortedList.Add throws on a duplicate or null key, so two entries with the same
                // name make LoadData stop here and report the exception.
                o.Add(item.Name, item);
            }
            return o;
        }

        /// <summary>
        /// With no selection or no permission, Replace, Delete and Export are off. With exactly one
        /// row selected all three are on. With several rows selected only Delete and Export are on,
        /// because replacing works on the first selected row with a single file.
        /// </summary>
        private void SetDeleteChangeMediaButton()
        {
            if (m_refHistoryObjectsListDocTree.GetSelection().Count == 0 || !m_hasEditPermission)
            {
                _toolbar.ButtonReplaceMedia.Enabled = false;
                _toolbar.ButtonDeleteMedia.Enabled = false;
                _toolbar.ButtonExportMedia.Enabled = false;
            }
            if (m_refHistoryObjectsListDocTree.GetSelection().Count == 1 && m_hasEditPermission)
            {
                _toolbar.ButtonReplaceMedia.Enabled = true;
                _toolbar.ButtonDeleteMedia.Enabled = true;
                _toolbar.ButtonExportMedia.Enabled = true;
            }
            if (m_refHistoryObjectsListDocTree.GetSelection().Count > 1 && m_hasEditPermission)
            {
                _toolbar.ButtonReplaceMedia.Enabled = false;
                _toolbar.ButtonDeleteMedia.Enabled = true;
                _toolbar.ButtonExportMedia.Enabled = true;
            }
        }

        /// <summary>
        /// Clears the image, the size text and the error label, then shows the media whose name
        /// matches each selected row. With several rows selected, each match overwrites the
        /// previous one, so the last one processed decides what is shown. Any exception, such as
        /// unreadable image data, ends in the catch block and shows the failure message.
        /// </summary>
        private void ShowPreview()
        {
            try
            {
                pbImage.Image = null;
                _textBoxWidth.Text = String.Empty;
                lblPreviewError.Visible = false;
                if (_toolbar.ShowPreview)
                {
                    pbImage.Show();
                    foreach (ITreeNode item in m_refHistoryObjectsListDocTree.GetSelection())
                    {
                        ITreeNodeExt itemExt = (ITreeNodeExt)item;
                        foreach (ProjectSharedMedia spMedia in m_project.ProjectSharedMedias)
                        {
                            if (itemExt.GetColumnText(1) == spMedia.Name)
                            {
                                if (spMedia.ProjectMediaTypeEnum == EProjectMediaType.Picture || spMedia.ProjectMediaTypeEnum == EProjectMediaType.Icon)
                                {
                                    MemoryStream memoryStream = new MemoryStream(spMedia.MediaStream);
                                    Image image = Image.FromStream(memoryStream);
                                    pbImage.Image = image;
                                    // If the image is larger than the box in either dimension it
                                    // is zoomed to fit, otherwise it is centred at full size. For
                                    // example, a 300 x 100 image in a 200 x 200 box is zoomed,
                                    // while a 64 x 64 image is centred.
                                    if (pbImage.Width < image.Width || pbImage.Height < image.Height)
                                    {
                                        pbImage.SizeMode = PictureBoxSizeMode.Zoom;
                                    }
                                    else
                                    {
                                        pbImage.SizeMode = PictureBoxSizeMode.CenterImage;
                                    }
                                    _textBoxWidth.Text = String.Format("{0} x {1} px", image.Width, image.Height);
                                }
                                else
                                {
                                    pbImage.Image = null;
                                    _textBoxWidth.Text = String.Empty;
                                    lblPreviewError.Visible = true;
                                    lblPreviewError.Text = StringResource.Singleton.GetString("Msg_MediaFile_Preview_Failed");
                                }
                            }
                        }
                    }
                }
                else
                {
                    pbImage.Image = null;
                    _textBoxWidth.Text = String.Empty;
                    lblPreviewError.Visible = true;
                    lblPreviewError.Text = StringResource.Singleton.GetString("Msg_No_Preview");
                }
            }
            catch
            {
                pbImage.Image = null;
                _textBoxWidth.Text = String.Empty;
                lblPreviewError.Visible = true;
                lblPreviewError.Text = StringResource.Singleton.GetString("Msg_MediaFile_Preview_Failed");
            }
        }

        /// <summary>
        /// Called with "add" or "change" after fileDialog has been shown. "add" creates one entry
        /// per chosen file, named after the file without its extension. Any other value replaces
        /// the content of the first selected entry. Because the finally block belongs to the
        /// per-file try, Reload runs once for every file, including skipped or failed ones.
        /// </summary>
        private void saveMediaFile(string what)
        {
            ProjectSharedMedia projMedia = null;
            string name = String.Empty;
            for (int i = 0; i < fileDialog.FileNames.Length; i++)
            {
            string file = fileDialog.FileNames[i];
            try
            {
                {
                    name = Path.GetFileNameWithoutExtension(file);
                    if (m_project.ProjectSharedMedias.ContainsName(name) && what == "add")
                    {
                        Messages.Warning(Strings_Controls.Error_NameAlreadyExists);
                        // This skips the rest of this file. The finally block below still runs, so
                        // the list is reloaded even for a skipped duplicate.
                        continue;
                    }

                    EProjectMediaType mediaType = EProjectMediaType.Unknown;
                    // Picture is tested before Icon. An extension that matches neither pattern
                    // leaves the type as Unknown.
                    if (Regex.IsMatch(Path.GetExtension(file), pictureExtensions, RegexOptions.IgnoreCase))
                    {
                        mediaType = EProjectMediaType.Picture;
                    }
                    else if (Regex.IsMatch(Path.GetExtension(file), iconExtensions, RegexOptions.IgnoreCase))
                    {
                        mediaType = EProjectMediaType.Icon;
                    }

                    if (what == "add")
                    {
                        projMedia = m_project.ProjectSharedMedias.Add(ExtenderEProjectMediaType.Id(mediaType));
                        projMedia.Name = name;
                    }
                    else
                    {
                        // Replacing always targets the first selected row, which is why the button
                        // state methods allow Replace only for a single selection.
                        ITreeNodeExt itemExt = m_refHistoryObjectsListDocTree.GetSelection()[0] as ITreeNodeExt;
                        projMedia = m_project.ProjectSharedMedias[itemExt.GetColumnText(1)];
                        projMedia.Checkout(true);
                    }

                    projMedia.MediaStream = GetMediaStream(file);
                    projMedia.Filename = file;
                    projMedia.Checkin(true);
                }
            }
            catch (DWCoreDatabaseException)
            {
                // A database error is reported as a name clash. The collection is then refreshed
                // so the local view matches the stored entries again.
                Messages.Warning(Strings_Controls.Error_NameAlreadyExists);
                m_project.ProjectSharedMedias.Refresh();
            }
            catch (DWCorePropertyLengthIsTooLongException ex)
            {
                // The name is cut to 50 characters and saved again. For example, a 60-character
                // file name keeps its first 50 characters. If the shortened name already exists
                // during an add, only the warning is shown.
                Messages.Warning(StringResource.Singleton.GetStringWithReplace("Msg_Attention_UseMaxLength", new[] { ex.Message, "50" }));

                if (name.Length > 50)
                {
                    name = name.Substring(0, 50);
                }
                if (m_project.ProjectSharedMedias.ContainsName(name) && what == "add")
                {
                    Messages.Warning(Strings_Controls.Error_NameAlreadyExists);
                }
                else
                {
                    projMedia.Name = name;
                    projMedia.MediaStream = GetMediaStream(file);
                    projMedia.Filename = file;
                    projMedia.Checkin(true);
                }
            }
            catch (Exception exc)
            {
                Messages.Warning(exc);
            }
            finally
            {
                Reload();
            }
            }
        }

        /// <summary>
        /// Reads the file currently selected in fileDialog, so it depends on a dialog having been
        /// shown first.
        /// </summary>
        private byte[] GetMediaStream()
        {
            return GetMediaStream(fileDialog.FileName);
        }

        /// <summary>
        /// Reads the whole file into memory as one byte array sized from the stream length.
        /// </summary>
        private byte[] GetMediaStream(string fileName)
        {
            using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            using (BinaryReader binaryReader = new BinaryReader(fileStream))
            {
                return binaryReader.ReadBytes((int)fileStream.Length);
            }
        }

        /// <summary>
        /// FileMode.Create overwrites an existing file of the same name.
        /// </summary>
        private void PutMediaStream(byte[] buf, string fileName)
        {
            using (FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite))
            using (BinaryWriter binaryWriter = new BinaryWriter(fileStream))
            {
                binaryWriter.Write(buf);
            }
        }

        #endregion

        #region Callbacks

        /// <summary>
        /// A new dialog is made for every call, and saveMediaFile reads its FileNames through the
        /// shared field. Multiselect allows several files to be added at once. Any exception is
        /// swallowed here, and the control is repainted in either case.
        /// </summary>
        private void AddNewMedia()
        {
            try
            {
                fileDialog = new OpenFileDialog();
                fileDialog.Title = StringResource.Singleton.GetString("Dialog_ManageMediaFiles_AddResource");
                fileDialog.Filter = constDialogFilter;
                fileDialog.Multiselect = true;

                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    saveMediaFile("add");
                }
            }
            catch
            {
            }
            Update();
        }

        /// <summary>
        /// Same flow as adding, but the dialog keeps its default single selection and saveMediaFile
        /// runs in "change" mode against the first selected row.
        /// </summary>
        private void ReplaceMedia()
        {
            try
            {
                fileDialog = new OpenFileDialog();
                fileDialog.Title = StringResource.Singleton.GetString("Dialog_ManageMediaFiles_EditResource");
                fileDialog.Filter = constDialogFilter;
                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    saveMediaFile("change");
                }
            }
            catch
            {
            }
            Update();
        }

        private void RefreshMedia()
        {
            Reload();
        }

        /// <summary>
        /// After a Yes answer, each selected row is matched by name to a media entry, which is
        /// checked out, deleted, removed from the tree and checked in. The cursor reset and Reload
        /// in the finally block run even when the answer is No.
        /// </summary>
        private void DeleteMedia()
        {
            try
            {
                if (Messages.Question(QuestionButtons.YesNo,
                               StringResource.Singleton.GetString("Msg_Delete_MediaContent")) == QuestionResult.Yes)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    foreach (ITreeNode parentNode in m_refHistoryObjectsListDocTree.GetSelection())
                    {
                        ITreeNodeExt itemExt = (ITreeNodeExt)parentNode;
                        foreach (ProjectSharedMedia spMedia in m_project.ProjectSharedMedias)
                        {
                            if (itemExt.GetColumnText(1) == spMedia.Name)
                            {
                                spMedia.Checkout(true);
                                spMedia.Delete();
                                parentNode.RemoveChild(itemExt.GetColumnText(1), true);
                                spMedia.Checkin(true);
                                // Only the first entry with a matching name is handled for each
                                // selected row.
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Messages.Warning(exc);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                Reload();
            }
        }

        /// <summary>
        /// One selected row exports through a save dialog. Several rows export into one chosen
        /// folder under their stored file names. No selection does nothing. Errors are shown as
        /// warnings.
        /// </summary>
        private void ExportMedia()
        {
            try
            {
                string path;
                var count = m_refHistoryObjectsListDocTree.GetSelection().Count;
                if (count == 1)
                {
                    foreach (ITreeNode parentNode in m_refHistoryObjectsListDocTree.GetSelection())
                    {
                        ITreeNodeExt itemExt = (ITreeNodeExt)parentNode;
                        foreach (ProjectSharedMedia spMedia in m_project.ProjectSharedMedias)
                        {
                            if (itemExt.GetColumnText(1) == spMedia.Name)
                            {
                                fileDialogSave = new SaveFileDialog();
                                fileDialogSave.Title = StringResource.Singleton.GetString("Dialog_ManageMediaFiles_ExportResource");
                                // The filter and default extension come from the stored file name.
                                // For example, "C:\img\logo.png" gives the filter "Media files
                                // (*.png)|*.png".
                                fileDialogSave.Filter = String.Format("Media files (*{0})|*{0}", Path.GetExtension(spMedia.Filename));
                                fileDialogSave.DefaultExt = Path.GetExtension(spMedia.Filename);
                                string fileDir = Path.GetDirectoryName(spMedia.Filename);
                                DirectoryInfo di = new DirectoryInfo(fileDir);
                                // If the stored folder still exists, the dialog starts at the full
                                // path without the extension (for example "C:\img\logo").
                                // Otherwise it suggests just the bare name "logo".
                                if (di.Exists)
                                {
                                    fileDialogSave.FileName = spMedia.Filename.Substring(0, spMedia.Filename.Length - Path.GetExtension(spMedia.Filename).Length);
                                }
                                else
                                {
                                    fileDialogSave.FileName = Path.GetFileNameWithoutExtension(spMedia.Filename);
                                }
                                if (fileDialogSave.ShowDialog() == DialogResult.OK)
                                {
                                    PutMediaStream(spMedia.MediaStream, fileDialogSave.FileName);
                                }
                            }
                        }
                    }
                }
                // A null or empty path means the folder dialog produced no folder, so nothing is
                // written.
                if (count > 1)
                {
                    path = FolderBrowser.ShowFolders(StringResource.Singleton.GetString("Cap_Specify_Folder"), BrowserFolders.Document, BrowserStyles.ShowNewFolder | BrowserStyles.ShowTextBox);
                    if (path != null && path != String.Empty)
                    {
                        // A trailing separator is added so the file name can be appended directly.
                        // For example, "D:\out" becomes "D:\out\" before "logo.png" is added.
                        if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
                        {
                            path = path + Path.DirectorySeparatorChar;
                        }
                        foreach (ITreeNode parentNode in m_refHistoryObjectsListDocTree.GetSelection())
                        {
                            ITreeNodeExt itemExt = (ITreeNodeExt)parentNode;
                            foreach (ProjectSharedMedia spMedia in m_project.ProjectSharedMedias)
                            {
                                if (itemExt.GetColumnText(1) == spMedia.Name)
                                {
                                    PutMediaStream(spMedia.MediaStream, path + Path.GetFileName(spMedia.Filename));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Messages.Warning(exc);
            }
            Update();
        }

        /// <summary>
        /// The preview content is refreshed first, then the preview pane is collapsed whenever the
        /// flag is off.
        /// </summary>
        void TogglePreview()
        {
            ShowPreview();
            splitContainer.Panel2Collapsed = !_toolbar.ShowPreview;
        }

        /// <summary>
        /// A filter change goes through Reload, so the media collection is re-read from the project
        /// before the list is rebuilt.
        /// </summary>
        void FilterSettingsChanged()
        {
            Reload();
        }

        /// <summary>
        /// Uses the parent form's caption when the control is hosted in a form. Otherwise the title
        /// is built from a resource with the project name, or with an empty string when there is no
        /// project.
        /// </summary>
        string GetDialogTitle()
        {
            if (ParentForm != null)
            {
                return ParentForm.Text;
            }

            var projectTitle = String.Empty;
            if (m_project != null)
            {
                projectTitle = m_project.Name;
            }

            return StringResource.Singleton.GetStringWithReplace("Dialog_ManageMediaFiles_Title", new[] { projectTitle });
        }

        /// <summary>
        /// Makes the image box a square 80% of the panel width, centres it, insets the error label
        /// by 5 px on each side, and places the size text 5 px below the image. MaximumSize clamps
        /// the box, so at a width of 400 the requested 320 becomes 250 and Left = (400 - 250) / 2 =
        /// 75.
        /// </summary>
        private void PanelPreviewSizeChanged(object sender, EventArgs e)
        {
            pbImage.Width = pbImage.Height = (int) (panelPreview.Width*0.8);
            pbImage.Left = (panelPreview.Width - pbImage.Width) / 2;
            lblPreviewError.Left = pbImage.Left + 5;
            lblPreviewError.Width = pbImage.Width - 10;
            lblPreviewError.Top = pbImage.Top + 5;
            lblPreviewError.Height = pbImage.Height - 10;

            _panelDescriptions.Left = pbImage.Left;
            _panelDescriptions.Top = pbImage.Bottom + 5;
        }

        /// <summary>
        /// A plain click can change the selection without other updates, so the buttons and the
        /// preview are re-evaluated here as well.
        /// </summary>
        void ManageMediaFiles_Click(object sender, EventArgs e)
        {
            SetDeleteChangeMediaButton();
            ShowPreview();
        }


        void ManageMediaFiles_SelectionChanged(object sender, ListControlEventArgs e)
        {
            SetDeleteChangeMediaButton();
            ShowPreview();
        }

        /// <summary>
        /// Only the selected row that is the edited node is written back. Its media entry is found
        /// by the name recorded before the edit, and then both the name and the description are
        /// saved from the row's cells.
        /// </summary>
        void ManageMediaFiles_NodeEdited(object sender, ListControlTreeEventArgs e)
        {
            // need to update to maybe clear the background of the edit field
            m_refHistoryObjectsListViewTree.Refresh();
            foreach (ITreeNode parentNode in m_refHistoryObjectsListDocTree.GetSelection())
            {
                if (!ReferenceEquals(parentNode, e.Node))
                {
                    continue;
                }
                ITreeNodeExt itemExt = (ITreeNodeExt)parentNode;
                string objectName = itemExt.GetColumnText(1);
                string newDescription = itemExt.GetColumnText(2);
                foreach (ProjectSharedMedia spMedia in m_project.ProjectSharedMedias)
                {
                    try
                    {
                        if (_oldEditedNodeName == spMedia.Name)
                        {
                            spMedia.Checkout(true);
                            spMedia.Description = newDescription;
                            spMedia.Name = objectName;
                            spMedia.Checkin(true);
                        }
                    }
                    catch (DWCorePropertyLengthIsTooLongException exc)
                    {
                        // The stated limit depends on the edited column: 50 for the name column
                        // (ID 1) and 200 for any other column.
                        string mes;
                        if (e.CurrentColumnID == 1)
                        {
                            mes = StringResource.Singleton.GetStringWithReplace("Msg_Attention_UseMaxLength", new[] { exc.Message, "50" });
                            Messages.Warning(mes);
                        }
                        else
                        {
                            mes = StringResource.Singleton.GetStringWithReplace("Msg_Attention_UseMaxLength", new[] { exc.Message, "200" });
                            Messages.Warning(mes);
                        }
                        spMedia.Refresh();

                        // Both values are truncated and saved again. For example, a 230-character
                        // description keeps its first 200 characters and a 60-character name keeps
                        // its first 50.
                        spMedia.Checkout(true);
                        if (newDescription.Length > 200)
                        {
                            newDescription = newDescription.Substring(0, 200);
                        }
                        spMedia.Description = newDescription;
                        if (objectName.Length > 50)
                        {
                            objectName = objectName.Substring(0, 50);
                        }
                        spMedia.Name = objectName;
                        spMedia.Checkin(true);

                        spMedia.Refresh();
                    }
                    catch (Exception exc)
                    {
                        Messages.Warning(exc);
                    }
                }
            }
            SetDeleteChangeMediaButton();
            ShowPreview();
        }

        /// <summary>
        /// Runs before an edit is accepted. It records the current name for NodeEdited and rejects
        /// a new name that is already used by another entry. Keeping the same name is allowed.
        /// </summary>
        void ManageMediaFiles_ValidateNodeChange(object sender, ListControlValidateEventArgs e)
        {
            _oldEditedNodeName = ((ITreeNodeExt) e.Node).GetColumnText(1);
            if (e.CurrentColumnID == 1 && m_project.ProjectSharedMedias.ContainsName(e.NewObject.ToString()) && _oldEditedNodeName != e.NewObject.ToString())
            {
                e.CancelAction = true;
                Messages.Warning(Strings_Controls.Error_NameAlreadyExists);
            }
        }

        #endregion

        /// <summary>
        /// Forwards the standard help request to OnHelpEvent through ShowHelp.
        /// </summary>
        private void ManageMediaFiles_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            ShowHelp();
        }


    }
}
