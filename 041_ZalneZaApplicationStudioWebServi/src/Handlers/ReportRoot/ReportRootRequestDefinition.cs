/*
 * Request for the top level of the report hierarchy, sent with a fixed URL parameter. Recursive
 * defaults to false and is not checked by any validity rule here.
 */
namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers.ReportRoot {
    public class ReportRootRequestDefinition : RequestDefinitionBase {
        private bool _recursive;

        #region  Overrides of RequestDefinition

        public override string UrlParam {
            get { return "MetaDataRequest.ReportRoot"; }
        }

        #endregion

        #region Public properties
        public bool Recursive {
            get { return _recursive; }
            set { _recursive = value; }
        }
        #endregion
    }
}
