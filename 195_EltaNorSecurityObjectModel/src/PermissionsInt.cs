/*
 * Plain in-memory permission list that EntityPermissions uses as its local store. A lookup by ID
 * returns the first match or null, and Sorted uses the shared permission comparer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EltaNor.SecurityObjectModel
{
    internal class PermissionsInt : List<IPermission>, IPermissions
    {
        public IPermission this[Guid id]
        {
            get { return this.FirstOrDefault(permission => permission.ID == id); }
        }

        public IEnumerable<IPermission> Sorted
        {
            get
            {
                return this.OrderBy(a => a, SecuritySubSystem.PermissionComparer);
            }
        }

        /// <summary>
        /// Nothing is reloaded here; the call only raises Refreshed and always returns true.
        /// </summary>
        public bool Refresh()
        {
            if (this.Refreshed != null)
                this.Refreshed(this, EventArgs.Empty);
            return true;
        }

        public event EventHandler<EventArgs> Refreshed;
    }
}
