/*
 * Caches the permissions of one user on one object, in one of two forms: a partial form that only
 * records whether view is allowed, or a complete form built from the full permission list, with
 * the view flag derived from that list.
 */
#region Using
using ZalneZa.Repository.Metadata.Objects;
using System.Collections.Generic;
using ZalneZa.Common;
#endregion

namespace ZalneZa.Repository.Metadata.Cache
{
    #region UserObjectPermissions [Class]

    /// <summary>
    /// Represents permissions for user and object pairs.
    /// </summary>
    internal class UserObjectPermissions
    {
        #region Properties

        /// <summary>
        /// Get whether view permission is present or not.
        /// </summary>
        public bool ViewPermission { get; private set; }

        /// <summary>
        /// Get whether permission list is complete or not.
        /// </summary>
        public bool IsComplete { get; private set; }

        /// <summary>
        /// Get all permissions.
        ///<remarks>This collection cannot be modified.</remarks>
        /// </summary>
        public ICollection<ObjectId> Values { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Construct the instance of <see cref="UserObjectPermissions"/> class.
        /// </summary>
        public UserObjectPermissions(bool viewPermission)
        {
            // In this form Values is never assigned and stays null, so callers must check
            // IsComplete before reading Values.
            IsComplete = false;
            ViewPermission = viewPermission;
        }

        /// <summary>
        /// Construct the instance of <see cref="UserObjectPermissions"/> class.
        /// </summary>
        public UserObjectPermissions(ICollection<ObjectId> permissions)
        {
            IsComplete = true;
            // The elements are copied into a new HashSet, so later changes to the caller's
            // collection do not change this instance, and duplicate ids collapse into one entry.
            Values = new HashSet<ObjectId>(permissions);
            // The view flag is taken from the list itself, so a list without the view permission
            // id yields a complete result with ViewPermission false.
            ViewPermission = permissions.Contains(PermissionID.ObjectPermission.View);
        }

        #endregion

    }

    #endregion
}
