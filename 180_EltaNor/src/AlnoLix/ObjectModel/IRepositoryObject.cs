using System;

namespace AlnoLix.ObjectModel
{
    // Represents an object that uniquely identifies itself
    // in a repository via an ID. When changes are made to this
    // object, it can be updated via Update() method - note that this
    // represents a presentation logic, i.e. there should be no
    // validation of the data when changes are made, it occurs on
    // Update() only
    public interface IRepositoryObject : IRepositoryObjectServiceProvider
    {
        // Gets the full identification of the object
        Guid ID { get; }

        // Gets the permission set by the current user
        // for the object
        ObjectPermissionAccess Permission { get; }

        // Gets whether the object is deleted so that the IRepositoryObject instance
        // will not be able to be work anymore.
        bool IsDeleted { get; }

        // Refreshes the data associated with the object
        // from the database. Applying this method to a locally
        // deleted object will cause the instance to become
        // undeleted.
        bool Refresh();

        // Updates the object to the repository's store in the database.
        // Always returns false when applying the method to a locally
        // deleted object
        bool Update();

        // Deletes the information related to the object in the repository.
        // Always returns false when applying the method to a locally
        // deleted object
        bool Delete();

        // These event are fired when the object is refreshed, updated
        // or deleted, respectively
        event EventHandler<EventArgs> Refreshed;
        /// <summary>
        /// Fired only after a successful Update. Deleted leaves the instance in the IsDeleted
        /// state.
        /// </summary>
        event EventHandler<EventArgs> Updated;
        event EventHandler<EventArgs> Deleted;
    }
}
