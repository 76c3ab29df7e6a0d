namespace ZalneZa.Repository.Core
{
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Linq;

  using ZalneZa.Common;
  using ZalneZa.Common.Database.Common;
  using ZalneZa.Common.Exceptions;
  using ZalneZa.Common.Validation;
  using ZalneZa.Repository.Common;
  using ZalneZa.Repository.Common.Exceptions;
  using ZalneZa.Repository.Common.Metadata;
  using ZalneZa.Repository.Common.Metadata.Administration;
  using ZalneZa.Repository.Common.Metadata.Selection;
  using ZalneZa.Repository.Contracts;
  using ZalneZa.Repository.Contracts.DataContracts;
  using ZalneZa.Repository.Contracts.DataContracts.Notifications;
  using ZalneZa.Repository.Metadata.Objects;
  using ZalneZa.Service.Common;

  using ObjectCount = System.Collections.Generic.KeyValuePair<ZalneZa.Repository.Common.Metadata.ObjectDescriptor, int>;

  /// <summary>
  /// Core implementation of the repository administration service
  /// </summary>
  partial class RepositoryAccess
  {
    #region Implementation of IRepositoryAdmin

    /// <summary>
    /// Deletes the user/group <paramref name="userAuthorizationObject"/> and all its data in the repository.
    /// The user or the group must not be checked out otherwise the operation will fail.
    /// </summary>
    /// <param name="userAuthorizationObject">User or group authorization object </param>
    /// <param name="userObjects">Controls which specific user data should be deleted as well</param>
    /// <returns>The notifications of all state changes</returns>
    public List<ObjectNotification> DeleteUserOrGroupAuthorizationObject(AuthorizationObjectInfo userAuthorizationObject, UserSpecificObjects userObjects)
    {
      // The acting user must be known before the permission check below; the user context here,
      // not a parameter, is what is validated.
      ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);
      ArgumentValidator.IsNotNull("userAuthorizationObject", userAuthorizationObject);

      CheckState();
      AssurePermission(RepositoryUserContext.UserDescriptor, PermissionID.RepositoryPermission.AdministerCOS, "Administer Repository");

      EnsureNotInTransaction();

      // Stays null until a transaction has begun, so the catch blocks roll back only a transaction
      // this call actually opened.
      ObjectId transactionId = null;
      List<ObjectNotification> notifications = new List<ObjectNotification>();
      try
      {
        // When the authorization object itself is selected, every other flag is ignored: only this
        // branch runs, and the recursive checkout, delete and checkin cover the object in one
        // transaction scoped to the authorization object descriptor.
        if (userObjects.HasFlag(UserSpecificObjects.AuthorizationObject))
        {
          // Authorization object should be handled separately
          transactionId = Transactions.BeginTransaction(RepositoryUserContext.UserDescriptor, ObjectDescriptors.AuthorizationObject);
          // Each object is checked out, deleted and checked in, in that order; deletion happens
          // between checkout and checkin, and each step adds one notification, so each object
          // yields three notifications in that order.
          var results = Checkout(ObjectDescriptors.AuthorizationObject, userAuthorizationObject.ObjectId, true, false);
          notifications.Add(CreateStateChangeNotification(results, StatusChangeOperation.CheckedOut));
          results = Delete(ObjectDescriptors.AuthorizationObject, userAuthorizationObject.ObjectId, true);
          notifications.Add(CreateStateChangeNotification(results, StatusChangeOperation.Deleted));
          results = Checkin(ObjectDescriptors.AuthorizationObject, userAuthorizationObject.ObjectId, true, "User/group authorization object deleted recursively by administrator");
          notifications.Add(CreateStateChangeNotification(results, StatusChangeOperation.NotCheckedOut));
          Transactions.CommitTransaction(transactionId);
        }
        else
        {
          // Deleting a user/group means deleting all the objects that refer to that object
          var filters = new List<Tuple<ObjectDescriptor, SelectionSettings>>();
          // Each set flag adds one selector of the form (descriptor, filter on the column holding
          // the user/group id). If no setting flag is set, the list stays empty, nothing is
          // deleted, and the call still commits an empty transaction and logs the action.
          if (userObjects.HasFlag(UserSpecificObjects.AuthorizationObjectRoles))
          {
            filters.Add(Tuple.Create<ObjectDescriptor, SelectionSettings>(
              ObjectDescriptors.AuthorizationObjectRepositoryRole,
              new SelectionSettings(ObjectDescriptors.AuthorizationObjectRepositoryRole.Properties.IDAuthorizationObject, userAuthorizationObject.ObjectId.ToString())));
          }

          if (userObjects.HasFlag(UserSpecificObjects.ProjectOrModelRoleAuthorizationObject))
          {
            filters.Add(Tuple.Create<ObjectDescriptor, SelectionSettings>(
              ObjectDescriptors.ProjectOrModelRoleAuthorizationObject,
              new SelectionSettings(ObjectDescriptors.ProjectOrModelRoleAuthorizationObject.Properties.IDAuthorizationObject, userAuthorizationObject.ObjectId.ToString())));
          }

          if (userObjects.HasFlag(UserSpecificObjects.PreferredModelRoleAuthorizationObject))
          {
            filters.Add(Tuple.Create<ObjectDescriptor, SelectionSettings>(
              ObjectDescriptors.PreferredModelRoleAuthorizationObject,
              new SelectionSettings(ObjectDescriptors.PreferredModelRoleAuthorizationObject.Properties.IDAuthorizationObject, userAuthorizationObject.ObjectId.ToString())));
          }

          if (userObjects.HasFlag(UserSpecificObjects.Project_Settings))
          {
            filters.Add(Tuple.Create<ObjectDescriptor, SelectionSettings>(
              ObjectDescriptors.ProjectOrModelUserSetting,
              new SelectionSettings(ObjectDescriptors.ProjectOrModelUserSetting.Properties.IDAuthorizationObject, userAuthorizationObject.ObjectId.ToString())));
          }

          // Variable values are matched on IDUser rather than IDAuthorizationObject, so group ids
          // match only rows whose IDUser holds that group id.
          if (userObjects.HasFlag(UserSpecificObjects.Variable_Values))
          {
            filters.Add(Tuple.Create<ObjectDescriptor, SelectionSettings>(
              ObjectDescriptors.ProjectVariableValue,
              new SelectionSettings(ObjectDescriptors.ProjectVariableValue.Properties.IDUser, userAuthorizationObject.ObjectId.ToString())));
          }

          if (userObjects.HasFlag(UserSpecificObjects.QueryDataSource_Settings))
          {
            filters.Add(Tuple.Create<ObjectDescriptor, SelectionSettings>(
              ObjectDescriptors.ProjectDataSourceSetting,
              new SelectionSettings(ObjectDescriptors.ProjectDataSourceSetting.Properties.IDRoleOrAuthorization, userAuthorizationObject.ObjectId.ToString())));
          }

          if (userObjects.HasFlag(UserSpecificObjects.ContentConnection_Settings))
          {
            filters.Add(Tuple.Create<ObjectDescriptor, SelectionSettings>(
              ObjectDescriptors.ProjectContentConnectionSetting,
              new SelectionSettings(ObjectDescriptors.ProjectContentConnectionSetting.Properties.IDRoleOrAuthorization, userAuthorizationObject.ObjectId.ToString())));
          }

          if (userObjects.HasFlag(UserSpecificObjects.ReportSecuritySetting))
          {
            filters.Add(Tuple.Create<ObjectDescriptor, SelectionSettings>(
              ObjectDescriptors.ReportingObjectUserPermission,
              new SelectionSettings(ObjectDescriptors.ReportingObjectUserPermission.Properties.IDAuthorizationObject, userAuthorizationObject.ObjectId.ToString())));
          }

          if (userObjects.HasFlag(UserSpecificObjects.ReportingAccessSetting))
          {
            filters.Add(Tuple.Create<ObjectDescriptor, SelectionSettings>(
              ObjectDescriptors.ReportingObjectUserSetting,
              new SelectionSettings(ObjectDescriptors.ReportingObjectUserSetting.Properties.IDAuthorizationUser, userAuthorizationObject.ObjectId.ToString())));
          }

          if (userObjects.HasFlag(UserSpecificObjects.ReportingVariableValue))
          {
            filters.Add(Tuple.Create<ObjectDescriptor, SelectionSettings>(
              ObjectDescriptors.ReportingReportVariableVar,
              new SelectionSettings(ObjectDescriptors.ReportingReportVariableVar.Properties.IDRoleOrAuthorization, userAuthorizationObject.ObjectId.ToString())));
          }

          // Ids are collected before the transaction begins, so the selection runs outside it; an
          // object matched by two selectors would be listed twice.
          var objectIds = new List<Tuple<ObjectDescriptor, ObjectId>>();
          foreach (var selector in filters)
          {
            var list = SelectObjects(selector.Item1, selector.Item2, DataLoadingType.IdOnly, DataReturnType.Full);
            // A null result from the selection is treated as no matches rather than as an error.
            if (list != null)
            {
              objectIds.AddRange(list.Select(r => new Tuple<ObjectDescriptor, ObjectId>(selector.Item1, DataConversion.ToObjectId(r[ObjectProperties.IdProperty.Index]))));
            }
          }

          // One transaction covers all deletions, so a failure on any object rolls back every
          // deletion made so far.
          transactionId = Transactions.BeginTransaction(RepositoryUserContext.UserDescriptor);

          // Delete all found objects
          foreach (var objectId in objectIds)
          {
            var results = Checkout(objectId.Item1, objectId.Item2, true, false);
            notifications.Add(CreateStateChangeNotification(results, StatusChangeOperation.CheckedOut));
            results = Delete(objectId.Item1, objectId.Item2, true);
            notifications.Add(CreateStateChangeNotification(results, StatusChangeOperation.Deleted));
            results = Checkin(objectId.Item1, objectId.Item2, true, "User/group specific setting deleted by administrator");
            notifications.Add(CreateStateChangeNotification(results, StatusChangeOperation.NotCheckedOut));
          }

          Transactions.CommitTransaction(transactionId);
        }

        // The audit entry is written only after a successful commit; a failed run leaves no
        // protocol entry.
        ProtocolAction(ProtocolGroup.OtherOperation, "Delete specific data for user/group '{0}' <{1}>", userAuthorizationObject.Name, userAuthorizationObject.ObjectId);
        return notifications;
      }
      catch (CommonException)
      {
        // CommonException is rethrown unchanged after rollback; any other exception is wrapped in
        // a RepositoryException that names the user/group and the requested flags.
        if (transactionId != null)
        {
          Transactions.RollbackTransaction(transactionId);
        }

        throw;
      }
      catch (Exception ex)
      {
        if (transactionId != null)
        {
          Transactions.RollbackTransaction(transactionId);
        }

        throw new RepositoryException(this.GetType(), ex, "Error deleting user/group {0} ({1}) and its data ({2})", userAuthorizationObject.Name, userAuthorizationObject.ObjectId, userObjects);
      }
    }

    /// <summary>
    /// Gets a List of all checked out objects, optionally grouped by the user.
    /// </summary>
    /// <param name="sortByUser">sortByUser enable flag</param>
    /// <returns>The list of checked-out objects as CheckedOutObjectInfo instances</returns>
    public List<CheckedOutObjectInfo> GetCheckedOutObjects(bool sortByUser)
    {
      // Non-administrators get only a restricted listing: the second argument is true exactly when
      // the caller lacks AdministerCOS.
      var isAdmin = this.Connector.HasPermission(PermissionID.RepositoryPermission.AdministerCOS, RepositoryUserContext.UserDescriptor.Id);
      return this.GetCheckedOutObjectsInternal(sortByUser, !isAdmin, null);
    }

    /// <summary>
    /// Gets a list of all checked out objects for project.
    /// </summary>
    /// <param name="projectId">The identifier of the project</param>
    /// <returns>
    /// The list of checked-out objects as CheckedOutObjectInfo instances
    /// </returns>
    public List<CheckedOutObjectInfo> GetProjectCheckedOutObjects(ObjectId projectId)
    {
      var checkedOutProjectContentIds = this.Connector.GetProjectCheckedOutObjects(projectId, this.DbVersion);
      // The set's Contains method is passed as the filter, so only objects whose ids the connector
      // reported for this project are returned, always grouped by user.
      return this.GetCheckedOutObjectsInternal(true, false, checkedOutProjectContentIds.Contains);
    }

    /// <summary>
    /// Commits all checked out objects listed in objects. If any notifications are not delivered, none are persisted.
    /// </summary>
    /// <param name="objects">List of objects to checkin. The objects may belong to different users.</param>
    /// <returns>Returns the operation results</returns>
    public List<OperationResult> CommitObjects(List<CheckedOutObjectInfo> objects)
    {
      ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);
      // An empty list is rejected here, while RollbackObjects accepts an empty list and returns no
      // results.
      ArgumentValidator.IsNotNullOrEmpty("objects", objects);

      CheckState();
      EnsureNotInTransaction();
      AssurePermission(RepositoryUserContext.UserDescriptor, PermissionID.RepositoryPermission.AdministerCOS, "Administer Repository");

      // Split the objects by user
      var objectsSplitByUser = this.SplitCheckedOutObjectsByUser(objects);

      var resultAll = new List<OperationResult>();

      try
      {
        // Process each user individually
        foreach (var userObjects in objectsSplitByUser)
        {
          // Switch the user
          var userDescriptor = userObjects.Key;
          var checkedOutObjects = userObjects.Value;

          // Checkin runs under the identity of the user who holds the checkout, and the original
          // user is restored when the scope is disposed, even on failure.
          using (RepositoryUserContext.WithUser(userDescriptor))
          {
            // Checkin
            var resultCheckin = this.CheckinInternal(checkedOutObjects);
            // Results already gathered for earlier users are lost if a later user's checkin
            // throws, because the exception propagates and nothing is returned.
            resultAll.AddRange(resultCheckin);
          }
        }
      }
      catch (Exception)
      {
        // Checkin the item if it has been checked out (case when the deleted item has been replaced by a new one (with the same internal ID))
        if (objects.Count == 1)
        {
          var objectsFirst = objects.First();
          var deleted = this.IsDeleted(objectsFirst);
          if (!deleted)
          {
            this.ForceDeleteAfterCheckin(objectsFirst);
          }
        }

        // The original exception is always rethrown, whether or not the forced delete ran.
        throw;
      }

      return resultAll;
    }

    /// <summary>
    /// Rolls back all checked out objects listed in objects.
    /// </summary>
    /// <param name="objects">List of objects to roll back. The objects may belong to different users.</param>
    /// <returns>Returns the operation results</returns>
    public List<OperationResult> RollbackObjects(List<CheckedOutObjectInfo> objects)
    {
      ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);
      ArgumentValidator.IsNotNull("objects", objects);

      CheckState();
      EnsureNotInTransaction();
      AssurePermission(RepositoryUserContext.UserDescriptor, PermissionID.RepositoryPermission.AdministerCOS, "Administer Repository");

      // Split the objects by user
      var objectsSplitByUser = this.SplitCheckedOutObjectsByUser(objects);

      var resultAll = new List<OperationResult>();

      // Process each user individually
      foreach (var userObjects in objectsSplitByUser)
      {
        // Switch the user
        var userDescriptor = userObjects.Key;
        var checkedOutObjects = userObjects.Value;

        // Unlike CommitObjects, there is no recovery here: a failure for one user propagates, and
        // undo operations already done for earlier users are not reported.
        using (RepositoryUserContext.WithUser(userDescriptor))
        {
          // Rollback
          var resultRollback = this.UndoCheckoutInternal(checkedOutObjects);
          resultAll.AddRange(resultRollback);
        }
      }

      return resultAll;
    }

    /// <summary>
    /// Reorganize the object numbering for all child tables
    /// </summary>
    public void ReorganizeObjectNumbering()
    {
      ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);
      AssurePermission(RepositoryUserContext.UserDescriptor, PermissionID.RepositoryPermission.AdministerCOS, "Administer Repository");
      CheckState();

      // Unlike the other admin operations, this does not call EnsureNotInTransaction; the
      // renumbering is done entirely by the connector for the acting user's id.
      this.Connector.ChildNumberRangeReorganisation(RepositoryUserContext.UserDescriptor.Id);
    }

    /// <summary>
    /// Export designer data from Repository.
    /// </summary>
    /// <param name="aleaId">Object ID of the Alea where to export the data from. Can be object.empty if it should export store data.</param>
    /// <param name="applicationBookingStoreId">Object ID of the Application Booking Store where to export the store data from. Can be object.empty if it should export Alea data.</param>
    /// <returns>Array of bytes containing the serialized (binary) information</returns>
    public byte[] ExportDataForDesigner(ObjectId aleaId, ObjectId applicationBookingStoreId)
    {
      ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);

      // At least one of the two targets must be given; both may be set, and the replicator
      // receives both.
      if (ObjectId.IsNullOrEmpty(aleaId) && ObjectId.IsNullOrEmpty(applicationBookingStoreId))
      {
        throw new InvalidOperationException("Alea or store needs to be specified for designer export.");
      }

      AssurePermission(RepositoryUserContext.UserDescriptor, PermissionID.RepositoryPermission.AdministerCOS, "Administer Repository");

      // Target data must be loaded before Serialize, which writes what LoadTargetData has read.
      var designerReplicator = new DesignerReplicator(this)
      {
        AleaId = aleaId,
        ApplicationBookingStoreId = applicationBookingStoreId,
      };
      designerReplicator.LoadTargetData();

      return designerReplicator.Serialize();
    }

    /// <summary>
    /// Import designer data in Repository.
    /// </summary>
    /// <param name="aleaId">Object ID of the Alea where to import the data to. Can be object.empty if it should import store data.</param>
    /// <param name="applicationBookingStoreId">Object ID of the Application Booking Store where to import the Store data to. Can be object.empty if it should import Alea data.</param>
    /// <param name="ssoTransferOperation">The type of transfer operation for SSO tables</param>
    /// <param name="cosTransferOperation">The type of transfer operation for COS tables</param>
    /// <param name="apmTransferOperation">The type of transfer operation for APM tables</param>
    /// <param name="absTransferOperation">The type of transfer operation for ABS tables</param>
    /// <param name="data">Array of bytes containing the serialized (binary) information</param>
    /// <param name="alwaysUpdatePassword">always update the login password (default update will happen only if the password is different from the current one)</param>
    /// <returns>True if there is at least one change</returns>
    public bool ImportDataForDesigner(ObjectId aleaId, ObjectId applicationBookingStoreId, TransferOperation ssoTransferOperation, TransferOperation cosTransferOperation, TransferOperation apmTransferOperation, TransferOperation absTransferOperation, byte[] data, bool alwaysUpdatePassword)
    {
      ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);
      // The data buffer is checked for null only; an empty or malformed buffer fails inside
      // DesignerReplicator.Create.
      ArgumentValidator.IsNotNull("data", data);

      if (ObjectId.IsNullOrEmpty(aleaId) && ObjectId.IsNullOrEmpty(applicationBookingStoreId))
      {
        throw new InvalidOperationException("Alea or store needs to be specified for designer export.");
      }

      AssurePermission(RepositoryUserContext.UserDescriptor, PermissionID.RepositoryPermission.AdministerCOS, "Administer Repository");

      // The source replicator is built from the incoming bytes, and target data is loaded from
      // this repository before TransferData compares and applies the four per-area transfer
      // operations.
      var designerReplicator = new DesignerReplicator(this)
      {
        SourceDesignerReplicator = DesignerReplicator.Create(data),
        SsoTransferOperation = ssoTransferOperation,
        CosTransferOperation = cosTransferOperation,
        ApmTransferOperation = apmTransferOperation,
        AbsTransferOperation = absTransferOperation,
        AleaId = aleaId,
        ApplicationBookingStoreId = applicationBookingStoreId,
        AlwaysUpdatePassword = alwaysUpdatePassword,
      };
      designerReplicator.LoadTargetData();

      return designerReplicator.TransferData();
    }
    #endregion

    /// <summary>
    /// Utility method to create a state change notification listing all operation results
    /// provided and the user as current user
    /// </summary>
    /// <param name="results">A list of operation results to communicate</param>
    /// <param name="statusChangeOperation">Identifies the type of state change</param>
    /// <param name="recursive">Should the status change be interpreted recursively for composite objects</param>
    /// <returns>The constructed object notification</returns>
    private ObjectStateChangedNotification CreateStateChangeNotification(List<OperationResult> results, StatusChangeOperation statusChangeOperation, bool recursive = true)
    {
      // The timestamp is UTC and the user is whoever is current at call time, so notifications
      // created inside a WithUser scope carry the switched user.
      var notification = new ObjectStateChangedNotification(DateTime.UtcNow)
      {
        UserDescriptor = RepositoryUserContext.UserDescriptor,
        Results = results,
        Recursive = recursive,
        RepositoryId = this.Registration.Id,
        Status = statusChangeOperation
      };

      return notification;
    }

    /// <summary>
    /// Split the checked out objects by user
    /// </summary>
    /// <param name="checkedOutObjects">The list of checked out objects</param>
    /// <returns>Dictionary by user</returns>
    private Dictionary<UserDescriptor, List<CheckedOutObjectInfo>> SplitCheckedOutObjectsByUser(List<CheckedOutObjectInfo> checkedOutObjects)
    {
      var objectsSplitByUser = new Dictionary<UserDescriptor, List<CheckedOutObjectInfo>>();

      foreach (var checkedOutObject in checkedOutObjects)
      {
        // A descriptor is built from name and id alone, so grouping depends on how UserDescriptor
        // defines equality; each distinct key produces one checkin or undo pass in first-seen
        // order of users.
        var userDescriptor = new UserDescriptor(checkedOutObject.UserName, checkedOutObject.UserId, null, null);
        List<CheckedOutObjectInfo> objectsForUser;
        if (!objectsSplitByUser.TryGetValue(userDescriptor, out objectsForUser))
        {
          objectsSplitByUser.Add(userDescriptor, new List<CheckedOutObjectInfo> { checkedOutObject });
        }
        else
        {
          objectsForUser.Add(checkedOutObject);
        }
      }

      return objectsSplitByUser;
    }
  }
}
