using System;
using AlnoLix.Tools;
using AlnoLix.Tree;

namespace AlnoLix.ObjectModel
{
    /// <summary>
    /// Helper for the DWCore <see cref="DataObjectBase"/> objects.
    /// </summary>
    public static class DWCoreObjectUpdater
    {
        #region DWCore specific driving variables
        /// <summary>
        /// Static settings shared by every caller in the process; change them through the Execute
        /// helpers so they are restored.
        /// </summary>
        private static bool autoCheckIn = true;
        private static bool supressUpdate = false;

        public static bool AutoCheckIn
        {
            get { return autoCheckIn; }
            set { autoCheckIn = value; }
        }

        public static bool SupressUpdate
        {
            get { return supressUpdate; }
            set { supressUpdate = value; }
        }
        #endregion

        #region DWCore specific dialog methods
        /// <summary>
        /// Checks if the given <see cref="DataObjectBase"/> is new, taking the recent db status.
        /// </summary>
        /// <param name="dob">DataObjectBase to check.</param>
        /// <param name="dbLocal">
        /// True, if an operation is carried out in bulk mode (e.g. in a transaction).
        /// Otherwise false to load a recent database status.
        /// </param>
        /// <returns>True, if <paramref name="dob"/> is new, false otherwise.</returns>
        public static bool IsNew(DataObjectBase dob, bool dbLocal = false)
        {
            // Cached flags are trusted only when fresh; otherwise, or in bulk mode, the database
            // status is asked.
            if (dob.IsOutOfDate || !dob.IsValid || dbLocal)
            {
                switch (dob.ObjectStatus)
                {
                    case ObjectDatabaseStatus.NewMustSpecify:
                    case ObjectDatabaseStatus.CheckedoutInsert:
                        return true;
                    default:
                        return dob.IsNew;
                }
            }
            else
                return dob.IsNew;
        }


        /// <summary>
        /// Checks if the given <see cref="DataObjectBase"/> is deleted, taking the recent db status.
        /// </summary>
        /// <param name="dob">DataObjectBase to check.</param>
        /// <returns>True, if <paramref name="dob"/> is deleted, false otherwise.</returns>
        public static bool IsDeleted(DataObjectBase dob)
        {
            // For stale objects a closed status also counts as deleted.
            if (dob.IsOutOfDate || !dob.IsValid)
            {
                ObjectDatabaseStatus status = dob.ObjectStatus;
                switch (status)
                {
                    case ObjectDatabaseStatus.CheckedoutDelete:
                    case ObjectDatabaseStatus.DeletedMustSpecify:
                        return true;
                    default:
                        return status == ObjectDatabaseStatus.Closed;
                }
            }
            else
                return dob.IsDeleted || !dob.IsValid;
        }

        /// <summary>
        /// Calculates permissions for the given project children.
        /// </summary>
        /// <param name="project"><see cref="Project"/> instance</param>
        /// <returns>
        /// Composition of <see cref="ObjectPermissionAccess.Modify"/>, <see cref="ObjectPermissionAccess.Delete"/>,
        /// <see cref="ObjectPermissionAccess.Administer"/>.
        /// </returns>
        public static ObjectPermissionAccess GetChildPermissions(this Project project)
        {
            // Read is always granted; Edit adds both Modify and Delete.
            ObjectPermissionAccess pa = ObjectPermissionAccess.Read;
            if (project.GetInheritedPermission(PermissionID.ObjectPermission.Edit))
            {
                pa |= ObjectPermissionAccess.Modify;
                pa |= ObjectPermissionAccess.Delete;
            }
            if (project.GetInheritedPermission(PermissionID.ObjectPermission.Administer))
                pa |= ObjectPermissionAccess.Administer;
            return pa;
        }

        /// <summary>
        /// Calculates permissions for the given project children collection.
        /// </summary>
        /// <param name="project"><see cref="Project"/> instance</param>
        /// <returns>
        /// Composition of <see cref="CollectionPermissionAccess.Insert"/>
        /// </returns>
        public static CollectionPermissionAccess GetChildrenPermissions(this Project project)
        {
            CollectionPermissionAccess pa = CollectionPermissionAccess.Read;
            if (project.GetInheritedPermission(PermissionID.ObjectPermission.Edit))
                pa |= CollectionPermissionAccess.Insert;
            return pa;
        }
        
