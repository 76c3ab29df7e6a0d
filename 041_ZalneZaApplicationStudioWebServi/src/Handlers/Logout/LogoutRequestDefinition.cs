/*
 * Logout request; it only supplies its fixed URL parameter and inherits everything else from
 * RequestDefinitionBase.
 */
namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers.Logout {
    public class LogoutRequestDefinition : RequestDefinitionBase {
        #region Overrides of RequestDefinition

        public override string UrlParam {
            get { return "MetaDataRequest.Logout"; }
        }

        #endregion
    }
}
