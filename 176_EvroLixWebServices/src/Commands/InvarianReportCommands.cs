/*
 * Defines three commands that write their request as XML through two hooks of the Command base.
 * Each constructor sets m_sCommandId and keeps its arguments in read-only fields.
 * OnWriteCommandNodeChildren sets the order of the child nodes, and OnWriteParametersNodeChildren
 * adds command-specific parameter elements after whatever the base writes. All three put the
 * project and report catalog names into project_name and report_catalog_name elements.
 */
using System.Text;

namespace EvroLix.WebServices.Commands
{
    /// <summary>
    /// Sends the auth-system GUID and user name as parameters, and the project and catalog names in
    /// the command node.
    /// </summary>
    public class GetFailedConnectionsCommand : Command
    {
        /// <summary>
        /// The empty-string initializer is always replaced, because the constructor assigns this
        /// field.
        /// </summary>
        private readonly string m_strAuthSystemGuid = string.Empty;
        private readonly string m_strProjectID;
        private readonly string m_strReportCatalogID;
        private readonly string m_strUser;

        public GetFailedConnectionsCommand(string authSystemGuid, string user,
            string projectID, string reportCatalogID)
        {
            m_sCommandId = "GetFailedConnections";
            m_strAuthSystemGuid = authSystemGuid;
            m_strUser = user;
            m_strProjectID = projectID;
            m_strReportCatalogID = reportCatalogID;
        }

        /// <summary>
        /// The base children come first, then AuthSysGuid and UserName, with the stored strings
        /// appended exactly as they were passed in.
        /// </summary>
        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            base.OnWriteParametersNodeChildren(ref buffer);
            buffer.Append("<AuthSysGuid>");
            buffer.Append(m_strAuthSystemGuid);
            buffer.Append("</AuthSysGuid>");
            buffer.Append("<UserName>");
            buffer.Append(m_strUser);
            buffer.Append("</UserName>");
        }

        /// <summary>
        /// Writes session key, repository, project_name, report_catalog_name, user, description and
        /// parameters in this order; the order of the calls is the order of the elements in the
        /// output.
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

    /// <summary>
    /// Has the same fields and the same XML layout as GetFailedConnectionsCommand; only the command
    /// id differs.
    /// </summary>
    public class GetDatabasesCommand : Command
    {
        private readonly string m_strAuthSystemGuid = "";
        private readonly string m_strProjectID;
        private readonly string m_strReportCatalogID;
        private readonly string m_strUser;

        public GetDatabasesCommand(string authSystemGuid, string user,
            string projectID, string reportCatalogID)
        {
            // This id is the only thing that sets this request apart from GetFailedConnections.
            m_sCommandId = "GetDatabases";
            m_strAuthSystemGuid = authSystemGuid;
            m_strUser = user;
            m_strProjectID = projectID;
            m_strReportCatalogID = reportCatalogID;
        }

        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            base.OnWriteParametersNodeChildren(ref buffer);
            buffer.Append("<AuthSysGuid>");
            buffer.Append(m_strAuthSystemGuid);
            buffer.Append("</AuthSysGuid>");
            buffer.Append("<UserName>");
            buffer.Append(m_strUser);
            buffer.Append("</UserName>");
        }

        /// <summary>
        /// Uses the same node order as the other commands here, so requests differ only in their id
        /// and parameters.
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

    /// <summary>
    /// Carries the old password, the new password and its confirmation, and takes no user or
    /// auth-system arguments.
    /// </summary>
    public class ChangePasswordCommand : Command
    {
        private readonly string m_strNewPassword;
        private readonly string m_strNewPasswordConfirmed;
        private readonly string m_strOldPassword;
        private readonly string m_strProjectID;
        private readonly string m_strReportCatalogID;

        public ChangePasswordCommand(string projectName,
            string reportCatalogName,
            string oldPassword,
            string newPassword,
            string newPasswordConfirmed)
        {
            // The project and catalog names are stored unencoded, while the three passwords are
            // encoded below.
            m_sCommandId = "ChangePassword";
            m_strProjectID = projectName;
            m_strReportCatalogID = reportCatalogName;
            // The passwords are XML-encoded once, at construction, so the fields already hold
            // encoded text and OnWriteParametersNodeChildren appends them without further
            // escaping.
            m_strNewPassword = xmlEncode(newPassword);
            m_strOldPassword = xmlEncode(oldPassword);
            m_strNewPasswordConfirmed = xmlEncode(newPasswordConfirmed);
        }

        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            // The three password elements follow whatever parameters the base writes, in the order
            // old, new, confirmed.
            base.OnWriteParametersNodeChildren(ref buffer);
            buffer.Append("<old_password>");
            buffer.Append(m_strOldPassword);
            buffer.Append("</old_password>");
            buffer.Append("<new_password>");
            buffer.Append(m_strNewPassword);
            buffer.Append("</new_password>");
            buffer.Append("<confirmed_password>");
            buffer.Append(m_strNewPasswordConfirmed);
            buffer.Append("</confirmed_password>");
        }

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
