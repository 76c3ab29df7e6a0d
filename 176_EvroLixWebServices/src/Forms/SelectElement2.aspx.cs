/*
 * Serves the element-selection dialog as a set of request-type endpoints. On a first
 * (non-postback) load, Page_Load reads the Type parameter and sends the request to one handler.
 * Each handler copies request values into a small parameter object and runs a command against the
 * dialog instance named by InstanceId. Where members come back, it renders them to HTML through
 * HtmlHierarchyWriter, then writes a JSON object straight to the response and ends it.
 * Response.End raises ThreadAbortException, which every branch catches and ignores. Other failures
 * end as a bodiless response with status 550 and the error text as status description, most of
 * them through HandleError.
 */
using AlnoLix.Tree;
using EvroLix.WebServices.Application.Classes;
using EvroLix.WebServices.Commands;
using EvroLix.WSDataProvider;
using EvroLix.WSDataProvider.PropertyBags.ElementBrowser;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.IO;
using System.Web.Script.Serialization;
using Resources;


namespace EvroLix.WebServices.Forms {
    /// <summary>
    /// Page whose useful output is the JSON written by the handlers below. The normal page render
    /// only runs when no handler ended the response first.
    /// </summary>
    public class SelectElement2 : Page {

        protected HtmlHead Head1;

        #region Type-specific GET-parameter-containers

        /// <summary>
        /// Base container for values read from the request. All three fields start as null and stay
        /// null unless Page_Load assigns them.
        /// </summary>
        private class RequestParams {
            private String _globalListId;
            private String _captionDisplayType;
            private String _instanceId;

            public RequestParams() {
                this._globalListId = null;
                this._captionDisplayType = null;
                this._instanceId = null;
            }

            public String GlobalListId {
                get { return _globalListId; }
                set { _globalListId = value; }
            }

            /// <summary>
            /// Filled from the ColumnCaptionName parameter for GetList and GetChildren, but from
            /// DisplayType for the search and discard requests. Either way it ends up as
            /// HtmlHierarchyWriter.ColumnCaptionName.
            /// </summary>
            public String DisplayType {
                get { return _captionDisplayType; }
                set { _captionDisplayType = value; }
            }

            public String InstanceId {
                get { return _instanceId; }
                set { _instanceId = value; }
            }
        }

        /// <summary>
        /// Adds the search text used by FindAllInAll, FindPrev/FindNext and FindInResult.
        /// </summary>
        private class SearchRequestParams : RequestParams {
            private String _searchString;

            public SearchRequestParams() {
                this._searchString = null;
            }

            public String SearchString {
                get { return _searchString; }
                set { _searchString = value; }
            }
        }

        /// <summary>
        /// The empty constructor still runs the base constructor, so the inherited fields are null.
        /// The three own fields keep their default null until Page_Load sets them.
        /// </summary>
        private class GetListRequestParams : RequestParams {
            private String _object;
            private String _selectedMember;
            private String _reportUniqueName;

            public GetListRequestParams() {

            }

            public String Object {
                get { return _object; }
                set { _object = value; }
            }

            public String SelectedMember {
                get { return _selectedMember; }
                set { _selectedMember = value; }
            }
            public String ReportUniqueName {
                get { return _reportUniqueName; }
                set { _reportUniqueName = value; }
            }
        }

        /// <summary>
        /// Holds the member whose children are requested, decoded from the JSON Root parameter in
        /// Page_Load.
        /// </summary>
        private class GetChildrenRequestParams : RequestParams {
            private HtmlHierarchyWriter.MemberInfo _root;

            public GetChildrenRequestParams() {
            }

            public HtmlHierarchyWriter.MemberInfo Root {
                get { return _root; }
                set { _root = value; }
            }
        }

        /// <summary>
        /// Adds no members. It exists so DiscardSearch takes its own parameter type while
        /// renderHierarchy accepts it as a RequestParams.
        /// </summary>
        private class DiscardRequestParams : RequestParams {
            public DiscardRequestParams() : base() {
            }
        }

        #endregion


        #region get parameters

