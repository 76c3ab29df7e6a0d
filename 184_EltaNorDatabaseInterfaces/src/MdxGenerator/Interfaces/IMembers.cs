/*
 * An enumerable collection of members that renders into MDX and also offers a second enumerator
 * through GetVolatileMemberEnumerator.
 */
using System.Collections.Generic;

namespace EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces
{
#pragma warning disable 1591
    internal interface IMembers : IEnumerable<IMember>, IResult
    {
        IEnumerator<IMember> GetVolatileMemberEnumerator();
    }
#pragma warning restore 1591
}
