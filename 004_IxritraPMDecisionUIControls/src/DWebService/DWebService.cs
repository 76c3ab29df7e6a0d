namespace Ixritra.PM.Decision.UIControls.DWebService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DWebServiceSoap", Namespace="http://ixritra.com/webservices/")]
    public partial class DWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GetAccessCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDatasourcePropOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetDatasourcePropOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLastErrorCodeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLastErrorStringOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLinkModeOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetLinkModeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetOmitMissingOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetOmitMissingOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetRefreshStateOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetRefreshStateOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSortDirectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetSortDirectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSortModeOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetSortModeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSupportsAlternateHierarchiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUserNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetWritebackEnabledOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetWritebackEnabledOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddLinkFilterOperationCompleted;
        
        private System.Threading.SendOrPostCallback ClearLinkFilterOperationCompleted;
        
        private System.Threading.SendOrPostCallback DoneWithEQLViewOperationCompleted;
        
        private System.Threading.SendOrPostCallback DrillOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLinkFilterOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVirtualGridXMLDOMOperationCompleted;
        
        private CompressionHeader compressionHeaderValueField;
        
        private System.Threading.SendOrPostCallback GetVirtualGridXMLOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVirtualGrid10OperationCompleted;
        
        private System.Threading.SendOrPostCallback MoveDimensionOperationCompleted;
        
        private System.Threading.SendOrPostCallback RefreshLinkGroupsOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveViewOperationCompleted;
        
        private System.Threading.SendOrPostCallback SwapDimensionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateExceptionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback WritebackDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetDatasourceOperationCompleted;
        
        private System.Threading.SendOrPostCallback DWConnectOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetSortMemberOperationCompleted;
        
        private System.Threading.SendOrPostCallback ClearSortMembersOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProjectedDirectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetProjectedDirectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProjectedDimensionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFocusDimensionOperationCompleted;
        
        private System.Threading.SendOrPostCallback EnableSpecificListOperationCompleted;
        
        private System.Threading.SendOrPostCallback ResetSpecificListOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveFromSpecificListOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveHeaderOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetRemovedHeaderDimensionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetRemovedHeadersOperationCompleted;
        
        private System.Threading.SendOrPostCallback RestoreHeadersOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSortMemberOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetGetDataEnabledOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetGetDataEnabledOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetGridStyleOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetGridStyleOperationCompleted;
        
        private System.Threading.SendOrPostCallback RefreshGridStyleOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetOverViewStyleOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetOverViewStyleOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDimControllerStyleOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetDimControllerStyleOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetChartStyleOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetChartStyleOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDescriptionOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsSpecificListEnabledOperationCompleted;
        
        private System.Threading.SendOrPostCallback ResetMemberOrderOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsHeaderInSpecificListOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsCalcNameValidOperationCompleted;
        
        private System.Threading.SendOrPostCallback LockForEditingOperationCompleted;
        
        private System.Threading.SendOrPostCallback UnlockForEditingOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetCurrentPrivateViewOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetCurrentSharedPrivateViewOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetCurrentTRViewOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetCurrentLocalViewOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDatasourceTypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddChartOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteChartOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddOverviewOperationCompleted;
        
        private LangHeader langHeaderValueField;
        
        private System.Threading.SendOrPostCallback GetDatasetOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateRecordsetOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateDatasetOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateDatasetWithWhereOperationCompleted;
        
        private System.Threading.SendOrPostCallback FreeOldViewsOperationCompleted;
        
        private System.Threading.SendOrPostCallback FreeMatchingViewsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDimensionControllerDatasetOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveExceptionByIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveExceptionByNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback EvaluateExceptionByIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback EvaluateExceptionByNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetExceptionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddExceptionOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetExceptionRangesOperationCompleted;
        
        private System.Threading.SendOrPostCallback FillInOffGridMemberUniqueNamesOperationCompleted;
        
        private System.Threading.SendOrPostCallback FillInOffGridMemberNamesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetHandleFromUniqueNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUniqueNameFromHandleOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetHandleFromNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBaseMemberOperationCompleted;
        
        private System.Threading.SendOrPostCallback TestCredentialsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMembersDatasetOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMembersDatasetWithOrderOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPrivateMemberStylesDatasetOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPrivateMemberStyleOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPrivateMemberStylesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDWCredentialsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetShapeTimeOperationCompleted;
        
        private System.Threading.SendOrPostCallback ExecuteEQLRequestOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public DWebService() {
            this.Url = "http://localhost/FenrirenWeb/services/DWebService/DWebService.asmx";
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public CompressionHeader CompressionHeaderValue {
            get {
                return this.compressionHeaderValueField;
            }
            set {
                this.compressionHeaderValueField = value;
            }
        }
        
        public LangHeader LangHeaderValue {
            get {
                return this.langHeaderValueField;
            }
            set {
                this.langHeaderValueField = value;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event GetAccessCountCompletedEventHandler GetAccessCountCompleted;
        
        public event GetDatasourcePropCompletedEventHandler GetDatasourcePropCompleted;
        
        public event SetDatasourcePropCompletedEventHandler SetDatasourcePropCompleted;
        
        public event GetLastErrorCodeCompletedEventHandler GetLastErrorCodeCompleted;
        
        public event GetLastErrorStringCompletedEventHandler GetLastErrorStringCompleted;
        
        public event GetLinkModeCompletedEventHandler GetLinkModeCompleted;
        
        public event SetLinkModeCompletedEventHandler SetLinkModeCompleted;
        
        public event GetNameCompletedEventHandler GetNameCompleted;
        
        public event SetNameCompletedEventHandler SetNameCompleted;
        
        public event GetOmitMissingCompletedEventHandler GetOmitMissingCompleted;
        
        public event SetOmitMissingCompletedEventHandler SetOmitMissingCompleted;
        
        public event GetRefreshStateCompletedEventHandler GetRefreshStateCompleted;
        
        public event SetRefreshStateCompletedEventHandler SetRefreshStateCompleted;
        
        public event GetSortDirectionCompletedEventHandler GetSortDirectionCompleted;
        
        public event SetSortDirectionCompletedEventHandler SetSortDirectionCompleted;
        
        public event GetSortModeCompletedEventHandler GetSortModeCompleted;
        
        public event SetSortModeCompletedEventHandler SetSortModeCompleted;
        
        public event GetSupportsAlternateHierarchiesCompletedEventHandler GetSupportsAlternateHierarchiesCompleted;
        
        public event GetTypeCompletedEventHandler GetTypeCompleted;
        
        public event GetUserNameCompletedEventHandler GetUserNameCompleted;
        
        public event GetWritebackEnabledCompletedEventHandler GetWritebackEnabledCompleted;
        
        public event SetWritebackEnabledCompletedEventHandler SetWritebackEnabledCompleted;
        
        public event AddLinkFilterCompletedEventHandler AddLinkFilterCompleted;
        
        public event ClearLinkFilterCompletedEventHandler ClearLinkFilterCompleted;
        
        public event DoneWithEQLViewCompletedEventHandler DoneWithEQLViewCompleted;
        
        public event DrillCompletedEventHandler DrillCompleted;
        
        public event GetLinkFilterCompletedEventHandler GetLinkFilterCompleted;
        
        public event GetVirtualGridXMLDOMCompletedEventHandler GetVirtualGridXMLDOMCompleted;
        
        public event GetVirtualGridXMLCompletedEventHandler GetVirtualGridXMLCompleted;
        
        public event GetVirtualGrid10CompletedEventHandler GetVirtualGrid10Completed;
        
        public event MoveDimensionCompletedEventHandler MoveDimensionCompleted;
        
        public event RefreshLinkGroupsCompletedEventHandler RefreshLinkGroupsCompleted;
        
        public event SaveViewCompletedEventHandler SaveViewCompleted;
        
        public event SwapDimensionsCompletedEventHandler SwapDimensionsCompleted;
        
        public event UpdateExceptionsCompletedEventHandler UpdateExceptionsCompleted;
        
        public event WritebackDataCompletedEventHandler WritebackDataCompleted;
    }
}