        /// <summary>
        /// Returns null when a name other than InstanceId is absent from both collections. A form
        /// field present but empty is not null, so the query string is not consulted. For example,
        /// form Type="" with query Type=GetList yields "", and Page_Load then matches no case.
        /// </summary>
        private String Get(String name) {
            String fromRequest = Request.Form.Get(name);
            if (fromRequest == null) {
                fromRequest = Request.QueryString.Get(name);
            }
            if (!String.IsNullOrEmpty(fromRequest)) {
                // Form values win over query-string values, and only a non-empty value is
                // URL-decoded. An absent or empty InstanceId becomes
                // TORVODEXConnector.DEFAULT_INSTANCE_ID, so every command targets some dialog
                // instance even when the browser omits it.
                String decoded = Server.UrlDecode(fromRequest);
                return decoded;
            }
            // Only InstanceId gets a fallback. Every other missing parameter comes back as null or
            // as the empty string that was sent.
            if (name.CompareTo("InstanceId") == 0) {
                return TORVODEXConnector.DEFAULT_INSTANCE_ID;
            }
            return fromRequest;
        }

        #endregion


        /// <summary>
        /// User-triggered events. Triggering Command-execution.
        /// </summary>
        protected void Page_Load(object sender, EventArgs args) {
            // Dispatch happens only on non-postback requests. A postback skips straight to setting
            // the title.
            if (!IsPostBack) {
                String type = Get("Type");

                // A missing or unknown Type matches no case, so nothing is written here and the
                // page goes on to render normally.
                switch (type) {
                    case "Close":
                        try {
                            // Boolean.Parse accepts only true/false text, ignoring case. A missing
                            // or other Cancel value throws, which lands in the generic catch below
                            // and yields status 550.
                            bool cancel = Boolean.Parse(Get("Cancel"));
                            String InstanceId = Get("InstanceId");

                            if (cancel) {
                                this.Cancel(InstanceId);
                            }
                            else {
                                this.Apply(InstanceId);
                            }
                        }
                        catch (System.Threading.ThreadAbortException) {
                            //Response Redirected
                        }
                        catch (Exception e) {
                            // Close errors are handled inline rather than by HandleError. Nothing
                            // is logged, and e.Message is used as the status description as is.
                            // The inner try swallows any failure while ending the response.
                            try {
                                this.Response.StatusCode = 550;
                                this.Response.SuppressContent = true;
                                this.Response.StatusDescription = e.Message;
                                this.Response.End();
                            }
                            catch (Exception) { }
                        }
                        break;

                    case "GetList":
                        try {
                            GetListRequestParams rp = new GetListRequestParams();
                            rp.Object = Get("Object");//"Object" -> SDK support
                            rp.GlobalListId = Get("GlobalListId");
                            rp.SelectedMember = Get("SelectedMember");
                            // The caption choice arrives as ColumnCaptionName here, not
                            // DisplayType as in the search cases.
                            rp.DisplayType = Get("ColumnCaptionName");
                            rp.ReportUniqueName = Get("ReportUName");

                            this.GetList(rp);
                        }
                        catch (System.Threading.ThreadAbortException) {
                            //Response Redirected
                        }
                        catch (Exception e) {
                            this.HandleError(LogIDs.SelectElement_LoadHierarchy, Resources.Strings.ERROR_SELECTELEMENT_LOADHIERARCHY, 550, e);
                        }
                        break;

                    case "GetChildren":
                        try {
                            GetChildrenRequestParams rp = new GetChildrenRequestParams();
                            // Root must be a JSON-serialized MemberInfo. A missing Root gives
                            // null, and Encoding.GetBytes then throws, which is reported through
                            // HandleError with the LoadChildren message.
                            String encRoot = Get("Root");
                            MemoryStream mStrm = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(encRoot));
                            DataContractJsonSerializer jsonSerializer = new DataContractJsonSerializer(typeof(HtmlHierarchyWriter.MemberInfo));
                            Object deserialized = jsonSerializer.ReadObject(mStrm);
                            // Anything that does not deserialize to a MemberInfo leaves Root null.
                            rp.Root = (deserialized != null && deserialized is HtmlHierarchyWriter.MemberInfo) ? deserialized as HtmlHierarchyWriter.MemberInfo : null;
                            rp.GlobalListId = Get("GlobalListId");
                            rp.DisplayType = Get("ColumnCaptionName");

                            this.GetChildren(rp);
                        }
                        catch (System.Threading.ThreadAbortException) {
                            //Response Redirected
                        }
                        catch (Exception e) {
                            this.HandleError(LogIDs.SelectElement_LoadChildren, Resources.Strings.ERROR_SELECTELEMENT_LOADCHILDREN, 550, e);
                        }
                        break;

                    case "GetLevels":
                        try {
                            // Only GlobalListId is read for this request type.
                            RequestParams rp = new RequestParams();
                            rp.GlobalListId = Get("GlobalListId");
                            this.GetLevels(rp);
                        }
                        catch (System.Threading.ThreadAbortException) {
                            //Response Redirected
                        }
                        catch (Exception e) {
                            this.HandleError(LogIDs.SelectElement_LoadLevels, Resources.Strings.ERROR_SELECTELEMENT_LOADLEVELS, 550, e);
                        }
                        break;
                    case "FindAllInAll":
                        try {
                            SearchRequestParams rp = new SearchRequestParams();
                            rp.SearchString = Get("SearchString");
                            rp.InstanceId = Get("InstanceId");
                            rp.DisplayType = Get("DisplayType");
                            rp.GlobalListId = Get("GlobalListId");

                            this.FindAllInAll(rp);
                        }
                        catch (System.Threading.ThreadAbortException) {
                            //Response Redirected
                        }
                        catch (Exception e) {
                            this.HandleError(LogIDs.SelectElement_FindAll, Resources.Strings.ERROR_SELECTELEMENT_SEARCH, 550, e);
                        }
                        break;

                    case "FindPrev":
                    // Both search directions share this branch and differ only in the flag
                    // computed below and in the log id chosen on error.
                    case "FindNext":
                        try {
                            SearchRequestParams rp = new SearchRequestParams();
                            rp.SearchString = Get("SearchString");
                            rp.InstanceId = Get("InstanceId");
                            rp.DisplayType = Get("DisplayType");
                            rp.GlobalListId = Get("GlobalListId");

                            this.FindPrevNext(rp, (type.CompareTo("FindPrev") == 0) ? false : true); //reverse for Prev, forward for Next
                        }
                        catch (System.Threading.ThreadAbortException) {
                            //Response Redirected
                        }
                        catch (Exception e) {
                            // Re-checks the type so the log entry shows which direction failed.
                            // The user-facing message is the same for both.
                            this.HandleError(type == "FindPrev" ? LogIDs.SelectElement_FindPrev : LogIDs.SelectElement_FindNext, Resources.Strings.ERROR_SELECTELEMENT_SEARCH, 550, e);
                        }
                        break;

                    case "FindInResult":
                        try {
                            SearchRequestParams rp = new SearchRequestParams();
                            rp.SearchString = Get("SearchString");
                            rp.InstanceId = Get("InstanceId");
                            rp.DisplayType = Get("DisplayType");
                            rp.GlobalListId = Get("GlobalListId");

                            this.FindInResult(rp);
                        }
                        catch (System.Threading.ThreadAbortException) {
                            //Response Redirected
                        }
                        catch (Exception e) {
                            this.HandleError(LogIDs.SelectElement_FindInResult, Resources.Strings.ERROR_SELECTELEMENT_SEARCH, 550, e);
                        }
                        break;

                    case "DiscardSearch": //resets view to "ShowAll" state
                        try {
                            DiscardRequestParams rp = new DiscardRequestParams();
                            rp.InstanceId = Get("InstanceId");
                            rp.DisplayType = Get("DisplayType");
                            rp.GlobalListId = Get("GlobalListId");
                            this.DiscardSearch(rp);
                        }
                        catch (System.Threading.ThreadAbortException) {
                            //Response Redirected
                        }
                        catch (Exception e) {
                            this.HandleError(LogIDs.SelectElement_FindDiscard, Resources.Strings.ERROR_SELECTELEMENT_DISCARDSEARCH, 550, e);
                        }
                        break;
                }
            }

