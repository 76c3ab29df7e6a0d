using System.Collections.Generic;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using IFolder = EltaNor.ObjectModel.bridaLor.IFolder;

namespace EvroLix.Forms.ReportWizard
{
    /// <summary>
    /// Holds data from relevant wizard pages.
    /// </summary>
    class WizardPagesData
    {
        #region Constructor

        /// <summary>
        /// The list starts empty, so undoing folder check-outs is safe with no folders added.
        /// </summary>
        public WizardPagesData()
        {
            this.newAddedFolders = new List<IFolder>();
        }

        #endregion

        #region Data

        /// <summary>
        /// Public fields set once by the wizard constructor before the pages are created.
        /// </summary>
        public bool EditExisting;
        public bool IsReportView;

        private IReportBase report;

        private IFolder folder;

        private IReportTemplate template;
        /// <summary>
        /// Folders created during the wizard, tracked so their check-out can be undone on cancel.
        /// </summary>
        private List<IFolder> newAddedFolders;

        // Current report may by changed (if any) so we need to cache the initial report data.
        private string oldReportName;
        /// <summary>
        /// These values are restored onto the report when an edit is cancelled, so they must be
        /// filled before any page changes the report.
        /// </summary>
        private string oldDescription;
        private IReportStyle oldReportStyle;

        #endregion

        #region Properties

        /// <summary>
        /// Report/ReportTemplite that is being edited.
        /// </summary>
        protected internal IReportBase Report
        {
            get
            {
                return this.report;
            }
            set
            {
                this.report = value;
            }
        }

        /// <summary>
        /// Destination folder for the new report.
        /// </summary>
        protected internal IFolder Folder
        {
            get
            {
                return this.folder;
            }
            set
            {
                this.folder = value;
            }
        }

        /// <summary>
        /// Template for the new report.
        /// </summary>
        protected internal IReportTemplate Template
        {
            get
            {
                return this.template;
            }
            set
            {
                this.template = value;
            }
        }

        /// <summary>
        /// Report name.
        /// </summary>
        protected internal string OldReportName
        {
            get
            {
                return this.oldReportName;
            }
            set
            {
                this.oldReportName = value;
            }
        }

        /// <summary>
        /// Old report description.
        /// </summary>
        protected internal string OldDescription
        {
            get
            {
                return this.oldDescription;
            }
            set
            {
                this.oldDescription = value;
            }
        }

        /// <summary>
        /// Old report style.
        /// </summary>
        protected internal IReportStyle OldReportStyle
        {
            get
            {
                return this.oldReportStyle;
            }
            set
            {
                this.oldReportStyle = value;
            }
        }
        #endregion

        /// <summary>
        /// Duplicates are not filtered; a folder added twice gets one undo, as the second sees it
        /// no longer checked out.
        /// </summary>
        protected internal void AddToNewFolders(IFolder folder)
        {
            this.newAddedFolders.Add(folder);
        }

        // It'necessary when the user Cancel report settings
        protected internal void UndoCheckoutToNewFolders()
        {
            // Only folders still checked out are released; others are left as they are.
            foreach (IFolder f in newAddedFolders)
            {
                if (f.CheckStatus == AlnoLix.ObjectModel.CheckStatus.CheckedOutByMe)
                {
                    f.UndoCheckOut(false);
                }
            }
        }
    }
}
