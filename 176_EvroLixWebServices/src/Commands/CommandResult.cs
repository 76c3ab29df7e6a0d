/*
 * Turns the XML reply of a command into a status, an ordered list of error texts and a few values
 * read from the first ov_result element. Load resets every field through Clear and then fills them
 * in document order; an exception while parsing sets the status to Invalid but keeps fields
 * already read. Errors come in this order: non-empty onVisionInfo texts, the ov_result element's
 * own text, then messages appended through AddError.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;
using ZalneZa.Repository.Sso;

namespace EvroLix.WebServices.Commands
{
    public class CommandResult
    {
        #region Properties

        private bool _bShowDbConnectionManager = false;
        private bool _bShutdownApplication = false;
        /// <summary>
        /// Stays null unless ReportLanguage holds a culture identifier that
        /// CultureInfo.GetCultureInfo accepts.
        /// </summary>
        private CultureInfo _ciReportLanguage = null;
        private string _reportGuid = null;

        /// <summary>
        /// Load replaces this list, so errors added through AddError before a Load are discarded.
        /// </summary>
        private List<string> _errors = new List<string>();
        private CommandStatus _status = CommandStatus.None;
        private string _xml = string.Empty;

        #endregion

        #region Private methods

        private void Clear()
        {
            _xml = string.Empty;
            _bShutdownApplication = false;
            _bShowDbConnectionManager = false;
            _status = CommandStatus.None;
            _errors = new List<string>();
            _ciReportLanguage = null;
            _reportGuid = null;
        }  

        /// <summary>
        /// Returns null for a null node, an empty InnerText unchanged, and otherwise the first
        /// direct text child's value: &lt;a&gt;x&lt;b&gt;y&lt;/b&gt;&lt;/a&gt; gives "x", but
        /// &lt;a&gt;&lt;b&gt;y&lt;/b&gt;&lt;/a&gt; gives null.
        /// </summary>
        private string GetTextValue(XmlNode node)
        {
            if (node == null)
            {
                return null;
            }

            if (string.IsNullOrEmpty(node.InnerText))
            {
                return node.InnerText;
            }

            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Text)
                {
                    return (child.Value);
                }
            }
            return (null);
        }

        #endregion

        #region Internal

        internal void Load(string xml)
        {
            Clear();

            // A null reply is kept as the empty string, which LoadXml rejects, so the outer catch
            // sets Invalid.
            _xml = xml != null ? xml : string.Empty;

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(_xml);

                XmlNodeList nodelist = doc.GetElementsByTagName("ov_result");
                // Without an ov_result element no flags or errors are read.
                if (nodelist.Count == 0)
                {
                    _status = CommandStatus.Invalid;
                    return;
                }

                // status, errors

                string sValue = null;
                XmlNode ovresult = nodelist.Item(0);
                XmlAttributeCollection attributes = ovresult.Attributes;
                XmlNode attribute = null;

                // SHOW DB CONNECTION MANAGER
                attribute = attributes.GetNamedItem("showDBConnectionManager");
                if (attribute != null)
                {
                    // Convert.ToBoolean accepts "true" or "false" in any case; text such as "1"
                    // throws, and the outer catch sets Invalid without reading the later
                    // attributes.
                    _bShowDbConnectionManager = Convert.ToBoolean(attribute.Value);
                }

                // shutdownApplication
                attribute = attributes.GetNamedItem("shutdownApplication");
                if (attribute != null)
                {
                    _bShutdownApplication = Convert.ToBoolean(attribute.Value);
                }

                // REPORT GUID
                attribute = attributes.GetNamedItem("ReportGuid");
                if (attribute != null)
                {
                    _reportGuid = attribute.Value;
                }

                // PICKLIST

                attribute = attributes.GetNamedItem("name");
                // A name starting with PickList, in any case, means Success at once: type, errors
                // and report language are not read.
                if (attribute != null && attribute.Value.StartsWith("PickList", StringComparison.InvariantCultureIgnoreCase))
                {
                    _status = CommandStatus.Success;
                    return;
                }

                // STATUS (Success, Error, Warning)

                nodelist = doc.GetElementsByTagName("type");
                if (nodelist.Count > 0)
                {
                    // A type element without a direct text child makes GetTextValue return null,
                    // and the exception from ToLower ends in the outer catch, giving Invalid.
                    sValue = GetTextValue(nodelist.Item(0)).ToLower();

                    // The text is lowercased first, so "Error" and "ERROR" both give Error;
                    // unlisted text gives Invalid, and a reply with no type element keeps None.
                    switch (sValue)
                    {
                        case "error":
                            _status = CommandStatus.Error;
                            break;

                        case "warning":
                        case "onvisioninfo":    // TORVODEX Decision and a lot of other commands returns a status of "On Vision Info". This contains stuff like error messages..    
                            _status = CommandStatus.Warning;
                            break;

                        case "success":
                            _status = CommandStatus.Success;
                            break;

                        default:
                            _status = CommandStatus.Invalid;
                            break;
                    }
                }

                // ERRORS

                nodelist = doc.GetElementsByTagName("onVisionInfo");
                if (nodelist.Count > 0)
                {

                    // Room for each onVisionInfo entry plus the ov_result text added below.
                    _errors.Capacity = nodelist.Count + 1;
                    foreach (XmlNode node in nodelist)
                    {
                        sValue = GetTextValue(node);
                        if (!string.IsNullOrEmpty(sValue))
                        {
                            _errors.Add(System.Web.HttpUtility.HtmlDecode(sValue)); // Remove xml encodings like '&quot;'
                        }
                    }
                }

                // Appended after the onVisionInfo texts:
                // <ov_result>Failed<onVisionInfo>x</onVisionInfo></ov_result> yields ["x",
                // "Failed"].
                sValue = GetTextValue(ovresult);
                if (!string.IsNullOrEmpty(sValue))
                {
                    _errors.Add(System.Web.HttpUtility.HtmlDecode(sValue)); // Remove xml encodings like '&quot;'
                }

                // Handle report language
                nodelist = doc.GetElementsByTagName("ReportLanguage");
                if (nodelist.Count > 0)
                {
                    // A separate try lets a non-numeric or unknown language value leave the
                    // language null without changing the status.
                    try
                    {
                        sValue = GetTextValue(nodelist.Item(0));
                        int nLang = Convert.ToInt32(sValue);
                        _ciReportLanguage = CultureInfo.GetCultureInfo(nLang);
                    }
                    catch (Exception) { }
                }
            }
            catch (Exception)
            {
                _status = CommandStatus.Invalid;
            }
        }

        #endregion

        #region Public methods

        public string GetCombinedErrors()
        {
            return (GetCombinedErrors("\r\n"));
        }

        public string GetCombinedErrors(string separator)
        {
            if ((_errors == null) || (_errors.Count == 0))
            {
                return (string.Empty);
            }

            // A null or empty separator falls back to carriage return plus line feed.
            if (string.IsNullOrEmpty(separator))
            {
                separator = "\r\n";
            }
    
            System.Text.StringBuilder s = new System.Text.StringBuilder();

            foreach (string error in _errors)
            {
                // The separator goes only between entries: ["a", "b"] with "; " gives "a; b".
                if (s.Length > 0)
                {
                    s.Append(separator);
                }

                s.Append(error);
            }

            return (s.ToString());
        }

        /// <summary>
        /// Recurses first, so for Outer wrapping Inner the list gains Inner's message and then
        /// Outer's.
        /// </summary>
        internal void AddError(Exception e)
        {
            if (e.InnerException != null)
            {
                AddError(e.InnerException);
            }

            _errors.Add(e.Message);
        } 
        #endregion

        #region Public properties
        public CommandStatus Status
        {
            get
            {
                return (_status);
            }
        } 

        /// <summary>
        /// Exactly the text given to Load, or empty when Load got null or has not run.
        /// </summary>
        public string RawXml
        {
            get
            {
                return (_xml);
            }
        }

        public bool ShutdownApplication
        {
            get 
            {
                return _bShutdownApplication;
            }
        }

        public bool ShowDbConnectionManager
        {
            get 
            {
                return _bShowDbConnectionManager;
            }
        }

        public string ReportGuid
        {
            get
            {
                return _reportGuid;
            }
        }

        private string MostRecentError
        {
            get
            {
                return (_errors.Count > 0 ? _errors[_errors.Count - 1] : string.Empty);
            }
        }

        /// <summary>
        /// First entry, which after Load is the first onVisionInfo text or else the ov_result text.
        /// </summary>
        private string OriginError
        {
            get
            {
                return (_errors.Count > 0 ? _errors[0] : string.Empty);
            }
        }

        public CultureInfo ReportLanguage
        {
            get { return _ciReportLanguage; }
        } 

        #endregion
    }
}
