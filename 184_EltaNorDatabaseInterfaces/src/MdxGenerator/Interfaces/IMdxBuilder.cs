/*
 * Factory for the parts of an MDX query: it exposes the member and axis builders and creates sets,
 * the SELECT over a collection of axes, the WITH clause, the FROM clause for one cube or several,
 * and calculated members from a name and a value.
 */
using System.Collections.Generic;

namespace EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces
{
#pragma warning disable 1591
    internal interface IMdxBuilder
    {
        IMembersBuilder MembersBuilder { get; }

        IAxisBuilder AxisBuilder { get; }

        ISet CreateSet();

        ISet CreateSet(IMembers members);

        ISelect CreateSelect(IAxes axes);

        IWith CreateWith();

        IFrom CreateFrom(string cube);

        IFrom CreateFrom(IList<string> cubes);
        
        ICalculatedMember CreateCalculatedMember(string memebrName, string memberValue);
    }
#pragma warning restore 1591
}
