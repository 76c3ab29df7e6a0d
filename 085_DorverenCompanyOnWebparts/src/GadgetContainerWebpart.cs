/*
 * Lets an editor configure a gadget embedded in GadgetWebPart by parsing a script tag, checking it
 * and offering its settings as form fields. GadgetEditor splits the tag's query string into
 * GadgetParameter objects. It then downloads the gadget definition XML named by the url parameter
 * and merges in its UserPref entries, which gives matched parameters a type, a label and enum
 * choices. CreateChildControls builds an input per matched parameter, RenderContents lays them
 * out, and ApplyChanges reads them back, rebuilds the tag and hands it to the web part. The fields
 * scriptParms, gadgetDescription and errorMessage carry state between these steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text.RegularExpressions;
using System.Security.Permissions;
using System.Xml;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;

using Dorveren.CompanyOn.Core;
using Dorveren.CompanyOn.Webparts.Classes;
using Constants = Dorveren.CompanyOn.Webparts.Classes.Constants;
using CoreConstants = Dorveren.CompanyOn.Core.Constants;
namespace Dorveren.CompanyOn.Webparts
{
    /// <summary>
    /// Holds one gadget setting: the name and value found in the script's query string, plus the
    /// type, label, default and choices filled in later from the gadget XML. IsDisplay marks it as
    /// matched, which means it is shown to the editor.
    /// </summary>
    public class GadgetParameter
    {
        #region Class Variables
        /// <summary>
        /// Decides which input is built for the parameter; the values acted on are "string",
        /// "bool", "enum" and "hidden", and any other value gets no input at all.
        /// </summary>
        private string datatype;
        private string defaultValue;
        private string displayName;
        private string name;
        private string scriptName;
        private string scriptValue;
        /// <summary>
        /// Maps the shown label of each enum choice to the value written into the script.
        /// SaveGadgetParameters reads the entry at the selected list index, so the order the
        /// entries enumerate in must match the order the list items were added.
        /// </summary>
        private Dictionary<string, string> enumValues;
        private bool isDisplay;
        #endregion

        #region Constructor
        /// <summary>
        /// Used when building a parameter from a UserPref element; only the datatype is preset, and
        /// the names stay null until the XML attributes are read.
        /// </summary>
        public GadgetParameter()
        {
            // by default, the datatype will be a string
            this.datatype = "string";
        }

        /// <summary>
        /// Used for each name=value pair taken from the script; the parameter stays hidden from the
        /// editor until MergeParameters finds a matching UserPref.
        /// </summary>
        public GadgetParameter(string scriptName, string scriptValue)
        {
            this.datatype = "string";
            this.scriptName = scriptName;
            this.scriptValue = scriptValue;
            this.isDisplay = false;
        }
        #endregion

        #region Public Members
        public bool IsDisplay
        {
            get
            {
                return this.isDisplay;
            }
            set
            {
                this.isDisplay = value;
            }
        }
        
        /// <summary>
        /// Setting the type to "enum" replaces the choice dictionary with a new empty one, so
        /// EnumValue elements read later from the XML have somewhere to go; any other type leaves
        /// the current dictionary as it is.
        /// </summary>
        public string Datatype
        {
            get
            {
                return this.datatype;
            }
            set
            {
                this.datatype = value;
                if (this.datatype == "enum")
                    this.enumValues = new Dictionary<string, string>();
            }
        }

        public string DefaultValue
        {
            get
            {
                return this.defaultValue;
            }
            set
            {
                this.defaultValue = value;
            }
        }

        public string ScriptValue
        {
            get
            {
                return this.scriptValue;
            }
            set
            {
                this.scriptValue = value;
            }
        }
        
        public string DisplayName
        {
            get
            {
                return this.displayName;
            }
            set
            {
                this.displayName = value;
            }
        }
        
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
        
        /// <summary>
        /// Read-only: the query string name is fixed by the constructor and written back unchanged
        /// by RebuildGadgetScript, so only values change during editing.
        /// </summary>
        public string ScriptName
        {
            get
            {
                return this.scriptName;
            }
        }

        /// <summary>
        /// MergeParameters assigns the UserPref's dictionary here, so the script parameter and the
        /// preference share one dictionary instance.
        /// </summary>
        public Dictionary<string, string> EnumValues
        {
            get
            {
                return enumValues;
            }
            set
            {
                enumValues = value;
            }
        }
        #endregion
    }
    
    /// <summary>
    /// Editor part shown in the tool pane for GadgetWebPart. It takes the raw script tag, checks it
    /// against URLPATTERN and the server list, and offers per-parameter inputs whose values are
    /// written back into the tag.
    /// </summary>
    public class GadgetEditor : EditorPart
    {
        #region Class Variables
        private const string URLPATTERN = "^<script\\s+src=[\" | '](?<gserver>(http://(www\\.)?([^\\.]+)\\.com/\\w+/\\w+))\\?(?<gadget>([^\"]+))\"></script>";
        /// <summary>
        /// Fragments that DisplayGadgetParameters writes around each row; the table is opened only
        /// before the first row that is shown.
        /// </summary>
        const string PARMTABLEBEGIN = "<table><tr><th align='left'>Parameter</th><th align='left'>Value</th></tr>";
        const string PARMROWBEGIN = "<tr><td>";
        const string PARMCELLEND = "</td><td>";
        const string PARMROWEND = "</td></tr>";
        const string PARMTABLEEND = "</table>";
        /// <summary>
        /// Set by whichever parsing or saving step fails; DisplayError shows it only when
        /// ApplyChanges sees GetParameters fail.
        /// </summary>
        private string errorMessage;
        /// <summary>
        /// Exact-match list of servers a script may point at; it is filled only in the constructor,
        /// so accepting another server means adding it there.
        /// </summary>
        private List<string> gadgetServers;
        /// <summary>
        /// Non-null only after CreateChildControls failed; RenderContents then shows this control
        /// instead of the editor.
        /// </summary>
        private HtmlGenericControl errorControl;
        private TextBox txtGadgetScript;
        Literal litErrorMessage;
        /// <summary>
        /// Parameters in script order. Every successful ParseScript rebuilds this list from
        /// scratch, so typed values live only in the inputs until SaveGadgetParameters copies them
        /// in.
        /// </summary>
        private List<GadgetParameter> scriptParms;
        /// <summary>
        /// Description attribute of the gadget's ModulePrefs element; used as the tool tip of the
        /// script box and of the web part.
        /// </summary>
        private string gadgetDescription;
        private Control editorParameter;
        #endregion

        #region Constructor
        public GadgetEditor()
        {
            // verify the authorized gadget servers
            this.gadgetServers = new List<string>();
            // ParseScript compares the gserver group to these entries by exact string match, so
            // the scheme, host and path must be written exactly as they appear in scripts.
            this.gadgetServers.Add("http://www.gmodules.com/ig/ifr");
            // set the title the editor will display
            Title = Utilities.GetLocalizedString("$Resources:WebParts_GadgetContainer_Attribute_Category", Constants.GadgetContainerResourceName);
        }
        #endregion

        /// <summary>
        /// Simply called to indicate that the Tool Panel should put the changes made here into the web part being edited.
        /// </summary>
        /// <returns></returns>
        public override bool ApplyChanges()
        {
            try
            {
                EnsureChildControls();
                // GetParameters re-reads the script box text, so the parameter list reflects what
                // the user submitted. On failure, the message set by the failing step is shown and
                // nothing is written to the web part.
                if (!GetParameters())
                {
                    DisplayError();
                    return false;
                }
                // did we make any changes and if so then rebuild the script to be displayed
                if (SaveGadgetParameters())
                    RebuildGadgetScript();

                // obtaint the web part being editted and change some properties (no need to call SyncChanges)
                GadgetWebPart webpart = WebPartToEdit as GadgetWebPart;
                // Returning false here leaves the rebuilt script unapplied; this happens when the
                // part being edited is not a GadgetWebPart.
                if (webpart == null)
                    return false;
                // The script box now holds the rebuilt tag when saving succeeded, or the submitted
                // text when SaveGadgetParameters returned false.
                webpart.GadgetScript = txtGadgetScript.Text;
                webpart.ToolTip = this.gadgetDescription;
                // rerender the web part contents
                ((GadgetWebPartUserControl)webpart.Controls[0]).GadgetScript = txtGadgetScript.Text;
                // Resetting ChildControlsCreated makes EnsureChildControls call
                // CreateChildControls again, which builds the fields and inputs from the new
                // script.
                ChildControlsCreated = false;
                EnsureChildControls();
            }
            catch (Exception ex)
            {
                // Any failure is traced at verbose level and reported as false; no message is put
                // in the error literal.
                Logger.TraceToDeveloper(ex, "Error applying changes from editor part", Constants.GadgetContainerLoggingEventId, TraceSeverity.Verbose, CoreConstants.DorverenCompanyOnLoggingAreaCategory);
                return false;
            }
            return true;
        }

        public override void SyncChanges()
        {
            var webpart = WebPartToEdit;
        }

        protected override void CreateChildControls()
        {
            try
            {
                // The error literal is added first, so it exists even when no script is stored;
                // GetParameters clears it and DisplayError fills it.
                this.litErrorMessage = new Literal();
                Controls.Add(this.litErrorMessage);

                this.txtGadgetScript = new TextBox();
                txtGadgetScript.Style.Value = "width:100%";
                txtGadgetScript.TextMode = TextBoxMode.MultiLine;
                txtGadgetScript.Rows = 3;
                // only allow site admins to see the entire gadget script (which contains parameters) 
                if(SPContext.Current.Web.CurrentUser.IsSiteAdmin)
                    txtGadgetScript.ToolTip = Utilities.GetLocalizedString("$Resources:WebParts_GadgetContainer_ToolTip", Constants.GadgetContainerResourceName);
                Controls.Add(this.txtGadgetScript);

                // check the properties for an existing gadget URL
                GadgetWebPart gadget = WebPartToEdit as GadgetWebPart;
                // With no stored script, the editor shows only the empty script box and no
                // parameters are parsed.
                if (String.IsNullOrEmpty(gadget.GadgetScript))
                    return;

                this.txtGadgetScript.Text = gadget.GadgetScript;
                // The result is ignored. A failed parse may leave scriptParms null, so no inputs
                // are built. It may also leave the parsed pairs with none marked for display,
                // because the download and XML step runs after the list is filled.
                GetParameters();
                if (this.scriptParms == null)
                    return;

                // Inputs get the parameter names as IDs, which is how DisplayGadgetParameters and
                // SaveGadgetParameters find them with FindControl.
                PopulateCustomParameters();
            }
            catch (Exception ex)
            {
                // On failure, every partly built control is dropped and replaced by a single error
                // control, which also switches RenderContents to its error branch.
                Controls.Clear();
                this.errorControl = Utilities.GetErrorControl(ex, "WebParts_GadgetContainer_Error", Constants.GadgetContainerResourceName, "Error loading the Gadget Container Editor Part.");
                Controls.Add(this.errorControl);
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            try
            {
                // if there's been an error we display an error otherwise the entire interface here
                if (this.errorControl == null)
                {
                    string prompt = Utilities.GetLocalizedString("$Resources:WebParts_GadgetContainer_GadgetScript", Constants.GadgetContainerResourceName);
                    writer.Write(prompt);
                    writer.WriteBreak();
                    // if the user is not a site administrator then they should not have the ability to see the entire script
                    // which contains parameter names and values and possibly views
                    if (!SPContext.Current.Web.CurrentUser.IsSiteAdmin)
                        this.txtGadgetScript.Enabled = false;

                    this.txtGadgetScript.RenderControl(writer);
                    writer.WriteBreak();
                    // The literal is empty after a successful parse and holds the message after
                    // DisplayError.
                    this.litErrorMessage.RenderControl(writer);
                    writer.WriteBreak();
                    // Renders the parameter table from the inputs built earlier, falling back to
                    // fresh controls that carry the stored values.
                    DisplayGadgetParameters(writer);
                }
                else
                {
                    this.errorControl.RenderControl(writer);
                    writer.WriteBreak();
                }
            }
            catch (Exception ex)
            {
                // Render failures are only traced, so the pane may show a partly written editor.
                Logger.TraceToDeveloper(ex, "Error inside RenderContents", Constants.GadgetContainerLoggingEventId, TraceSeverity.Medium, CoreConstants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        private void DisplayError()
        {
            // The current errorMessage is wrapped in a div with the companyon-error class and
            // placed in the error literal.
            this.litErrorMessage.Text = String.Format("<div class='companyon-error'>{0}</div>", errorMessage);
        }

        /// <summary>
        /// Validates the gadget URL and reads and displays the parameters
        /// </summary>
        /// <returns></returns>
        private bool GetParameters()
        {
            // ParseScript sets errorMessage itself when it fails.
            if (!ParseScript())
                return false;

            // need to check for valid parameters and we need to make the call to understand how to display them based on type
            GadgetParameter urlParm = this.scriptParms.Find(gp => gp.ScriptName == "url");
            // The url parameter names the gadget definition to download; without it no types or
            // labels can be found, so the script is rejected.
            if (urlParm == null)
            {
                this.errorMessage = Utilities.GetLocalizedString("$Resources:WebParts_GadgetContainer_NoParms", Constants.GadgetContainerResourceName, "url");
                return false;
            }
            // Downloads and reads that definition, and marks the matching script parameters for
            // display.
            if (!ParseGadgetXML(urlParm.ScriptValue))
                return false;

            // Clearing the error literal here removes a message left over from an earlier failed
            // attempt.
            litErrorMessage.Text = String.Empty;
            if(!String.IsNullOrEmpty(this.gadgetDescription))
                txtGadgetScript.ToolTip = this.gadgetDescription;
            return true;
        }

        /// <summary>
        /// Parses the gadget script and validates the gadget URL
        /// </summary>
        /// <returns></returns>
        private bool ParseScript()
        {
            // A missing box or empty text fails before any parsing; scriptParms keeps whatever an
            // earlier call left in it.
            if (txtGadgetScript == null || String.IsNullOrEmpty(txtGadgetScript.Text))
            {
                this.errorMessage = Utilities.GetLocalizedString("$Resources:WebParts_GadgetContainer_EmptyURL", Constants.GadgetContainerResourceName, "script");
                return false;
            }
            // Decoding first turns &amp; into &, so "&amp;up_lang=en" becomes "&up_lang=en" and
            // the query string splits on plain ampersands below.
            string gadgetScript = HttpUtility.HtmlDecode(txtGadgetScript.Text);
            // there are times users wont put the http:// at the beginning so just pretend it's there if it's missing since it's invalid without it
            gadgetScript = ParseUrl(gadgetScript);
            // the gadget url must be formatted according to a specific pattern in order to pull the parameter correctly
            // <script src="http://www.gmodules.com/ig/ifr?url=http://www.gstatic.com/ig/modules/se_restricted_buzz_module/se_restricted_buzz_module.xml&amp;up_view=view%201&amp;up_view=view%202&amp;up_lang=en&amp;up_country=US&amp;up_ecp=n&amp;up_ecq=Actuate&amp;refresh=1800000&amp;nobackground=yes&amp;border=%23ffffff%7C3px%2C1px+solid+%2399724E&amp;synd=open&amp;w=520&amp;h=280&amp;title=Buzz+-+Actuate&amp;lang=en&amp;country=US&amp;output=js"></script>
            Regex r = new Regex(URLPATTERN);
            if (!r.IsMatch(gadgetScript))
            {
                this.errorMessage = Utilities.GetLocalizedString("$Resources:WebParts_GadgetContainer_BadURL", Constants.GadgetContainerResourceName, "pattern");
                return false;
            }

            // the administrator should have already added a KNOWN gadget server to the approved gadget servers list
            Match m = r.Match(gadgetScript);
            // The captured server must equal a listed entry character for character; case or a
            // trailing slash makes it differ.
            string server = m.Groups["gserver"].Value;
            if (!this.gadgetServers.Contains(server))
            {
                this.errorMessage = Utilities.GetLocalizedString("$Resources:WebParts_GadgetContainer_Server", Constants.GadgetContainerResourceName, "server");
                return false;
            }

            // get the URL from the posted address and parse out the gadget parameters (stored in a List)
            // then make the calls for each parameter
            string gadgetListings = m.Groups["gadget"].Value;
            // Empty pieces from doubled or trailing ampersands are dropped, so "a=1&&b=2&" gives
            // two pairs.
            string[] parmlist = gadgetListings.Split(new string[] { "&" }, StringSplitOptions.RemoveEmptyEntries);
            this.scriptParms = new List<GadgetParameter>();
            foreach (string p in parmlist)
            {
                // check to be sure the parameter has a valid format name=value
                // it could contain multiple equals signs so don't check for only 1
                r = new Regex("^\\w+=.?");
                // The check only requires word characters followed by =, so "w=" and "title=Buzz"
                // pass. A piece such as "=x" or one with no = fails and rejects the whole script.
                if (!r.IsMatch(p))
                {
                    this.errorMessage = Utilities.GetLocalizedString("$Resources:WebParts_GadgetContainer_BadParam", Constants.GadgetContainerResourceName, p);
                    return false;
                }
                // Splitting on every = puts the name in pair[0] and the text up to the next = in
                // pair[1]; an empty value such as "w=" gives an empty string.
                string[] pair = p.Split(new char[] { '=' });
                GadgetParameter gp = new GadgetParameter(pair[0], HttpUtility.HtmlDecode(pair[1]));
                this.scriptParms.Add(gp);
            }
            return true;
        }

        private string ParseUrl(string url)
        {
            // find the index of src=
            // find the next http after the src=, if not found, add http: to make it valid
            int index = url.IndexOf("http", url.IndexOf("src=") + 4, 8);
            // Adding 5 skips src= and the opening quote, so the scheme text goes right after the
            // quote.
            if (index == -1)
                url = url.Insert(url.IndexOf("src=") + 5, "http:");
 
            return url;
        }

        private bool ParseGadgetXML(string xml)
        {
            // decode it then get the gadget XML
            try
            {
                // The url value arrives percent-encoded inside the query string, so it is
                // URL-decoded before it is used as an address.
                string script = HttpUtility.UrlDecode(xml);
                // the gadget definition is only ever loaded over http or https
                Uri gadgetUri;
                // Text that is not an absolute address fails here with the XML message rather than
                // throwing.
                if (!Uri.TryCreate(script, UriKind.Absolute, out gadgetUri) ||
                    (gadgetUri.Scheme != Uri.UriSchemeHttp && gadgetUri.Scheme != Uri.UriSchemeHttps))
                {
                    this.errorMessage = Utilities.GetLocalizedString("$Resources:WebParts_GadgetContainer_XML", Constants.GadgetContainerResourceName, "url");
                    return false;
                }
                // The body is decoded as ISO-8859-1 regardless of any charset the response header
                // names.
                using (WebResponse response = WebRequest.Create(gadgetUri).GetResponse())
                using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding("iso-8859-1")))
                {
                XmlTextReader reader = new XmlTextReader(sr);
                // With no resolver, the reader does not fetch external resources, such as an
                // external DTD, named by the definition.
                reader.XmlResolver = null;
                reader.WhitespaceHandling = WhitespaceHandling.None;

                // gp carries over between elements, so each EnumValue adds its choice to the most
                // recent UserPref read before it.
                GadgetParameter gp = null;
                List<GadgetParameter> lstUserPref = new List<GadgetParameter>();
                while (reader.Read())
                {
                    // Only elements with attributes are considered; a UserPref or EnumValue
                    // written without attributes is skipped entirely.
                    if (reader.NodeType == XmlNodeType.Element && reader.HasAttributes)
                    {
                        switch (reader.Name)
                        {
                            case "ModulePrefs":
                                // Reset before scanning, so a ModulePrefs without a description
                                // attribute leaves the description empty instead of keeping one
                                // from an earlier read.
                                this.gadgetDescription = string.Empty;
                                while (reader.MoveToNextAttribute())
                                {
                                    // Only this attribute name is matched without regard to case;
                                    // the UserPref and EnumValue attribute names must match
                                    // exactly.
                                    if (reader.Name.ToLower() == "description")
                                        this.gadgetDescription = reader.Value;
                                }
                                // Moves the reader from the last attribute back to the element, so
                                // Read continues with the next node.
                                reader.MoveToElement();
                                break;
                            case "UserPref":
                                // loop through the attributes
                                gp = new GadgetParameter();
                                while (reader.MoveToNextAttribute())
                                {
                                    switch (reader.Name)
                                    {
                                        case "datatype":
                                            // An "enum" type creates the empty dictionary that the
                                            // EnumValue child elements fill.
                                            gp.Datatype = reader.Value;
                                            break;
                                        case "default_value":
                                            gp.DefaultValue = reader.Value;
                                            break;
                                        case "display_name":
                                            gp.DisplayName = reader.Value;
                                            break;
                                        case "name":
                                            gp.Name = reader.Value;
                                            break;
                                    }
                                }
                                // A preference named title is left out, so a title script
                                // parameter never gets an input.
                                if (gp.Name != "title")
                                    lstUserPref.Add(gp);
                                reader.MoveToElement();
                                break;
                            case "EnumValue":
                                string displayValue = null;
                                string value = null;
                                while (reader.MoveToNextAttribute())
                                {
                                    switch (reader.Name)
                                    {
                                        case "display_value":
                                            displayValue = reader.Value;
                                            break;
                                        case "value":
                                            value = reader.Value;
                                            break;
                                    }
                                }

                                // Either attribute may stand for both, so a choice with only
                                // value="en" gets the label en and the value en.
                                if (string.IsNullOrEmpty(displayValue))
                                    displayValue = value;
                                else if (string.IsNullOrEmpty(value))
                                    value = displayValue;

                                // Dictionary.Add throws on a repeated label; the catch below turns
                                // that into the XML error message and a failed parse.
                                gp.EnumValues.Add(displayValue, value);
                                reader.MoveToElement();
                                break;
                            default:
                                break;
                        }
                    }
                }
                // Runs only after the whole document has been read, so the enum choices are
                // complete before they are shared with the script parameters.
                MergeParameters(lstUserPref);
                }
            }
            catch (Exception ex)
            {
                // Download, network and XML errors all end here, with the exception text passed
                // into the localized message.
                this.errorMessage = Utilities.GetLocalizedString("$Resources:WebParts_GadgetContainer_XML", Constants.GadgetContainerResourceName, ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Tries to match the user preferences to the pre existing parameters 
        /// </summary>
        private void MergeParameters(List<GadgetParameter> lstUserPref)
        {
            // the XML user preferences showed all of the available parameters for the given XML
            // the preferences are used to show more description of any given parameter
            foreach (GadgetParameter scriptParm in this.scriptParms)
            {
                foreach (GadgetParameter userParm in lstUserPref)
                {
                    // Matching is by substring, so a script parameter up_lang matches the
                    // preference lang. When several preferences match, the last one in document
                    // order wins.
                    if (scriptParm.ScriptName.IndexOf(userParm.Name) > -1)
                    {
                        scriptParm.Datatype = userParm.Datatype;
                        scriptParm.DefaultValue = userParm.DefaultValue;
                        scriptParm.DisplayName = userParm.DisplayName;
                        // Control IDs come from Name, so the input for up_lang gets the ID lang,
                        // while ScriptName stays up_lang for the rebuilt script.
                        scriptParm.Name = userParm.Name;
                        scriptParm.EnumValues = userParm.EnumValues;
                        scriptParm.IsDisplay = true;
                    }
                    else
                        Logger.TraceToDeveloper("Skipping the user preference param: " + userParm.Name, Constants.GadgetContainerLoggingEventId, TraceSeverity.Verbose, CoreConstants.DorverenCompanyOnLoggingAreaCategory);

                }
            }
        }

        private void PopulateCustomParameters()
        {
            try
            {

                foreach (GadgetParameter parm in this.scriptParms)
                {
                    // exists is reset for each parameter and set when a control with the same ID
                    // is already present; a second parameter mapped to the same preference name
                    // therefore adds no second input.
                    bool exists = false;
                    // Only parameters matched by MergeParameters get an input; all others keep
                    // their script value untouched.
                    if (parm.IsDisplay)
                    {
                        switch (parm.Datatype)
                        {
                            // Hidden parameters and unknown types get no control and are written
                            // back unchanged by RebuildGadgetScript.
                            case "hidden":
                                break;
                            case "string":
                                TextBox tb = new TextBox();
                                tb.ID = parm.Name;
                                tb.Text = parm.ScriptValue;
                                foreach (Control existingControl in Controls)
                                    if (existingControl.ID == tb.ID)
                                    {
                                        exists = true;
                                        break;
                                    }

                                if (!exists)
                                    Controls.Add(tb);
                                break;
                            case "bool":
                                CheckBox cb = new CheckBox();
                                cb.ID = parm.Name;
                                // Any value other than the exact text 0 counts as checked, so "1"
                                // and "true" both tick the box.
                                if (parm.ScriptValue != "0")
                                    cb.Checked = true;
                                else
                                    cb.Checked = false;
                                foreach (Control existingControl in Controls)
                                    if (existingControl.ID == cb.ID)
                                    {
                                        exists = true;
                                        break;
                                    }

                                if (!exists)
                                    Controls.Add(cb);
                                break;
                            case "enum":
                                DropDownList ddl = new DropDownList();
                                ddl.ID = parm.Name;
                                // Items are added in dictionary order, with the label as text and
                                // the mapped value as item value. The item whose value equals the
                                // script value is preselected; if none matches, the list shows its
                                // first item.
                                foreach (string key in parm.EnumValues.Keys)
                                {
                                    ListItem li = new ListItem(key, parm.EnumValues[key]);
                                    ddl.Items.Add(li);
                                    if (parm.EnumValues[key] == parm.ScriptValue)
                                        li.Selected = true;

                                }
                                foreach (Control existingControl in Controls)
                                    if (existingControl.ID == ddl.ID)
                                    {
                                        exists = true;
                                        break;
                                    }

                                if (!exists)
                                    Controls.Add(ddl);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is traced; inputs added before the failure stay in
                // place.
                Logger.TraceToDeveloper("Error while PopulateCustomParameters : " + ex.Message, Constants.GadgetContainerLoggingEventId, TraceSeverity.Verbose, CoreConstants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        private void DisplayGadgetParameters(HtmlTextWriter writer)
        {
            // Nothing is shown when no script has been parsed.
            if (this.scriptParms == null)
                return;

            bool hasRows = false; // only want the table if there are fields to display
            try
            {
                foreach (GadgetParameter parm in this.scriptParms)
                {
                    if (parm.IsDisplay)
                    {
                        switch (parm.Datatype)
                        {
                            case "hidden":
                                break;
                            case "string":
                                if (!hasRows)
                                {
                                    hasRows = true;
                                    writer.Write(PARMTABLEBEGIN);
                                }
                                writer.Write(PARMROWBEGIN);
                                writer.Write(parm.DisplayName);
                                writer.Write(PARMCELLEND);
                                // Looks up the input built by PopulateCustomParameters by its ID.
                                // If it is missing, a new TextBox with the stored value is
                                // rendered; it is not added to Controls, so FindControl in
                                // SaveGadgetParameters will not find it.
                                TextBox tb = FindControl(parm.Name) as TextBox;
                                if (tb == null)
                                {
                                    tb = new TextBox();
                                    tb.Text = parm.ScriptValue;
                                }
                                tb.RenderControl(writer);
                                writer.Write(PARMROWEND);
                                break;
                            case "bool":
                                if (!hasRows)
                                {
                                    hasRows = true;
                                    writer.Write(PARMTABLEBEGIN);
                                }
                                writer.Write(PARMROWBEGIN);
                                writer.Write(parm.DisplayName);
                                writer.Write(PARMCELLEND);
                                CheckBox cb = FindControl(parm.Name) as CheckBox;
                                if (cb == null)
                                {
                                    cb = new CheckBox();
                                    // The fallback box is ticked only for the exact value 1.
                                    cb.Checked = (parm.ScriptValue == "1" ? true : false);
                                }
                                cb.RenderControl(writer);
                                writer.Write(PARMROWEND);
                                break;
                            case "enum":
                                if (!hasRows)
                                {
                                    hasRows = true;
                                    writer.Write(PARMTABLEBEGIN);
                                }
                                writer.Write(PARMROWBEGIN);
                                writer.Write(parm.DisplayName);
                                writer.Write(PARMCELLEND);
                                DropDownList ddl = FindControl(parm.Name) as DropDownList;
                                if (ddl == null)
                                {
                                    ddl = new DropDownList();
                                    foreach (string key in parm.EnumValues.Keys)
                                        ddl.Items.Add(key);
                                }
                                ddl.RenderControl(writer);
                                writer.Write(PARMROWEND);
                                Controls.Add(ddl);
                                break;
                        }
                    }
                }
                // The table is closed only if a row opened it, so a gadget with no displayable
                // parameters renders no table.
                if (hasRows)
                    writer.Write(PARMTABLEEND);
            }
            catch (Exception ex)
            {
                // The message is stored but not shown in this render, because the error literal
                // was already written above.
                this.errorMessage = Utilities.GetLocalizedString("$Resources:WebParts_GadgetContainer_Display", Constants.GadgetContainerResourceName, ex.Message);
            }
        }

        private bool SaveGadgetParameters()
        {
            try
            {
                // Copies input values back into scriptParms; the result tells ApplyChanges whether
                // to rebuild the script.
                foreach (GadgetParameter parm in this.scriptParms)
                {
                    if (parm.IsDisplay)
                    {
                        switch (parm.Datatype)
                        {
                            case "hidden":
                                break;
                            case "string":
                                TextBox tb = FindControl(parm.Name) as TextBox;
                                // A missing input stops the loop and returns false. Parameters
                                // after it keep their parsed values and no rebuild happens, while
                                // earlier ones have already been updated.
                                if (tb == null)
                                    return false;
                                parm.ScriptValue = tb.Text;
                                break;
                            case "bool":
                                CheckBox cb = FindControl(parm.Name) as CheckBox;
                                if (cb == null)
                                    return false;
                                // Checkbox state is stored as 1 or 0.
                                parm.ScriptValue = (cb.Checked == true ? "1" : "0");
                                break;
                            case "enum":
                                DropDownList ddl = FindControl(parm.Name) as DropDownList;
                                if (ddl == null)
                                    return false;
                                if (ddl.SelectedIndex > -1)
                                    parm.ScriptValue = parm.EnumValues.ElementAt(ddl.SelectedIndex).Value;
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                 // Exceptions set errorMessage and return false, which ApplyChanges handles the
                 // same way as a missing input: it skips the rebuild.
                 this.errorMessage = Utilities.GetLocalizedString("$Resources:WebParts_GadgetContainer_Saving", Constants.GadgetContainerResourceName, ex.Message);

                return false;
            }
            return true;
        }

        private void RebuildGadgetScript()
        {
            // take the web part and scriptParms and rebuilt the script.  Basically it's the same as the originally entered url with the exception that
            // the parameter values may have changed to be validated back into the script
            try
            {
                GadgetWebPart gadget = WebPartToEdit as GadgetWebPart;
                StringBuilder sb = new StringBuilder();
                sb.Append("<script src=\"");
                Regex r = new Regex(URLPATTERN);
                // The server is taken again from the script box, which at this point still holds
                // the tag the user submitted.
                string url = ParseUrl(txtGadgetScript.Text);
                Match m = r.Match(url);
                string server = m.Groups["gserver"].Value;
                sb.Append(server);
                sb.Append('?');
                // Parameters are written in their original order with their original names, so
                // only values change, and hidden or unmatched ones come out as parsed. Each pair
                // ends with &amp;, including the last.
                foreach (GadgetParameter parm in this.scriptParms)
                {
                    sb.Append(parm.ScriptName);
                    sb.Append('=');
                    // Values are HTML-encoded, so a & inside a value becomes &amp; and is decoded
                    // back by the next ParseScript.
                    sb.Append(HttpUtility.HtmlEncode(parm.ScriptValue));
                    sb.Append("&amp;");
                }
                sb.Append("\"></script>");
                this.txtGadgetScript.Text = sb.ToString();
            }
            catch (Exception ex)
            {
                // On failure the script box keeps its previous text, and ApplyChanges still
                // applies that text to the web part.
                this.errorMessage = Utilities.GetLocalizedString("$Resources:WebParts_GadgetContainer_Rebuilding", Constants.GadgetContainerResourceName, ex.Message);
            }
        }
    }
}
