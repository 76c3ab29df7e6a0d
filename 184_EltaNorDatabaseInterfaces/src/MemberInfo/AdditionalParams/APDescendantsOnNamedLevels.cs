/*
 * Additional parameter of kind DescendantsOnNamedLevels that carries a list of level names. The
 * list constructor keeps the caller's own list, so later changes by the caller show up here. The
 * single-name constructor builds a new one-element list.
 */
namespace EltaNor.DatabaseInterfaces.MemberInfo.AdditionalParams
{
    using System.Collections.Generic;

    public class APDescendantsOnNamedLevels : MemberAdditionalParam
    {

        private readonly IList<string> _namedLevels;

        public APDescendantsOnNamedLevels(IList<string> namedLevels)
        {
            _namedLevels = namedLevels;
        }

        public APDescendantsOnNamedLevels(string namedLevel)
        {
            _namedLevels = new List<string>();
            NamedLevels.Add(namedLevel);
        }

        public IList<string> NamedLevels
        {
            get
            {
                return _namedLevels;
            }
        }

        public override AdditionalPramType Type
        {
            get
            {
                return AdditionalPramType.DescendantsOnNamedLevels;
            }
        }

    }
}
