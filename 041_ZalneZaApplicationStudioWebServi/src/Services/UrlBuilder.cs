/*
 * Builds absolute links to the default.aspx page from a UrlParameters object. The URL is built in
 * a single StringBuilder in three steps: AddAddress writes protocol, server, port and root,
 * AddStartParameter opens the query with directLink, and AddParameters appends every further
 * setting with ampersands. Every value goes through the injected HttpContextHelper's UrlEncode,
 * while keys are written as they are. GetUrl and GetUrlWithOutInstanceId differ only in whether
 * InstanceId is appended.
 */
using System;
using System.Text;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Services
{
    public class UrlBuilder : IUrlBuilder
    {
        #region Instance Properties

        /// <summary>
        /// Set once by the constructor and used for every parameter value; if it is null, the first
        /// encoding call throws a NullReferenceException.
        /// </summary>
        public IHttpContextHelper HttpContextHelper { get; protected set; }

        #endregion

        #region Constructors and Destructors

        public UrlBuilder(IHttpContextHelper httpContextHelper)
        {
            HttpContextHelper = httpContextHelper;
        }

        #endregion

        #region Public Methods

        public string GetUrl(UrlParameters parameters)
        {
            var url = new StringBuilder();

            // The start parameter must come right after the page, since it writes the question
            // mark and every later parameter begins with an ampersand.
            AddAddress(url, parameters, PAGE_DEFAULT);
            // A string is passed here, so the bool-to-number conversion in AddStartParameter does
            // not apply: the value stays as lowercased text, such as true, not 1.
            AddStartParameter(url, PARAM_DIRECTLINK, parameters.DirectLink.ToString().ToLower());
            // Conditional mode is true, so show flags and useStartReport appear only when false.
            AddParameters(url, parameters, true, true);

            return url.ToString();
        }

        public string GetUrlWithOutInstanceId(UrlParameters parameters)
        {
            var url = new StringBuilder();

            AddAddress(url, parameters, PAGE_DEFAULT);
            AddStartParameter(url, PARAM_DIRECTLINK, parameters.DirectLink.ToString().ToLower());
            // Same as GetUrl except that addInstanceId is false, so no InstanceId pair is written.
            AddParameters(url, parameters, true, false);

            return url.ToString();
        }

        #endregion

        #region Protected methods

        protected void AddRelativeAddress(StringBuilder url, string page)
        {
            // Produces a path relative to the current folder, for example ./empty.aspx, with no
            // protocol or server.
            url.Append("." + SLASH).Append(page);
        }

        protected void AddAddress(StringBuilder url, UrlParameters parameters)
        {
            url.Append(parameters.UseHttps ? PROTOCOL_HTTPS : PROTOCOL_HTTP).Append(parameters.Server).Append(COLON).Append(parameters.Port.ToString()).Append(SLASH).Append(parameters.Root).Append(SLASH);
        }

        protected void AddAddress(StringBuilder url, UrlParameters parameters, string page)
        {
            url.Append(parameters.UseHttps ? PROTOCOL_HTTPS : PROTOCOL_HTTP).Append(parameters.Server).Append(COLON).Append(parameters.Port.ToString()).Append(SLASH).Append(parameters.Root).Append(SLASH).Append(page);
        }

        protected void AddAddress(StringBuilder url, UrlParameters parameters, String folder, String item)
        {
            url.Append(parameters.UseHttps ? PROTOCOL_HTTPS : PROTOCOL_HTTP).Append(parameters.Server).Append(COLON).Append(parameters.Port.ToString()).Append(SLASH).Append(parameters.Root).Append(SLASH).Append(folder).Append(SLASH).Append(item);
        }

        protected void AddAddress(StringBuilder url, UrlParameters parameters, String[] folders, String item)
        {
            // Each folder is followed by a slash, so folders a and b with item x.aspx give
            // root/a/b/x.aspx. An empty array gives root/x.aspx.
            url.Append(parameters.UseHttps ? PROTOCOL_HTTPS : PROTOCOL_HTTP).Append(parameters.Server).Append(COLON).Append(parameters.Port.ToString()).Append(SLASH).Append(parameters.Root).Append(SLASH);
            foreach (String folder in folders)
            {
                url.Append(folder).Append(SLASH);
            }
            url.Append(item);
        }


        protected String GetAddress(String server, String[] folders, String item)
        {
            var url = new StringBuilder();
            // Unlike AddAddress, this writes no protocol or port: the server string is used as
            // given, followed by a slash.
            url.Append(server).Append(SLASH);
            foreach (String folder in folders)
            {
                url.Append(folder).Append(SLASH);
            }
            url.Append(item);
            return url.ToString();
        }


        /// <summary>
        /// Appends all query pairs after the start parameter, in a fixed order. When conditional is
        /// true, each show flag and useStartReport is written only when false. When it is false,
        /// every one is written as 1 or 0. addInstanceId controls only the InstanceId pair.
        /// </summary>
        protected void AddParameters(StringBuilder url, UrlParameters parameters, bool conditional, bool addInstanceId)
        {

            if (parameters.HasAuthenticationSystem)
            {
                // An AuthenticationSystem value not listed in these cases adds no loginAuthSys
                // pair at all.
                switch (parameters.AuthenticationSystem)
                {
                    case AuthenticationSystems.Basic: AddParameter(url, PARAM_LOGINAUTHSYS, PARAM_LOGINAUTHSYS_BASIC); break;
                    case AuthenticationSystems.Windows: AddParameter(url, PARAM_LOGINAUTHSYS, PARAM_LOGINAUTHSYS_WINDOWS); break;
                    case AuthenticationSystems.DorverenFs: AddParameter(url, PARAM_LOGINAUTHSYS, PARAM_LOGINAUTHSYS_INFORFS); break;
                }
            }
            if (parameters.HasRepository)
            {
                AddParameter(url, PARAM_LOGINREPOSITORY, parameters.RepositoryName);
            }
            if (parameters.HasProject)
            {
                AddParameter(url, PARAM_LOGINPROJECT, parameters.ProjectName);
            }
            if (parameters.HasReportCatalog)
            {
                AddParameter(url, PARAM_LOGINREPORTCATALOG, parameters.ReportCatalogName);
            }

            if (parameters.HasReportGuid)
            {
                AddParameter(url, PARAM_REPORTGUID, parameters.ReportGuid);
            }

            if (parameters.HasCurrentLanguage)
            {
                // The current language uses the same VariableName/VariableValue keys as the global
                // variables, with _currentLanguage as the name, so it is written before them as
                // one more name/value pair.
                AddParameter(url, PARAM_VARIABLENAME, PARAM_CURRENTLANGUAGE);
                AddParameter(url, PARAM_VARIABLEVALUE, parameters.CurrentLanguage);
            }

            // Written on every call, whatever the other flags hold. A null value throws inside
            // AddParameter.
            AddParameter(url, PARAM_SINGLEREPORTCATALOG, parameters.SingleReportCatalog);

            // Conditional mode leaves out flags that are true, so only the features turned off
            // show up in the URL, for example &tfPDF=0.
            if (conditional)
            {
                ConditionalAddParameter(url, PARAM_SHOWLOGIN, parameters.ShowLogin);
                ConditionalAddParameter(url, PARAM_SHOWBACK, parameters.ShowBack);
                ConditionalAddParameter(url, PARAM_SHOWCHANGEPW, parameters.ShowChangePassword);
                ConditionalAddParameter(url, PARAM_SHOWEDITALIAS, parameters.ShowEditAlias);
                ConditionalAddParameter(url, PARAM_SHOWEXCEL, parameters.ShowExcel);
                ConditionalAddParameter(url, PARAM_SHOWLOGOFF, parameters.ShowLogOff);
                ConditionalAddParameter(url, PARAM_SHOWPDF, parameters.ShowPDF);
                ConditionalAddParameter(url, PARAM_SHOWPRINTFOLDER, parameters.ShowPrintFolder);
                ConditionalAddParameter(url, PARAM_SHOWHELP, parameters.ShowHelp);
                ConditionalAddParameter(url, PARAM_SHOWWRITEBACK, parameters.ShowWriteBack);
                ConditionalAddParameter(url, PARAM_SHOWSCHEDULEDTASKS, parameters.ShowScheduledTasks);

                ConditionalAddParameter(url, PARAM_USESTARTREPORT, parameters.UseStartReport);
            }
            else
            {
                AddParameter(url, PARAM_SHOWLOGIN, parameters.ShowLogin);
                AddParameter(url, PARAM_SHOWBACK, parameters.ShowBack);
                AddParameter(url, PARAM_SHOWCHANGEPW, parameters.ShowChangePassword);
                AddParameter(url, PARAM_SHOWEDITALIAS, parameters.ShowEditAlias);
                AddParameter(url, PARAM_SHOWEXCEL, parameters.ShowExcel);
                AddParameter(url, PARAM_SHOWLOGOFF, parameters.ShowLogOff);
                AddParameter(url, PARAM_SHOWPDF, parameters.ShowPDF);
                AddParameter(url, PARAM_SHOWPRINTFOLDER, parameters.ShowPrintFolder);
                AddParameter(url, PARAM_SHOWHELP, parameters.ShowHelp);
                AddParameter(url, PARAM_SHOWWRITEBACK, parameters.ShowWriteBack);
                AddParameter(url, PARAM_SHOWSCHEDULEDTASKS, parameters.ShowScheduledTasks);
                AddParameter(url, PARAM_USESTARTREPORT, parameters.UseStartReport);
            }

            if (addInstanceId)
            {
                // Calling ToString on InstanceId means a null value throws rather than being
                // skipped.
                AddParameter(url, PARAM_INSTANCEID, parameters.InstanceId);
            }

            // Title bar and report tree flags are always written, as 1 or 0.
            AddParameter(url, PARAM_SHOWTOPFRAME, parameters.ShowTitlebar);
            AddParameter(url, PARAM_SHOWTREE, parameters.ShowReportTree);
            // A hidden title bar also adds DisableButtons=1, so false here gives both
            // showTopFrame=0 and DisableButtons=1.
            if (!parameters.ShowTitlebar)
            {
                AddParameter(url, PARAM_DISABLEBUTTONS, true);
            }

            if (parameters.HasLocale)
            {
                AddParameter(url, PARAM_LOCALE, parameters.Locale);
            }

            // Each variable writes its name and then its value, so the pairs alternate and each
            // value directly follows its name. The report variables below do the same under their
            // own keys.
            foreach (Variable variable in parameters.GlobalVariables)
            {
                AddParameter(url, PARAM_VARIABLENAME, variable.VariableName);
                AddParameter(url, PARAM_VARIABLEVALUE, variable.VariableValue);
            }

            foreach (Variable variable in parameters.ReportVariables)
            {
                AddParameter(url, PARAM_REPORTVARIABLENAME, variable.VariableName);
                AddParameter(url, PARAM_REPORTVARIABLEVALUE, variable.VariableValue);
            }
        }

        /// <summary>
        /// Opens the query string with a question mark, so it must be the first parameter written
        /// after the address. A bool becomes 1 or 0 through Convert.ToInt32. Any other type uses
        /// its ToString text, and a null parameter throws before anything is appended.
        /// </summary>
        protected void AddStartParameter(StringBuilder url, string key, object parameter)
        {
            var convertedParameter = parameter.ToString();
            if (parameter.GetType() == typeof(bool))
            {
                convertedParameter = (Convert.ToInt32(parameter)).ToString();
            }
            url.Append(QUESTIONMARK).Append(key).Append(EQUAL_SIGN).Append(HttpContextHelper.UrlEncode(convertedParameter));
        }

        /// <summary>
        /// Same conversion as AddStartParameter but prefixed with an ampersand, so it assumes a
        /// query string is already open. Example: key showTree with true appends &amp;showTree=1.
        /// </summary>
        protected void AddParameter(StringBuilder url, string key, object parameter)
        {
            var convertedParameter = parameter.ToString();
            if (parameter.GetType() == typeof(bool))
            {
                convertedParameter = (Convert.ToInt32(parameter)).ToString();
            }
            url.Append(AMPERSAND).Append(key).Append(EQUAL_SIGN).Append(HttpContextHelper.UrlEncode(convertedParameter));
        }

        /// <summary>
        /// Writes the pair only when the flag is false, and then always with the value 0, so a true
        /// flag leaves the URL unchanged.
        /// </summary>
        protected void ConditionalAddParameter(StringBuilder url, string key, bool parameter)
        {
            if (!parameter)
            {
                string convertedParameter = (Convert.ToInt32(parameter)).ToString();
                url.Append(AMPERSAND).Append(key).Append(EQUAL_SIGN).Append(HttpContextHelper.UrlEncode(convertedParameter));
            }
        }
        #endregion

        #region Constants
        private const string SLASH = "/";
        private const string HASH = "#";
        private const string COLON = ":";
        /// <summary>
        /// Scheme names in URLs are case-insensitive, so the uppercase prefixes still form valid
        /// addresses.
        /// </summary>
        private const string PROTOCOL_HTTP = "HTTP://";
        private const string PROTOCOL_HTTPS = "HTTPS://";
        private const string PAGE_DEFAULT = "default.aspx";
        private const string PAGE_EMPTY = "empty.aspx";
        private const string FOLDER_WEBSERVICES_SERVICES = "Services";
        private const string QUESTIONMARK = "?";
        private const string EQUAL_SIGN = "=";
        private const string AMPERSAND = "&";
        private const string PARAM_SERVER = "server";
        private const string PARAM_PORT = "port";
        private const string PARAM_ROOT = "root";
        private const string PARAM_DIRECTLINK = "directLink";
        private const string PARAM_SHOWLOGIN = "showlogin";
        private const string PARAM_CURRENTLANGUAGE = "_currentLanguage";
        private const string PARAM_DISABLEBUTTONS = "DisableButtons";
        private const string PARAM_LOGINREPOSITORY = "loginRepository";
        private const string PARAM_LOGINAUTHSYS = "loginAuthSys";
        private const string PARAM_LOGINPROJECT = "loginProject";
        private const string PARAM_LOGINREPORTCATALOG = "loginReportCatalog";
        private const string PARAM_USESTARTREPORT = "useStartReport";
        private const string PARAM_REPORTGUID = "reportGUID";
        private const string PARAM_SHOWTREE = "showTree";
        private const string PARAM_SHOWTOPFRAME = "showTopFrame";
        private const string PARAM_SHOWLOGOFF = "tfLogoff";
        private const string PARAM_SHOWCHANGEPW = "tfChangePW";
        private const string PARAM_SHOWEDITALIAS = "tfEditAlias";
        private const string PARAM_SHOWBACK = "tfBack";
        private const string PARAM_SHOWPRINTFOLDER = "tfPrintFolder";
        private const string PARAM_SHOWEXCEL = "tfExcel";
        private const string PARAM_SHOWPDF = "tfPDF";
        private const string PARAM_SHOWHELP = "tfHelp";
        private const string PARAM_SHOWWRITEBACK = "tfWriteback";
        private const string PARAM_SHOWSCHEDULEDTASKS = "tfScheduleTasks";

        private const string PARAM_INSTANCEID = "InstanceId";
        private const string PARAM_CLOSEINSTANCEID = "CloseInstanceId";
        private const string PARAM_LOGINAUTHSYS_WINDOWS = "Windows";
        private const string PARAM_LOGINAUTHSYS_INFORFS = "DorverenFs";
        private const string PARAM_LOGINAUTHSYS_BASIC = "Basic";
        private const string PARAM_SHUTDOWNREPORTENGINE = "doShutdown";
        private const string PARAM_VARIABLENAME = "VariableName";
        private const string PARAM_VARIABLEVALUE = "VariableValue";
        private const string PARAM_REPORTVARIABLENAME = "ReportVariableName";
        private const string PARAM_REPORTVARIABLEVALUE = "ReportVariableValue";
        private const string PARAM_SINGLEREPORTCATALOG = "SingleReportCatalog";
        private const string PARAM_LOCALE = "CL";

        /// <summary>
        /// Public defaults that callers can put into Port. AddAddress writes whatever Port holds
        /// and never fills in these values by itself.
        /// </summary>
        public const int DEFAULT_PORT_HTTP = 80;
        public const int DEFAULT_PORT_HTTPS = 443;
        #endregion
    }
}
