/*
 * Property page that edits the file output settings of an export scheduled task: file name suffix,
 * compression into an archive, delivery target, destination folder, subfolder mode and
 * overwriting. LoadContent copies the export definition into the controls and SaveContent writes
 * them back; both, and ValidateContent, do nothing for tasks that are not exports. UpdateControls
 * enables fields from the compression check, the delivery target and the dynamic destination
 * check, and refreshes a read-only preview that joins the scheduler root folder with the
 * destination.
 */
#region Usings

using System;
using System.ComponentModel;
using System.Windows.Forms;
using EltaNor.Common;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using File = System.IO.File;
using Path = System.IO.Path;

#endregion

namespace EvroLix.Forms.ScheduledTaskProperties
{
    internal partial class FileSettingsControl : BaseControl
    {
        #region Construction

        /// <summary>
        /// Only this constructor calls InitializeComponent directly; with a connection the controls
        /// are built in Initialize, which also fills the combo lists.
        /// </summary>
        public FileSettingsControl()
        {
            InitializeComponent();
        }

        public FileSettingsControl(IApplicationConnection connection) : base(connection)
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// The suffix and subfolder lists hold the same NameGenerationMode values, but the
        /// subfolder list labels None with its own resource string instead of the enum caption.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            InitializeComponent();

            cbSuffix.Items.AddRange(new object[] {
                new EltaNor.Controls.EnumNodeItem<NameGenerationMode>(NameGenerationMode.None, NameGenerationMode.None.Caption()),
                new EltaNor.Controls.EnumNodeItem<NameGenerationMode>(NameGenerationMode.DisplayName, NameGenerationMode.DisplayName.Caption()),
                new EltaNor.Controls.EnumNodeItem<NameGenerationMode>(NameGenerationMode.Identifier, NameGenerationMode.Identifier.Caption()),
                new EltaNor.Controls.EnumNodeItem<NameGenerationMode>(NameGenerationMode.UniqueName, NameGenerationMode.UniqueName.Caption()),
            });

            cbSubFolderMode.Items.AddRange(new object[] {
                new EltaNor.Controls.EnumNodeItem<NameGenerationMode>(NameGenerationMode.None, Resources.Strings.NameGenerationModeDoNotCreateSubFolders),
                new EltaNor.Controls.EnumNodeItem<NameGenerationMode>(NameGenerationMode.DisplayName, NameGenerationMode.DisplayName.Caption()),
                new EltaNor.Controls.EnumNodeItem<NameGenerationMode>(NameGenerationMode.Identifier, NameGenerationMode.Identifier.Caption()),
                new EltaNor.Controls.EnumNodeItem<NameGenerationMode>(NameGenerationMode.UniqueName, NameGenerationMode.UniqueName.Caption()),
            });

            cbDeliveryTarget.Items.AddRange(new object[] {
                new EltaNor.Controls.EnumNodeItem<FileDeliveryTarget>(FileDeliveryTarget.None, FileDeliveryTarget.None.Caption()),
                new EltaNor.Controls.EnumNodeItem<FileDeliveryTarget>(FileDeliveryTarget.FileSystem, FileDeliveryTarget.FileSystem.Caption()),
            });
        }

        protected override string PageCaption
        {
            get { return Resources.Strings.ScheduledTaskProperties_FileSettings; }
        }
        protected override HelpIDs HelpContext
        {
            get { return HelpIDs.ScheduledTaskPropertiesFileSettings; }
        }

        protected override void LoadContent()
        {
            if (ScheduledTask.Type != ScheduleType.Export)
                return;
            SelectComboItem(cbSuffix, Definition.FilenameSuffix);
            cbCompress.Checked = Definition.CompressFiles;
            tbArchiveName.Text = Definition.ArchiveFilename;
            SelectComboItem(cbDeliveryTarget, Definition.DeliveryTarget);
            tbDestination.Text = Definition.Destination;
            SelectComboItem(cbSubFolderMode, Definition.SubFolderMode);
            cbOverwriteFiles.Checked = Definition.OverwriteFiles;
            // Only ValueMode.Dynamic counts as dynamic; any other mode loads as a literal
            // destination.
            cbDynamicDestination.Checked = (Definition.DestinationValueMode == ValueMode.Dynamic);
            UpdateControls();
        }

        protected override void UpdateContent()
        {
            // The whole page is disabled for read-only editors and non-export tasks. A dynamic
            // destination is offered only when a delivery target other than None is chosen and the
            // editor, cast to ScheduledTaskEditor, has a dynamic book.
            Enabled = !Editor.ReadOnly && ScheduledTask.Type == ScheduleType.Export;
            cbDynamicDestination.Enabled = GetComboSelection(cbDeliveryTarget, FileDeliveryTarget.None) != FileDeliveryTarget.None && 
                ((ScheduledTaskEditor)Editor).HasDynamicBook;
            // Clearing the check when it is unavailable keeps SaveContent from storing
            // ValueMode.Dynamic for a destination that cannot be dynamic.
            if (!cbDynamicDestination.Enabled)
                cbDynamicDestination.Checked = false;
        }

