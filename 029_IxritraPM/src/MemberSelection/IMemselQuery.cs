namespace Ixritra.PM.MemberSelection
{
    using System.Data;

    /// <summary>
    /// The interface for Generic Member Selection Queries.
    /// </summary>
    public interface IMemselQuery
    {
        /// <summary>
        /// Returns the members for the given member set, with columns named as in MembersTable.
        /// </summary>
        DataTable GetMembers(string connectionString, string schema, DataTable memberSet);
    }
}
