using System;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// History of object ReportingReportScript
    /// </summary>
    public class ReportingReportScriptHistories : HistoryCollectionBase<ReportingReportScriptHistory>
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ReportingReportScriptHistories()
        {
        }

        #endregion //Constructor

        #region Members 

        /// <summary>
        /// Create history version depended on object type History object 
        /// </summary>
        /// <returns>Object of type ReportingReportScriptHistory</returns>
        protected override ReportingReportScriptHistory CreateHistory()
        {
            // The parent is passed on, so each history version is tied to the object whose history
            // is being read.
            return Repository.Factory.CreateReportingReportScriptHistory(Repository, Parent );
        }

        #endregion //Members 
    }
}
