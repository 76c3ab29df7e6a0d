namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers.ReportNode {
    /// <summary>
    /// Report node request; apart from its class name it is identical to
    /// ReportTreeRequestDefinition, URL parameter included.
    /// </summary>
    public class ReportNodeRequestDefinition : RequestDefinitionBase {
        #region  Overrides of RequestDefinition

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
        /// Any non-empty ReportId counts as present, including whitespace only.
        /// </summary>
        public bool HasReporId {
            get { return !string.IsNullOrEmpty(ReportId); }
        }
        #endregion
    }
}
