/*
 * Reads direct-link settings from an HTTP request, turns report selection settings into an XML
 * parameter fragment, condenses a login result into simple project and report-catalog lists, and
 * defines several small XML commands. DirectLink.LoadParameters must run first: it copies ordinary
 * query-string and form values into two lookup dictionaries and separately scans the raw query and
 * form text for grouped picklist and variable settings. GetParameterValue and
 * GetToolBarButtonControlParametersOnly then read the dictionaries, and
 * BuildCommandQueryForReportDependentSettings writes the grouped settings as tags. The command
 * classes each add their own child tags after the ones their base class writes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using EvroLix.WebServices.Application;
using EvroLix.WebServices.Application.Classes;
using EvroLix.WebServices.Commands;
using EvroLix.InteropWebHost;
using AlnoLix.Tree;

#region DirectLink
namespace EvroLix.WebServices.Application.Classes
{
/// <summary>
/// Helper class for processing direct link parameters.
/// </summary>
public class DirectLink
{
	/// <summary>
	/// <b>Parameter:</b> <c>"directLink"</c> (see Direct Linking).<br />
	/// Opens the default report of the specified project and report catalog.<br />
	/// Example: ?directLink=&#8249;project_id&#8250;|&#8249;report_catalog_id&#8250; (If variables are used, use | instead of intermediate parameter values.)
	/// </summary>
	public const string ParamDirectLink = "directLink";

	/// <summary>
	/// <b>Parameter:</b> <c>"directLinkEx"</c> (see Direct Linking).<br />
	/// Opens the specified project and report catalog
	/// with different optional parameters.
	/// </summary>
	public const string ParamDirectLinkEx = "directLinkEx";

	/// <summary>
	/// <b>Parameter:</b> <c>"SingleReportCatalog"</c> (see Direct Linking).<br />
	/// Forwards the user to a specified report and project
	/// using a single sign on method. Requires the use of Anonymous authentication.<br />
	/// ?SingleReportCatalog=True&amp;userid=&#8249;domain_name&#8250;\&#8249;user_id&#8250;
	/// </summary>
	public const string ParamSingleReportCatalog = "SingleReportCatalog";

	/// <summary>
	/// <b>Parameter:</b> <c>"InstanceId"</c> (see Direct Linking).<br />
	/// Specifies the ID of the BI Viewer instance to use for direct linking. Every
	/// BI Viewer created, has its own ID from 1 through 9. The default BI Viewer
	/// has an ID of 1. Note that the "InstanceId" parameter only works when used
	/// with the "DirectLink" command.<br />
	/// Example: ?instanceId=2&amp;directlink=...
	/// </summary>
	public const string ParamInstanceId = "InstanceId";

	/// <summary>
	/// <b>Parameter:</b> <c>"ShowLogin"</c> (see Direct Linking).<br />
	/// Causes the user to log in again after the server performs automatic login.<br />
	/// Example: ?ShowLogin=1
	/// </summary>
	public const string ParamShowLogin = "ShowLogin";

	/// <summary>
	/// <b>Parameter:</b> <c>"showTopFrame"</c> (see Direct Linking).<br />
	/// Specifies whether or not the top frame within the WebAgent, that contains the menu toolbar, is displayed.<br />
	/// Example (Show top toolbar): ?&#8249;showTopFrame&#8250;=1 or ?&#8249;showTopFrame&#8250;=True<br />
	/// Example (Hide top toolbar): ?&#8249;showTopFrame&#8250;=0 or ?&#8249;showTopFrame&#8250;=false
	/// </summary>
	public const string ParamShowTopFrame = "showTopFrame";

	/// <summary>
	/// <b>Parameter:</b> <c>"showTree"</c> (see Direct Linking).<br />
	/// Specifies whether or not a tree frame or folder selection window is shown.<br />
	/// Example (Show tree frame): ?&#8249;showTree&#8250;=1 or ?&#8249;showTree&#8250;=True<br />
	/// Example (Hide tree frame): ?&#8249;showTree&#8250;=0 or ?&#8249;showTree&#8250;=false
	/// </summary>
	public const string ParamShowTree = "showTree";

	/// <summary>
	/// <b>Parameter:</b> <c>"bufferSelChange"</c> (see Direct Linking).<br />
	/// In a new DirectLink session, BufferSelChange specifies whether buffer selections
	/// should be reused or recreated. In a session that has already been initialized,
	/// bufferSelChange specifies whether buffer selection changes should be stored or
	/// discarded after the page is refreshed.<br />
	/// Example (clicks_to_run and the listView values are saved and reused.):
	/// ?clicks_to_run=2&ListViewName=POSCategory&ListViewValues=1.0,249586,2.0,609118&bufferSelChange=1<br />
	/// Example (clicks_to_run and the listView are recalculated and not saved.):
	/// ?clicks_to_run=2&ListViewName=POSCategory&ListViewValues=1.0,249573,2.0,609229&bufferSelChange=0
	/// </summary>
	public const string ParamBufferSelectionChanged = "bufferSelChange";

	/// <summary>
	/// <b>Parameter:</b> <c>"showAsOpenDialog"</c> (see Direct Linking).<br />
	/// Specifies whether the BI Viewer is to be displayed as a modal dialog.<br />
	/// Example (Show as modal): ?&#8249;showAsOpenDialog&#8250;=1 or ?&#8249;showAsOpenDialog&#8250;=True<br />
	/// Example (Show as web page): ?&#8249;showAsOpenDialog&#8250;=0 or ?&#8249;showAsOpenDialog&#8250;=false
	/// </summary>
	public const string ParamShowAsModalDialog = "showAsOpenDialog";

	/// <summary>
	/// <b>Parameter:</b> <c>"skipFailedConnections"</c> (see Direct Linking).<br />
	/// Specifies whether or not the BI Viewer should skip over projects that cause a connection error.<br />
	/// Causes the WebAgent to skip over projects that cause a connection error. Instead
	/// of stopping on the error, the WebAgent can move immediately to the next project
	/// by setting the Tree.xslt SSO parameter to 1 and setting the SkipFailedConnections
	/// to 1, and login page caching to 0. For a user who does not belong to projects
	/// A and B, but belongs to project C, the URL should be
	/// http://localhost/projectsA|A2|B|C/weblogin.htm?SkipFailedConnections=1&SSO=true.<br />
	/// Example (Skip projects that can't be connected to): ?&#8249;skipFailedConnections&#8250;=1
	/// </summary>
	public const string ParamSkipFailedConnections = "skipFailedConnections";

	// ANZEIGE -------------------------------
	/// <summary>
	/// <b>Parameter:</b> <c>"CL"</c> (see Direct Linking).<br />
	/// Sets the client language.<br />
	/// Example (use German): ?CL=de
	/// </summary>
	public const string ParamClientLanguage = "CL";

	/// <summary>
	/// <b>Parameter:</b> <c>"HN"</c> (see Direct Linking).<br />
	/// Sets the client regional number settings.<br />
	/// Example (use English (U.S.A.)): ?HN=ABACAA+AAB+AA&amp;HNA=B*A&amp;HNC=1*22
	/// </summary>
	public const string ParamHnumber = "HN";

	/// <summary>
	/// <b>Parameter:</b> <c>"HD"</c> (see Direct Linking).<br />
	/// Sets the client regional date format.<br />
	/// Example (use German): ?HD=BBBCCCACC&amp;HDA=AA-AAA-AAA
	/// </summary>
	public const string ParamHdate = "HD";

	/// <summary>
	/// <b>Parameter:</b> <c>"HC"</c> (see Direct Linking).<br />
	/// Sets the client regional currency settings.<br />
	/// Example (use "U.S. Dollar" as output currency): ?HC=CA
	/// </summary>
	public const string ParamHcurrency = "HC";

	/// <summary>
	/// <b>Parameter:</b> <c>"HL"</c> (see Direct Linking).<br />
	/// Sets the client regional size units.<br />
	/// Example (use "Metric System"): ?HL=0
	/// </summary>
	public const string ParamHarray = "HL";

	/// <summary>
	/// <b>Parameter:</b> <c>"HT"</c> (see Direct Linking).<br />
	/// Sets the client time shift relative to UTC.
	/// Example (use "UTC-5 Hours"): ?HT=AQY
	/// </summary>
	public const string ParamHtimeshift = "HT";

	// LOGIN ----------------------------------
	/// <summary>
	/// <b>Parameter:</b> <c>"loginAuthSys"</c> (see Direct Linking). (deprecated)<br />
	/// Specifies the name of the authentication system for use with Enterprise SSO login.
	/// This parameter allows you to authenticate a user against a named authentication system.<br />
	/// Example: loginAuthSys=OpenAM
	/// </summary>
	public const string ParamLoginAuthSystem = "loginAuthSys";

	/// <summary>
	/// <b>Parameter:</b> <c>"loginAuthSysGuid"</c> (see Direct Linking).<br />
	/// Specifies the guid or ID of the authentication system for use with Enterprise SSO login.
	/// This parameter allows you to authenticate a user against a named authentication system.<br />
	/// Example: loginAuthSysGuid=9E54520B265348BF8457972F7E4BDC7B
	/// </summary>
	public const string ParamLoginAuthSystemGuid = "loginAuthSysGuid";

	/// <summary>
	/// <b>Parameter:</b> <c>"loginName"</c> (see Direct Linking).<br />
	/// Specifies the login name of the user.<br />
	/// Example: loginName=UserName
	/// </summary>
	public const string ParamLoginName = "loginName";

	/// <summary>
	/// <b>Parameter:</b> <c>"loginUserName"</c> (see Direct Linking).<br />
	/// Specifies the login name of the user.<br />
	/// Example: loginUserName=UserName
	/// </summary>
	public const string ParamLoginUserName = "loginUserName";

	/// <summary>
	/// <b>Parameter:</b> <c>"loginPassword"</c> (see Direct Linking).<br />
	/// Specifies the password for the provided login name.<br />
	/// Example: loginPassword=Password
	/// </summary>
	public const string ParamLoginPassword = "loginPassword";

	/// <summary>
	/// <b>Parameter:</b> <c>"loginPW"</c> (see Direct Linking).<br />
	/// Specifies the password for the provided login name.<br />
	/// This parameter works with the same behavior as the LoginPassword parameter,
	/// but for compatibility with TORVODEX Software Version 4.9 and earlier, it exists
	/// separately as LoginPW.<br />
	/// Example: loginPW=Password
	/// </summary>
	public const string ParamLoginPw = "loginPW";

	/// <summary>
	/// <b>Parameter:</b> <c>"loginRepository"</c> (see Direct Linking).<br />
	/// Specifies the name of the repository where the user is authenticated.<br />
	/// This parameter allows login in an Non-Enterprise SSO environment.<br />
	/// Example: loginRepository=TORVODEX
	/// </summary>
	public const string ParamLoginRepository = "loginRepository";

	/// <summary>
	/// <b>Parameter:</b> <c>"loginProject"</c> (see Direct Linking).<br />
	/// Specifies the name of the project the user will be logging into.<br />
	/// This parameter allows login in an Non-Enterprise SSO environment.<br />
	/// Example: loginProject=PUSAC
	/// </summary>
	public const string ParamLoginProject = "loginProject";

	/// <summary>
	/// <b>Parameter:</b> <c>"loginProjectGuid"</c> (see Direct Linking).<br />
	/// Specifies the GUID of the project the user will be logging into.<br />
	/// This parameter allows login in an Non-Enterprise SSO environment.<br />
	/// Example: loginProjectGuid=F07D88769A2446D69774F48AD7AEDD01
	/// </summary>
	public const string ParamLoginProjectGuid = "loginProjectGuid";

	/// <summary>
	/// <b>Parameter:</b> <c>"loginReportCatalog"</c> (see Direct Linking).<br />
	/// Specifies the name of the report catalog the user will be logging into.<br />
	/// This parameter allows login in an Non-Enterprise SSO environment.<br />
	/// Example: loginReportCatalog=PUSAC
	/// </summary>
	public const string ParamLoginReportCatalog = "loginReportCatalog";

	/// <summary>
	/// <b>Parameter:</b> <c>"loginReportCatalogGuid"</c> (see Direct Linking).<br />
	/// Specifies the GUID of the report catalog the user will be logging into.<br />
	/// This parameter allows login in an Non-Enterprise SSO environment.<br />
	/// Example: loginReportCatalogGuid=F07D88769A2446D69774F48AD7AEDD01
	/// </summary>
	public const string ParamLoginReportCatalogGuid = "loginReportCatalogGuid";

	/// <summary>
	/// <b>Parameter:</b> <c>"logonParameter..."</c> (see Direct Linking).<br />
	/// This parameter allows you to supply parameters to a logon procedure.
	/// The prefix <c>"logonParameter"</c> should be followed by the parameter name
	/// and the parameter value may be separated either by a + sign or an =.<br />
	/// Example: logonParameter=Param1=Value1&amp;logonParameter=Param2=Value2
	/// </summary>
	public const string ParamPrefixLogonParameter = "logonParameter";

	// REPORT ----------------------------------
	/// <summary>
	/// <b>Parameter:</b> <c>"useStartReport"</c> (see Direct Linking).<br />
	/// Specifies the default report to be retrieved.<br />
	/// This parameter can be used if there is no report referenced by the query string,
	/// but a report needs to be referenced as the default.<br />
	/// Example: useStartReport=FALSE
	/// </summary>
	public const string ParamUseStartReport = "useStartReport";

	/// <summary>
	/// <b>Parameter:</b> <c>"reportName"</c> (see Direct Linking).<br />
	/// Specifies the report name to run.<br />
	/// This parameter can be used to specify a report when invoking the WebAgent.<br />
	/// Example: reportName=Planar+Gauge.rpw
	/// </summary>
	public const string ParamReportName = "reportName";

	/// <summary>
	/// <b>Parameter:</b> <c>"reportGUID"</c> (see Direct Linking).<br />
	/// Specifies the report GUID to run.<br />
	/// This parameter can be used to specify a report GUID when invoking the WebAgent.<br />
	/// Example: reportGUID=EEA33EFFA80B443F95EDB502EADC8F16
	/// </summary>
	public const string ParamReportGuid = "reportGUID";

	/// <summary>
	/// <b>Parameter:</b> <c>"RedirectError"</c> (see Direct Linking).<br />
	/// Specifies whether requested data is sent back to the WebViewer in the form
	/// of error responses.<br />
	/// The default value of this parameter is FALSE.
	/// </summary>
	public const string ParamRedirectError = "RedirectError";

	/// <summary>
	/// <b>Parameter:</b> <c>"RedirectErrorPage"</c> (see Direct Linking).<br />
	/// Specifies the page the WebViewer redirects to when errors occur.<br />
	/// The default value of this parameter is error.aspx.
	/// </summary>
	public const string ParamRedirectErrorPage = "RedirectErrorPage";

	/// <summary>
	/// <b>Parameter:</b> <c>"Nunit"</c> (see Direct Linking).<br />
	/// Shows data in a different catalog unit. This value will only be stored for the current request.
	/// The replacement values for a certain field type can be specified in the
	/// <c>BudgetingQuantityUnits.xml</c> file.<br />
	/// Example: Nunit=NToN
	/// </summary>
	public const string ParamNunit = "Nunit";

	/// <summary>
	/// <b>Parameter:</b> <c>"ReportTree"</c> (see Direct Linking).<br />
	/// Gets a list of reports in a folder.
	/// </summary>
	public const string ParamReportTree = "ReportTree";

	/// <summary>
	/// <b>Parameter:</b> <c>"getReportTreeAsXml"</c> (see Direct Linking).<br />
	/// Gets the report list (@a ReportTree command) dumped in XML.
	/// </summary>
	public const string ParamGetReportTreeAsXml = "getReportTreeAsXml";

	// VARIABLE FINDER - PARAMETER ----------------------------------

	/// <summary>
	/// <b>Parameter:</b> <c>"Range"</c> (see Direct Linking).
	/// </summary>
	public const string ParamRange = "Range";

	/// <summary>
	/// <b>Parameter:</b> <c>"Values"</c> (see Direct Linking).
	/// </summary>
	public const string ParamValues = "Values";


	// PICKLIST - PARAMETER ----------------------------------

	/// <summary>
	/// <b>Parameter:</b> <c>"POVName"</c> (see Direct Linking).<br />
	/// Specifies the name of the POV pickbutton.
	/// </summary>
	public const string ParamPovName = "POVName";

	/// <summary>
	/// <b>Parameter:</b> <c>"ListViewName"</c> (see Direct Linking).<br />
	/// Specifies the name of a listview pickbutton.
	/// </summary>
	public const string ParamListViewName = "ListViewName";

	/// <summary>
	/// <b>Parameter:</b> <c>"VariableName"</c> (see Direct Linking).<br />
	/// Specifies the name of a budgeting variable button.
	/// </summary>
	public const string ParamVariableName = "VariableName";

	/// <summary>
	/// <b>Parameter:</b> <c>"ReportVariableName"</c> (see Direct Linking).<br />
	/// Specifies the name of a report variable button.
	/// </summary>
	public const string ParamReportVariableName = "ReportVariableName";

	/// <summary>
	/// <b>Parameter:</b> <c>"POVID"</c> (see Direct Linking).<br />
	/// Specifies the ID of the POV pickbutton.
	/// </summary>
	public const string ParamPovId = "POVID";

	/// <summary>
	/// <b>Parameter:</b> <c>"ListViewID"</c> (see Direct Linking).<br />
	/// Specifies the ID of a listview pickbutton.
	/// </summary>
	public const string ParamListViewId = "ListViewID";

	/// <summary>
	/// <b>Parameter:</b> <c>"POVSelection"</c> (see Direct Linking).<br />
	/// Specifies the selection element of a POV button.
	/// </summary>
	public const string ParamPovSelection = "POVSelection";

	/// <summary>
	/// <b>Parameter:</b> <c>"ListViewSelection"</c> (see Direct Linking).<br />
	/// Specifies the selection element for an associated listview pickbutton.
	/// </summary>
	public const string ParamListViewSelection = "ListViewSelection";

	/// <summary>
	/// <b>Parameter:</b> <c>"POVSelectionID"</c> (see Direct Linking).<br />
	/// Specifies the selection element ID of a POV button.
	/// </summary>
	public const string ParamPovSelectionId = "POVSelectionID";

	/// <summary>
	/// <b>Parameter:</b> <c>"ListViewSelectionID"</c> (see Direct Linking).<br />
	/// Specifies the selection element ID for an associated listview pickbutton.
	/// </summary>
	public const string ParamListViewSelectionId = "ListViewSelectionID";

	/// <summary>
	/// <b>Parameter:</b> <c>"VariableValue"</c> (see Direct Linking).<br />
	/// Specifies the currency conversion for a variable button.
	/// </summary>
	public const string ParamVariableValue = "VariableValue";

	/// <summary>
	/// <b>Parameter:</b> <c>"ReportVariableValue"</c> (see Direct Linking).<br />
	/// Specifies the currency conversion for a variable button.
	/// </summary>
	public const string ParamReportVariableValue = "ReportVariableValue";

	/// <summary>
	/// <b>Parameter:</b> <c>"input"</c> (see Direct Linking).<br />
	/// Specifies an input value for a variable pickbutton.
	/// </summary>
	public const string ParamInput = "input";


	// MISC ----------------------------------

	/// <summary>
	/// <b>Parameter:</b> <c>"keepSession"</c> (see Direct Linking).<br />
	/// When used, indicates that the OnVision session is maintained after the last viewer is closed.
	/// </summary>
	public const string ParamKeepSession = "keepSession";


	/// <summary>
	/// Ordinary query-string values keyed by parameter name, excluding the grouped picklist and
	/// variable keys; filled by LoadParameters and extended with regional keys by
	/// AddAdditionalParameters.
	/// </summary>
	private Dictionary<string, string> _querystringParameters;
	/// <summary>
	/// Ordinary form values, filtered the same way as the query-string dictionary and consulted
	/// only after it, as a fallback.
	/// </summary>
	private Dictionary<string, string> _formParameters;
	/// <summary>
	/// POV settings paired from either POVName/POVSelection or POVID/POVSelectionID, kept in the
	/// order they occur in the raw text.
	/// </summary>
	private List<ListViewSetting> _povs;
	/// <summary>
	/// List-view settings paired from either ListViewName/ListViewSelection or
	/// ListViewID/ListViewSelectionID, kept in the order they occur.
	/// </summary>
	private List<ListViewSetting> _listViews;
	/// <summary>
	/// Budgeting-variable settings, each made from a VariableName part, the VariableValue part
	/// right after it and an optional input part after that.
	/// </summary>
	private List<VariableSetting> _variables;
	/// <summary>
	/// Report-variable settings, built like the variable list but from ReportVariableName and
	/// ReportVariableValue parts.
	/// </summary>
	private List<VariableSetting> _reportVariables;


	/// <summary>
	/// Immutable name and value pair used for both POV and list-view settings; the value is kept as
	/// it appeared in the raw query and is decoded only when the XML is written.
	/// </summary>
	class ListViewSetting
	{
		private readonly string _name;
		private readonly string _value;

        /// <summary>
        /// Both strings are stored as given, with no check; a null value is turned into an empty
        /// CDATA section when the XML is built.
        /// </summary>
        public ListViewSetting(string name, string value)
		{
			_name = name;
			_value = value;
		}

		public string Name
		{
			get { return _name; }
		}

		public string Value
		{
			get { return _value; }
		}
	}

	/// <summary>
	/// Immutable name, value and input triple for variable and report-variable settings; the input
	/// is "0" unless an input part followed the value.
	/// </summary>
	class VariableSetting
	{
		private readonly string _name;
		private readonly string _value;
		private readonly string _input;

		/// <summary>
		/// The input is written later as its own escaped tag, so it may hold any text; the value is
		/// URL- and HTML-decoded before it is written.
		/// </summary>
		public VariableSetting(string name, string value, string input)
		{
			_name = name;
			_value = value;
			_input = input;
		}

		public string Name
		{
			get { return _name; }
		}

		public string Value
		{
			get { return _value; }
		}

		public string Input
		{
			get { return _input; }
		}
	}

	/// <summary>
	/// Treats only "1" and "true" as on, ignoring case: "TRUE" gives true, while "yes", "0", an
	/// empty string and null all give false, because a null never compares equal to either text.
	/// </summary>
	public static bool IsParameterOn(string parameterValue)
	{
		if (string.Compare(parameterValue, "1", System.StringComparison.OrdinalIgnoreCase) == 0)
			return true;

		if (string.Compare(parameterValue, "true", System.StringComparison.OrdinalIgnoreCase) == 0)
			return true;

		return false;
	}

	/// <summary>
	/// Resets all state and then reloads it from the request, so calling it again for a new request
	/// leaves nothing behind from the earlier one. Query-string values are always processed before
	/// form values.
	/// </summary>
	public void LoadParameters(HttpRequest request)
	{
		// Every list is recreated here; the build methods read these lists without a null check,
		// so they fail if this method has not run first.
		_povs = new List<ListViewSetting>();
		_listViews = new List<ListViewSetting>();
		_variables = new List<VariableSetting>();
		_reportVariables = new List<VariableSetting>();

		// Each dictionary uses the default case-sensitive comparer; the case-insensitive lookup
		// happens later in GetValue.
		_querystringParameters = new Dictionary<string, string>();
		_formParameters = new Dictionary<string, string>();

		System.Collections.Specialized.NameValueCollection querystring = request.QueryString;
		// The grouped settings are read from raw text rather than from the parsed collection
		// because the pairing depends on which part comes right after which, and a name-value
		// collection merges repeated names.
		string completeQuerystring = Util.GetQueryString(request);
		System.Collections.Specialized.NameValueCollection formData = request.Form;
		string completeFormBuffer = Util.FormBufferToString(request);

		// Each source is handled twice: once to collect the ordinary keys and once to pair the
		// grouped settings. Form settings are appended after query-string settings, so they come
		// later in the generated XML.
		TransformIntoDictionary(querystring, _querystringParameters);
		ExtractReportDependentSettings(completeQuerystring);
		TransformIntoDictionary(formData, _formParameters);
		ExtractReportDependentSettings(completeFormBuffer);
	}

	/// <summary>
	/// Add additional parameters to local lookup
	/// </summary>
	public void AddAdditionalParameters(HttpRequest request)
	{
		// Must run after LoadParameters, which creates the dictionary; the lookup would fail on a
		// null dictionary otherwise.
		System.Collections.Specialized.NameValueCollection querystring = request.QueryString;
		// Add regional settings to later be used for the query string
		AddToDictionary(querystring, _querystringParameters);
	}

	/// <summary>
	/// The query string wins over the form: the form is consulted only when the query-string result
	/// is null or empty, so "showTree=" in the query with "showTree=1" in the form returns "1".
	/// Returns null when neither source has the key.
	/// </summary>
	public string GetParameterValue(string key)
	{
		string result = GetValue(_querystringParameters, key);
		// An empty query-string value counts as missing, so it never hides a non-empty form value
		// of the same name.
		if (string.IsNullOrEmpty(result))
			result = GetValue(_formParameters, key);
		return result;
	}

	/// <summary>
	/// This method is intended for building a query string which needs to be appended to a url of a button control.
	/// It takes a list of parameters and builds a query string only of those parameters which are
	/// part of the buttonParameters.
	/// </summary>
	public string GetToolBarButtonControlParametersOnly(List<string> buttonParameters)
	{
		// Query-string entries are emitted before form entries, so a key found in both sources
		// appears twice in the result.
		StringBuilder localQueryString = new StringBuilder(string.Empty);
		foreach (KeyValuePair<string, string> item in _querystringParameters)
		{
			// The key is upper-cased before the check, so the caller's list must hold upper-case
			// names; "SHOWTREE" matches a stored "showTree", while "showTree" in the list never
			// matches. Values are appended exactly as stored.
			if (buttonParameters.Contains(item.Key.ToUpper()))
			{
				localQueryString.Append(item.Key + "=" + item.Value + "&");
			}
		}
		foreach (KeyValuePair<string, string> item in _formParameters)
		{
			if (buttonParameters.Contains(item.Key.ToUpper()))
			{
				localQueryString.Append(item.Key + "=" + item.Value + "&");
			}
		}
		string result = localQueryString.ToString();
		// Every appended pair ends with '&', so this trims that final separator; "a=1&b=2&"
		// becomes "a=1&b=2", and an empty result stays empty.
		if (result.LastIndexOf("&", System.StringComparison.Ordinal) > 0)
			result = result.Substring(0, result.Length - 1);
		return result;
	}

	/// <summary>
	/// Returns the whole query string of report dependent settings in one go
	/// </summary>
	/// <remarks>
	/// Query string has the following format:
	/// <code>&lt;pov_name&gt;#POV__10[Cost Category]&lt;/pov_name&gt;&lt;pov_value&gt;&lt;![CDATA[#ALLVIS]]&gt;&lt;/pov_value&gt;&lt;listview_name&gt;#CostCategory[Cost Category]&lt;/listview_name&gt;&lt;listview_value&gt;&lt;![CDATA[2.0]]&gt;&lt;/listview_value&gt;&lt;variable_name&gt;Exchange rate&lt;/variable_name&gt;&lt;variable_value&gt;&lt;![CDATA[STANDARD]]&gt;&lt;/variable_value&gt;&lt;report_variable_name&gt;Reportvariable&lt;/report_variable_name&gt;&lt;report_variable_value&gt;&lt;![CDATA[ZUSATZ]]&gt;&lt;/report_variable_value&gt;</code></remarks>
	public string BuildCommandQueryForReportDependentSettings()
	{
		// Tags are written in a fixed order: all POV settings, then list views, then variables,
		// then report variables, each group in the order the settings were read.
		StringBuilder result = new StringBuilder(string.Empty);

		BuildLoadCommandQueryHelper(ref result);

		// remove the last '&' from the query string
		string query = result.ToString();
		// Only a single trailing '&' is removed; the generated tags are otherwise returned
		// unchanged, and an empty string is returned when no grouped settings were found.
		if (!string.IsNullOrEmpty(query) && query.LastIndexOf("&", System.StringComparison.Ordinal) == query.Length - 1)
			query = query.Substring(0, query.Length - 1);

		return query;
	}


	/// <summary>
	/// Helper function that searches a data object (NameValueCollection) for report dependent
	/// settings and transfers them into a hash table for further processing.
	/// </summary>
	private void TransformIntoDictionary(System.Collections.Specialized.NameValueCollection data, Dictionary<string, string> dictionary)
	{
		// A missing collection leaves the dictionary untouched rather than failing.
		if (data == null)
			return;

		// A name-value collection merges repeated names into one entry, so each key reaches the
		// Add call below only once per collection.
		for (int i = 0; i < data.Count; i++)
		{
			string key = data.GetKey(i);
			string value = data.Get(i);

			// check if setting is report dependent, other settings
			// are not of interest in this function
			if (key != null && !IsReportDependentSetting(key))
			{
				// Null keys, which come from parts without a name, are skipped above, and every
				// key that starts with a grouped-setting prefix is left for
				// ExtractReportDependentSettings.
				dictionary.Add(key, value);
			}
		}
	}

	/// <summary>
	/// Extracts the report dependent settings from the global query and stores them internally.
	/// </summary>
	/// <remarks>
	/// From the global query a query string according to the following is to be built:
	/// <code>
	///&lt;pov_name&gt;#POV__10[Cost Category]&lt;/pov_name&gt;
	///&lt;pov_value&gt;&lt;![CDATA[#ALLVIS]]&gt;&lt;/pov_value&gt;
	///&lt;listview_name&gt;#CostCategory[Cost Category]&lt;/listview_name&gt;
	///&lt;listview_value&gt;&lt;![CDATA[2.0]]&gt;&lt;/listview_value&gt;
	///&lt;variable_name&gt;Exchange rate&lt;/variable_name&gt;
	///&lt;variable_value&gt;&lt;![CDATA[STANDARD]]&gt;&lt;/variable_value&gt;
	///&lt;report_variable_name&gt;Reportvariable&lt;/report_variable_name&gt;
	///&lt;report_variable_value&gt;&lt;![CDATA[ZUSATZ]]&gt;&lt;/report_variable_value&gt;
	/// </code>
	/// Note the order of the identifiers of POV and ListView among other things.
	/// </remarks>
	private void ExtractReportDependentSettings(string completeQuery)
	{
		// Null or empty text adds nothing, which leaves the lists empty but usable.
		if (string.IsNullOrEmpty(completeQuery))
			return;

		// query is in the form parameter=value&parameter=value
		string[] parts = completeQuery.Split('&');
		// Each part is split on '=' and only the text between the first and second '=' is kept, so
		// a value that itself contains '=' is cut at that point.
		char[] delimiter = new[] { '=' };

		// Only the first part of a group triggers work; a matched partner part is visited again on
		// the next pass but is ignored because it is not a group start.
		for (int i = 0; i < parts.Length; i++)
		{
			// Example: "POVName=Cost&POVSelection=All&reportName=R" yields one POV setting
			// ("Cost", "All"); "reportName=R" is not a group start and is skipped here.
			string @part = parts[i];
			// check if part is one of the identifiers (there are triples)
			if (IsBeginningOfReportDependentSetting(@part))
			{
				// The checks are case-sensitive prefix tests in a fixed order, and the first one
				// that matches decides which kind of setting is built.
				if(@part.StartsWith(ParamPovName))
				{
					// A group start with no following part is an error; the message includes the
					// value of the name part, for example "Cost" for a trailing "POVName=Cost".
					if(i + 1 >= parts.Length)
						throw new ApplicationException(String.Format(Resources.Strings.ErrorDirectLinkInvalidQueryStringException, @part.Split(delimiter)[1]));
					string nextPart = parts[i + 1];
					// The partner must come right after the name; "POVName=A&x=1&POVSelection=B"
					// throws because "x=1" sits between them.
					if(!nextPart.StartsWith(ParamPovSelection))
						throw new ApplicationException(String.Format(Resources.Strings.ErrorDirectLinkInvalidQueryStringException, @part.Split(delimiter)[1]));
					string[] nameParts = @part.Split(delimiter);
					string[] valueParts = nextPart.Split(delimiter);
					// The name and the value stay URL-encoded at this point; BuildQueryHelper
					// decodes the value later when writing the XML.
					ListViewSetting lvs = new ListViewSetting(nameParts[1], valueParts[1]);
                    _povs.Add(lvs);
				}
				else if (@part.StartsWith(ParamListViewName))
				{
					if (i + 1 >= parts.Length)
						throw new ApplicationException(String.Format(Resources.Strings.ErrorDirectLinkInvalidQueryStringException, @part.Split(delimiter)[1]));
					string nextPart = parts[i + 1];
					if (!nextPart.StartsWith(ParamListViewSelection))
						throw new ApplicationException(String.Format(Resources.Strings.ErrorDirectLinkInvalidQueryStringException, @part.Split(delimiter)[1]));
					string[] nameParts = @part.Split(delimiter);
					string[] valueParts = nextPart.Split(delimiter);
					ListViewSetting lvs = new ListViewSetting(nameParts[1], valueParts[1]);
                    _listViews.Add(lvs);
				}
				else if (@part.StartsWith(ParamVariableName))
				{
					// Only the name and value parts are required; the input part that may follow
					// them is optional.
					if (i + 1 >= parts.Length)
						throw new ApplicationException(String.Format(Resources.Strings.ErrorDirectLinkInvalidQueryStringException, @part.Split(delimiter)[1]));

					// look for value
					string nextPart = parts[i + 1];
					if (!nextPart.StartsWith(ParamVariableValue))
						throw new ApplicationException(String.Format(Resources.Strings.ErrorDirectLinkInvalidQueryStringException, @part.Split(delimiter)[1]));

					// look for input value				
					string[] nameParts = @part.Split(delimiter);
					string[] valueParts = nextPart.Split(delimiter);
					// The default input is "0", used when no input part follows the value or the
					// value is the last part.
					string input = "0";
					// Only the part right after the value is checked:
					// "VariableName=Rate&VariableValue=STD&input=1" gives ("Rate", "STD", "1"),
					// while "VariableName=Rate&VariableValue=STD" gives ("Rate", "STD", "0").
					if (i + 2 < parts.Length)
					{
						string nextPart2 = parts[i + 2];
						if (nextPart2.StartsWith(ParamInput))
						{
							string[] inputParts = nextPart2.Split(delimiter);
							input = inputParts[1];
						}
					}
                    // Unlike the name and value, an input found after a matched value is never
                    // checked again as a group start, because it does not begin with one of the
                    // start prefixes.
                    VariableSetting vs = new VariableSetting(nameParts[1], valueParts[1], input);
                    _variables.Add(vs);
				}
				else if (@part.StartsWith(ParamReportVariableName))
				{
					// ReportVariableName is checked after VariableName, but that causes no
					// overlap, because a "ReportVariableName=" part does not start with
					// "VariableName".
					if (i + 1 >= parts.Length)
						throw new ApplicationException(String.Format(Resources.Strings.ErrorDirectLinkInvalidQueryStringException, @part.Split(delimiter)[1]));

					// look for value
					string nextPart = parts[i + 1];
					if (!nextPart.StartsWith(ParamReportVariableValue))
						throw new ApplicationException(String.Format(Resources.Strings.ErrorDirectLinkInvalidQueryStringException, @part.Split(delimiter)[1]));

					// look for input value				
					string[] nameParts = @part.Split(delimiter);
					string[] valueParts = nextPart.Split(delimiter);
					string input = "0";
					if (i + 2 < parts.Length)
					{
						string nextPart2 = parts[i + 2];
						if (nextPart2.StartsWith(ParamInput))
						{
							string[] inputParts = nextPart2.Split(delimiter);
							input = inputParts[1];
						}
					}
                    // Report variables use the same optional input rule as budgeting variables,
                    // with "0" as the default.
                    VariableSetting vs = new VariableSetting(nameParts[1], valueParts[1], input);
                    _reportVariables.Add(vs);
				}
				else if (@part.StartsWith(ParamPovId))
				{
					// ID-based POV groups are paired with POVSelectionID and added to the same
					// list as name-based POV groups, so both forms come out as pov_name and
					// pov_value tags.
					if (i + 1 >= parts.Length)
						throw new ApplicationException(String.Format(Resources.Strings.ErrorDirectLinkInvalidQueryStringException, @part.Split(delimiter)[1]));
					string nextPart = parts[i + 1];
					if (!nextPart.StartsWith(ParamPovSelectionId))
						throw new ApplicationException(String.Format(Resources.Strings.ErrorDirectLinkInvalidQueryStringException, @part.Split(delimiter)[1]));
					string[] nameParts = @part.Split(delimiter);
					string[] valueParts = nextPart.Split(delimiter);
					// The ID and the selection ID are stored the same way as a name and a
					// selection; nothing marks which form was used.
					ListViewSetting lvs = new ListViewSetting(nameParts[1], valueParts[1]);
                    _povs.Add(lvs);
				}
				else if (@part.StartsWith(ParamListViewId))
				{
					// ID-based list-view groups are paired with ListViewSelectionID and added to
					// the list-view list next to the name-based ones.
					if (i + 1 >= parts.Length)
						throw new ApplicationException(String.Format(Resources.Strings.ErrorDirectLinkInvalidQueryStringException, @part.Split(delimiter)[1]));
					string nextPart = parts[i + 1];
					if (!nextPart.StartsWith(ParamListViewSelectionId))
						throw new ApplicationException(String.Format(Resources.Strings.ErrorDirectLinkInvalidQueryStringException, @part.Split(delimiter)[1]));
					string[] nameParts = @part.Split(delimiter);
					string[] valueParts = nextPart.Split(delimiter);
					// Any part whose name does not start with one of the six group prefixes falls
					// through every branch and is ignored.
					ListViewSetting lvs = new ListViewSetting(nameParts[1], valueParts[1]);
                    _listViews.Add(lvs);
				}
			}
		}
	}

	/// <summary>
	/// Helper method to check if genral key is a report dependent setting.
	/// </summary>
	private bool IsReportDependentSetting(string key)
	{
		// Matches by case-sensitive prefix, so a key such as "inputMode" or "POVNameX" is also
		// kept out of the ordinary dictionaries.
		if (key.StartsWith(ParamPovName)) return true;
		if (key.StartsWith(ParamListViewName)) return true;
		if (key.StartsWith(ParamVariableName)) return true;
		if (key.StartsWith(ParamReportVariableName)) return true;
		if (key.StartsWith(ParamPovId)) return true;
		if (key.StartsWith(ParamListViewId)) return true;
		if (key.StartsWith(ParamPovSelection)) return true;
		if (key.StartsWith(ParamListViewSelection)) return true;
		if (key.StartsWith(ParamPovSelectionId)) return true;
		if (key.StartsWith(ParamListViewSelectionId)) return true;
		if (key.StartsWith(ParamVariableValue)) return true;
		if (key.StartsWith(ParamReportVariableValue)) return true;
		if (key.StartsWith(ParamInput)) return true;
		return false;
	}

	private bool IsBeginningOfReportDependentSetting(string key)
	{
		// Lists only the first key of each group; the selection, value and input keys are accepted
		// only directly after one of these.
		if (key.StartsWith(ParamPovName)) return true;
		if (key.StartsWith(ParamListViewName)) return true;
		if (key.StartsWith(ParamVariableName)) return true;
		if (key.StartsWith(ParamReportVariableName)) return true;
		if (key.StartsWith(ParamPovId)) return true;
		if (key.StartsWith(ParamListViewId)) return true;
		return false;
	}


	/// <summary>
	/// Helper function that searches a data object (NameValueCollection) for
	/// regional settings and transfers them into a hash table for further processing.
	/// </summary>
	private void AddToDictionary(System.Collections.Specialized.NameValueCollection data, Dictionary<string, string> dictionary)
	{
		// Unlike TransformIntoDictionary, this method only adds keys and never replaces values
		// already present.
		if (data == null)
			return;

		for (int i = 0; i < data.Count; i++)
		{
			string key = data.GetKey(i);
			string value = data.Get(i);

			// check if setting is a regional setting, do not update
			// settings that are already present, settings from the
			// querystring take precedence
			if (key != null && IsRegionalSettingsDependentSetting(key) && !dictionary.ContainsKey(key))
			{
				// Only regional keys that are not already present are added, so the value stored
				// earlier from the query string stays in effect. A key such as "HNA" or "HDA"
				// counts as regional because it starts with "HN" or "HD".
				dictionary.Add(key, value);
			}
		}
	}

	private bool IsRegionalSettingsDependentSetting(string key)
	{
		// Prefix tests: any key that starts with "CL", "HL", "HC", "HD", "HN" or "HT" passes,
		// including longer names such as "CLX".
		if (key.StartsWith(ParamClientLanguage)) return true;
		if (key.StartsWith(ParamHarray)) return true;
		if (key.StartsWith(ParamHcurrency)) return true;
		if (key.StartsWith(ParamHdate)) return true;
		if (key.StartsWith(ParamHnumber)) return true;
		if (key.StartsWith(ParamHtimeshift)) return true;
		return false;
	}

	/// <summary>
	/// Tries an exact key first and then a case-insensitive scan, so a lookup for "showtree" finds
	/// a stored "showTree". When two stored keys differ only in case, the scan returns whichever
	/// one the dictionary enumerates first.
	/// </summary>
	private string GetValue(Dictionary<string, string> dictionary, string key)
	{
		string result;
		// An exact match returns directly and skips the scan.
		if (dictionary.ContainsKey(key))
		{
			if (dictionary.TryGetValue(key, out result))
				return result;
		}
		else
		{
			// Both strings are lower-cased and then compared ordinally; each call walks the whole
			// dictionary when the key is not found.
			foreach (KeyValuePair<string, string> item in dictionary)
			{
				if (string.CompareOrdinal(key.ToLower(), item.Key.ToLower()) == 0)
					return item.Value;
			}
		}
		// Null signals a missing key; GetParameterValue treats this the same as an empty value.
		return null;
	}

	private void BuildLoadCommandQueryHelper(ref StringBuilder buffer)
	{
		// The argument order fixes the order of the tag groups in the generated XML.
		BuildQueryHelper(ref buffer, _povs, "pov_name", "pov_value");
		BuildQueryHelper(ref buffer, _listViews, "listview_name", "listview_value");
		BuildQueryHelper(ref buffer, _variables, "variable_name", "variable_value");
		BuildQueryHelper(ref buffer, _reportVariables, "report_variable_name", "report_variable_value");
	}

	private void BuildQueryHelper(ref StringBuilder buffer, List<ListViewSetting> list, string tagName, string tagValue)
	{
		// An empty list writes nothing, so no empty tag pairs appear.
		if (list.Count == 0) return;

		string name, value;

		foreach (ListViewSetting item in list)
		{
			// Needs HttpContext.Current, so it works only while a request is being handled. The
			// value is URL-decoded and then HTML-decoded: "A%26amp%3BB" becomes "A&amp;B" and then
			// "A&B", written as "<![CDATA[A&B]]>".
			name = item.Name;
			// querystring will be resolved again, so assumedly unresolved values are needed here
			value = HttpContext.Current.Server.UrlDecode(item.Value);
			// The name is escaped as XML text but is not URL-decoded, unlike the value.
			WriteParameterTag(ref buffer, tagName, EscapeXmlText(name));
			// The value goes into CDATA, so characters such as '<' and '&' need no entity escaping
			// there.
			WriteParameterTag(ref buffer, tagValue, WrapInCData(HttpContext.Current.Server.HtmlDecode(value)));
		}
	}

	private void BuildQueryHelper(ref StringBuilder buffer, List<VariableSetting> list, string tagName, string tagValue)
	{
		if (list.Count == 0) return;

		string name, value, input;

		foreach (VariableSetting item in list)
		{
			name = item.Name;
			// The value is decoded the same way as in the list-view overload.
			value = HttpContext.Current.Server.UrlDecode(item.Value);
			input = item.Input;
			WriteParameterTag(ref buffer, tagName, EscapeXmlText(name));
			WriteParameterTag(ref buffer, tagValue, WrapInCData(HttpContext.Current.Server.HtmlDecode(value)));
			// After each name and value pair comes an input tag, named by the ParamInput constant
			// "input", holding the stored input or its default "0".
			WriteParameterTag(ref buffer, ParamInput, EscapeXmlText(input));
		}
	}

	private static string EscapeXmlText(string value)
	{
		// Null becomes an empty string; SecurityElement.Escape then replaces '<', '>', '"', '''
		// and '&' with XML entities.
		return System.Security.SecurityElement.Escape(value ?? string.Empty);
	}

	private static string WrapInCData(string value)
	{
		// A "]]>" inside the value would end the section early, so it is split across two CDATA
		// sections: "x]]>y" becomes "<![CDATA[x]]]]><![CDATA[>y]]>", which reads back as "x]]>y".
		// Null gives an empty section.
		return "<![CDATA[" + (value ?? string.Empty).Replace("]]>", "]]]]><![CDATA[>") + "]]>";
	}


	/// <summary>
	/// Writes the value as given between an opening and a closing tag; the callers are responsible
	/// for any escaping.
	/// </summary>
	private void WriteParameterTag(ref StringBuilder buffer, string tag, string value)
	{
		buffer.Append("<");
		buffer.Append(tag);
		buffer.Append(">");
		buffer.Append(value);
		buffer.Append("</");
		buffer.Append(tag);
		buffer.Append(">");
	}
}
}
#endregion DirectLink



#region CosRoot

/// <summary>
/// Simplified log in response information which is needed to land in the WebViewer
/// while using a singlesignon methodology.
/// </summary>
public class CosRoot
{
	/// <summary>
	/// Built from the login result's SSO settings; the getters below return these objects directly,
	/// so callers share the same instances.
	/// </summary>
	private CosSsoSettings m_refCosSsoSetting;
	private string m_strCosTicket = "";
	private bool m_blnUserCanChangePassword = true;
	private List<CosProject> m_refCosProjects = new List<CosProject>();

	/// <summary>
	/// Using the data returned from a Login command, convert
	/// that information into a simple format to be used to display
	/// reports in the WebViewer.
	/// </summary>
	public CosRoot(AlnoLix.Tree.Root root)
	{
		// The login root must have SsoManagement with an SsoSetting; the ticket and the
		// password-change right are copied once, here.
		m_refCosSsoSetting = new CosSsoSettings(root.SsoManagement.SsoSetting);
		m_strCosTicket = root.Ticket;
		m_blnUserCanChangePassword = root.SsoManagement.HasEditPasswordRight();

		// Each project becomes a CosProject with its languages and only the report catalogs whose
		// type is ApplicationStudio; a project that has none still appears, with an empty catalog
		// list.
		foreach (Project refProject in root.Projects)
		{
			List<CosProjectLanguage> refLanguages = GetProjectLanguages(refProject.ProjectLanguages);
			CosProject refCosProject = new CosProject(refProject.Name, refProject.ID, refLanguages);

			foreach (AlnoLix.Tree.Reporting refReporting in refProject.Reportings)
			{
				// Every other reporting type is left out, so GetCosReportCatalogs never returns
				// catalogs of those types.
				if (refReporting.TypeEnum == EReportingType.ApplicationStudio)
				{
					refCosProject.CosReportCatalogs.Add(
						new CosReportCatalog(refReporting));
				}
			}
			// Catalogs are sorted through CosReportCatalog.CompareTo, that is, by name ignoring
			// case.
			refCosProject.CosReportCatalogs.Sort();
			m_refCosProjects.Add(refCosProject);
		}
		// Projects are sorted after all of them have been built, using CosProject's own
		// comparison.
		m_refCosProjects.Sort();
	}

	/// <summary>
	/// Copies each language's culture, description, ID and name into a new object, keeping the
	/// source order; an empty source gives an empty list.
	/// </summary>
	private List<CosProjectLanguage> GetProjectLanguages(AlnoLix.Tree.ProjectLanguages projectLanguages)
	{
		List<CosProjectLanguage> languages = new List<CosProjectLanguage>();

		foreach (AlnoLix.Tree.ProjectLanguage language in projectLanguages)
		{
			CosProjectLanguage cosLanguage = new CosProjectLanguage()
			{
				Culture = language.Culture,
				Description = language.Description,
				ID = language.ID,
				Name = language.Name
			};
			languages.Add(cosLanguage);
		}
		return languages;
	}

	/// <summary>
	/// Uses a projectID as a key to find the list of report catalogs associated
	/// to a particular project.
	/// </summary>
	public CosProject GetProjectByID(string guid)
	{
		// A linear search that returns the first project whose Guid text matches the given string
		// ignoring case, or null when none matches.
		foreach (CosProject project in m_refCosProjects)
		{
			if (String.Compare(project.Guid.ToString(), guid, true) == 0)
			{
				return project;
			}
		}
		return null;
	}


	/// <summary>
	/// List of available projects.
	/// </summary>
	public List<CosProject> CosProjects
	{
		get { return m_refCosProjects; }
	}


	/// <summary>
	/// Find an individual list of report catalogs associated with a particular
	/// project using the project id as a key.
	/// </summary>
	public List<CosReportCatalog> GetCosReportCatalogs(string projectID)
	{
		// Uses the same case-insensitive Guid text match as GetProjectByID but returns that
		// project's live catalog list; null means the project was not found, while an empty list
		// means it has no ApplicationStudio catalogs.
		foreach (CosProject project in m_refCosProjects)
		{
			if (String.Compare(project.Guid.ToString(), projectID, true) == 0)
			{
				return project.CosReportCatalogs;
			}
		}
		return null;
	}


	/// <summary>
	/// Gets the ticket used to be associated with your session id in
	/// order to allow a single sign on with projectguid and catalogguid parameters
	/// to be passed in order to land immediately in a project and report.
	/// </summary>
	public string CosTicket
	{
		get { return m_strCosTicket; }
	}



	/// <summary>
	/// Determines if the user has the permissions to change a password.
	/// 
	/// Uses the same rights setup as in the enterprise version.
	/// </summary>
	public bool CosUserCanChangePasswordPermission
	{
		get { return m_blnUserCanChangePassword; }
	}

	/// <summary>
	/// Provides a settings object describing various elements
	/// about the user's SSO information
	/// </summary>
	public CosSsoSettings SsoSettings
	{
		get { return m_refCosSsoSetting; }
	}
}

#endregion


#region CosReportCatalog

/// <summary>
/// Ordered by name ignoring case, so sorting a list of catalogs gives an alphabetical order that
/// does not depend on letter case.
/// </summary>
public class CosReportCatalog : IComparable<CosReportCatalog>
{
	private string m_strName;
	private Guid m_guidID;
	private bool _canAdministerSchedules;
	private bool _canCreateSchedules;
	private AlnoLix.Tree.EReportingType m_typeEnum;

	/// <summary>
	/// Both schedule permissions are read once, here; later changes on the reporting object do not
	/// reach these flags.
	/// </summary>
	public CosReportCatalog(Reporting reporting)
	{
		m_strName = reporting.Name;
		m_guidID = reporting.ID;
		m_typeEnum = reporting.TypeEnum;
		// Any failure while reading a permission is turned into false for that permission alone,
		// so one failed check does not block building the catalog.
		try
		{
			_canAdministerSchedules = reporting.GetInheritedPermission(PermissionID.ReportCatalogPermission.AdministerSchedules);
		}
		catch (System.Threading.ThreadAbortException)
		{
			// should not be catched
		}
		catch (System.Exception)
		{
			// A ThreadAbortException is caught by the empty handler above it instead, and the
			// runtime raises it again at the end of that handler, so it still ends the thread.
			_canAdministerSchedules = false;
		}
		try
		{
			_canCreateSchedules = reporting.GetInheritedPermission(PermissionID.ReportCatalogPermission.CreateSchedule);
		}
		catch (System.Threading.ThreadAbortException)
		{
			// should not be catched
		}
		catch (System.Exception)
		{
			_canCreateSchedules = false;
		}
	}

	public string Name
	{
		get { return m_strName; }
	}

	public Guid ID
	{
		get { return m_guidID; }
	}

	public EReportingType TypeEnum
	{
		get { return m_typeEnum; }
	}

	/// <summary>
	/// Compares names ignoring case; two catalogs whose names differ only in case compare as equal.
	/// </summary>
	public int CompareTo(CosReportCatalog other)
	{
		return String.Compare(m_strName, other.Name, true);
	}

	public bool CanAdministerSchedules
	{
		get { return _canAdministerSchedules; }
	}

	public bool CanCreateSchedule
	{
		get { return _canCreateSchedules; }
	}
}
#endregion

namespace EvroLix.WebServices.Commands
{
	#region PickListSelectElementByNameCommand
	/// <summary>
	/// Command that selects a picklist element by its button name and element name; the command ID
	/// set in the constructor names the operation.
	/// </summary>
	public class PickListSelectElementByNameCommand : PickListCommand
	{
        private readonly string m_strButtonName = string.Empty;
		private readonly string m_strElementName = string.Empty;

        public PickListSelectElementByNameCommand(string buttonName, string elementName)
        {
			m_strButtonName = buttonName;
			// '&' is replaced first so the entities added by the later replacements are not
			// escaped a second time: 'A&B<C' becomes 'A&amp;B&lt;C'. The button name is stored
			// without any escaping.
			m_strElementName = elementName.
				Replace("&", "&amp;").
				Replace("<", "&lt;").
				Replace(">", "&gt;").
				Replace("\"", "&quot;");
			m_sCommandId = "PickListSelectElementByName";
        }

        /// <summary>
        /// The base class's children are written first, and then the button and element tags are
        /// appended in that order.
        /// </summary>
        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
			base.OnWriteParametersNodeChildren(ref buffer);
			buffer.Append("<button_name>");
			buffer.Append(m_strButtonName);
            buffer.Append("</button_name>");
			buffer.Append("<element_name>");
			buffer.Append(m_strElementName);
            buffer.Append("</element_name>");
        }

		/// <summary>
		/// A failure is not thrown to the caller: the exception is added to Result, the output
		/// stays empty, and the returned Status carries the outcome.
		/// </summary>
		public CommandStatus Execute(out string result)
		{
			result = string.Empty;
			try
			{
				string res = String.Empty;
				base.Execute(out res);
				result = res;
			}
			catch (Exception ex)
			{
				Result.AddError(ex);
			}
			return Status;
		}
    }
    #endregion PickListSelectElementByNameCommand

    
    #region PickListCollapseElementByNameCommand
    /// <summary>
    /// Works the same way as the select command, except that it collapses the named element; the
    /// two commands differ only in their command ID.
    /// </summary>
    public class PickListCollapseElementByNameCommand : PickListCommand
    {
        private readonly string m_strButtonName = string.Empty;
        private readonly string m_strElementName = string.Empty;

        public PickListCollapseElementByNameCommand(string buttonName, string elementName)
        {
            m_strButtonName = buttonName;
            // Uses the same escaping order as the select command, with '&' first so entities are
            // not escaped twice.
            m_strElementName = elementName.
                Replace("&", "&amp;").
                Replace("<", "&lt;").
                Replace(">", "&gt;").
                Replace("\"", "&quot;");
            m_sCommandId = "PickListCollapseElementByName";
        }

        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            base.OnWriteParametersNodeChildren(ref buffer);
            buffer.Append("<button_name>");
            buffer.Append(m_strButtonName);
            buffer.Append("</button_name>");
            buffer.Append("<element_name>");
            buffer.Append(m_strElementName);
            buffer.Append("</element_name>");
        }

        /// <summary>
        /// Exceptions are recorded in Result instead of being thrown; the caller should check the
        /// returned Status before trusting the output.
        /// </summary>
        public CommandStatus Execute(out string result)
        {
            result = string.Empty;
            try
            {
                string res = String.Empty;
                base.Execute(out res);
                result = res;
            }
            catch (Exception ex)
            {
                Result.AddError(ex);
            }
            return Status;
        }
    }
    #endregion PickListCollapseElementByNameCommand



    #region LoginCommand
	/// <summary>
	/// Login command that authenticates with a ticket and opens the given project and report
	/// catalog by their GUIDs.
	/// </summary>
	public class LoginWithTicketCommand : Command
	{
		private readonly string m_sProjectGuid = "";
        private readonly string m_sReportCatalogGuid = "";
		private readonly string m_sTicket = "";

		public LoginWithTicketCommand(string ticket, string projectGuid, string reportCatalogGuid)
		{
			// It uses the same "Login" command ID as a password login; the ticket tag written
			// below is what sets the two apart.
			m_sCommandId = "Login";
			m_sTicket = ticket;
            m_sProjectGuid = projectGuid;
			m_sReportCatalogGuid = reportCatalogGuid;
		}

		/// <summary>
		/// The password, auth-system and domain tags are always written empty and impersonation is
		/// always 0; the GUIDs and the ticket are written exactly as given, without escaping.
		/// </summary>
		protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
		{
			base.OnWriteParametersNodeChildren(ref buffer);
			buffer.Append("<LoginImpersonate>0</LoginImpersonate>");
			buffer.Append("<password></password>");
			buffer.Append("<ProjectGUID>");
            buffer.Append(m_sProjectGuid);
			buffer.Append("</ProjectGUID>");
			buffer.Append("<ReportCatalogGUID>");
            buffer.Append(m_sReportCatalogGuid);
			buffer.Append("</ReportCatalogGUID>");
            buffer.Append("<AuthSysGuid></AuthSysGuid>");
			buffer.Append("<domain></domain>");
			buffer.Append("<Ticket>");
			buffer.Append(m_sTicket);
			buffer.Append("</Ticket>");
		}
	}
	#endregion LoginCommand

	#region FinishJumpCommand
	/// <summary>
	/// Command with a button name and an index that depends on an instance; the index is passed as
	/// a string and written out as given.
	/// </summary>
	public class FinishJumpCommand : InstanceDependantCommand
	{
		private readonly string m_sButtonName = string.Empty;
		private readonly string m_sIndex = string.Empty;

		public FinishJumpCommand(string buttonName, string index)
		{
			m_sCommandId = "FinishJump";
			m_sButtonName = buttonName;
			m_sIndex = index;
		}

		/// <summary>
		/// The base children come first, then button_name, then index, with no escaping of either
		/// value.
		/// </summary>
		protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
		{
			base.OnWriteParametersNodeChildren(ref buffer);
			buffer.Append("<button_name>");
			buffer.Append(m_sButtonName);
			buffer.Append("</button_name>");
			buffer.Append("<index>");
			buffer.Append(m_sIndex);
			buffer.Append("</index>");
		}
	}
	#endregion
}

namespace EvroLix.WebServices.Application.Classes.Commands
{
    #region FilterReportsCommand
    /// <summary>
    /// Command that sends a serialized report filter and reads back the matching report metadata.
    /// </summary>
    public class FilterReportsCommand : EvroLix.WebServices.Commands.Command
    {
        private WSDataProvider.Reports.ReportFilter m_reportFilter;

        /// <summary>
        /// The filter is kept by reference and serialized only when the parameters are written, so
        /// changes made to it before execution are included.
        /// </summary>
        public FilterReportsCommand(WSDataProvider.Reports.ReportFilter reportFilter)
        {
            m_sCommandId = "FilterReports";
            m_sDescription = "Filters a list of reports below a certain folder.";
            m_reportFilter = reportFilter;
        }

        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            base.OnWriteParametersNodeChildren(ref buffer);

            buffer.Append("<Filter>");
            // The filter's own Save output is placed inside the Filter tag without further
            // escaping.
            buffer.Append(m_reportFilter.Save());
            buffer.Append("</Filter>");
        }

        /// <summary>
        /// On success the command's result text is loaded as ReportMetadatas; if running or loading
        /// fails, the error is added to Result and reports stays null.
        /// </summary>
        public EvroLix.WebServices.Commands.CommandStatus Execute(out WSDataProvider.Reports.ReportMetadatas reports)
        {
            reports = null;

            try
            {
                string strResult = String.Empty;
                base.Execute(out strResult);

                // Loading happens only after the base Execute call returns, so a failure inside
                // that call skips it.
                reports = WSDataProvider.XmlObject.Load<WSDataProvider.Reports.ReportMetadatas>(strResult);
            }
            catch (Exception ex)
            {
                Result.AddError(ex);
            }
            return Status;
        }
    }
    #endregion FilterReportsCommand
}
