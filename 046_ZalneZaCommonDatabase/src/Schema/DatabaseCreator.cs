using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Exceptions;
using ZalneZa.Common.Database.Schema.Exceptions;

namespace ZalneZa.Common.Database.Schema
{
    internal abstract class DatabaseCreator<TDatabaseManager, TCreateDatabaseDescriptor> : DatabaseActionsBase<TDatabaseManager, TCreateDatabaseDescriptor>, IDatabaseCreator
        where TDatabaseManager : class, IDatabaseManager
  where TCreateDatabaseDescriptor : CreateDatabaseDescriptor
    {
        /// <summary>
        /// Undo steps in the order they were registered. They are run in reverse when creation
        /// fails.
        /// </summary>
        private List<Action> _rollbackActions;

        protected DatabaseCreator(TCreateDatabaseDescriptor descriptor)
            : base(descriptor)
        {
            RollbackOnFailure = true;
            _rollbackActions = new List<Action>();
        }

        protected Action<TDatabaseManager> SchemaInitializer { get; private set; }

        /// <summary>
        /// Execute database creation.
        /// </summary>
        public void Create()
        {
            try
            {
                Validate();
                ExecuteActions();
                // On success the undo list is cleared, so a later failure cannot undo this
                // completed creation.
                _rollbackActions.Clear();
            }
            catch (Exception e)
            {
                if (RollbackOnFailure)
                {
                    // A validation failure also reaches here; the rollback then has an empty list
                    // but still connects as the system user.
                    Rollback(e);
                }
                // The original exception is rethrown unless Rollback itself throws, which replaces
                // it with a rollback exception carrying both.
                throw;
            }
        }

        /// <summary>
        /// Validates descriptor for database creation.
        /// </summary>
        public void Validate()
        {
            if (Descriptor.Actions == CreateDatabaseAction.None)
            {
                throw new InvalidDatabaseDescriptorException(GetType(), "There is no action defined in database creator descriptor.");
            }
            ExecuteValidation();
        }

        /// <summary>
        /// Sets database schema initializer. See "base classes" and "table batches" to find sophisticated ways for creation of database schema.
        /// </summary>
        /// <param name="schemaInitializer">Action, which initializes the database for first use.</param>
        public void SetSchemaInitializer(Action<IDatabaseManager> schemaInitializer)
        {
            SchemaInitializer = schemaInitializer;
        }

        #region Rollback

        /// <summary>
        /// If there is iany problem during database creation, all changes should be rollbacked.
        /// </summary>
        public bool RollbackOnFailure { get; set; }

        /// <summary>
        /// Registers rollback action.
        /// </summary>
        /// <param name="action">Action to register.</param>
        protected void RegisterRollbackAction(Action action)
        {
            _rollbackActions.Add(action);
        }

        /// <summary>
        /// Rollbacks all changes made by database creator.
        /// </summary>
        /// <param name="reason">Reason to rollback.</param>
        private void Rollback(Exception reason)
        {
            try
            {
                IDatabaseManager manager = GetSystemManager();

                // do not rely on this statement. Database drop process can raise exception when there is any
                // active connection. Reason is the pool. It does not mean unsuccesful drop process.
                // Just remember, that when db context is disposed, the pooling statement must be planted to 
                // the context args to avoid this omit. But we still should clear all pools now, because
                // the connection pool can encapsulate a connection to the database, so the database
                // cannot be droped, because is active.
                manager.ClearAllPools();

                // Last step is undone first, so for example a database is dropped only after
                // things created inside it are removed.
                foreach (var rollbackAction in Enumerable.Reverse(_rollbackActions))
                {
                    rollbackAction.Invoke();
                }
                // Cleared only when every action succeeds. If one fails, the rest are skipped and
                // the list is kept.
                _rollbackActions.Clear();
            }
            catch (Exception exception)
            {
                throw new DatabaseActionRollbackException(GetType(), reason, exception, "Error occured during creation of database and it is not possible to rollback database changes.");
            }
        }

        #endregion

        protected abstract void ExecuteValidation();
        protected abstract void ExecuteActions();
        protected abstract void ValidateSchemaInitializer();

        /// <summary>
        /// Wrapper for executing a schema initializer action.
        /// It encapsulates DatabaseException to DatabaseActionException.
        /// It is possible to track which error occured and in most cases it will be a conflict
        /// of creation of table, which already exists. This is important, because the database
        /// cannot be deleted, when pooling is disabled. The exception contains rellevant information
        /// about the problem of schema and thanks to this, the schema can be deleted.
        /// </summary>
        protected void ExecuteCreateDatabaseSchema()
        {
            // Runs before connecting, so a missing initializer is reported without opening a
            // connection.
            ValidateSchemaInitializer();

            try
            {
                TDatabaseManager manager = GetSchemaManager();
                SchemaInitializer(manager);
            }
            catch (DatabaseException exception)
            {
                // Only DatabaseException is wrapped. Other exceptions pass unchanged to Create,
                // which still rolls back.
                throw new DatabaseActionException(GetType(), exception, "Cannot initialize database schema. There was an error in schema initializer.");
            }
        }

        CreateDatabaseDescriptor IDatabaseCreator.Descriptor
        {
            get
            {
                return Descriptor;
            }
        }
    }
}
