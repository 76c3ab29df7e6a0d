/*
 * Additional member parameter of type Children with no data of its own.
 */
namespace EltaNor.DatabaseInterfaces.MemberInfo.AdditionalParams
{
    public class APChildren : MemberAdditionalParam
    {
        public override AdditionalPramType Type
        {
            get
            {
                return AdditionalPramType.Children;
            }
        }
    }
}
