#pragma warning disable 1591
namespace Ixritra.PM.Decision.UIControls.DWebService {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;

    public partial class DWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public event SetDatasourceCompletedEventHandler SetDatasourceCompleted;

        /// <remarks/>
        public event DWConnectCompletedEventHandler DWConnectCompleted;

        /// <remarks/>
        public event SetSortMemberCompletedEventHandler SetSortMemberCompleted;

        /// <remarks/>
        public event ClearSortMembersCompletedEventHandler ClearSortMembersCompleted;

        /// <remarks/>
        public event GetProjectedDirectionCompletedEventHandler GetProjectedDirectionCompleted;

        /// <remarks/>
        public event SetProjectedDirectionCompletedEventHandler SetProjectedDirectionCompleted;

        /// <remarks/>
        public event GetProjectedDimensionCompletedEventHandler GetProjectedDimensionCompleted;

        /// <remarks/>
        public event GetFocusDimensionCompletedEventHandler GetFocusDimensionCompleted;

        /// <remarks/>
        public event EnableSpecificListCompletedEventHandler EnableSpecificListCompleted;

        /// <remarks/>
        public event ResetSpecificListCompletedEventHandler ResetSpecificListCompleted;

        /// <remarks/>
        public event RemoveFromSpecificListCompletedEventHandler RemoveFromSpecificListCompleted;

        /// <remarks/>
        public event RemoveHeaderCompletedEventHandler RemoveHeaderCompleted;

        /// <remarks/>
        public event GetRemovedHeaderDimensionsCompletedEventHandler GetRemovedHeaderDimensionsCompleted;

        /// <remarks/>
        public event GetRemovedHeadersCompletedEventHandler GetRemovedHeadersCompleted;

        /// <remarks/>
        public event RestoreHeadersCompletedEventHandler RestoreHeadersCompleted;

        /// <remarks/>
        public event GetSortMemberCompletedEventHandler GetSortMemberCompleted;

        /// <remarks/>
        public event GetGetDataEnabledCompletedEventHandler GetGetDataEnabledCompleted;

        /// <remarks/>
        public event SetGetDataEnabledCompletedEventHandler SetGetDataEnabledCompleted;

        /// <remarks/>
        public event GetGridStyleCompletedEventHandler GetGridStyleCompleted;

        /// <remarks/>
        public event SetGridStyleCompletedEventHandler SetGridStyleCompleted;

        /// <remarks/>
        public event RefreshGridStyleCompletedEventHandler RefreshGridStyleCompleted;

        /// <remarks/>
        public event GetOverViewStyleCompletedEventHandler GetOverViewStyleCompleted;

        /// <remarks/>
        public event SetOverViewStyleCompletedEventHandler SetOverViewStyleCompleted;

        /// <remarks/>
        public event GetDimControllerStyleCompletedEventHandler GetDimControllerStyleCompleted;

        /// <remarks/>
        public event SetDimControllerStyleCompletedEventHandler SetDimControllerStyleCompleted;

        /// <remarks/>
        public event GetChartStyleCompletedEventHandler GetChartStyleCompleted;

        /// <remarks/>
        public event SetChartStyleCompletedEventHandler SetChartStyleCompleted;

        /// <remarks/>
        public event GetDescriptionCompletedEventHandler GetDescriptionCompleted;

        /// <remarks/>
        public event IsSpecificListEnabledCompletedEventHandler IsSpecificListEnabledCompleted;

        /// <remarks/>
        public event ResetMemberOrderCompletedEventHandler ResetMemberOrderCompleted;

        /// <remarks/>
        public event IsHeaderInSpecificListCompletedEventHandler IsHeaderInSpecificListCompleted;

        /// <remarks/>
        public event IsCalcNameValidCompletedEventHandler IsCalcNameValidCompleted;

        /// <remarks/>
        public event LockForEditingCompletedEventHandler LockForEditingCompleted;

        /// <remarks/>
        public event UnlockForEditingCompletedEventHandler UnlockForEditingCompleted;

        /// <remarks/>
        public event SetCurrentPrivateViewCompletedEventHandler SetCurrentPrivateViewCompleted;

        /// <remarks/>
        public event SetCurrentSharedPrivateViewCompletedEventHandler SetCurrentSharedPrivateViewCompleted;

        /// <remarks/>
        public event SetCurrentTRViewCompletedEventHandler SetCurrentTRViewCompleted;

        /// <remarks/>
        public event SetCurrentLocalViewCompletedEventHandler SetCurrentLocalViewCompleted;

        /// <remarks/>
        public event GetDatasourceTypeCompletedEventHandler GetDatasourceTypeCompleted;

        /// <remarks/>
        public event AddChartCompletedEventHandler AddChartCompleted;

        /// <remarks/>
        public event DeleteChartCompletedEventHandler DeleteChartCompleted;

        /// <remarks/>
        public event AddOverviewCompletedEventHandler AddOverviewCompleted;

        /// <remarks/>
        public event GetDatasetCompletedEventHandler GetDatasetCompleted;

        /// <remarks/>
        public event UpdateRecordsetCompletedEventHandler UpdateRecordsetCompleted;

        /// <remarks/>
        public event UpdateDatasetCompletedEventHandler UpdateDatasetCompleted;

        /// <remarks/>
        public event UpdateDatasetWithWhereCompletedEventHandler UpdateDatasetWithWhereCompleted;

