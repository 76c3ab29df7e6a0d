/*
 * Server side of a unit conversion web part. During pre-render it reads the default settings from
 * the hosting web part, links the converter's script and stylesheet, and emits startup scripts
 * that pass configuration to the browser. One script calls dorveren.companyon.registerWebPart with
 * a JSON object of element ids, defaults and localized labels. The other scripts assign page-wide
 * globals under dorveren.companyon.unitOfMeasure: the number format, a validation message, a map
 * from localized unit type names to fixed keys, and the unit option lists for each category in
 * both resource order and sorted order.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.Script.Serialization;
using Microsoft.SharePoint.WebControls;
using Dorveren.CompanyOn.Core;

#endregion
namespace Dorveren.WebParts.UnitOfMeasure
{
    public partial class UnitOfMeasureUserControl : UserControl
    {
        #region Private Members

        /// <summary>
        /// Backing fields for the three default properties. OnPreRender overwrites them from the
        /// parent web part, so any value set earlier is replaced before it is serialized.
        /// </summary>
        private string _defaultUnitType;
        private string _defaultFromValue;
        private string _defaultToValue;

        #endregion

        #region Public Members

        /// <summary>
        /// Gets or sets the UnitType used by UnitOfMeasure client side web part
        /// </summary>
        public string DefaultUnitType
        {
            get { return _defaultUnitType; }
            set { _defaultUnitType = value; }
        }

        public string DefaultFromValue
        {
            get { return _defaultFromValue; }
            set { _defaultFromValue = value; }
        }

        public string DefaultToValue
        {
            get { return _defaultToValue; }
            set { _defaultToValue = value; }
        }

        #endregion
        protected override void OnPreRender(EventArgs e)
        {
            // The include key is fixed, so several instances of the web part on one page link the
            // file only once. The query string carries the assembly object's hash code, and a
            // different value gives a different script URL.
            Page.ClientScript.RegisterClientScriptInclude("dorveren-unitOfMeasure", "/_layouts/Dorveren.WebParts/UnitOfMeasure/js/Dorveren-UnitOfMeasure.js?resourceVersion=" + this.GetType().Assembly.GetHashCode());
            CssRegistration.Register(Utilities.AppendResourceUniqueKey("/_layouts/Dorveren.WebParts/UnitOfMeasure/css/Dorveren-UnitOfMeasure.css"));

            // The control must sit directly inside a UnitOfMeasureWebPart. Otherwise the as-cast
            // yields null and the next line throws.
            UnitOfMeasureWebPart webPart = Parent as UnitOfMeasureWebPart;
            DefaultUnitType = webPart.DefaultUnitType;
            DefaultFromValue = webPart.DefaultFromValue;
            DefaultToValue = webPart.DefaultToValue;

            // Holds the per-instance settings object passed to registerWebPart. webPartId is this
            // user control's ClientID and clientId is the parent web part's ClientID.
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            dictionary.Add("webPartId", this.ClientID);
            dictionary.Add("clientId", this.Parent.ClientID);
            dictionary.Add("defaultUnitType", DefaultUnitType);
            dictionary.Add("defaultFromValue", DefaultFromValue);
            dictionary.Add("defaultToValue", DefaultToValue);
            // Each label is looked up in the shared resource file, with the English text given as
            // the fallback value.
            dictionary.Add("WebParts_UnitOfMeasure_UnitType", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_UnitOfMeasure_UnitType", Constants.CompanyOnResourceFile, "Unit Type"));
            dictionary.Add("WebParts_UnitOfMeasure_Precision", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_UnitOfMeasure_Precision", Constants.CompanyOnResourceFile, "Precision"));
            dictionary.Add("WebParts_UnitOfMeasure_FromValue", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_UnitOfMeasure_FromValue", Constants.CompanyOnResourceFile, "From Value"));
            dictionary.Add("WebParts_UnitOfMeasure_ToValue", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_UnitOfMeasure_ToValue", Constants.CompanyOnResourceFile, "To Value"));
            dictionary.Add("WebParts_UnitOfMeasure_Units", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_UnitOfMeasure_Units", Constants.CompanyOnResourceFile, "Units"));
            dictionary.Add("WebParts_UnitOfMeasure_Value", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_UnitOfMeasure_Value", Constants.CompanyOnResourceFile, "Value"));
            dictionary.Add("WebParts_UnitOfMeasure_Button_Clear", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_UnitOfMeasure_Button_Clear", Constants.CompanyOnResourceFile, "Clear"));
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // JavaScriptSerializer escapes the strings, so values from the web part settings and
            // resources come out as valid JavaScript literals inside the script.
            string json = serializer.Serialize(dictionary);
            StringBuilder script = new StringBuilder();
            script.Append("dorveren.companyon.registerWebPart(");
            script.Append(json);
            script.Append(", dorveren.companyon.unitOfMeasure.UnitOfMeasure);");
            // The key includes the parent's ClientID, so each web part instance on the page gets
            // its own registerWebPart call. Registering against the UpdatePanel lets ScriptManager
            // emit the script on partial postbacks too, and the final true wraps it in script
            // tags.
            ScriptManager.RegisterStartupScript(unitOfMeasurePanel, unitOfMeasurePanel.GetType(), "UnitOfMeasure" + Parent.ClientID, script.ToString(), true);

            // These scripts define globals on dorveren.companyon.unitOfMeasure. The order is the
            // order of registration calls; the converter's registerWebPart call above is
            // registered first.
            RegisterNumberformat();
            // The helpers below all use fixed script keys. ScriptManager ignores a repeat
            // registration with the same type and key, so with several web parts on a page each
            // global is written once.
            RegisterMessagesforUOM();
            RegisterUnitTypes();
            RegisterLengthOptions();
            RegisterMassWeightOptions();
            RegisterTemperatureOptions();
            RegisterVolumeOptions();
            RegisterAreaOptions();
            RegisterSpeedOptions();

        }
        /** @summary Registers the global Number format object.
        */
        private void RegisterNumberformat()
        {

            // JavaScriptSerializer writes the public properties of the current culture's
            // NumberFormatInfo, such as the decimal and group separators. This lets the client
            // parse and format numbers the way the server culture does.
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            NumberFormatInfo numberFormat = CultureInfo.CurrentCulture.NumberFormat;
            dictionary.Add("numberFormatUOM", numberFormat);
            string json = serializer.Serialize(dictionary);
            string script = string.Format("dorveren.companyon.unitOfMeasure.numberFormatUOM={0};", json);
            ScriptManager.RegisterStartupScript(unitOfMeasurePanel, unitOfMeasurePanel.GetType(), "numberUOM", script, true);
        }

        /// <summary>
        /// Publishes the localized invalid-format message under messagesUOM.Invalid_FormatUOM. The
        /// client reads it from this global rather than from the per-instance settings.
        /// </summary>
        private void RegisterMessagesforUOM()
        {

            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            dictionary.Add("Invalid_FormatUOM", Utilities.GetLocalizedString("$Resources:WebParts_UnitOfMeasure_Invalid_Format", Constants.CompanyOnResourceFile));
            string json = serializer.Serialize(dictionary);
            string script = string.Format("dorveren.companyon.unitOfMeasure.messagesUOM={0};", json);
            ScriptManager.RegisterStartupScript(unitOfMeasurePanel, unitOfMeasurePanel.GetType(), "messagesUOM", script, true);
        }

        /// <summary>
        /// Builds a lookup from each localized unit type name to a fixed English key. The raw list
        /// is also kept under Unit_Types so the client can rebuild the display order.
        /// </summary>
        private void RegisterUnitTypes()
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            string unitTypes = Utilities.GetLocalizedString("$Resources:WebParts_UnitOfMeasure_UnitTypes", Constants.CompanyOnResourceFile);
            dictionary.Add("Unit_Types", unitTypes);
            // The order of these keys must match the order of names in the UnitTypes resource. The
            // resource may list at most six names; a seventh would index past this array. A name
            // repeated in the list, or equal to Unit_Types, makes Add throw.
            string[] unitTypeKeys = new string[] { "Length", "Volume", "Weight", "Area", "Temperature", "Speed" };
            // These names are not trimmed, so a space after a comma stays part of the key. For
            // example, "A,B" gives {"Unit_Types":"A,B","A":"Length","B":"Volume"}.
            string[] localizedUnitTypes = (unitTypes).Split(',');
            for(int i=0; i < localizedUnitTypes.Length; i++)
            {
                dictionary.Add(localizedUnitTypes[i], unitTypeKeys[i]);
            }

            string json = serializer.Serialize(dictionary);
            string script = string.Format("dorveren.companyon.unitOfMeasure.UnitTypes={0};", json);
            ScriptManager.RegisterStartupScript(unitOfMeasurePanel, unitOfMeasurePanel.GetType(), "unittypes", script, true);
        }

        private void RegisterLengthOptions()
        {
            string options = Utilities.GetLocalizedString("$Resources:WebParts_UnitOfMeasure_LengthOptions", Constants.CompanyOnResourceFile);
            // The options resource is a comma-separated list. An empty string yields one empty
            // element rather than an empty array.
            string[] optionArray = options.Split(',');

            optionArray = TrimArrayElements(optionArray);

            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // The join must happen before Array.Sort, because the sort reorders this same array in
            // place.
            dictionary.Add("LengthOptions", string.Join(",",optionArray)); // Don't sort these childoptions.
            // The sort uses the default string comparer. For example, " Metre, Inch" trims to
            // "Metre,Inch" for LengthOptions and sorts to "Inch,Metre" for LengthOptionsSort.
            Array.Sort(optionArray);
            dictionary.Add("LengthOptionsSort", string.Join(",", optionArray));

            string json = serializer.Serialize(dictionary);
            string script = string.Format("dorveren.companyon.unitOfMeasure.LengthOptions={0};", json);
            ScriptManager.RegisterStartupScript(unitOfMeasurePanel, unitOfMeasurePanel.GetType(), "lengthOptions", script, true);
        }

        /// <summary>
        /// Same steps as RegisterLengthOptions, using the mass and weight resource and keys.
        /// </summary>
        private void RegisterMassWeightOptions()
        {

            string options = Utilities.GetLocalizedString("$Resources:WebParts_UnitOfMeasure_MassWeightOptions", Constants.CompanyOnResourceFile);
            string[] optionArray = options.Split(',');

            optionArray = TrimArrayElements(optionArray);

            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            dictionary.Add("MassWeightOptions", string.Join(",", optionArray));
            Array.Sort(optionArray);
            dictionary.Add("MassWeightOptionsSort", string.Join(",", optionArray));

            string json = serializer.Serialize(dictionary);
            string script = string.Format("dorveren.companyon.unitOfMeasure.MassWeightOptions={0};", json);
            ScriptManager.RegisterStartupScript(unitOfMeasurePanel, unitOfMeasurePanel.GetType(), "massWeightOptions", script, true);
        }

        /// <summary>
        /// Same steps as RegisterLengthOptions, using the temperature resource and keys.
        /// </summary>
        private void RegisterTemperatureOptions()
        {

            string options = Utilities.GetLocalizedString("$Resources:WebParts_UnitOfMeasure_TemperatureOptions", Constants.CompanyOnResourceFile);
            string[] optionArray = options.Split(',');

            optionArray = TrimArrayElements(optionArray);

            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            dictionary.Add("TemperatureOptions", string.Join(",", optionArray));
            Array.Sort(optionArray);
            dictionary.Add("TemperatureOptionsSort", string.Join(",", optionArray));

            string json = serializer.Serialize(dictionary);
            string script = string.Format("dorveren.companyon.unitOfMeasure.TemperatureOptions={0};", json);
            ScriptManager.RegisterStartupScript(unitOfMeasurePanel, unitOfMeasurePanel.GetType(), "temperatureOptions", script, true);
        }

        /// <summary>
        /// Same steps as RegisterLengthOptions, using the volume resource and keys.
        /// </summary>
        private void RegisterVolumeOptions()
        {

            string options = Utilities.GetLocalizedString("$Resources:WebParts_UnitOfMeasure_VolumeOptions", Constants.CompanyOnResourceFile);
            string[] optionArray = options.Split(',');

            optionArray = TrimArrayElements(optionArray);

            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            dictionary.Add("VolumeOptions", string.Join(",", optionArray));
            Array.Sort(optionArray);
            dictionary.Add("VolumeOptionsSort", string.Join(",", optionArray));

            string json = serializer.Serialize(dictionary);
            string script = string.Format("dorveren.companyon.unitOfMeasure.VolumeOptions={0};", json);
            ScriptManager.RegisterStartupScript(unitOfMeasurePanel, unitOfMeasurePanel.GetType(), "volumeOptions", script, true);
        }

        /// <summary>
        /// Same steps as RegisterLengthOptions, using the area resource and keys.
        /// </summary>
        private void RegisterAreaOptions()
        {

            string options = Utilities.GetLocalizedString("$Resources:WebParts_UnitOfMeasure_AreaOptions", Constants.CompanyOnResourceFile);
            string[] optionArray = options.Split(',');

            optionArray = TrimArrayElements(optionArray);

            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            dictionary.Add("AreaOptions", string.Join(",", optionArray));
            Array.Sort(optionArray);
            dictionary.Add("AreaOptionsSort", string.Join(",", optionArray));

            string json = serializer.Serialize(dictionary);
            string script = string.Format("dorveren.companyon.unitOfMeasure.AreaOptions={0};", json);
            ScriptManager.RegisterStartupScript(unitOfMeasurePanel, unitOfMeasurePanel.GetType(), "areaOptions", script, true);
        }

        /// <summary>
        /// Same steps as RegisterLengthOptions, using the speed resource and keys. It is registered
        /// last in OnPreRender.
        /// </summary>
        private void RegisterSpeedOptions()
        {

            string options = Utilities.GetLocalizedString("$Resources:WebParts_UnitOfMeasure_SpeedOptions", Constants.CompanyOnResourceFile);
            string[] optionArray = options.Split(',');

            optionArray = TrimArrayElements(optionArray);
            
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            dictionary.Add("SpeedOptions", string.Join(",", optionArray));
            Array.Sort(optionArray);
            dictionary.Add("SpeedOptionsSort", string.Join(",", optionArray));

            string json = serializer.Serialize(dictionary);
            string script = string.Format("dorveren.companyon.unitOfMeasure.SpeedOptions={0};", json);
            ScriptManager.RegisterStartupScript(unitOfMeasurePanel, unitOfMeasurePanel.GetType(), "speedOptions", script, true);
        }

        /// <summary>
        /// Trims leading and trailing white space from each element in place and returns the same
        /// array instance. Callers can therefore use either the argument or the result.
        /// </summary>
        private string[] TrimArrayElements(string[] aryElements)
        {
            for (int idx = 0; idx < aryElements.Length; idx++)
            {
                aryElements[idx] = aryElements[idx].Trim();
            }
            return aryElements;
        }
    }
}