        /// <summary>
        /// Gets the <see cref="CheckStatus"/> of the given <see cref="DataObjectBase"/>.
        /// </summary>
        /// <param name="dob">DataObjectBase to check.</param>
        /// <returns>One of <see cref="CheckStatus"/> values.</returns>
        /// <remarks>Used to show the appropriate icon in the GUI.</remarks>
        public static CheckStatus GetCheckStatus(this DataObjectBase dob)
        {
            // Stale objects are judged by database status, fresh ones by their cached flags.
            if (dob.IsOutOfDate || !dob.IsValid)
            {
                ObjectDatabaseStatus status = dob.ObjectStatus;
                if (status == ObjectDatabaseStatus.NewMustSpecify ||
                    status == ObjectDatabaseStatus.CheckedoutInsert ||
                    status == ObjectDatabaseStatus.CheckedoutDelete ||
                    status == ObjectDatabaseStatus.Loaded)
                    return CheckStatus.CheckedOutByMe;
                if (status == ObjectDatabaseStatus.CheckedOut ||
                    status == ObjectDatabaseStatus.CheckedoutHeld ||
                    status == ObjectDatabaseStatus.CheckedoutUpdated)
                    return CheckStatus.CheckedOutByOther;
            }
            else
            {
                if (dob.IsNew || dob.IsCheckedout || dob.IsDeleted)
                    return CheckStatus.CheckedOutByMe;
                else if (dob.IsCheckedOutByOtherPerson)
                    return CheckStatus.CheckedOutByOther;
            }
            return CheckStatus.CheckedIn;
        }

        /// <summary>
        /// Gets the name of the user which checker out the given <see cref="DataObjectBase"/>.
        /// </summary>
        /// <param name="dob">DataObjectBase to check.</param>
        /// <returns>Name of the user which checkout the <paramref name="dob"/> or null</returns>
        /// <remarks>Used to show the appropriate tooltip in the GUI.</remarks>
        public static string GetCheckOutBy(this DataObjectBase dob)
        {            
            return (dob.IsCheckedout || dob.IsCheckedOutByOtherPerson)?dob.NameOfPersonCheckedoutObject:null;
        }

        /// <summary>
        /// Updates the given <see cref="DataObjectBase"/> by checking it out and then updating it.
        /// </summary>
        /// <param name="dob">DataObjectBase to update.</param>
        /// <remarks>
        /// If <see cref="SupressUpdate"/> is set, no update is done.
        /// If <see cref="AutoCheckIn"/> is set, the object is checked in again.
        /// </remarks>
        public static void Update(DataObjectBase dob)
        {
            // Checkout happens even when updates are suppressed, so the object is still claimed.
            CheckOut(dob);
            if (!supressUpdate)
            {
                dob.Update(true);
                if (autoCheckIn) CheckIn(dob);
            }
        }

        /// <summary>
        /// Deletes the given <see cref="DataObjectBase"/>.
        /// </summary>
        /// <param name="dob">DataObjectBase to delete.</param>
        public static void Delete(DataObjectBase dob, params string[] objectNames)
        {
            // Objects already marked for deletion are left alone with no transaction started.
            Root root = dob.Root();
            try
            {
                ObjectDatabaseStatus status = dob.ObjectStatus;
                if (status == ObjectDatabaseStatus.DeletedMustSpecify ||
                    status == ObjectDatabaseStatus.CheckedoutDelete)
                    return;

                root.BeginTransaction(objectNames);

                // Objects never stored need no checkout and are just deleted.
                if (status != ObjectDatabaseStatus.CheckedoutInsert &&
                    status != ObjectDatabaseStatus.NewMustSpecify)
                {
                    dob.CheckoutRecursive(false, true);
                    dob.DeleteRecursive(true);
                    if (autoCheckIn)
                        dob.CheckinRecursive(true);
                }
                else
                    dob.DeleteRecursive(true);
                root.CommitTransaction();
            }
            catch (Exception)
            {
                // Rollback then rethrow keeps the caller informed while undoing partial deletes.
                root.RollbackTransaction();
                throw;
            }
        }

        /// <summary>
        /// Checks out the given <see cref="DataObjectBase"/>.
        /// </summary>
        /// <param name="dob">DataObjectBase to check out.</param>
        public static void CheckOut(DataObjectBase dob)
        {
            // Refresh first so the new and checked-out checks below see current state.
            if(dob.IsOutOfDate || !dob.IsValid)
                dob.Refresh(true);
            // New objects are not in the database yet, so there is nothing to check out.
            if (IsNew(dob))
                return;
            if (dob.IsCheckedout)
                return;
            dob.Checkout(true);
        }

