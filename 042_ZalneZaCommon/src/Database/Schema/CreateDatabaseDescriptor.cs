using System.Runtime.Serialization;

using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Schema.Oracle;
using ZalneZa.Common.Database.Schema.PostgreSql;
using ZalneZa.Common.Database.Schema.SqlServer;

namespace ZalneZa.Common.Database.Schema
{
    /// <summary>
    /// Represents a descriptor for the create database actions.
    /// </summary>
    [DataContract]
    [KnownType(typeof(SqlServerCreateDatabaseDescriptor))]
    [KnownType(typeof(PostgreSqlCreateDatabaseDescriptor))]
    [KnownType(typeof(OracleCreateDatabaseDescriptor))]
    public abstract class CreateDatabaseDescriptor : DatabaseActionsDescriptor
    {
        /// <summary>
        /// Gets or sets the action performed when creating a database.
        /// </summary>
        [DataMember]
        public CreateDatabaseAction Actions { get; set; }

        /// <summary>
        /// The base constructor rejects a null connection string.
        /// </summary>
        protected CreateDatabaseDescriptor(IConnectionStringBuilder connectionString)
            : base(connectionString)
        {
        }

        /// <summary>
        /// Creates a new instance of <see cref="DropDatabaseDescriptor"/> using
        /// the same configuration as this instance.
        /// </summary>
        public DropDatabaseDescriptor ToDropDatabaseDescriptor()
        {
            // The subclass creates the provider-specific drop descriptor with its own settings;
            // the shared fields are copied here.
            DropDatabaseDescriptor descriptor = InitializeDropDatabaseDescriptor();
            descriptor.Actions = Actions.ToDropActions();
            // The authentication objects are shared by reference, not copied.
            descriptor.SchemaUser = SchemaUser;
            descriptor.SystemUser = SystemUser;
            return descriptor;
        }

        /// <summary>
        /// Sets the actions using a bitwise OR.
        /// </summary>
        public void SetActions(params CreateDatabaseAction[] actions)
        {
            // Resets first so the result holds only the given actions; an empty call leaves None.
            Actions = CreateDatabaseAction.None;
            foreach (CreateDatabaseAction action in actions)
            {
                Actions |= action;
            }
        }

        /// <summary>
        /// Makes a deep copy of this instance.
        /// </summary>
        public new CreateDatabaseDescriptor DeepCopy()
        {
            return base.DeepCopy() as CreateDatabaseDescriptor;
        }

        /// <summary>
        /// Subclasses return a drop descriptor carrying their provider-specific properties, such as
        /// database or tablespace name.
        /// </summary>
        protected abstract DropDatabaseDescriptor InitializeDropDatabaseDescriptor();
    }
}
