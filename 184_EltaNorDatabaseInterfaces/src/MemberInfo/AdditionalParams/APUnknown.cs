/*
 * A parameter-free marker whose Type reports SelfMember rather than a separate unknown kind.
 */
namespace EltaNor.DatabaseInterfaces.MemberInfo.AdditionalParams
{
	public class APUnknown : MemberAdditionalParam
	{
		public override AdditionalPramType Type
		{
			get
			{
				return AdditionalPramType.SelfMember;
			}
		}

		public APUnknown()
		{
		}
	}
}