            // Requests handled above normally do not reach this line. The ThreadAbortException
            // from Response.End is raised again when its catch block finishes, so only postbacks
            // and unmatched types set the title.
            this.Title = Resources.Strings.LABEL_SELECT_ELEMENT_TITLE;
        }

        #region Response container classes

        /// <summary>
        /// Serialized as {"success":true|false} for Close requests.
        /// </summary>
        [System.Runtime.Serialization.DataContract]
        private class ResponseObject {
            [System.Runtime.Serialization.DataMember]
            public bool success = true;

            public ResponseObject() { }
        }

        /// <summary>
        /// Carries only the rendered hierarchy HTML, used by the search and discard handlers.
        /// </summary>
        [System.Runtime.Serialization.DataContract]
        private class SearchResponseObject {
            [System.Runtime.Serialization.DataMember]
            public string html = String.Empty;

            public SearchResponseObject() { }
        }

        /// <summary>
        /// GetList fills all three fields. GetChildren sets only html, so css and cssOverride go
        /// out as empty strings.
        /// </summary>
        [System.Runtime.Serialization.DataContract]
        private class ListResponseObject {
            [System.Runtime.Serialization.DataMember]
            public string css = String.Empty;
            [System.Runtime.Serialization.DataMember]
            public string cssOverride = String.Empty;
            [System.Runtime.Serialization.DataMember]
            public string html = String.Empty;

