/*
 * Additional member parameter of type SelfMember with no data of its own.
 */
namespace EltaNor.DatabaseInterfaces.MemberInfo.AdditionalParams
{
    public class APSelf : MemberAdditionalParam
    {
        public override AdditionalPramType Type
        {
            get
            {
                return AdditionalPramType.SelfMember;
            }
        }

    }
}
