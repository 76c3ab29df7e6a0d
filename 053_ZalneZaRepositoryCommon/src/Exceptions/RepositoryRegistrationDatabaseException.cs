using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

using ZalneZa.Common;

using ZalneZa.Common.Extenders;

using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Common.Exceptions
{
    /// <summary>
    /// Current exception is thrown on server subscription to "R:BIWEBCONFIG" event,
    /// when database changes or removes.
    /// </summary>
    [Serializable]
    public class RepositoryRegistrationDatabaseException : RepositoryRegistrationException
    {
        /// <summary>
        /// The numeric values travel as integers in serialized data, so both ends of a process
        /// boundary must agree on them. Renumbering breaks round-tripping.
        /// </summary>
        public enum State{Deleted = 0, DatabaseChanged = 1}

        #region Constructors

        /// <summary>
        /// Any state other than DatabaseChanged is treated as Deleted, both for the event text and
        /// for the message.
        /// </summary>
        public RepositoryRegistrationDatabaseException(Type type, ObjectId registrationId, State state)
            : base(type,
                state == State.DatabaseChanged ? LogId.RepositoryRegistationDatabaseChanged : LogId.RepositoryRegistationDeleted,
                GetMessage(state), registrationId)
        {
            RegistrationId = registrationId;
            StateType = state;
        }

        /// <summary>
        /// Initializes a new instance of the RepositoryRegistrationDatabaseException
        /// class with serialized data.
        /// </summary>
        ///
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        protected RepositoryRegistrationDatabaseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The key names and the int cast must match GetObjectData, or deserialization throws
            // or restores the wrong state.
            StateType = (State) info.GetInt32("StateType");
            RegistrationId = info.GetObjectId("RegistrationId");
        }

        #endregion


        #region Public methods

        /// <summary>
        /// These setters are public, so a value read after construction may differ from the one
        /// passed in.
        /// </summary>
        public ObjectId RegistrationId { get; set; }

        public State StateType { get; set; }

        /// <summary>
        /// When this method is overridden in a derived class, it sets the System.Runtime.Serialization.SerializationInfo
        /// with information about the exception.
        /// </summary>
        ///
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo that holds the serialized
        ///                    object data about the exception being thrown.</param>
        /// <param name="context">The System.Runtime.Serialization.StreamingContext that contains contextual
        ///                       information about the source or destination.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Adds this class's fields before the base data. The deserializing constructor reads
            // them by name, so only the keys matter, not the order.
            info.AddValue("RegistrationId", RegistrationId);
            info.AddValue("StateType", (int) StateType);
            base.GetObjectData(info, context);
        }

        #endregion // Public members

        #region Private methods

        /// <summary>
        /// Gets the error message according to <paramref name="state"/>
        /// </summary>
        /// <returns>A <see cref="string"/> containing the error message.</returns>
        private static string GetMessage(State state)
        { 
            // The '{0}' placeholder is left unformatted here; nothing in this method substitutes
            // the id.
            return state == State.DatabaseChanged
                ? "Database connection to repository registration with id = '{0}' has been changed. Existing connections are no longer valid."
                : "Repository registration with id = '{0}' has been removed. Existing connections are no longer valid."; 
        }
        #endregion
    }
}