            public ListResponseObject() { }
        }

        #endregion


        /// <summary>
        /// A failed cancel command is reported in the JSON body as success=false, not by an
        /// exception, so the HTTP status is left unchanged.
        /// </summary>
        protected void Cancel(String iid) {
            SelectMemberCancel cancelCommand = new SelectMemberCancel();
            cancelCommand.InstanceId = iid;
            cancelCommand.Execute();
            ResponseObject response = new ResponseObject();
            if (cancelCommand.Status == EvroLix.WebServices.Commands.CommandStatus.Success) {
                response.success = true;
            }
            else {
                response.success = false;
            }
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(response.GetType());
            serializer.WriteObject(Response.OutputStream, response);
            Response.End();
        }


        /// <summary>
        /// Follows the same pattern as Cancel with SelectMemberFinish. It also records the outcome
        /// in session state for the page that opened the dialog.
        /// </summary>
        protected void Apply(String iid) {
            String mbrStr = String.Empty;
            SelectMemberFinish applyCommand = new SelectMemberFinish();
            applyCommand.InstanceId = iid;

            applyCommand.Execute();

            ResponseObject response = new ResponseObject();
            if (applyCommand.Status == EvroLix.WebServices.Commands.CommandStatus.Success) {
                // The session variables are written only when the finish command succeeds. A
                // failure leaves their earlier values in place.
                TORVODEXSessionVariables.Instance.SelectMemberDialogClosedWithOK = true;
                TORVODEXSessionVariables.Instance.SelectMemberDialogSelectedMember = mbrStr;
                response.success = true;
            }
            else {
                response.success = false;
            }
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(response.GetType());
            serializer.WriteObject(Response.OutputStream, response);
            Response.End();
        }


        /// <summary>
        /// Fetches the members, then makes three writer passes into one StringBuilder: styles,
        /// style overrides, and the hierarchy body. Each pass goes into its own JSON field.
        /// </summary>
        private void GetList(GetListRequestParams rp) {

            List<Member> rootElements = this.fetchList(rp);

            HtmlHierarchyWriter hhw = new HtmlHierarchyWriter(rp.GlobalListId);
            hhw.ColumnCaptionName = rp.DisplayType;
            hhw.UrlRoot = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.WebPath;

            ListResponseObject response = new ListResponseObject();

            using (StringWriter cssWriter = new StringWriter(new StringBuilder())) {
                StringBuilder sb = cssWriter.GetStringBuilder();
                hhw.Writer = cssWriter;
                // Clearing before each pass keeps each field to its own output. Without the clear
                // at 386, cssOverride would start with the whole css text.
                sb.Clear();
                hhw.writeStyles();
                response.css = sb.ToString();
                sb.Clear();
                hhw.writeStyleOverrides();
                response.cssOverride = sb.ToString();
                sb.Clear();
                hhw.renderHierarchyBody(rootElements);
                response.html = sb.ToString();
            }


            DataContractJsonSerializer serializer = new DataContractJsonSerializer(response.GetType());
            serializer.WriteObject(Response.OutputStream, response);
            Response.End();
        }

        /// <summary>
        /// Uses JavaScriptSerializer rather than DataContractJsonSerializer, so Levels is emitted
        /// from its public properties and written as text with Response.Write.
        /// </summary>
        private void GetLevels(RequestParams rp){

            Levels levels = this.fetchLevels(rp);

            JavaScriptSerializer jsonSerial = new JavaScriptSerializer();
            StringBuilder jsonBuilder = new StringBuilder();
            jsonSerial.Serialize(levels, jsonBuilder);
                        
            Response.Write(jsonBuilder.ToString());
            Response.End();
            
        }

        /// <summary>
        /// Sends back only the HTML for the children. The client already holds the styles from
        /// GetList.
        /// </summary>
        private void GetChildren(GetChildrenRequestParams rp) {
            List<Member> children = this.fetchChildren(rp);
            
            ListResponseObject response = new ListResponseObject();
            response.html = this.renderChildren(children, rp);

            DataContractJsonSerializer serializer = new DataContractJsonSerializer(response.GetType());
            serializer.WriteObject(Response.OutputStream, response);
            Response.End();
        }

