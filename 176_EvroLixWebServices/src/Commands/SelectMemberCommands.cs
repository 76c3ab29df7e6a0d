/*
 * Two commands read members: SelectMemberGetChildren asks for the children of a named member, and
 * SelectMemberFind searches forwards or backwards for a text. Both write their parameters into the
 * command XML and run the base command. They load the result as a single Member and return its
 * Children list. Errors go into Result, and the caller learns of them through the returned Status.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Web;
using EvroLix.WSDataProvider;
using EvroLix.WSDataProvider.PropertyBags.ElementBrowser;
using EvroLix.WSDataProvider.Schedules;


namespace EvroLix.WebServices.Commands
{
    /// <summary>
    /// This command is used to get member from onVision WSDataProvider.
    /// </summary>
    public class SelectMemberGetChildren : InstanceDependantCommand
    {
        #region Private variables

        /// <summary>
        /// The member value is written into the member element as given.
        /// </summary>
        private String m_sMember = "";

        #endregion


        #region Constructor

        public SelectMemberGetChildren(String member)
        {
            m_sCommandId = "SelectMember_GetChildren";
            m_sMember = member;
        }

        #endregion

        #region CommandXml writing interface

        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            base.OnWriteParametersNodeChildren(ref buffer);
            buffer.Append("<member>");
            buffer.Append(m_sMember);
            buffer.Append("</member>");
        }

        #endregion


        #region Executing interface

        /// <summary>
        /// The result XML is parsed as one parent Member, and only its Children list is handed
        /// back. If anything throws, members stays null and the error is recorded in Result.
        /// </summary>
        public CommandStatus Execute(out List<Member> members)
        {
            members = null;
            try
            {
                String sResult = String.Empty;
                base.Execute(out sResult);

                Member m = XmlObject.Load<Member>(sResult);
                members = m.Children;
            }
            catch (Exception ex)
            {
                Result.AddError(ex);
            }

            return Status;
        }
        #endregion


    }

    /// <summary>
    /// This command is used to find member from onVision WSDataProvider.
    /// </summary>
    public class SelectMemberFind : InstanceDependantCommand
    {
        #region Private variables
        /// <summary>
        /// This holds the search direction that is sent to the service as the forwarddirection
        /// element.
        /// </summary>
        private readonly Boolean m_bForwardDirection = false;

        private readonly String m_sSearchString = "";

        #endregion


        #region Constructor

        public SelectMemberFind(String searchString, Boolean forwarddirection)
        {
            m_sCommandId = "SelectMember_Find";
            m_sSearchString = searchString;
            m_bForwardDirection = forwarddirection;
        }

        #endregion


        #region CommandXml writing interface

        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            base.OnWriteParametersNodeChildren(ref buffer);

            buffer.Append("<searchstring>");
            // The search text is XML-escaped, so user input with < or & still produces valid
            // command XML.
            buffer.Append(System.Security.SecurityElement.Escape(m_sSearchString));
            buffer.Append("</searchstring>");

            buffer.Append("<forwarddirection>");
            // The direction is written as the literal "True" or "False".
            buffer.Append((m_bForwardDirection) ? "True" : "False");
            buffer.Append("</forwarddirection>");

        }

        #endregion


        #region Executing interface

        /// <summary>
        /// executes the command and delivers a list of found members
        /// </summary>
        /// <returns>found members </returns>
        public CommandStatus Execute(out List<Member> members)
        {
            members = null;
            try
            {
                String sResult = String.Empty;
                base.Execute(out sResult);

                Member m = XmlObject.Load<Member>(sResult);
                members = m.Children;
            }
            catch (Exception ex)
            {
                Result.AddError(ex);
            }

            return Status;
        }

        #endregion

    }
}
