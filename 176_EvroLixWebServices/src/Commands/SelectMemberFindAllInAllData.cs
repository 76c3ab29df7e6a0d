/*
 * Sends a find-all member search: the search text becomes a command parameter, the XML returned by
 * the base Execute is loaded as a Member, and that member's children are handed back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EvroLix.WSDataProvider.PropertyBags;
using EvroLix.WSDataProvider;
using EvroLix.WSDataProvider.PropertyBags.ElementBrowser;

namespace EvroLix.WebServices.Commands
{
    public class SelectMemberFindAllInAllData : InstanceDependantCommand
    {
        private readonly string m_sSearchString = "";

        public SelectMemberFindAllInAllData(string searchString)
        {
            m_sCommandId = "SelectMember_FindAllInAllData";
            m_sSearchString = searchString;
        }

        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            base.OnWriteParametersNodeChildren(ref buffer);
            buffer.Append("<searchstring>");
            // Escaping keeps characters such as < or & in the search text from breaking the
            // parameters XML.
            buffer.Append(System.Security.SecurityElement.Escape(m_sSearchString));
            buffer.Append("</searchstring>");
        }

        public CommandStatus Execute(out List<Member> members)
        {
            // Stays null when execution or parsing throws; the exception is recorded in Result and
            // the caller reads the outcome from the returned Status.
            members = null;
            try
            {
                string xml = string.Empty;
                base.Execute(out xml);

                Member collectionMember = XmlObject.Load<Member>(xml);
                members = collectionMember.Children;
            }
            catch (Exception ex)
            {
                Result.AddError(ex);
            }

            return this.Status;
        }
    }
}