        /// <summary>
        /// Searches with SelectMemberFindAllInAllData and renders the resulting members. A
        /// non-success status throws with the command's ErrorDescription, so Response.End here is
        /// reached only after a successful write.
        /// </summary>
        private void FindAllInAll(SearchRequestParams rp) {
            SelectMemberFindAllInAllData command = new SelectMemberFindAllInAllData(rp.SearchString);
            command.InstanceId = rp.InstanceId;
            CommandStatus status = CommandStatus.Error;
            // The initial list is replaced by the command's out argument.
            List<Member> rootElements = new List<Member>();
            status = command.Execute(out rootElements);

            if (status == CommandStatus.Success) {
                SearchResponseObject response = new SearchResponseObject();
                response.html = this.renderHierarchy(rootElements, rp);
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(response.GetType());
                serializer.WriteObject(Response.OutputStream, response);
            }
            else {
                throw new Exception(command.ErrorDescription);
            }
            Response.End();
        }

        /// <summary>
        /// Same flow as FindAllInAll but runs SelectMemberFindAllInPreviousData with the search
        /// string.
        /// </summary>
        private void FindInResult(SearchRequestParams rp) {
            SelectMemberFindAllInPreviousData command = new SelectMemberFindAllInPreviousData(rp.SearchString);
            command.InstanceId = rp.InstanceId;
            CommandStatus status = CommandStatus.Error;
            List<Member> rootElements = new List<Member>();
            status = command.Execute(out rootElements);

            if (status == CommandStatus.Success) {
                SearchResponseObject response = new SearchResponseObject();
                response.html = this.renderHierarchy(rootElements, rp);
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(response.GetType());
                serializer.WriteObject(Response.OutputStream, response);
            }
            else {
                throw new Exception(command.ErrorDescription);
            }
            Response.End();
        }

        /// <summary>
        /// direction is true for FindNext and false for FindPrev, as set in Page_Load. It is passed
        /// unchanged to SelectMemberFind.
        /// </summary>
        private void FindPrevNext(SearchRequestParams rp, bool direction) {
            SelectMemberFind command = new SelectMemberFind(rp.SearchString, direction);
            command.InstanceId = rp.InstanceId;
            CommandStatus status = CommandStatus.Error;
            List<Member> rootElements = new List<Member>();
            status = command.Execute(out rootElements);

            if (status == CommandStatus.Success) {
                SearchResponseObject response = new SearchResponseObject();
                response.html = this.renderHierarchy(rootElements, rp);
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(response.GetType());
                serializer.WriteObject(Response.OutputStream, response);
            }
            else {
                throw new Exception(command.ErrorDescription);
            }
            Response.End();
        }

        /// <summary>
        /// Runs SelectMemberRefresh for the instance and renders its members the same way as the
        /// search handlers.
        /// </summary>
        private void DiscardSearch(DiscardRequestParams rp) {
            SelectMemberRefresh command = new SelectMemberRefresh();
            command.InstanceId = rp.InstanceId;
            List<Member> rootElements = new List<Member>();
            CommandStatus status = CommandStatus.Error;
            status = command.Execute(out rootElements);

            if (status == CommandStatus.Success) {
                SearchResponseObject response = new SearchResponseObject();
                response.html = this.renderHierarchy(rootElements, rp);
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(response.GetType());
                serializer.WriteObject(Response.OutputStream, response);
            }
            else {
                throw new Exception(command.ErrorDescription);
            }
            Response.End();
        }


        #region Util Functions

        /// <summary>
        /// Runs SelectMemberGetLevels for the global list. A non-success status becomes an
        /// exception carrying ErrorDescription, which Page_Load hands to HandleError.
        /// </summary>
        private Levels fetchLevels(RequestParams rp)
        {
            SelectMemberGetLevels command = new SelectMemberGetLevels(rp.GlobalListId);
            command.InstanceId = rp.InstanceId;
            CommandStatus status = CommandStatus.Error;
            Levels levels;
            status = command.Execute(out levels);

            if (status != CommandStatus.Success)
            {
                throw new Exception(command.ErrorDescription);
            }
            return levels;
        }

