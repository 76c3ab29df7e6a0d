using System;
using System.Linq;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Version of ReportingReportScript from history
    /// </summary>
    public class ReportingReportScriptHistory : HistoryBase
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Parent object</param>
        internal ReportingReportScriptHistory(DataObjectBase parent)
            : base(parent)
        {
        }
        #endregion //Constructor

        #region Relationship properties

        /// <summary>
        /// Identfier of Report
        /// </summary>
        public ObjectId IDReportingReport
        {
            get
            {
                // Called before each read so that the history data is in place before RawData is
                // accessed.
                OnAccess();
                return RawData.GetValue<ObjectId>(ReportingReportScript.ObjectType.Properties.IDReportingReport);
            }
        }

        /// <summary>
        /// Identfier of Script
        /// </summary>
        public ObjectId IDReportingScript
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ReportingReportScript.ObjectType.Properties.IDReportingScript);
            }
        }
        /// <summary>
        /// Identifier of project content (for supporting knowledge package functionality)
        /// </summary>
        public ObjectId IDProjectContent
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ReportingReportScript.ObjectType.Properties.IDProjectContent);
            }
        }
        #endregion Relationship properties

        #region Object properties

        /// <summary>
        /// State in project content (for supporting knowledge package functionality)  
        /// </summary> 
        public int ProjectContentState
        {
            get
            {
                OnAccess();
                // Returned as a raw int, unlike the live object, which converts it to
                // ProjectContentState.
                return RawData.GetValue<int>(ReportingReportScript.ObjectType.Properties.ProjectContentState);
            }
        } 
        /// <summary>
        /// Protection flag for project content (for supporting knowledge package functionality)  
        /// </summary> 
        public bool IsProjectContentProtected
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(ReportingReportScript.ObjectType.Properties.IsProjectContentProtected);
            }
        } 
        #endregion //Object properties
    }
}
