/*
 * Command that sends a search string and returns the children of the Member parsed from the reply.
 * The parameter writer appends an escaped searchstring element after the base class's children,
 * and Execute runs the base command, recording any failure on Result instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EvroLix.WSDataProvider;
using EvroLix.WSDataProvider.PropertyBags;
using EvroLix.WSDataProvider.PropertyBags.ElementBrowser;

namespace EvroLix.WebServices.Commands
{
    public class SelectMemberFindAllInPreviousData : InstanceDependantCommand
    {
        #region Member variables

        private string m_sSearchString = string.Empty;

        #endregion

        #region Constructor

        public SelectMemberFindAllInPreviousData(string searchString)
        {
            m_sCommandId = "SelectMember_FindAllInPreviousData";
            m_sSearchString = searchString;
        }

        #endregion


        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            base.OnWriteParametersNodeChildren(ref buffer);
            buffer.Append("<searchstring>");
            // SecurityElement.Escape turns &, <, >, quotes and apostrophes into entities, so the
            // text stays inside one element.
            buffer.Append(System.Security.SecurityElement.Escape(m_sSearchString));
            buffer.Append("</searchstring>");
        }

        public CommandStatus Execute(out List<Member> members)
        {
            // Stays null if running or parsing throws; Status is returned either way.
            members = null;

            try
            {
                string sRawXml = string.Empty;
                base.Execute(out sRawXml);
                Member member = XmlObject.Load<Member>(sRawXml);
                members = member.Children;

            }
            catch (Exception e)
            {
                Result.AddError(e);
            }

            return Status;
        }
    }
}