        /// <summary>
        /// Checks out the given <see cref="DataObjectBase"/> and all objects underneath it.
        /// </summary>
        /// <param name="dob">DataObjectBase to check out.</param>
        public static void CheckOutRecursive(DataObjectBase dob)
        {
            if (dob.IsOutOfDate || !dob.IsValid)
                dob.Refresh(true);
            if (IsNew(dob))
                return;
            if (dob.IsCheckedout)
                return;
            dob.CheckoutRecursive(true);
        }

        /// <summary>
        /// Checks in the given <see cref="DataObjectBase"/>.
        /// </summary>
        /// <param name="dob">DataObjectBase to check in.</param>
        public static void CheckIn(DataObjectBase dob)
        {
            CheckIn(dob, null);
        }

        /// <summary>
        /// Checks in the given <see cref="DataObjectBase"/> by adding a comment to the action.
        /// </summary>
        /// <param name="dob">DataObjectBase to check in.</param>
        public static void CheckIn(DataObjectBase dob, string comment)
        {
            // The status is read before the refresh, so the branches below use the earlier status.
            ObjectDatabaseStatus status = dob.ObjectStatus;
            if (status == ObjectDatabaseStatus.Loaded
                || status == ObjectDatabaseStatus.CheckedoutDelete
                || status == ObjectDatabaseStatus.CheckedoutInsert)
            {
                if (!dob.IsCheckedout)
                    dob.Refresh(true);
            }
            bool checkedout = dob.IsCheckedout;
            // Objects pending deletion are never checked in here.
            if (status == ObjectDatabaseStatus.DeletedMustSpecify)
                return;
            if (status == ObjectDatabaseStatus.Loaded ||
                status == ObjectDatabaseStatus.CheckedoutInsert ||
                status == ObjectDatabaseStatus.CheckedoutDelete ||
                status == ObjectDatabaseStatus.CheckedoutHeld ||
                checkedout)
            {
                // An empty comment is treated the same as none.
                if(String.IsNullOrEmpty(comment))
                    dob.Checkin(true);
                else
                    dob.Checkin(true, comment);
            }
        }

        /// <summary>
        /// Checks in the given <see cref="DataObjectBase"/> and all objects underneath it.
        /// </summary>
        /// <param name="dob">DataObjectBase to check in.</param>
        public static void CheckInRecursive(DataObjectBase dob)
        {
            CheckInRecursive(dob, null);
        }

        /// <summary>
        /// Checks in the given <see cref="DataObjectBase"/> and all objects underneath it and adds a comment to the action.
        /// </summary>
        /// <param name="dob">DataObjectBase to check in.</param>
        public static void CheckInRecursive(DataObjectBase dob, string comment)
        {
            ObjectDatabaseStatus status = dob.ObjectStatus;
            if (status == ObjectDatabaseStatus.Loaded
                || status == ObjectDatabaseStatus.CheckedoutDelete
                || status == ObjectDatabaseStatus.CheckedoutInsert)
            {
                if (!dob.IsCheckedout)
                    dob.Refresh(true);
            }
            bool checkedout = dob.IsCheckedout;
            if (status == ObjectDatabaseStatus.DeletedMustSpecify)
                return;
            if (status == ObjectDatabaseStatus.Loaded ||
                status == ObjectDatabaseStatus.CheckedoutInsert ||
                status == ObjectDatabaseStatus.CheckedoutDelete ||
                status == ObjectDatabaseStatus.CheckedoutHeld ||
                checkedout)
            {
                if (String.IsNullOrEmpty(comment))
                    dob.CheckinRecursive(true);
                else
                    dob.CheckinRecursive(true, comment);
            }
        }

        /// <summary>
        /// Undoes checkout of the given <see cref="DataObjectBase"/>.
        /// </summary>
        /// <param name="dob">DataObjectBase to undo check out.</param>
        public static void UndoCheckOut(DataObjectBase dob)
        {
            ObjectDatabaseStatus status = dob.ObjectStatus;
            // Held checkouts are left untouched.
            if (status == ObjectDatabaseStatus.CheckedoutHeld)
                return;
            if (status == ObjectDatabaseStatus.Loaded
                || status == ObjectDatabaseStatus.CheckedoutDelete
                || status == ObjectDatabaseStatus.CheckedoutInsert)
            {
                if (!dob.IsCheckedout)
                    dob.Refresh(true);
            }
            bool checkedout = dob.IsCheckedout;
            if (status == ObjectDatabaseStatus.Loaded ||
                status == ObjectDatabaseStatus.CheckedoutInsert ||
                status == ObjectDatabaseStatus.CheckedoutDelete ||
                checkedout)
                dob.UndoCheckout(true);
        }

