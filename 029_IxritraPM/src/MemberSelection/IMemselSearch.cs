/*
 * Declares a member search contract: capability flags, then Find and GetAttributes, each returning
 * a DataTable.
 */
namespace Ixritra.PM.MemberSelection
{
    using System.Data;

    /// <summary>
    /// The interface for Generic Member Selection Searches.
    /// </summary>
    public interface IMemselSearch
    {
        bool FindInNamesSupported{get;}
        bool FindInDescriptionsSupported{get;}
        bool FindInAttributesSupported{get;}
        bool AttributesFilterSupported{get;}
        /// <summary>
        /// FindResultsTable lists the column names of the returned table, and AttributesTable lists
        /// those of GetAttributes.
        /// </summary>
        DataTable Find(string currentDimensionName, string currentHierarchyName, DataTable currentMembers, FindOptions findOptions);
        DataTable GetAttributes(string currentDimensionName);
    }
}
