/*
 * Adapts three role collections of the data layer to IRoles. The two membership collections hold
 * one record per role assignment of a user or group and expose the role each record points to. The
 * catalog collection holds the roles themselves and casts them. Each Refresh reloads the base
 * collection, raises Refreshed and returns true, and IRoles.Count returns the base collection's
 * count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;

namespace EltaNor.SecurityObjectModel
{
    /// <summary>
    /// The project roles of one user or group (its role memberships in a project).
    /// </summary>
    internal class ProjectRoleAuthorizationObjectsEx : ProjectRoleAuthorizationObjects, IRoles
    {
        public ProjectRoleAuthorizationObjectsEx(DataObjectBase parent, bool readOnly) : base(parent, readOnly) {}

        public event EventHandler<EventArgs> Refreshed;

        private IEnumerable<IRole> Roles
        {
            // Each membership record is projected to its project role cast to IRole. A role that
            // is not an IRole comes through as null, which the Guid lookup skips.
            get { return this.Values<ProjectRoleAuthorizationObject>().Select(membership => membership.ProjectRole as IRole); }
        }

        public new IRole this[int index]
        {
            // ElementAtOrDefault walks the sequence, so an index out of range gives null instead
            // of throwing.
            get { return Roles.ElementAtOrDefault(index); }
        }

        public IRole this[Guid id]
        {
            get { return Roles.FirstOrDefault(role => role != null && role.ID == id); }
        }

        public bool Refresh()
        {
            // The reload finishes before subscribers are told through Refreshed.
            base.Refresh(true);
            if (Refreshed != null)
                Refreshed(this, EventArgs.Empty);
            return true;
        }

        public new IEnumerator<IRole> GetEnumerator()
        {
            return Roles.GetEnumerator();
        }

        int IRoles.Count
        {
            // This counts the base collection's records, one per membership.
            get { return base.Count; }
        }
    }

    /// <summary>
    /// The reporting roles of one user or group (its role memberships in a report catalog).
    /// </summary>
    internal class ReportingRoleAuthorizationObjectsEx : ReportingRoleAuthorizationObjects, IRoles
    {
        public ReportingRoleAuthorizationObjectsEx(DataObjectBase parent, bool readOnly) : base(parent, readOnly) {}

        public event EventHandler<EventArgs> Refreshed;

        private IEnumerable<IRole> Roles
        {
            // Each membership record is projected to its reporting role cast to IRole; a non-IRole
            // role comes through as null.
            get { return this.Values<ReportingRoleAuthorizationObject>().Select(membership => membership.ReportingRole as IRole); }
        }

        public new IRole this[int index]
        {
            // An index out of range gives null instead of throwing.
            get { return Roles.ElementAtOrDefault(index); }
        }

        public new IRole this[Guid id]
        {
            get { return Roles.FirstOrDefault(role => role != null && role.ID == id); }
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
            return Roles.GetEnumerator();
        }

        /// <summary>
        /// Non-generic enumeration is routed to the role enumerator, so it also yields roles rather
        /// than membership records.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        int IRoles.Count
        {
            get { return base.Count; }
        }
    }

    /// <summary>
    /// The roles of a report catalog.
    /// </summary>
    internal class ReportingRolesEx : ReportingRoles, IRoles
    {
        public ReportingRolesEx(DataObjectBase parent, bool readOnly) : base(parent, readOnly) {}

        public event EventHandler<EventArgs> Refreshed;

        public new IRole this[int index]
        {
            // Indexes the base collection directly and casts the result; an item that is not an
            // IRole gives null.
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
            // Enumerates only the values that Values yields as IRole.
            return this.Values<IRole>().GetEnumerator();
        }

        int IRoles.Count
        {
            get { return base.Count; }
        }
    }
}
