/*
 * Builds the ActInfoLvTree request for a list view node: the constructor stores the list view
 * name, node number and action, and the parameter writer appends them after the base command's
 * children as listview, nodenum and action elements escaped with SecurityElement.Escape, where a
 * null value yields an empty element.
 */
namespace EvroLix.WebServices.Commands
{
	public class ActInfoLvTreeCommand : InstanceDependantCommand 
	{
		private readonly string m_sAction       = "";
		private readonly string m_sListViewName = "";
		private readonly string m_sNodenum      = "";

		public ActInfoLvTreeCommand(string listViewName, string nodenum, string action) 
		{
			m_sCommandId  = "ActInfoLvTree";
            m_sListViewName = listViewName;
            m_sNodenum = nodenum;
            m_sAction = action;
		}

		protected override void OnWriteParametersNodeChildren(ref System.Text.StringBuilder buffer)
		{
			base.OnWriteParametersNodeChildren (ref buffer);
            buffer.Append("<listview>" + System.Security.SecurityElement.Escape(m_sListViewName) + "</listview>");
            buffer.Append("<nodenum>" + System.Security.SecurityElement.Escape(m_sNodenum) + "</nodenum>");
            buffer.Append("<action>" + System.Security.SecurityElement.Escape(m_sAction) + "</action>");
		}
	} // class ActInfoLvTreeCommand
} // namespace
