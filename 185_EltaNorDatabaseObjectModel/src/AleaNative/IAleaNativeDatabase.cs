/*
 * Extends the OLAP database contract with an event agent state and an IDimensions collection named
 * UnassignedDimensions.
 */
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.AleaNative;

using EltaNor.DatabaseObjectModel.Olap;

namespace EltaNor.DatabaseObjectModel.AleaNative
{
    /// <summary>
    /// Alea Native database.
    /// </summary>
    public interface IAleaNativeDatabase : IOlapDatabase
    {
        EventAgentState EventAgentState { get; }

        IDimensions UnassignedDimensions { get; }


    }
}
