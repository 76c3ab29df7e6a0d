/*
 * Orders permissions with the five known ones first, in the order of permOrder, and all others
 * after them by localized name. Example: View (index 1) against Delete (index 3) gives -1, and an
 * unlisted permission against Edit gives 1.
 */
using System;
using System.Collections.Generic;
using AlnoLix.Tree;

namespace EltaNor.SecurityObjectModel
{
    internal class PermissionComparer : IComparer<IPermission>
    {
        public int Compare(IPermission x, IPermission y)
        {
            // The same instance compares as 0 without any lookup.
            if (x == y)
                return 0;

            // FindIndex gives -1 for an ID missing from permOrder, and that -1 is what marks a
            // permission as unknown below.
            int px = permOrder.FindIndex(0, p => p == x.ID);
            int py = permOrder.FindIndex(0, p => p == y.ID);

            // Both are known perms
            if (px >= 0 && py >= 0)
                return px.CompareTo(py);

            if (px < 0 && py >= 0)
                return 1;

            if (py < 0 && px >= 0)
                return -1;

            // Use the localized names
            return string.Compare(x.LocalizedName, y.LocalizedName);
        }

        /// <summary>
        /// Lista de los permisos más conocidos y la ordenación en que deben aparecer
        /// </summary>
        static List<Guid> permOrder = new List<Guid>()
                                          {
                                              PermissionID.ObjectPermission.NoRights,
                                              PermissionID.ObjectPermission.View,
                                              PermissionID.ObjectPermission.Edit,
                                              PermissionID.ObjectPermission.Delete,
                                              PermissionID.ObjectPermission.Administer
                                          };
    }
}
