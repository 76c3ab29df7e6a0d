/*
 * Request for repository information, identified by a fixed URL parameter and restricted in which
 * scope values it accepts.
 */
namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers.RepositoryInfo {
    public class RepositoryInfoRequestDefinition : RequestDefinitionBase {
        #region  Overrides of RequestDefinition

        public override string UrlParam {
            get { return "MetaDataRequest.RepositoryInfo"; }
        }
        #endregion

        #region  Overrides of RequestDefinitionBase
        /// <summary>
        /// Exactly three combinations pass: repository with project, repository alone, or neither.
        /// Any report catalog, or a project without a repository, makes it invalid. This replaces
        /// base.IsValid rather than combining with it.
        /// </summary>
        public override bool IsValid {
            get {
                return (HasRepository && HasProject && !HasReportCatalog ||
                        HasRepository && !HasProject && !HasReportCatalog ||
                        !HasRepository && !HasProject && !HasReportCatalog);
            }
        }
        #endregion
    }
}
