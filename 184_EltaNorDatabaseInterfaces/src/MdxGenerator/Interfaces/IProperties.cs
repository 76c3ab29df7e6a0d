/*
 * An enumerable collection of properties that renders into MDX and offers a second enumerator
 * through GetVolatileMemberEnumerator.
 */
using System.Collections.Generic;

namespace EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces
{
#pragma warning disable 1591
    internal interface IProperties : IEnumerable<IProperty>, IResult
    {
        IEnumerator<IProperty> GetVolatileMemberEnumerator();
    }
#pragma warning restore 1591
}
