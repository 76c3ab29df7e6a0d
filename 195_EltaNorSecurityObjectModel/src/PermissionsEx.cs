/*
 * Read-only view of the shared Permissions collection restricted to one SecurityObject type.
 * Nothing is copied: every member runs IsMyPermission over the whole collection again, so reads
 * reflect the collection's current contents. Sorted uses the comparer shared through
 * SecuritySubSystem. Refresh reloads the underlying collection and then raises Refreshed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using AlnoLix.Tree;
using AlnoLix.ObjectModel;

namespace EltaNor.SecurityObjectModel
{
    /// <summary>
    /// Permisos del repositorio de un tipo determinado.
    /// </summary>
    internal class PermissionsEx : IPermissions
    {
        #region Fields

        /// <summary>
        /// Shared collection that this view filters; its PermissionEx values are read on every
        /// access.
        /// </summary>
        private Permissions permissions;
        private SecurityObject type;

        #endregion

        public PermissionsEx(Permissions _permissions, SecurityObject _type)
        {
            permissions = _permissions;
            type = _type;
        }

        #region IPermissions Members

        /// <summary>
        /// Enumerates and filters the whole collection on every read.
        /// </summary>
        public int Count
        {
            get { return permissions.Values<PermissionEx>().Where(IsMyPermission).Count(); }
        }

        /// <summary>
        /// Indexes into the filtered sequence, so position 0 is the first matching permission and
        /// not the first permission in the collection; an index past the end throws.
        /// </summary>
        public IPermission this[int index]
        {
            get { return permissions.Values<PermissionEx>().Where(IsMyPermission).ElementAt(index); }
        }

        /// <summary>
        /// Returns null when no matching permission has this ID.
        /// </summary>
        public IPermission this[Guid id]
        {
            get { return permissions.Values<PermissionEx>().Where(IsMyPermission).FirstOrDefault(permission => permission.ID == id); }
        }

        public IEnumerable<IPermission> Sorted
        {
            get { return permissions.Values<PermissionEx>().Where(IsMyPermission).OrderBy(a => a, SecuritySubSystem.PermissionComparer); }
        }

        #endregion

        /// <summary>
        /// Always reports true. Refreshed is raised only after the reload, so handlers see the new
        /// contents.
        /// </summary>
        public bool Refresh()
        {
            permissions.Refresh(true);
            if (Refreshed != null)
                Refreshed(this, EventArgs.Empty);
            return true;
        }

        #region IEnumerable<IPermission> Members

        public IEnumerator<IPermission> GetEnumerator()
        {
            return permissions.Values<PermissionEx>().Where(IsMyPermission).Cast<IPermission>().GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        public event EventHandler<EventArgs> Refreshed;

        #region Private

        /// <summary>
        /// Accepts a permission of the type's own kind, minus some excluded IDs, and for every type
        /// also accepts plain object permissions. Example: with type Project, a ProjectPermission
        /// other than AdministerAleaComManager returns true in the switch, while an
        /// ObjectPermission falls through to the checks below.
        /// </summary>
        private bool IsMyPermission(PermissionEx permission)
        {
            switch (type)
            {
                case SecurityObject.Repository:
                    if (permission.TypeEnum == EPermissionType.RepositoryPermission)
                        return true;
                    break;
                case SecurityObject.Project:
                    if (permission.TypeEnum == EPermissionType.ProjectPermission)
                    {
                        if (permission.ID == PermissionID.ProjectPermission.AdministerAleaComManager)
                            return false;
                        return true;
                    }
                    break;
                case SecurityObject.Catalog:
                    if (permission.TypeEnum == EPermissionType.ReportCatalogPermission)
                    {
                        if (permission.ID == PermissionID.ReportCatalogPermission.CreatePublicAdhocFolder ||
                            permission.ID == PermissionID.ReportCatalogPermission.UseAdhoc)
                            return false;
                        return true;
                    }
                    break;
            }
            // The checks from here on apply only to permissions the switch neither accepted nor
            // rejected.
            if (permission.ID == PermissionID.ObjectPermission.Createprivateadhocfolder)
                return false;
            // NoRights is hidden for the repository, project and catalog views but kept for any
            // other type.
            if (permission.ID == PermissionID.ObjectPermission.NoRights && (type == SecurityObject.Repository || type == SecurityObject.Project || type == SecurityObject.Catalog))
                return false;
            return permission.TypeEnum == EPermissionType.ObjectPermission;
        }

        #endregion
    }
}
