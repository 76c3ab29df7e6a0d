/*
 * Builds the SelectMember_Cancel request, which carries only the parameters written by the base
 * command.
 */
namespace EvroLix.WebServices.Commands
{
	public class SelectMemberCancel : InstanceDependantCommand
	{
		public SelectMemberCancel()
		{
            m_sCommandId = "SelectMember_Cancel";
		}

		protected override void OnWriteParametersNodeChildren(ref System.Text.StringBuilder buffer)
		{
			base.OnWriteParametersNodeChildren (ref buffer);			
		}

	} // class SelectMemberCancel
} // namespace
