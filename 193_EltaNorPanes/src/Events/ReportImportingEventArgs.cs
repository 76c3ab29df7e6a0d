/*
 * Gives import handlers the report and the folder it goes under. Both references are stored as
 * given and exposed read-only.
 */
using EltaNor.ObjectModel;
using System;

namespace EltaNor.Panes.Events
{
    public sealed class ReportImportingEventArgs : EventArgs
    {
        #region Private variables
        private IReport _report;
        private IFolder _parentFolder;

        #endregion

        #region Constructors

        /// <summary>
        /// The parent folder comes first and the report second, which is the reverse of the field
        /// order above.
        /// </summary>
        internal ReportImportingEventArgs(IFolder parentFolder, IReport report)
        {
            this._report = report;
            this._parentFolder = parentFolder;
        }

        #endregion

        #region Public properties
        public IFolder ParentFolder
        {
            get { return _parentFolder; }
        }
        public IReport Report
        {
            get { return _report; }
        } 
        #endregion
    }
}
