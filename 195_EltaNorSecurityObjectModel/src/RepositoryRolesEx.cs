/*
 * Adapts the repository role collection to IRoles in the same way as the project variant, with
 * typed indexers that cast base items, an IRole enumerator, Count forwarded to the base, and a
 * Refresh that raises Refreshed.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;

#endregion

namespace EltaNor.SecurityObjectModel
{
    internal class RepositoryRolesEx : RepositoryRoles, IRoles
    {
        public RepositoryRolesEx(DataObjectBase parent, bool readOnly) : base(parent, readOnly) {}

        public event EventHandler<EventArgs> Refreshed;
        public new IRole this[int index]
        {
            // The as cast gives null instead of throwing when the stored item is not an IRole.
            get { return base[index] as IRole; }
        }

        public IRole this[Guid id]
        {
            get { return base[id] as IRole; }
        }

        public bool Refresh()
        {
            base.Refresh(true);
            if (Refreshed != null)
                Refreshed(this, EventArgs.Empty);
            return true;
        }

        public new IEnumerator<IRole> GetEnumerator()
        {
            return this.Values<IRole>().GetEnumerator();
        }

        int IRoles.Count
        {
            get { return base.Count; }
        }
    }
}
