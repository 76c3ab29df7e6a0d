namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers.ReportNode {
    /// <summary>
    /// Request for one report node and its children, identified by ReportId, either the global
    /// identifier or the alias.
    /// </summary>
    public class ReportTreeRequestDefinition : RequestDefinitionBase {
        #region  Overrides of RequestDefinition

        /// <summary>
        /// Shares its URL parameter with ReportNodeRequestDefinition, so both requests are
        /// addressed the same way.
        /// </summary>
        public override string UrlParam {
            get { return "MetaDataRequest.ReportNode"; }
        }

        #endregion

        #region Private fields
        private string _reportId;
        private bool _recursive;
        #endregion

        #region Public properties
        /// <summary>
        /// The identifier of the report, either the global identifier or the alias.
        /// </summary>
        public string ReportId {
            get { return _reportId; }
            set { _reportId = value; }
        }

        /// <summary>
        /// A value indicating if the process should obtain all the reports and subreports or just one level.
        /// </summary>
        public bool Recursive {
            get { return _recursive; }
            set { _recursive = value; }
        }
        #endregion

        #region Additional properties
        /// <summary>
        /// True for any non-empty ReportId; a whitespace-only value still counts as present.
        /// </summary>
        public bool HasReporId {
            get { return !string.IsNullOrEmpty(ReportId); }
        }
        #endregion
    }
}
