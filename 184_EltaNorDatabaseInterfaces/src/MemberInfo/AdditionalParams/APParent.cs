/*
 * Additional member parameter of type ParentMember with no data of its own.
 */
namespace EltaNor.DatabaseInterfaces.MemberInfo.AdditionalParams
{
    public class APParent : MemberAdditionalParam
    {
        public override AdditionalPramType Type
        {
            get
            {
                return AdditionalPramType.ParentMember;
            }
        }
    }
}
