/*
 * Additional member parameter whose Type reports the all-descendants kind.
 */
namespace EltaNor.DatabaseInterfaces.MemberInfo.AdditionalParams
{
	public class APAllDescendants : MemberAdditionalParam
	{
		public override AdditionalPramType Type
		{
			get { return AdditionalPramType.AllDescendants; }
		}
	}
}
