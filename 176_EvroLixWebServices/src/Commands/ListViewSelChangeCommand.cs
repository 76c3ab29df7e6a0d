/*
 * Builds the ListViewSelChange command that sends the name of a list view and a selected index as
 * XML parameters. As an InstanceDependantCommand it relies on its base for the instance-related
 * output.
 */
using System;
using System.Text;

namespace EvroLix.WebServices.Commands
{
    public class ListViewSelChangeCommand : InstanceDependantCommand
    {
        private readonly string m_sListViewName = String.Empty;
        /// <summary>
        /// The index is kept as a string and is never checked to be numeric.
        /// </summary>
        private readonly string m_sIndex = String.Empty;

        public ListViewSelChangeCommand(string listViewName, string index)
        {
            m_sCommandId = "ListViewSelChange";
            m_sListViewName = listViewName;
            m_sIndex = index;
        }

        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            base.OnWriteParametersNodeChildren(ref buffer);
            buffer.Append("<name>");
            // SecurityElement.Escape replaces <, >, &, " and ', so a name containing these
            // characters cannot break the surrounding element.
            buffer.Append(System.Security.SecurityElement.Escape(m_sListViewName));
            buffer.Append("</name>");

            buffer.Append("<index>");
            buffer.Append(System.Security.SecurityElement.Escape(m_sIndex));
            buffer.Append("</index>");
        }
    }
}
