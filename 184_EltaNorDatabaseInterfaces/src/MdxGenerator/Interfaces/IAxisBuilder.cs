/*
 * Supplies axis names, the five named ones or any one by index, and creates an axis from a name
 * alone, a name with a set, or a name with a set and properties; CreateAxes gives the collection
 * that those axes are added to.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces
{
#pragma warning disable 1591
    internal interface IAxisBuilder
    {
        IAxisName Columns { get; }

        IAxisName Rows { get; }

        IAxisName Pages { get; }

        IAxisName Chapters { get; }

        IAxisName Sections { get; }

        IAxisName Axis(int index);

        IAxis CreateAxis(IAxisName axisName);

        IAxis CreateAxis(IAxisName axisName, ISet set);

        IAxis CreateAxis(IAxisName axisName, ISet set, IProperties properties);

        IAxes CreateAxes();
    }
#pragma warning restore 1591
}
