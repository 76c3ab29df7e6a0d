/*
 * Logon request; it only supplies its fixed URL parameter and inherits everything else from
 * RequestDefinitionBase.
 */
namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers.Logon {
    public class LogonRequestDefinition : RequestDefinitionBase {
        #region Overrides of RequestDefinition

        public override string UrlParam {
            get { return "MetaDataRequest.LogOn"; }
        }

        #endregion
    }
}
