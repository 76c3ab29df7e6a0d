/*
 * Named set: its hierarchy's unique name and a reader over its members.
 */
namespace EltaNor.DatabaseObjectModel.Olap
{
    public interface INamedSet : IOlapObject
    {
        string HierarchyUniqueName
        {
            get;
        }
        IMemberDataReader Members
        {
            get;
        }
    }
}
