namespace Ixritra.PM.Database.ModelManagerService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Client of the model manager web service (ModelManagerService.asmx); its URL is set by the caller.
    /// Holds the operations the connectors call, as wsdl.exe writes them.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ModelManagerServiceSoap", Namespace="http://ixritra.com/webservices/")]
    public partial class ModelManagerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public ModelManagerService() {
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetNewMemberID", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetNewMemberID(string serverName, string cubeName, string dimensionName, int memberType, int memberIdType) {
            object[] results = this.Invoke("GetNewMemberID", new object[] {
                        serverName,
                        cubeName,
                        dimensionName,
                        memberType,
                        memberIdType});
            return ((int)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetNewSyncMemberID", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetNewSyncMemberID(string serverName, string cubeName, string dimensionName, int memberType, ref int memberKeyId, ref string newMemberGUID) {
            object[] results = this.Invoke("GetNewSyncMemberID", new object[] {
                        serverName,
                        cubeName,
                        dimensionName,
                        memberType,
                        memberKeyId,
                        newMemberGUID});
            memberKeyId = ((int)(results[0]));
            newMemberGUID = ((string)(results[1]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetClientDimensionCalcColumn", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetClientDimensionCalcColumn(string serverName, string cubeName, string dimensionName, string calcColumnName) {
            object[] results = this.Invoke("GetClientDimensionCalcColumn", new object[] {
                        serverName,
                        cubeName,
                        dimensionName,
                        calcColumnName});
            return ((System.Data.DataSet)(results[0]));
        }
    }
}
