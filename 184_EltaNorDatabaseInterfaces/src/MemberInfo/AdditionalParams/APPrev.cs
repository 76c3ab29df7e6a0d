/*
 * A parameter-free marker whose Type is PrevMember, which asks for the previous member.
 */
namespace EltaNor.DatabaseInterfaces.MemberInfo.AdditionalParams
{
	public class APPrev : MemberAdditionalParam
	{
		public override AdditionalPramType Type
		{
			get
			{
				return AdditionalPramType.PrevMember;
			}
		}

		public APPrev()
		{
		}
	}
}
