using System;
using System.Runtime.Serialization;
using ZalneZa.Common;
using ZalneZa.Common.Security;


namespace ZalneZa.Repository.Common.Exceptions
{
    /// <summary>
    /// Exception that indicates that user has not enough permissions to perform requested operation.
    /// </summary>
    [Serializable]
    public class NotEnoughPermissionsException : SecurityException
    {
        #region Constructors

        /// <summary>
        /// Creates new instance of <see cref="NotEnoughPermissionsException"/>.
        /// </summary>
        /// <param name="type">Type that throws an exception.</param>
        /// <param name="permissionDescription">Permission description.</param>
        public NotEnoughPermissionsException(Type type, string permissionDescription)
            : this(type, permissionDescription, ObjectId.Empty, RepositoryDatabaseOperationType.CommonPermissionCheck)
        {
        }


        /// <summary>
        /// Creates new instance of <see cref="NotEnoughPermissionsException"/>.
        /// </summary>
        /// <param name="type">Type that throws an exception.</param>
        /// <param name="permissionDescription">Permission description.</param>
        /// <param name="permissionId">Id of permission which is absent.</param>
        public NotEnoughPermissionsException(Type type, string permissionDescription, ObjectId permissionId)
            : this(type, permissionDescription, permissionId, RepositoryDatabaseOperationType.CommonPermissionCheck)
        {
        }


        /// <summary>
        /// Creates new instance of <see cref="NotEnoughPermissionsException"/>.
        /// </summary>
        /// <param name="type">Type that throws an exception.</param>
        /// <param name="permissionDescription">Permission description.</param>
        /// <param name="operationType">Operation type.</param>
        public NotEnoughPermissionsException(Type type, string permissionDescription, RepositoryDatabaseOperationType operationType)
            : this(type, permissionDescription, ObjectId.Empty, operationType)
        {
        }


        /// <summary>
        /// Creates new instance of <see cref="NotEnoughPermissionsException"/>.
        /// </summary>
        /// <param name="type">Type that throws an exception.</param>
        /// <param name="permissionDescription">Permission description.</param>
        /// <param name="permissionId">Id of permission which is absent.</param>
        /// <param name="operationType">Operation type.</param>
        public NotEnoughPermissionsException(Type type, string permissionDescription, ObjectId permissionId, RepositoryDatabaseOperationType operationType)
            : base(type, (int)RepositoryComponentExceptionId.NotEnoughPermissions, "You do not have enough permissions to perform this operation. Required permissions {0}.", permissionDescription)
        {
            // ObjectId.Empty marks a check with no specific permission, as set by the shorter
            // overloads.
            PermissionId = permissionId;
            // Overloads that omit the operation default to CommonPermissionCheck.
            OperationType = operationType;
        }


        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info">Information about serialized object.</param>
        /// <param name="context">Streaming context.</param>
        protected NotEnoughPermissionsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The id travels as the string from ObjectId.ToString and is rebuilt with
            // ObjectId.Parse, so those two must round-trip, including for ObjectId.Empty.
            PermissionId = ObjectId.Parse(info.GetString("PermissionId"));
            // The operation is stored as a short; enum values outside the Int16 range would not
            // survive the trip.
            OperationType = (RepositoryDatabaseOperationType)info.GetInt16("OperationType");
        }

        #endregion


        #region Properties

        /// <summary>
        /// Gets permission id (if need).
        /// </summary>
        public ObjectId PermissionId { get; private set; }

        /// <summary>
        /// Gets operation type.
        /// </summary>
        public RepositoryDatabaseOperationType OperationType { get; private set; }

        #endregion


        #region Overriden methods

        /// <inheritdoc />
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // ToString is called without a null check, which is fine only while ObjectId is a
            // value type or always set.
            info.AddValue("PermissionId", PermissionId.ToString());
            info.AddValue("OperationType", (short)OperationType);
        }
        #endregion
    }
}