        /// <summary>
        /// fetches all members of the given hierarchy/dimension with the required property bag. Used in 'GetList'
        /// </summary>
        private List<Member> fetchList(GetListRequestParams rp) {
            //encode for sec since it is going to fetchlist
            SelectMemberGetList command = new SelectMemberGetList(Server.HtmlEncode(rp.GlobalListId), Server.HtmlEncode(rp.SelectedMember), String.Empty, Server.HtmlEncode(rp.ReportUniqueName));
            // The encoded values go to the command. rp itself keeps the raw GlobalListId, and
            // GetList later uses that for HtmlHierarchyWriter.
            command.InstanceId = rp.InstanceId;
            CommandStatus status = CommandStatus.Error;
            List<Member> rootElements = new List<Member>();
            status = command.Execute(out rootElements);

            // Failure surfaces as an exception with the command's description. HandleError later
            // wraps it under the resource message for loading the hierarchy.
            if (status != CommandStatus.Success) {
                throw new Exception(command.ErrorDescription);
            }
            return rootElements;
        }

        /// <summary>
        /// Fetches all children from the element identified by rp.Root. Used in 'GetChildren'
        /// </summary>
        private List<Member> fetchChildren(GetChildrenRequestParams rp) {
            // Builds a Member from only the UniqueName and Id of the decoded root and passes its
            // Save() form to the command. This requires rp.Root to be non-null.
            Member rootParentElem = new Member() { UniqueName = rp.Root.UniqueName, NodeID = rp.Root.Id };
            SelectMemberGetChildren command = new SelectMemberGetChildren(rootParentElem.Save());
            command.InstanceId = rp.InstanceId;
            CommandStatus status = CommandStatus.Error;
            List<Member> rootElements;
            status = command.Execute(out rootElements);

            // Any non-success status throws, so callers only ever receive a list from a successful
            // command.
            if (status != CommandStatus.Success) {
                throw new Exception(command.ErrorDescription);
            }
            return rootElements;
        }

        #endregion

        #region Render Functions

        /// <summary>
        /// Render members returned by a search or by discarding a search.
        /// </summary>
        private string renderHierarchy(List<Member> rootElements, RequestParams rp) {
            // Shared by the search and discard handlers. The writer is set up like GetList's, but
            // only renderHierarchy runs, so no styles are included.
            HtmlHierarchyWriter hhw = new HtmlHierarchyWriter(rp.GlobalListId);
            hhw.ColumnCaptionName = rp.DisplayType;
            hhw.UrlRoot = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.WebPath;

            using (StringWriter clientWriter = new StringWriter(new StringBuilder())) {
                StringBuilder sb = clientWriter.GetStringBuilder();
                hhw.Writer = clientWriter;
                sb.Clear();
                hhw.renderHierarchy(rootElements);
                return sb.ToString();
            }
        }

        /// <summary>
        /// Render Children of Roots queried via 'GetChildren'
        /// </summary>
        private string renderChildren(List<Member> children, GetChildrenRequestParams rp) {
            // Same writer set-up as renderHierarchy. Passing rp.Root lets the writer render the
            // children relative to the node they belong to.
            HtmlHierarchyWriter hhw = new HtmlHierarchyWriter(rp.GlobalListId);
            hhw.ColumnCaptionName = rp.DisplayType;
            hhw.UrlRoot = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.WebPath;

            using (StringWriter clientWriter = new StringWriter(new StringBuilder())) {
                StringBuilder sb = clientWriter.GetStringBuilder();
                hhw.Writer = clientWriter;
                sb.Clear();
                hhw.renderChildren(children, rp.Root);
                return sb.ToString();
            }
        }

        #endregion

        /// <summary>
        /// Each step has its own try so that a failure in one does not skip the next. A logging
        /// error, for example, still leaves the status code written.
        /// </summary>
        private void HandleError(LogIDs logId, String message, int httpStatusCode, Exception e) {

            try {
                // A null, empty or whitespace-only message is replaced by the generic
                // unspecified-error text before it is used below.
                if (String.IsNullOrWhiteSpace(message)) {
                    message = Resources.Strings.REQUEST_UNSPECIFIED_ERROR;
                }
            } catch { }

            // Log
            try {
                // The original exception becomes the inner exception of one that carries the
                // user-facing message. ToString then logs both messages and both stack traces.
                e = new Exception(message, e);
                Log.WriteError(logId, e.ToString());
            } catch { }

            // Respond
            try {
                Response.StatusCode = httpStatusCode;
                Response.SuppressContent = true;
                // The status description is limited to 512 characters. A 600-character message
                // keeps its first 512, and shorter ones pass unchanged.
                if (message.Length <= 512) {
                    Response.StatusDescription = message;
                } else {
                    Response.StatusDescription = message.Substring(0, 512);
                }
                // SuppressContent was set above, so the client receives only the status code and
                // description, with no body.
                Response.End();
            } catch (Exception) { }
        }


    } //class
} //namespace
