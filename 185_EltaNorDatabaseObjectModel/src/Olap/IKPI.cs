/*
 * Read-only description of a KPI tied to its parent cube; apart from ParentCube and the
 * IOlapObject identity, every property is returned as a string.
 */
namespace EltaNor.DatabaseObjectModel.Olap
{
    public interface IKPI : IOlapObject
    {
        ICube ParentCube
        {
            get;
        }
        string MeasureGroup
        {
            get;
        }
        string DisplayFolder
        {
            get;
        }
        string Value
        {
            get;
        }
        string Goal
        {
            get;
        }
        string Status
        {
            get;
        }
        string Trend
        {
            get;
        }
        string StatusGraphics
        {
            get;
        }
        string TrendGraphics
        {
            get;
        }
        string Weight
        {
            get;
        }
        string CurrentTimeMember
        {
            get;
        }
        /// <summary>
        /// The parent KPI is given by name, not as an IKPI reference.
        /// </summary>
        string ParentKPIName
        {
            get;
        }
        string Annotations
        {
            get;
        }
    }
}