        /// <summary>
        /// Undoes checkout of the given <see cref="DataObjectBase"/> and all objects underneath it.
        /// </summary>
        /// <param name="dob">DataObjectBase to undo check out.</param>
        public static void UndoCheckOutRecursive(DataObjectBase dob)
        {
            ObjectDatabaseStatus status = dob.ObjectStatus;
            if (status == ObjectDatabaseStatus.CheckedoutHeld)
                return;
            if (status == ObjectDatabaseStatus.Loaded
                || status == ObjectDatabaseStatus.CheckedoutDelete
                || status == ObjectDatabaseStatus.CheckedoutInsert)
            {
                if (!dob.IsCheckedout)
                    dob.Refresh(true);
            }
            bool checkedout = dob.IsCheckedout;
            if (status == ObjectDatabaseStatus.Loaded ||
                status == ObjectDatabaseStatus.CheckedoutInsert ||
                status == ObjectDatabaseStatus.CheckedoutDelete ||
                checkedout)
                dob.UndoCheckoutRecursive(true);
        }

        /// <summary>
        /// Execute some operation in bulk mode - objects are not checked in at updates.
        /// </summary>
        /// <param name="operation">Opeartion to execute.</param>
        public static void ExecuteNoCheckIn(Action operation)
        {
            // The previous value is restored even if the operation throws, so nested calls keep
            // the outer setting.
            bool oldCheckIn = AutoCheckIn;
            try
            {
                AutoCheckIn = false;
                operation.Invoke();
            }
            finally
            {
                AutoCheckIn = oldCheckIn;
            }
        }

        /// <summary>
        /// Execute some operation in bulk mode - objects are not updated and not checked in at updates.
        /// </summary>
        /// <param name="operation">Opeartion to execute.</param>
        public static void ExecuteNoUpdate(Action operation)
        {
            // Both flags are saved and restored together; nesting keeps the outer values.
            bool oldCheckIn = AutoCheckIn;
            bool oldUpdate = SupressUpdate;
            try
            {
                AutoCheckIn = false;
                SupressUpdate = true;
                operation.Invoke();
            }
            finally
            {
                AutoCheckIn = oldCheckIn;
                SupressUpdate = oldUpdate;
            }
        }

        /// <summary>
        /// Executes given <paramref name="operation"/> in transaction.
        /// </summary>
        /// <param name="root">Root of the object tree.</param>
        /// <param name="preclaimList">Names of the objects which we want to claim.</param>
        /// <param name="operation">Operation to execute.</param>
        public static void ExecuteInTransaction(Root root, string[] preclaimList, Action operation)
        {
            try
            {
                // Objects named in preclaimList are claimed when the transaction begins.
                root.BeginTransaction(preclaimList);
                operation.Invoke();
                root.CommitTransaction();
            }
            catch
            {
                // Any failure rolls back and rethrows, so a caller never sees a half-committed
                // state.
                root.RollbackTransaction();
                throw;
            }
        }

        /// <summary>
        /// Executes given <paramref name="operation"/> in transaction not checking in objects updated at the end of the operation.
        /// </summary>
        /// <param name="root">Root of the object tree.</param>
        /// <param name="preclaimList">Names of the objects which we want to claim.</param>
        /// <param name="operation">Operation to execute.</param>
        /// <remarks>
        /// Note, that even when we do this, after CommitTransaction() preselected objects are checked in.
        /// </remarks>
        public static void ExecuteInTransactionNoCheckIn(Root root, string[] preclaimList, Action operation)
        {
            // Check-in is off only inside the operation; commit happens after it is restored.
            ExecuteInTransaction(root, preclaimList, () => ExecuteNoCheckIn(operation));
        }

        /// <summary>
        /// Executes given <paramref name="operation"/> in transaction.
        /// </summary>
        /// <param name="root">Root of the object tree.</param>
        /// <param name="preclaimList">Names of the objects which we want to claim.</param>
        /// <param name="operation">Operation to execute.</param>
        /// <returns>Result of the operation.</returns>
        public static T ExecuteInTransaction<T>(Root root, string[] preclaimList, Func<T> operation)
        {
            T result;
            try
            {
                root.BeginTransaction(preclaimList);
                result = operation.Invoke();
                root.CommitTransaction();
            }
            catch
            {
                root.RollbackTransaction();
                throw;
            }
            return result;
        }

