/*
 * Collects the ids of every permission declared as a public static field on the listed
 * PermissionID groups and exposes them as one deduplicated set. The static constructor reads each
 * group by reflection through GetPermissions, and the result is fixed for the life of the process.
 */
using ZalneZa.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ZalneZa.Repository.Metadata.Objects
{
    internal static class PermissionHelper
    {
        public static IEnumerable<ObjectId> AllPermissions { get; private set; }

        /// <summary>
        /// Runs once, before AllPermissions is first read; if any step throws, the class stays
        /// unusable and each later access raises a TypeInitializationException.
        /// </summary>
        static PermissionHelper()
        {
            var permissions = new List<ObjectId>();
            permissions.AddRange(GetPermissions(typeof(PermissionID.ObjectPermission)));
            permissions.AddRange(GetPermissions(typeof(PermissionID.ProjectPermission)));
            permissions.AddRange(GetPermissions(typeof(PermissionID.RepositoryPermission)));
            permissions.AddRange(GetPermissions(typeof(PermissionID.AleaPermission)));
            permissions.AddRange(GetPermissions(typeof(PermissionID.DashboardPermission)));
            permissions.AddRange(GetPermissions(typeof(PermissionID.ReportCatalogPermission)));
            permissions.AddRange(GetPermissions(typeof(PermissionID.SsoPermission)));
            permissions.AddRange(GetPermissions(typeof(PermissionID.VisualFrameworkPermission)));
            permissions.AddRange(GetPermissions(typeof(PermissionID.ApplicationDataPermission)));
            permissions.AddRange(GetPermissions(typeof(PermissionID.PlanningPermission)));                       
            permissions.AddRange(GetPermissions(typeof(PermissionID.ModelPermission)));

            // An id declared in more than one group is kept only once, and later membership checks
            // on the set are hash lookups rather than list scans.
            AllPermissions = new HashSet<ObjectId>(permissions.Distinct());
        }


        /// <summary>
        /// Reads the public static fields of the given type with a null target, so instance and
        /// non-public fields are skipped; every value read must be an ObjectId, or the cast throws.
        /// </summary>
        private static IEnumerable<ObjectId> GetPermissions(Type type)
        {
            return type.GetFields(BindingFlags.Public | BindingFlags.Static)
                        .Select(f => (ObjectId)f.GetValue(null));
        }

    }
}
