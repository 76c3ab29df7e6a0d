using System.Runtime.Serialization;

using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Schema.Oracle;
using ZalneZa.Common.Database.Schema.PostgreSql;
using ZalneZa.Common.Database.Schema.SqlServer;

namespace ZalneZa.Common.Database.Schema
{
    /// <summary>
    /// Represents a descriptor for the drop database actions.
    /// </summary>
    [DataContract]
    [KnownType(typeof(SqlServerDropDatabaseDescriptor))]
    [KnownType(typeof(PostgreSqlDropDatabaseDescriptor))]
    [KnownType(typeof(OracleDropDatabaseDescriptor))]
    public abstract class DropDatabaseDescriptor : DatabaseActionsDescriptor
    {
        /// <summary>
        /// Gets or sets the action performed when dropping a database.
        /// </summary>
        [DataMember]
        public DropDatabaseAction Actions { get; set; }

        protected DropDatabaseDescriptor(IConnectionStringBuilder connectionString)
            : base(connectionString)
        {
        }

        /// <summary>
        /// Sets the actions using a bitwise OR.
        /// </summary>
        public void SetActions(params DropDatabaseAction[] actions)
        {
            // Resets first so earlier actions do not survive; with no arguments the result is
            // None.
            Actions = DropDatabaseAction.None;
            foreach (DropDatabaseAction action in actions)
            {
                Actions |= action;
            }
        }

        /// <summary>
        /// Makes a deep copy of this instance.
        /// </summary>
        public new DropDatabaseDescriptor DeepCopy()
        {
            return base.DeepCopy() as DropDatabaseDescriptor;
        }
    }
}
