/*
 * Builds the SelectMember_Finish request; it sets only the command id.
 */
namespace EvroLix.WebServices.Commands
{
	public class SelectMemberFinish : InstanceDependantCommand
	{
		public SelectMemberFinish()
		{
            m_sCommandId = "SelectMember_Finish";
		}

	} // class SelectMemberFinish

} // namespace
