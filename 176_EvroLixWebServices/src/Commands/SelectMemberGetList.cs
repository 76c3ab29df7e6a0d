/*
 * Requests the members of a list for the element browser and returns the children of the parsed
 * root Member. The parameters node carries the list, the selected member, the caption column and a
 * report unique name, all escaped. The three-argument constructor sends an empty report unique
 * name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using EvroLix.WSDataProvider;
using EvroLix.WSDataProvider.PropertyBags.ElementBrowser;

namespace EvroLix.WebServices.Commands
{
    /// <summary>
    /// Fetches the members of a list (global list or hierarchy) for the element browser, with the selected member
    /// and the caption column.
    /// </summary>
    public class SelectMemberGetList : InstanceDependantCommand
    {
        private readonly string m_sListId;
        private readonly string m_sSelectedMember;
        private readonly string m_sColumnCaptionName;
        private readonly string m_sReportUniqueName;

        /// <summary>
        /// Chains to the full constructor with string.Empty, so report_unique_name is always
        /// written and is empty in this case.
        /// </summary>
        public SelectMemberGetList(string listId, string selectedMember, string columnCaptionName)
            : this(listId, selectedMember, columnCaptionName, string.Empty)
        {
        }

        public SelectMemberGetList(string listId, string selectedMember, string columnCaptionName, string reportUniqueName)
        {
            m_sCommandId = "SelectMember_GetList";
            m_sListId = listId;
            m_sSelectedMember = selectedMember;
            m_sColumnCaptionName = columnCaptionName;
            m_sReportUniqueName = reportUniqueName;
        }

        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            base.OnWriteParametersNodeChildren(ref buffer);
            // Every value passes SecurityElement.Escape, so member names or ids that contain < or
            // & are still valid XML.
            buffer.Append("<list_definition>" + System.Security.SecurityElement.Escape(m_sListId) + "</list_definition>");
            buffer.Append("<selected_member>" + System.Security.SecurityElement.Escape(m_sSelectedMember) + "</selected_member>");
            buffer.Append("<column_caption_name>" + System.Security.SecurityElement.Escape(m_sColumnCaptionName) + "</column_caption_name>");
            buffer.Append("<report_unique_name>" + System.Security.SecurityElement.Escape(m_sReportUniqueName) + "</report_unique_name>");
        }

        /// <summary>
        /// The server's XML is loaded as one Member, and its Children become the result. On any
        /// exception the error goes to Result and members stays null, so the caller must check the
        /// returned Status before using the list.
        /// </summary>
        public CommandStatus Execute(out List<Member> members)
        {
            members = null;
            try
            {
                string xml = string.Empty;
                base.Execute(out xml);
                members = XmlObject.Load<Member>(xml).Children;
            }
            catch (Exception ex)
            {
                Result.AddError(ex);
            }
            return this.Status;
        }
    }
}
