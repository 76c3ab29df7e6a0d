/*
 * Hosts an application inside an iframe on a SharePoint page and wires it to the page through
 * client script and partial postbacks. In design or edit mode it only shows a localized notice.
 * Otherwise it builds one conditional UpdatePanel holding an inline script, a hidden field and
 * button per registered message type, and hidden inputs for the logical id, help URL and app flag.
 * Registrations through RegisterMessageDataType have to happen before CreateChildControls, because
 * AddMessageTypePanels reads impls only then. On postback, GetObjectForType turns a type's
 * hidden-field JSON into an object, and MessageTypeButton_Click refreshes the UpdatePanels named
 * in a shared hidden field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Runtime.Serialization.Json;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.WebPartPages;
using Dorveren.CompanyOn.Core;
using Dorveren.CompanyOn.Core.Impl;
using Dorveren.CompanyOn.Core.Impl.Common;

namespace Dorveren.CompanyOn.WebParts
{
	[ToolboxItem(false)]
	public class ApplicationContainerWebPart : WebPart
	{
		private string appUrl = "N/A";
		private string appName = "dorverenApp";
		private string appUrlContext = string.Empty;
		private string deploymentLogicalId = string.Empty;
		/// <summary>
		/// Computed once per instance and appended as a query value to both icon URLs.
		/// </summary>
		private string resourceVersion = Utilities.GetResourceUniqueKey();
		/// <summary>
		/// Maps a message type name to the .NET type its JSON is read into; each key also prefixes
		/// the control IDs built in AddMessageTypePanels, so it has to be usable inside a control
		/// ID.
		/// </summary>
		private Dictionary<string, Type> impls = new Dictionary<string, Type>();
		private string catalogIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_placeholderB_20x20.png";
		private string titleIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_placeholderB_20x20.png";
		/// <summary>
		/// Stays null until AddApplicationFrame runs, so in edit mode, or when the frame fails
		/// before creating it, GetObjectForType skips the JSON and the click handler does nothing.
		/// </summary>
		private UpdatePanel parentPanel;


		public override string CatalogIconImageUrl
		{
			get
			{
				// The getter adds the suffix but the setter stores the raw value, so a value read
				// and written back carries the suffix twice.
				return catalogIconImageUrl + "?resourceVersion=" + resourceVersion;
			}

			set
			{
				catalogIconImageUrl = value;
			}
		}

		public override string TitleIconImageUrl
		{
			get
			{
				return titleIconImageUrl + "?resourceVersion=" + resourceVersion;
			}

			set
			{
				titleIconImageUrl = value;
			}
		}

		/// <summary>
		/// Keeps "N/A" unless GetIframeUrl finds a non-empty drillback or home URL, in which case
		/// that default ends up in the iframe URL.
		/// </summary>
		public string AppUrl
		{
			get
			{
				return appUrl;
			}
			set
			{
				appUrl = value;
			}
		}

		public string AppName
		{
			get
			{
				return appName;
			}
			set
			{
				appName = value;
			}
		}

		public string AppUrlContext
		{
			get
			{
				return appUrlContext;
			}
			set
			{
				appUrlContext = value;
			}
		}

		
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			try
			{
				// A failure here is logged and swallowed so the part still renders with its
				// current title and description.
				this.Title = WebPartUtilities.GetLocalizedOrPersonalizedString(this.Title, "$Resources:WebParts_ApplicationContainer_Title");
				this.Description = WebPartUtilities.GetLocalizedOrPersonalizedString(this.Description, "$Resources:WebParts_ApplicationContainer_Description");
				HelpMode = WebPartHelpMode.Modal;
			}
			catch (Exception ex)
			{
				Logger.LogToOperations(ex, "Error accessing resources for CurrencyConverter Webpart", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
			}

			// Set again after the try block so the modal help mode holds even when localization
			// throws before the first assignment.
			HelpMode = WebPartHelpMode.Modal;
		}
		
		protected object GetInstanceOfType(Type type)
		{
			// The type needs a public parameterless constructor; otherwise GetConstructor returns
			// null and the Invoke call fails.
			ConstructorInfo constructor = type.GetConstructor(new Type[0]);
			object instance = constructor.Invoke(new object[] { });
			return instance;
		}

		protected Type GetTypeFromName(string typeName)
		{
			// The dictionary indexer throws KeyNotFoundException for a name that was never
			// registered.
			Type type = impls[typeName];
			return type;
		}

		protected override void CreateChildControls()
		{
			try
			{
				SPWebPartManager webPartManager = (SPWebPartManager)WebPartManager.GetCurrentWebPartManager(this.Page);
				WebPartDisplayMode mode = webPartManager.DisplayMode;
				// In design or edit mode the iframe is not built and parentPanel stays null.
				if (mode == WebPartManager.DesignDisplayMode || mode == WebPartManager.EditDisplayMode)
				{
					this.Controls.Clear();
					HtmlGenericControl controlE = new HtmlGenericControl("div");
					controlE.InnerHtml = Utilities.GetLocalizedStringWithDefault("$Resources:Shell_WebParts_Page_In_EditMode", "Dorveren.CompanyOn", "This page is in edit mode, and this content is unavailable while the page is in this state.");
					this.Controls.Add(controlE);
				}
				else
				{
					AddApplicationFrame();
				}

			}
			catch (CompanyOnException e)
			{
				Logger.LogToOperations(e, 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory); 
				HandleError(Utilities.GetLocalizedString("$Resources:Shell_Application_Container_Generic_Error", Constants.CompanyOnResourceFile, HttpUtility.HtmlEncode(e.LocalizedMessage)));
			}

			catch (Exception ex)
			{
				Logger.LogToOperations(ex, 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
				HandleError(Utilities.GetLocalizedString("$Resources:Shell_Application_Container_Generic_Error", Constants.CompanyOnResourceFile, HttpUtility.HtmlEncode(ex.Message)));
				
			}

		}

		protected void RegisterMessageDataType(string messageType, Type messageHandlerType)
		{
			if (impls == null)
			{
				throw new InvalidOperationException("Application container not initialized properly");
			}
			// Rejects an empty name or null type; a name registered twice makes Dictionary.Add
			// throw ArgumentException.
			if (string.IsNullOrEmpty(messageType) || messageHandlerType == null)
			{
				throw new ArgumentNullException("both messageType and messageHandlerType are required!");
			}

			Logger.TraceToDeveloper("registering " + messageHandlerType + " for type " + messageType, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
			impls.Add(messageType, messageHandlerType);
		}

		protected object GetObjectForType(string typeName)
		{
			Type type = GetTypeFromName(typeName);
			object instance = null;
			if (parentPanel != null)
			{
				// Uses the server IDs built in AddMessageTypePanels: for "Order" these are
				// "OrderUpdatePanel" and "OrdermessageJson". A missing control makes the cast
				// yield null and the next member access throw.
				UpdatePanel updatePanel = (UpdatePanel)parentPanel.FindControl(typeName + "UpdatePanel");
				HiddenField hidden = (HiddenField)updatePanel.FindControl(typeName + "messageJson");
				string messageJson = hidden.Value;
				Logger.TraceToDeveloper("messageJson =  " + messageJson, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);

				if (!string.IsNullOrEmpty(messageJson))
				{
					DataContractJsonSerializer serializer = new DataContractJsonSerializer(type);
					// The string is encoded as UTF-16, and the serializer's JSON reader detects
					// that encoding from the bytes.
					MemoryStream stream = new MemoryStream(Encoding.Unicode.GetBytes(messageJson));
					instance = serializer.ReadObject(stream);
					Logger.TraceToDeveloper("converted object from json =  " + instance, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
					stream.Close();
				}
			}
			// With no panel or an empty payload the caller still gets a new default instance from
			// the parameterless constructor.
			if (instance == null)
			{
				instance = GetInstanceOfType(type);
			}
			return instance;
		}

		protected void MessageTypeButton_Click(object sender, EventArgs e)
		{
			if (parentPanel != null)
			{
				// The field's value is a comma-separated list of client IDs, for example "a,,b":
				// the empty entry is skipped and "a" and "b" are each searched for across the
				// whole page.
				Control panelsToRefresh = parentPanel.FindControl("companyonPanlesToRefresh");
				string pToreFresh = ((HiddenField)panelsToRefresh).Value;
				Logger.TraceToDeveloper("panelsToRefresh = " + pToreFresh, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);

				string panelNames = pToreFresh;
				String[] parr = panelNames.Split(',');
				foreach (string name in parr)
				{
					if (!string.IsNullOrEmpty(name))
					{
						Control control = FindControlRecursiveByClientId(Page, name);
						Logger.TraceToDeveloper("FOUND CONTROL  = " + (control == null ? "NULL" : control.ID), 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
						// Only UpdatePanels are refreshed; a missing control or any other control
						// type is just traced.
						if (control is UpdatePanel)
						{
							Logger.TraceToDeveloper("Updating update Panel " + control.ID, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
							UpdatePanel updatePanel = control as UpdatePanel;
							updatePanel.Update();
						}
						else
						{
							Logger.TraceToDeveloper("Control with ID " + (control == null ? "NULL" : control.ID) + " is not an UpdatePanel. Ignoring...", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);

						}
					}
				}
			}

		}


		/// <summary>
		/// Override point for subclasses; GetIframeUrl calls it after the logical id and companion
		/// parameters are added and before the time zone.
		/// </summary>
		protected virtual string AppendCustomParameters(string applicationUrl)
		{
			return applicationUrl;
		}


		private void HandleError(string message)
		{
			// Clearing first leaves the error div as the only child, dropping anything built
			// before the failure.
			this.Controls.Clear();
			HtmlGenericControl generatedDiv = new HtmlGenericControl("div");
			generatedDiv.Attributes["class"] = "companyon-error";
			generatedDiv.InnerHtml = message;
			this.Controls.Add(generatedDiv);
		}

		
		protected virtual string GetAppUrl()
		{
			SPWeb web = SPContext.Current.Web;
			string webId = web.ID.ToString();
			// The "{{{0}}}" format wraps the web ID in braces, so "1b2c...-..." becomes
			// "{1b2c...-...}", the same key AddApplicationFrame passes.
			return ApplicationDrillbackUtil.GetApplicationHomeURL(string.Format("{{{0}}}", webId));
		}

		private void AddApplicationFrame()
		{
			SPContext context = SPContext.Current;
			string webId = context.Web.ID.ToString();
			Logger.TraceToDeveloper("trying to render application frame for site " + webId, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);

			ApplicationInfo appInfo = ApplicationDrillbackUtil.GetApplicationInfo(string.Format("{{{0}}}", webId));

			deploymentLogicalId = appInfo.LogicalId;
			AppUrlContext = appInfo.AppContext;
			string contextSensitiveHelpURL = string.Empty;

			try
			{
				// A help URL failure is only logged; the hidden input is then rendered with an
				// empty value.
				contextSensitiveHelpURL = ApplicationDrillbackUtil.GetApplicationContextSensitiveHelpURL(string.Format("{{{0}}}", webId));
			}

			catch (CompanyOnException ex)
			{
				Logger.LogToOperations(ex, 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
			}

			bool isSharepointApp = appInfo.IsSharepointApp;
			Logger.TraceToDeveloper("App info - " + appInfo, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
			Logger.TraceToDeveloper("contextSensitiveHelpURL - " + contextSensitiveHelpURL, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);

			// Conditional with ChildrenAsTriggers off means postbacks from the nested per-type
			// panels do not refresh this outer panel by themselves.
			parentPanel = new UpdatePanel();
			parentPanel.UpdateMode = UpdatePanelUpdateMode.Conditional;
			parentPanel.ChildrenAsTriggers = false;
			// Added to the tree before AddMessageTypePanels reads ClientID values, so those IDs
			// carry this part's naming prefix.
			this.Controls.Add(parentPanel);


			Dictionary<string, Dictionary<string, object>> entries = AddMessageTypePanels();
			JavaScriptSerializer serializer = new JavaScriptSerializer();
			// Produces, for example,
			// {"Order":{"hiddenFieldId":"...","buttonId":"...","updatePanelId":"..."}}, which
			// client script uses to find each type's controls.
			string jsonString = serializer.Serialize(entries);

			StringBuilder scriptBuilder = new StringBuilder();
			scriptBuilder.Append("<script>");
			scriptBuilder.Append("dorveren.companyon.interfaceObjects = ");
			scriptBuilder.Append(jsonString);
			scriptBuilder.AppendLine(";");
			scriptBuilder.Append("dorveren.companyon.iframeId='");
			// A new GUID on every render, so the iframe id differs per request.
			scriptBuilder.Append(Guid.NewGuid());
			scriptBuilder.Append("';");
			scriptBuilder.Append("dorveren.companyon.iframeName='");
			// Values placed inside single-quoted script strings go through EncodeJsString; the
			// JSON above is inserted as produced by the serializer.
			scriptBuilder.Append(Utilities.EncodeJsString(AppName));
			scriptBuilder.Append("';");
			if (!string.IsNullOrEmpty(AppUrlContext))
			{
				scriptBuilder.Append("dorveren.companyon.appUrlContext = ");
				scriptBuilder.Append("'");
				scriptBuilder.Append(Utilities.EncodeJsString(AppUrlContext));
				scriptBuilder.Append("';");
			}

			// Must follow the assignment of deploymentLogicalId above, since the URL embeds it.
			string iframeUrl = GetIframeUrl(deploymentLogicalId);

			scriptBuilder.Append("dorveren.companyon.iframeUrl = ");
			scriptBuilder.Append("'");
			scriptBuilder.Append(Utilities.EncodeJsString(iframeUrl));
			scriptBuilder.Append("';");
			string parentPanelId = parentPanel.ClientID;
			scriptBuilder.Append("dorveren.companyon.parentPanelId = ");
			scriptBuilder.Append("'");
			scriptBuilder.Append(Utilities.EncodeJsString(parentPanelId));
			scriptBuilder.Append("';");

			scriptBuilder.Append("</script>");
			LiteralControl jsonScriptRef = new LiteralControl();
			jsonScriptRef.Text = scriptBuilder.ToString();
			parentPanel.ContentTemplateContainer.Controls.Add(jsonScriptRef);

			// The id is written as a raw attribute, not the control ID, so it renders exactly as
			// written and script can read it by that fixed name.
			HtmlGenericControl logIdControl = new HtmlGenericControl("input");
			logIdControl.Attributes["id"] = "companyonCurrentLogicalId";
			logIdControl.Attributes["name"] = "companyonCurrentLogicalId";
			logIdControl.Attributes["value"] = deploymentLogicalId;
			logIdControl.Attributes["type"] = "hidden";
			parentPanel.ContentTemplateContainer.Controls.Add(logIdControl);

			HtmlGenericControl contextSensitiveHelpControl = new HtmlGenericControl("input");
			contextSensitiveHelpControl.Attributes["id"] = "companyonContextSensitiveHelpUrl";
			contextSensitiveHelpControl.Attributes["name"] = "companyonContextSensitiveHelpUrl";
			contextSensitiveHelpControl.Attributes["value"] = contextSensitiveHelpURL;
			contextSensitiveHelpControl.Attributes["type"] = "hidden";
			parentPanel.ContentTemplateContainer.Controls.Add(contextSensitiveHelpControl);

			HtmlGenericControl isSharepoindAppControl = new HtmlGenericControl("input");
			isSharepoindAppControl.Attributes["id"] = "companyonIsSharepointApp";
			isSharepoindAppControl.Attributes["name"] = "companyonIsSharepointApp";
			// bool.ToString renders "True" or "False".
			isSharepoindAppControl.Attributes["value"] = isSharepointApp.ToString();
			isSharepoindAppControl.Attributes["type"] = "hidden";
			parentPanel.ContentTemplateContainer.Controls.Add(isSharepoindAppControl);
		}

		private Dictionary<string, Dictionary<string, object>> AddMessageTypePanels()
		{
			Dictionary<string, Dictionary<string, object>> dictionary = new Dictionary<string, Dictionary<string, object>>();

			// One shared field carries the list of panels to refresh; its server ID is the one
			// MessageTypeButton_Click looks up.
			HiddenField hidden = new HiddenField();
			hidden.ID = "companyonPanlesToRefresh";
			parentPanel.ContentTemplateContainer.Controls.Add(hidden);
			foreach (KeyValuePair<string, Type> pair in impls)
			{
				string typeName = pair.Key;
				UpdatePanel updatePanel = new UpdatePanel();
				updatePanel.ID = typeName + "UpdatePanel";
				parentPanel.ContentTemplateContainer.Controls.Add(updatePanel);
				// Always mode makes each per-type panel refresh on every partial postback, keeping
				// its hidden field and button current.
				updatePanel.UpdateMode = UpdatePanelUpdateMode.Always;
				HiddenField hiddenField = new HiddenField();
				hiddenField.ID = typeName + "messageJson";
				updatePanel.ContentTemplateContainer.Controls.Add(hiddenField);

				Button button = new Button();
				button.ID = typeName + "Button";
				button.Text = typeName;
				// Hidden from view; it exists so client script can trigger a postback by its
				// client ID, which runs MessageTypeButton_Click.
				button.Style.Add("display", "none");
				button.Click += new EventHandler(MessageTypeButton_Click);
				updatePanel.ContentTemplateContainer.Controls.Add(button);
				Dictionary<string, object> innerDictionary = new Dictionary<string, object>();
				innerDictionary.Add("hiddenFieldId", hiddenField.ClientID);
				innerDictionary.Add("buttonId", button.ClientID);
				innerDictionary.Add("updatePanelId", updatePanel.ClientID);
				Logger.TraceToDeveloper("Registering key " + typeName + " with values " + innerDictionary, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
				dictionary.Add(typeName, innerDictionary);
			}

			return dictionary;
		
		}

		private Control FindControlRecursiveByClientId(Control root, string clientId)
		{
			// Depth-first search that returns the first match and null if none; starting from
			// Page, it may visit the whole control tree.
			if (root.ClientID == clientId)
			{
				return root;
			}

			foreach (Control control in root.Controls)
			{
				Control foundControl = FindControlRecursiveByClientId(control, clientId);
				if (foundControl != null)
				{
					return foundControl;
				}
			}
			return null;
		}

		private string GetUrlWithoutHash(string urlParam)
		{
			string url = urlParam;
			if (url != null)
			{
				// Splits at the first '#': "a?x=1#t" gives "a?x=1" here and "#t" from GetHash,
				// which keeps the '#'. A null URL returns null here and an empty string there.
				int index = url.IndexOf("#");
				if (index > -1)
				{
					url = url.Substring(0, index);
				}
			}
			return url;
		}

		private string GetHash(string url)
		{
			string hashTag = string.Empty;
			if (url != null)
			{
				int index = url.IndexOf("#");
				if (index > -1)
				{
					hashTag = url.Substring(index);
				}
			}
			return hashTag;
		}

		private IDictionary<string, string> GetStandardParams(string drillbackParams)
		{
			IDictionary<string, string> stdParams = new Dictionary<string, string>();
			return stdParams;
		}

		private string GetIframeUrl(string deploymentLogicalId)
		{
			// Request.Params covers query string, form, cookies and server variables. A drillback
			// URL takes priority over GetAppUrl; if both are empty, AppUrl keeps its earlier
			// value.
			string drillbackParamsStr = HttpContext.Current.Request.Params.Get("drillbackParams");
			string companionParams = HttpContext.Current.Request.Params.Get("favoriteContext");
			string drillbackURL = null;
			if (!string.IsNullOrEmpty(drillbackParamsStr))
			{
				Logger.TraceToDeveloper("drillback parameters JSON = " + drillbackParamsStr, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
				drillbackURL = ApplicationDrillbackUtil.GetApplicationDrillbackURL(drillbackParamsStr);
			}

			if (!string.IsNullOrEmpty(drillbackURL))
			{
				 AppUrl = drillbackURL;
			}
			else
			{
				string appUrl = GetAppUrl();
				if (!string.IsNullOrEmpty(appUrl))
				{
					AppUrl = appUrl;
				}
			}

			string iframeUrl = AppUrl;
			if (!string.IsNullOrEmpty(companionParams))
			{
				// Decoded once here before being appended; a null or empty value is passed on
				// unchanged.
				companionParams = HttpUtility.UrlDecode(companionParams);
			}

			// Order of additions: logical id, companion parameters, subclass parameters, then the
			// time zone last.
			iframeUrl = Utilities.AppendLogicalIdToUrl(iframeUrl, deploymentLogicalId);
			iframeUrl = Utilities.AppendCompanionParametersToUrl(iframeUrl, companionParams);

			iframeUrl = AppendCustomParameters(iframeUrl);

			iframeUrl = GetUserTimeZone(iframeUrl);
			Logger.TraceToDeveloper("app url " + iframeUrl, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);

			return iframeUrl;

		}

		/// <summary>
		/// Adds the user's time-zone description as "dorverenTimeZone", falling back to the site's
		/// regional settings when the user has none of their own.
		/// </summary>
		private string GetUserTimeZone(string url)
		{
			UrlBuilder urlBuilder = new UrlBuilder(url);
			string timeZone = string.Empty;
			SPUser currentUser = SPContext.Current.Web.CurrentUser;
			if (currentUser.RegionalSettings != null)
			{
				timeZone = currentUser.RegionalSettings.TimeZone.Description;
			}
			else
			{
				timeZone = SPContext.Current.Web.RegionalSettings.TimeZone.Description;
			}
			// Added after AppendCustomParameters, so any parameters a subclass adds come before
			// this one.
			urlBuilder.QueryString.Add("dorverenTimeZone", Utilities.EscapeDataString(timeZone));
			return urlBuilder.ToString();
		}
	}
}