        /// <summary>
        /// Compression needs a non-blank archive name. The destination is checked as a relative
        /// path only when its box is enabled and not blank, so an empty destination passes.
        /// Example: compress checked and archive name "  " trims to empty and adds an error.
        /// </summary>
        protected override bool ValidateContent()
        {
            if (ScheduledTask.Type != ScheduleType.Export)
                return true;

            if (cbCompress.Checked && string.IsNullOrEmpty(tbArchiveName.Text.Trim()))
                AddError(tbArchiveName);

            if (tbDestination.Enabled && !string.IsNullOrEmpty(tbDestination.Text.Trim()) && !FilePathHelper.IsValidRelativePath(tbDestination.Text))
                AddError(tbDestination);

            return ErrorsCount == 0;
        }

        /// <summary>
        /// ArchiveFilename is written only while compressing, so an earlier archive name survives
        /// when compression is off. The destination text is saved even when its box is disabled.
        /// </summary>
        protected override bool SaveContent(bool fullSave)
        {
            if (ScheduledTask.Type != ScheduleType.Export)
                return true;

            Definition.FilenameSuffix = GetComboSelection(cbSuffix, NameGenerationMode.None);
            Definition.CompressFiles = cbCompress.Checked;
            if (Definition.CompressFiles)
                Definition.ArchiveFilename = tbArchiveName.Text;
            Definition.DeliveryTarget = GetComboSelection(cbDeliveryTarget, FileDeliveryTarget.None);
            Definition.Destination = tbDestination.Text;
            Definition.DestinationValueMode = cbDynamicDestination.Checked ? ValueMode.Dynamic : ValueMode.Static;
            Definition.SubFolderMode = GetComboSelection(cbSubFolderMode, NameGenerationMode.None);
            Definition.OverwriteFiles = cbOverwriteFiles.Checked;
            UpdateControls();
            return true;
        }

        /// <summary>
        /// Hooks destination edits to the full-path preview before the base wiring.
        /// </summary>
        protected override void SinkFieldChangedEvents()
        {
            tbDestination.TextChanged += OnDestinationTextChanged;
            base.SinkFieldChangedEvents();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Null when the task definition is not IScheduledTaskExport; callers guard on
        /// ScheduleType.Export first.
        /// </summary>
        private IScheduledTaskExport Definition
        {
            get { return ScheduledTask.Definition as IScheduledTaskExport; }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// With target FileSystem and dynamic unchecked, destination and preview are editable and
        /// the preview is recomputed; checking dynamic disables them while subfolder mode and
        /// overwrite stay enabled. Target None disables all delivery fields.
        /// </summary>
        private void UpdateControls()
        {
            txArchiveName.Enabled = cbCompress.Checked;
            tbArchiveName.Enabled = cbCompress.Checked;

            var deliveryTarget = GetComboSelection(cbDeliveryTarget, FileDeliveryTarget.None);

            txDestination.Enabled = deliveryTarget != FileDeliveryTarget.None &&
                                        !cbDynamicDestination.Checked;
            tbDestination.Enabled = deliveryTarget != FileDeliveryTarget.None &&
                                        !cbDynamicDestination.Checked;
            txDestinationFullPath.Enabled = deliveryTarget != FileDeliveryTarget.None &&
                                        !cbDynamicDestination.Checked;
            tbDestinationFullPath.Enabled = deliveryTarget != FileDeliveryTarget.None &&
                                        !cbDynamicDestination.Checked;
            if (tbDestinationFullPath.Enabled)
                OnDestinationTextChanged(this, new EventArgs());

            txSubFolderMode.Enabled = !(deliveryTarget == FileDeliveryTarget.None);
            cbSubFolderMode.Enabled = !(deliveryTarget == FileDeliveryTarget.None);
            cbOverwriteFiles.Enabled = !(deliveryTarget == FileDeliveryTarget.None);

            cbDynamicDestination.Enabled = ((ScheduledTaskEditor) Editor).HasDynamicBook &&
                                           !(deliveryTarget == FileDeliveryTarget.None);
        }

        /// <summary>
        /// Path.Combine returns a rooted destination unchanged and throws ArgumentException for
        /// invalid path characters, which empties the preview instead of failing the edit.
        /// </summary>
        private void OnDestinationTextChanged(object sender, EventArgs e)
        {
            try
            {
                tbDestinationFullPath.Text = Path.Combine(Connection.ReportCatalog.RealReporting.Settings.SchedulerRootFolderDisplayName, tbDestination.Text);
            }
            catch (ArgumentException)
            {
                tbDestinationFullPath.Text = string.Empty;
            }
        }

        #endregion
    }
}
