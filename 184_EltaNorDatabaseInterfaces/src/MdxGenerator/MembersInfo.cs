/*
 * Bundles an additional-parameter object with an enumerator of member names. Both are set once in
 * the constructor and are readable only within the assembly. Because an enumerator is stored
 * rather than a list, every consumer advances one shared position.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator 
{
    using System.Collections.Generic;

    using EltaNor.DatabaseInterfaces.MemberInfo.AdditionalParams;

    public class MembersInfo
    {

        private readonly MemberAdditionalParam _additionalParams;

        private readonly IEnumerator<string> _members;

        internal MemberAdditionalParam AdditionalParams
        {
            get
            {
                return _additionalParams;
            }
        }

        internal IEnumerator<string> MembersEnumerator
        {
            get
            {
                return _members;
            }
        }

        public MembersInfo(MemberAdditionalParam additionalParams, IEnumerator<string> members)
        {
            _additionalParams = additionalParams;
            _members = members;
        }

    }
}
