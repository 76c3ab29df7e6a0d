/*
 * Sends the data source settings of a report catalog to the server. The command node carries the
 * project and report catalog names, and the parameters node carries the serialized DataSources.
 */
using System.Text;
using EvroLix.WSDataProvider;

namespace EvroLix.WebServices.Commands
{
    /// <summary>Sets the user's settings (user names, passwords) of the business databases of a report catalog.</summary>
    public class SetDatabasesCommand : Command
    {
        private readonly string m_strProjectID;
        private readonly string m_strReportCatalogID;
        private readonly DataSources m_DataSources;

        public SetDatabasesCommand(string projectID, string reportCatalogID, DataSources dataSources)
        {
            m_sCommandId = "SetDatabases";
            m_strProjectID = projectID;
            m_strReportCatalogID = reportCatalogID;
            m_DataSources = dataSources;
        }

        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            base.OnWriteParametersNodeChildren(ref buffer);
            // DataSources serializes itself through Save, and that output is appended as it
            // stands.
            buffer.Append(m_DataSources.Save());
        }

        /// <summary>
        /// Replaces the base command node layout so that project_name and report_catalog_name sit
        /// between the repository node and the user node. The other nodes come from the base
        /// helpers in this fixed order, with parameters last.
        /// </summary>
        protected override void OnWriteCommandNodeChildren(ref StringBuilder buffer)
        {
            OnWriteSessionKeyNode(ref buffer);
            OnWriteRepositoryNode(ref buffer);
            buffer.Append("<project_name>");
            buffer.Append(m_strProjectID);
            buffer.Append("</project_name>");
            buffer.Append("<report_catalog_name>");
            buffer.Append(m_strReportCatalogID);
            buffer.Append("</report_catalog_name>");
            OnWriteUserNode(ref buffer);
            OnWriteDescriptionNode(ref buffer);
            OnWriteParametersNode(ref buffer);
        }
    }
}
