/*
 * Immutable pairing of a member unique name with its value string. Both are fixed at construction
 * and exposed through read-only properties.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator 
{
    public class CalculatedMember
    {

        private readonly string _memberUniqeName;

        private readonly string _value;

        public CalculatedMember(string memberUniqeName, string value)
        {
            _memberUniqeName = memberUniqeName;
            _value = value;
        }

        public string MemberUniqeName
        {
            get
            {
                return _memberUniqeName;
            }
        }

        public string Value
        {
            get
            {
                return _value;
            }
        }

    }
}
