/*
 * Extends a database connection with lookups of schema rows, one member, a parent's members and
 * ascendants; each reports a bool and returns rows through an out parameter, and the connection
 * also exposes an event agent state.
 */
using EltaNor.DatabaseInterfaces.ODBO;

namespace EltaNor.DatabaseInterfaces.AleaNative {
    public interface IAleaNativeConnection : IDatabaseConnection {
        bool GetSchemaMetaData (OlapSchemaType schema, string[] columns, string[] restrictions, out ISchemaRows rows);
        bool GetMember (string cubeName, string dimensionName, string memberName, out ISchemaRow row);
        bool GetMembers (string cubeName, string dimensionName, string hierarchyName, string parentElement, out ISchemaRows rows);
        bool GetAscendants(string cubeName, string dimensionName, string hierarchyName, out ISchemaRows rows);

        EventAgentState EventAgentState { get; }
    }
}