        /// <summary>
        /// Executes given <paramref name="operation"/> in transaction not checking in objects updated at the end of the operation.
        /// </summary>
        /// <param name="root">Root of the object tree.</param>
        /// <param name="preclaimList">Names of the objects which we want to claim.</param>
        /// <param name="operation">Operation to execute.</param>
        /// <remarks>
        /// Note, that even when we do this, after CommitTransaction() preselected objects are checked in.
        /// </remarks>
        /// <returns>Result of the operation.</returns>
        public static T ExecuteInTransactionNoCheckIn<T>(Root root, string[] preclaimList, Func<T> operation)
        {
            T result = default(T);
            // Here check-in stays off during the commit too, unlike the Action overload.
            ExecuteNoCheckIn(() => result = ExecuteInTransaction(root, preclaimList, operation));
            return result;
        }

        /// <summary>
        /// Compares <see cref="DataObjectBase"/> to a general <see cref="object"/> using Identification property of DataObjectbase as an identifier.
        /// </summary>
        /// <param name="dob"><see cref="DataObjectBase"/> instance</param>
        /// <param name="o">An object which is to be compared with <paramref name="dob"/></param>
        /// <returns>
        /// True, if the identifications are equal and both objects are of the same <see cref="Type"/>, false otherwise.
        /// </returns>
        public static bool Equals(DataObjectBase dob, object o)
        {
            DataObjectBase baseObj = o as DataObjectBase;
            // Two nulls count as equal; o that is not a DataObjectBase counts as null.
            if (dob == null && baseObj == null)
                return true;
            
            if (dob == null || baseObj == null)
                return false;
            
            // Only identifications are compared; the runtime types are not checked.
            return dob.Identification() == baseObj.Identification();
        }

        /// <summary>
        /// Compares some object to a general <see cref="object"/> using identifier defined by <paramref name="getID"/> function as an identifier.
        /// </summary>
        /// <typeparam name="T">Base type of the objects to compare.</typeparam>
        /// <param name="me">Instance.</param>
        /// <param name="o">An object which is to be compared with <paramref name="me"/></param>
        /// <param name="getID">Function to get the identifier used for the comparison.</param>
        /// <returns>
        /// True, if the identifications are equal and both objects are of the same <see cref="Type"/>, false otherwise.
        /// </returns>
        public static bool Equals<T>(T me, object o, Func<T, Guid> getID) where T : class
        {
            // Equality rests on the ID function alone; T only needs to be a base type of both
            // objects.
            T obj = o as T;
            if (me == null && obj == null)
                return true;
            
            if (me == null || obj == null)
                return false;

            return getID(me).Equals(getID(obj));
        }

        /// <summary>
        /// Compares some object to a general <see cref="object"/> using the <paramref name="comparer"/> function.
        /// </summary>
        /// <typeparam name="T">Base type of the objects to compare.</typeparam>
        /// <param name="me">Instance.</param>
        /// <param name="o">An object which is to be compared with <paramref name="me"/></param>
        /// <param name="comparer">Function used for the comparison.</param>
        /// <returns>
        /// True, if the comparer considers both objects equal and both objects are of the type <typeparamref name="T"/>, false otherwise.
        /// </returns>
        public static bool Equals<T>(T me, object o, Func<T, T, bool> comparer) where T : class
        {
            T obj = o as T;
            if (me == null && obj == null)
                return true;

            if (me == null || obj == null)
                return false;

            return comparer(me, obj);
        }

        /// <summary>
        /// Gets standard property set for the given <see cref="DataObjectBase"/>.
        /// </summary>
        /// <typeparam name="T">Type to return.</typeparam>
        /// <param name="dob"><see cref="DataObjectBase"/> instance.</param>
        /// <param name="dwType"><see cref="Type"/> of the real <see cref="DataObjectBase"/>-derived type.</param>
        /// <returns>
        /// <paramref name="dob"/> if T is dob.GetType() or <see cref="DataObjectBase"/>.
        /// Null otherwise.
        /// </returns>
        public static T StandardServices<T>(this DataObjectBase dob, Type dwType) where T : class
        {
            // Returns the object only when T is the real type or DataObjectBase itself; other base
            // types give null.
            if (typeof(T) == dwType || typeof(T) == typeof(DataObjectBase))
                return dob as T;
            else
                return null;
        }
        #endregion
    }
}
