/*
 * Base for extra member-query parameters; each subclass reports its kind through Type.
 */
namespace EltaNor.DatabaseInterfaces.MemberInfo.AdditionalParams
{
    public abstract class MemberAdditionalParam
    {

        public abstract AdditionalPramType Type { get; }
    }
}
