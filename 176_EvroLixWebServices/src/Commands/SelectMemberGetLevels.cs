/*
 * Requests the levels of a list definition: the list id is sent escaped as list_definition, and
 * Execute parses the response into a Levels object.
 */
using System.Text;
using EvroLix.WSDataProvider.PropertyBags.ElementBrowser;

namespace EvroLix.WebServices.Commands
{
	public class SelectMemberGetLevels : InstanceDependantCommand
	{
	
		private string m_sListId;
		
		public SelectMemberGetLevels(string listId) 
		{
			m_sCommandId      = "SelectMember_GetLevels";
			m_sListId         = listId;
		}

		protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
		{
			base.OnWriteParametersNodeChildren (ref buffer);
			buffer.Append("<list_definition>" + System.Security.SecurityElement.Escape(m_sListId) + "</list_definition>");
		}

		/// <summary>
		/// Retrieves the levels in the list definition and the levels that are set into the 
		/// pick list.
		/// </summary>
		/// <param name="levels">All in the list definition and the picklist</param>
		/// <returns>The status of the commmand</returns>
		public CommandStatus Execute(out Levels levels)
		{
			levels = null;
			try
			{
				string sResult = string.Empty;
				base.Execute(out sResult);
				// The response is parsed even when it is empty. Any call or parse failure is
				// recorded in Result, leaving levels null, and Status is returned.
				levels = global::EvroLix.WSDataProvider.XmlObject.Load<Levels>(sResult);
			}
			catch(System.Exception e)
			{
				Result.AddError(e);
			}

			return this.Status;
		}
	} // class SelectMemberGetLevels

} // namespace 
