using System.Security;
using System.Text;
using EvroLix.WebServices.Application;
using EvroLix.WebServices.Application.Classes;
using System;

namespace EvroLix.WebServices.Commands
{
    /// <summary>
    /// LoadReportSpecialCommand class
    /// </summary>
    public class LoadReportSpecialCommand : InstanceDependantCommand
    {

        /// <summary>
        /// Report name
        /// </summary>
        private readonly string m_strReportGuid = string.Empty;
        /// <summary>
        /// Query
        /// </summary>
        private readonly string m_query = null;
        /// <summary>
        /// Write back names
        /// </summary>
        private readonly string[] m_writeBackNames = null;
        /// <summary>
        /// Write back values
        /// </summary>
        private readonly string[] m_writeBackValues = null;
        /// <summary>
        /// Report parameters container
        /// </summary>
        private readonly DirectLink m_parameters;

        #region constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="reportGuid"> Report Guid </param>
        /// <param name="parameters"> Direct Link containing Report parameters</param>
        /// <param name="writeBackNames">Write Back Names</param>
        /// <param name="writeBackValues">Write Back Values</param>
        public LoadReportSpecialCommand(String reportGuid, DirectLink parameters, string[] writeBackNames, string[] writeBackValues)
        {
            m_sCommandId = "LoadReportSpecial";
            m_strReportGuid = reportGuid;
            m_query = null;
            m_parameters = parameters;
            m_writeBackNames = writeBackNames;
            m_writeBackValues = writeBackValues;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="reportGuid">Report GUID</param>
        /// <param name="query">Query</param>
        /// <param name="writeBackNames">Write back names</param>
        /// <param name="writeBackValues">Write back values</param>
        public LoadReportSpecialCommand(String reportGuid, string query, string[] writeBackNames, string[] writeBackValues)
        {
            m_sCommandId = "LoadReportSpecial";
            m_strReportGuid = reportGuid;
            m_query = query;
            m_parameters = null;
            m_writeBackNames = writeBackNames;
            m_writeBackValues = writeBackValues;
        }
        #endregion
        
        #region methods
        /// <summary>
        /// Writes a URL-decoded parameter tag
        /// </summary>
        /// <param name="buffer">buffer</param>
        /// <param name="sTagName">sTagName</param>
        /// <param name="sTagValue">sTagValue</param>
        protected void WriteParameterTag(ref StringBuilder buffer, string sTagName, string sTagValue)
        {
            // The value is URL-decoded first and then XML-escaped; for example "a%26b" becomes
            // "a&b" and is written as "a&amp;b".
            string value = System.Web.HttpContext.Current.Server.UrlDecode(sTagValue);
            string encodedValue = SecurityElement.Escape(value);

            buffer.Append("<");
            buffer.Append(sTagName);
            buffer.Append(">");
            buffer.Append(encodedValue);
            buffer.Append("</");
            buffer.Append(sTagName);
            buffer.Append(">");
        }

        #region protected methods
        /// <summary>
        /// write buffer
        /// </summary>
        /// <param name="buffer">buffer</param>
        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            base.OnWriteParametersNodeChildren(ref buffer);

            // Order within the parameters node: report identity first, then the variable query,
            // then write-back pairs.
            BuildReportNameParameter(ref buffer);

            BuildVariableParameterQuery(ref buffer); //Use for non-Interop build

            // Write-back pairs are sent only when both arrays exist and have the same length;
            // otherwise none are sent.
            if (m_writeBackNames != null && m_writeBackValues != null && m_writeBackNames.Length == m_writeBackValues.Length)
            {
                for (int i = 0; i < m_writeBackNames.Length; i++)
                {
                    // Entries with an empty name are skipped, along with their value.
                    if (!string.IsNullOrEmpty(m_writeBackNames[i]))
                    {
                        buffer.Append("<position>");
                        buffer.Append(SecurityElement.Escape(m_writeBackNames[i]));
                        buffer.Append("</position>");
                        buffer.Append("<value>");
                        buffer.Append(SecurityElement.Escape(m_writeBackValues[i]));
                        buffer.Append("</value>");
                    }
                }
            }
        }
        #endregion
        #endregion

        #region private methods

        /// <summary>
        /// Builds report name parameter
        /// </summary>
        /// <param name="buffer"></param>
        private void BuildReportNameParameter(ref StringBuilder buffer)
        {
            // An empty or null id counts as a GUID, so both report tags are written empty.
            bool isGuid = true;

            try
            {
                if (!string.IsNullOrEmpty(this.m_strReportGuid)) //Report GUID will be null or empty for local reports scenario.
                    new Guid(this.m_strReportGuid);
            }
            catch
            {
                isGuid = false;
            }

            // Use GUID and unique name
            buffer.Append("<report_guid>");
            // A parsable GUID goes into report_guid as it is; any other text goes, escaped, into
            // report_uniquename. Exactly one of the two tags is filled.
            if (isGuid)
            {
                buffer.Append(this.m_strReportGuid);
            }
            buffer.Append("</report_guid>");
            buffer.Append("<report_uniquename>");
            if (!isGuid)
            {
                buffer.Append(SecurityElement.Escape(this.m_strReportGuid));
            }
            buffer.Append("</report_uniquename>");
        }

        /// <summary>
        /// Use for non-Interop build
        /// </summary>
        /// <param name="buffer"></param>
        private void BuildVariableParameterQuery(ref StringBuilder buffer)
        {
            // Parameters from the DirectLink win when present; otherwise the raw query is appended
            // as it is, without escaping, so it must already be valid XML.
            string query = this.m_parameters != null ? this.m_parameters.BuildCommandQueryForReportDependentSettings() : this.m_query;
            buffer.Append(query);
        }

        #endregion
    }
}
