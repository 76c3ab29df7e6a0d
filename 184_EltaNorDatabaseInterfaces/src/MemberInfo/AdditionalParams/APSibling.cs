/*
 * Additional member parameter of type SiblingMember that carries an integer index; the index is
 * stored as given, with no range check, and can only be read.
 */
namespace EltaNor.DatabaseInterfaces.MemberInfo.AdditionalParams
{
    public class APSibling : MemberAdditionalParam
    {
        private readonly int _index;

        public APSibling(int index)
        {
            _index = index;
        }

        public int Index
        {
            get { return _index; }
        }
        
        public override AdditionalPramType Type
        {
            get
            {
                return AdditionalPramType.SiblingMember;
            }
        }
    }
}
