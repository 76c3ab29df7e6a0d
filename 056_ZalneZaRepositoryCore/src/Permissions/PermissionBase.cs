/*
 * Abstract base for permission handling that checks for null and stores the user authentication
 * and repository access, and keeps shared lists of groups and permissions, a sorted permission
 * index and three CosPermissionObject slots. Clear empties all of this state and then calls the
 * subclass's DoClear; the constructor runs Clear once. Two filters decide whether a permission or
 * role is shown: four fixed permission ids are always hidden, and outside a service context the
 * repository's non-SOA checks also decide.
 */
using System.Collections.Generic;
using System.Collections;
using System.Security.Principal;
using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Common.Security;
using ZalneZa.Common.Validation;
using ZalneZa.Log;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Connector;
using System.ServiceModel;
using ZalneZa.Common.Application;

namespace ZalneZa.Repository.Core.Permissions {
    internal abstract class PermissionBase {
        protected UserAuthentication UserAuth { get; private set; }
        protected RepositoryAccess Data { get; private set; }
        protected string Culture { get; private set; }

        protected PermissionBase(UserAuthentication userAuth, RepositoryAccess dataObject, string culture) {
            // Culture is not checked and may be null.
            ArgumentValidator.IsNotNull("userAuth", userAuth);
            ArgumentValidator.IsNotNull("dataObject", dataObject);
            this.UserAuth = userAuth;
            this.Data = dataObject;
            this.Culture = culture;
            // Because Clear calls the abstract DoClear, a subclass override runs here, before that
            // subclass's own constructor body.
            Clear();
        }

        readonly ArrayList _groups = new ArrayList(); 
        protected ArrayList Groups { get { return _groups; } }
        protected CosPermissionObject PermissionObject { get; set; }
        protected CosPermissionObject WithoutRight { get; set; }
        protected CosPermissionObject PrivateFolder { get; set; }
        readonly ArrayList _permissions = new ArrayList(); 
        /// <summary>
        /// SortedList keeps its keys in sorted order and requires them to be unique, so adding a
        /// duplicate key throws.
        /// </summary>
        readonly SortedList _permissionsIndex = new SortedList();
        protected ArrayList Permissions { get { return _permissions; } }
        protected SortedList PermissionsIndex { get { return _permissionsIndex; } }

        protected void Clear() {
            Groups.Clear();
            this.PermissionObject = null;
            this.WithoutRight = null;
            this.PrivateFolder = null;
            this.Permissions.Clear();
            this.PermissionsIndex.Clear();
            // DoClear runs last, after the base state is already empty.
            this.DoClear();
        }
        protected
        abstract void DoClear();

        protected bool IsPermissionVisible(ObjectId permissionId) {
            if (permissionId == PermissionID.ReportCatalogPermission.UseAdhoc)
                return false;

            if (permissionId == PermissionID.ReportCatalogPermission.CreatePublicAdhocFolder)
                return false;
            if (permissionId == PermissionID.ObjectPermission.Createprivateadhocfolder)
                return false;

            if (permissionId == PermissionID.ApplicationDataPermission.ExecuteApplicationEngineProcesses)
                return false;
            // Outside a service context, any permission that IsPermissionVisibleForNonSOA rejects
            // is hidden; in a service context this check is skipped.
            if (!RepositoryUserContext.IsService && !PermissionID.RepositoryPermission.IsPermissionVisibleForNonSOA(permissionId))
                return false;

            return true;
        }
        protected bool IsRoleVisible(ObjectId roleId) {
            // Roles are filtered only outside a service context.
            if (!RepositoryUserContext.IsService && !global::ZalneZa.Repository.Metadata.Objects.DefaultRepositoryRole.IsRoleVisibleForNonSOA(roleId))
                return false;

            return true;
        }

    }

}
