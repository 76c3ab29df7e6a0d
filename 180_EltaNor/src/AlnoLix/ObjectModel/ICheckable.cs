
namespace AlnoLix.ObjectModel
{
    // This interface represents a checkable object
    // from the check-out / check-in point of view
    // i.e. the checkable objects can be checked out by a user
    // and then checked in so that others can also edit them.
    // Typically, a checkable object is also an IRepositoryObject
    // that supports an ID.
    public interface ICheckable
    {
        /// <summary>
        /// This is a Flags enum. Error (0) means the status could not be determined.
        /// </summary>
        CheckStatus CheckStatus { get; }
        string CheckedOutBy { get; }

        // When a casted IRepositoryObject instance is new,
        // its changes are not stored in the database yet.
        // In this case, CheckOut() method simply sets the CheckStatus
        // to CheckedOutByMe (until Update() method is called at least).
        // When an object is new, this property returns true,
        // otherwise it returns false.
        bool IsNew { get; }

        // This method is used to check whether the current object
        // has a new checkable parent, i.e. when the object is new,
        // has a checkable parent and the checkable parent already exists
        // in the database. In this case, both checking out the object
        // and checking in the object force checking out of the parent object
        bool HasNewParent { get; }

        // This method checks whether it is possible to check out the
        // object specified with this instance.
        // If the flag is specified otherwise than as CheckOutFlag.Self,
        // the children/parent are also checked and if any of them
        // cannot be checked out due to the checkout operation on another
        // object, the current object cannot be checked out as well.
        // In effect, the specified flag and the object's IsNew state
        // determine the figure of CheckStatus flags that shows whether
        // the checkout operation is possible or not.
        bool CanCheckOut(CheckOutFlag flag);

        // This method is used to check out an existing object.
        // When it is not possible to check out an object (due to its
        // or its children CheckStatus), the method simply returns false.
        // This method does not update a new object because in this case
        // the object is simply considered checked out (since it may have
        // been removed by any other user, it may violate keys, etc.).
        // The only control for new objects checking out is the CheckStatus.
        bool CheckOut();

        // Check in an object.
        bool CheckIn();
        /// <summary>
        /// The overload without a parameter checks in without a comment.
        /// </summary>
        bool CheckIn(string comment);

        // Undo check out.
        // When objects are new, this method simply removes them
        // (i.e. checks in without comment)
        // When objects are not new, the method attempts to rollback them,
        // so that the changes are lost and the CheckStatus flags are updated
        // so that the owner won't ever check in with a new comment by
        // mistake. If an error occurs when rolling back an object, the object
        // is simply checked in without comment instead.
        bool UndoCheckOut();
    }
}
