/*
 * Additional member parameter of type Child that carries an integer index; the index is stored as
 * given, with no range check, and can only be read.
 */
namespace EltaNor.DatabaseInterfaces.MemberInfo.AdditionalParams
{
    public class APChild : MemberAdditionalParam
    {
        private readonly int _index;

        public int Index
        {
            get { return _index; }
        }

        public APChild(int index)
        {
            _index = index;
        }

        public override AdditionalPramType Type
        {
            get
            {
                return AdditionalPramType.Child;
            }
        }
    }
}