        /// <remarks/>
        public event FreeOldViewsCompletedEventHandler FreeOldViewsCompleted;

        /// <remarks/>
        public event FreeMatchingViewsCompletedEventHandler FreeMatchingViewsCompleted;

        /// <remarks/>
        public event GetDimensionControllerDatasetCompletedEventHandler GetDimensionControllerDatasetCompleted;

        /// <remarks/>
        public event RemoveExceptionByIDCompletedEventHandler RemoveExceptionByIDCompleted;

        /// <remarks/>
        public event RemoveExceptionByNameCompletedEventHandler RemoveExceptionByNameCompleted;

        /// <remarks/>
        public event EvaluateExceptionByIDCompletedEventHandler EvaluateExceptionByIDCompleted;

        /// <remarks/>
        public event EvaluateExceptionByNameCompletedEventHandler EvaluateExceptionByNameCompleted;

        /// <remarks/>
        public event GetExceptionsCompletedEventHandler GetExceptionsCompleted;

        /// <remarks/>
        public event AddExceptionCompletedEventHandler AddExceptionCompleted;

        /// <remarks/>
        public event SetExceptionRangesCompletedEventHandler SetExceptionRangesCompleted;

        /// <remarks/>
        public event FillInOffGridMemberUniqueNamesCompletedEventHandler FillInOffGridMemberUniqueNamesCompleted;

        /// <remarks/>
        public event FillInOffGridMemberNamesCompletedEventHandler FillInOffGridMemberNamesCompleted;

        /// <remarks/>
        public event GetHandleFromUniqueNameCompletedEventHandler GetHandleFromUniqueNameCompleted;

        /// <remarks/>
        public event GetUniqueNameFromHandleCompletedEventHandler GetUniqueNameFromHandleCompleted;

        /// <remarks/>
        public event GetHandleFromNameCompletedEventHandler GetHandleFromNameCompleted;

        /// <remarks/>
        public event GetBaseMemberCompletedEventHandler GetBaseMemberCompleted;

        /// <remarks/>
        public event TestCredentialsCompletedEventHandler TestCredentialsCompleted;

        /// <remarks/>
        public event GetMembersDatasetCompletedEventHandler GetMembersDatasetCompleted;

        /// <remarks/>
        public event GetMembersDatasetWithOrderCompletedEventHandler GetMembersDatasetWithOrderCompleted;

        /// <remarks/>
        public event GetPrivateMemberStylesDatasetCompletedEventHandler GetPrivateMemberStylesDatasetCompleted;

        /// <remarks/>
        public event GetPrivateMemberStyleCompletedEventHandler GetPrivateMemberStyleCompleted;

        /// <remarks/>
        public event GetPrivateMemberStylesCompletedEventHandler GetPrivateMemberStylesCompleted;

        /// <remarks/>
        public event GetDWCredentialsCompletedEventHandler GetDWCredentialsCompleted;

        /// <remarks/>
        public event GetShapeTimeCompletedEventHandler GetShapeTimeCompleted;

        /// <remarks/>
        public event ExecuteEQLRequestCompletedEventHandler ExecuteEQLRequestCompleted;

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetAccessCount", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetAccessCount(string connect) {
            // Invoke finds the operation by this method name on the proxy class and reads its
            // SoapDocumentMethod attribute for the SOAPAction and namespaces. It then sends the
            // array as the request, in the same order as the web method's parameters. In the
            // literal wrapped style, connect goes out as a child element of a GetAccessCount
            // element. The call blocks until the reply arrives. A SOAP fault comes back as a
            // SoapException and a transport failure as a WebException, so neither reaches the cast
            // below.
            object[] results = this.Invoke("GetAccessCount", new object[] {
                        connect});
            // The deserialized reply arrives as an object array, and the web method's return value
            // sits at index 0. Any out or ref values would follow it. The cast unboxes that
            // element back to int. If the returned element is not an int, the cast throws
            // InvalidCastException rather than returning a default.
            return ((int)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginGetAccessCount(string connect, System.AsyncCallback callback, object asyncState) {
            // This starts the same request without blocking and returns at once. The IAsyncResult
            // it returns is the only handle for collecting the answer, so the caller must keep it
            // and pass it to EndGetAccessCount. The callback runs when the exchange finishes, and
            // asyncState comes back through IAsyncResult.AsyncState so the callback can tell calls
            // apart.
            return this.BeginInvoke("GetAccessCount", new object[] {
                        connect}, callback, asyncState);
        }

        /// <remarks/>
        public int EndGetAccessCount(System.IAsyncResult asyncResult) {
            // EndInvoke waits if the request is still running. It returns the same object array
            // that Invoke gives the blocking call, so results are read the same way in both
            // styles. A fault or network error from the background exchange is thrown here, not at
            // the Begin call. The asyncResult must be the one returned by BeginGetAccessCount on
            // this proxy.
            object[] results = this.EndInvoke(asyncResult);
            // As in the blocking call, index 0 holds the int returned by the web method, unboxed
            // here.
            return ((int)(results[0]));
        }

        /// <remarks/>
        public void GetAccessCountAsync(string connect) {
            // This forwards to the overload that takes a user-state object, passing null. Callers
            // who need to match several concurrent requests with their completion notifications
            // should call that overload directly with distinct state objects.
            this.GetAccessCountAsync(connect, null);
        }
    }
}

#pragma warning restore 1591
