/*
 * Command with id ActInfoPovTree that sends a list view name, a node number and an action as
 * parameters of an instance-bound XML command. Its constructor runs the base constructors, which
 * read user, repository and session key from the current connector in TORVODEXSessionVariables, so
 * that session state must exist first.
 */
using System.Security;
using System.Text;

namespace EvroLix.WebServices.Commands
{
	public class ActInfoPovTreeCommand : InstanceDependantCommand
	{
		private readonly string m_sAction = "";
		private readonly string m_sListViewName = "";
		private readonly string m_sNodenum = "";

		#region Constructors
		public ActInfoPovTreeCommand(string listViewName, string nodenum, string action)
		{
			m_sCommandId	= "ActInfoPovTree";
			m_sListViewName	= listViewName;
			m_sNodenum		= nodenum;
			m_sAction		= action;
		}
		#endregion

		#region Document Creation
		/// <summary>
		/// The base output comes first, then the three values, each XML-escaped, as listview,
		/// nodenum and action elements in that order.
		/// </summary>
		protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
		{
			base.OnWriteParametersNodeChildren (ref buffer);

			// listview
			// ----------
			buffer.Append("<listview>");
			buffer.Append(SecurityElement.Escape(m_sListViewName));
			buffer.Append("</listview>");

			// nodenum
			// ----------
			buffer.Append("<nodenum>");
			buffer.Append(SecurityElement.Escape(m_sNodenum));
			buffer.Append("</nodenum>");

			// action
			// ----------
			buffer.Append("<action>");
			buffer.Append(SecurityElement.Escape(m_sAction));
			buffer.Append("</action>");
		}
		#endregion
	}
}
