namespace ZalneZa.Repository.Metadata
{
    using System;
    using System.Collections.Generic;
    using ZalneZa.Common;
    using ZalneZa.Common.Utils;
    using ZalneZa.Repository.Common.Exceptions;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Metadata.Exceptions;
    using ZalneZa.Repository.Metadata.Objects;

    /// <summary>
    /// Results of operations done on many objects at once, and the database errors of an object.
    /// </summary>
    internal sealed partial class Repository
    {
        /// <summary>
        /// Takes the check-in results of objects committed together into the cached objects.
        /// </summary>
        internal void ApplyCheckin(UserDescriptor user, IEnumerable<OperationResult> results)
        {
            foreach (var result in results)
            {
                var dataObject = Cache.GetObject<DataObjectBase>(result.Id, true);
                if (dataObject != null)
                    dataObject.ApplyCheckin(user, result);
            }
        }

        /// <summary>
        /// Takes the results of check-outs undone together into the cached objects.
        /// </summary>
        internal void ApplyUndoCheckout(UserDescriptor user, IEnumerable<OperationResult> results)
        {
            foreach (var result in results)
            {
                var dataObject = Cache.GetObject<DataObjectBase>(result.Id, true);
                if (dataObject != null)
                    dataObject.RawData.UndoCheckout(result.DatabaseTimeStamp);
            }
        }

        /// <summary>
        /// Changes a user's password (oldPassword is null when an administrator sets it); a new password
        /// the policy refuses goes to the callback, which may give another one to try.
        /// </summary>
        internal bool ChangePassword(string userName, string oldPassword, string newPassword, IPasswordCallback callback)
        {
            while (true)
            {
                try
                {
                    return Data.ChangeUserPassword(userName, new SecuredString(oldPassword), new SecuredString(newPassword));
                }
                catch (PasswordFormatException ex)
                {
                    if (callback == null || !callback.OnCreateNewPassword(userName, ex.Message, Metadata.GetSecuritySettings(), ref newPassword))
                        throw;
                }
            }
        }

        /// <summary>
        /// Turns a database error about an object into the object model's exception for it, thrown when
        /// throwException is set.
        /// </summary>
        internal void Handle(RepositoryDatabaseException exception, ObjectDescriptor objectType, ObjectId id, bool throwException)
        {
            if (!throwException)
                return;
            switch (exception.ErrorType)
            {
                case RepositoryDatabaseExceptionType.ObjectIsStatic:
                    throw new ObjectIsStaticException(GetType(), exception, objectType, id);
                case RepositoryDatabaseExceptionType.DeleteLastAdministerAssignement:
                    throw new LastAdministerAssignmentDeletedException(GetType(), exception, objectType, id);
                case RepositoryDatabaseExceptionType.ApplicationProcessVersionOrNameChanged:
                    throw new ApplicationProcessVersionOrNameChangedException(GetType(), exception, objectType, id);
                default:
                    throw exception;
            }
        }
    }
}
