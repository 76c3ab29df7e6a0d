/*
 * Additional member parameter whose Type is always FirstMember.
 */
namespace EltaNor.DatabaseInterfaces.MemberInfo.AdditionalParams
{
	public class APFirst : MemberAdditionalParam
	{
		public override AdditionalPramType Type
		{
			get { return AdditionalPramType.FirstMember; }
		}
	}
}
