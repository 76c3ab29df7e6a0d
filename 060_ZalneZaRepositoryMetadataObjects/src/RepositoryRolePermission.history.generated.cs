/*
 * Gives read-only access to past values of the link between a repository role and a permission.
 * The collection creates entries through the repository factory, bound to its parent. Each getter
 * calls OnAccess first, then reads an id from raw data by the RepositoryRolePermission
 * descriptor's keys.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Resources;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Common.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// A collection of RepositoryRolePermission history objects.
    /// </summary>
    public class RepositoryRolePermissionHistories : HistoryCollectionBase<RepositoryRolePermissionHistory>
    {
        /// <summary>
        /// Called by the base collection to make each entry, always tied to this collection's
        /// Parent.
        /// </summary>
        protected override RepositoryRolePermissionHistory CreateHistory()
        {            
            return this.Repository.Factory.CreateRepositoryRolePermissionHistory(this.Repository, Parent);            
        }
    }

    /// <summary>
    /// Definition of many-to-many relation between repository roles and permissions.
    /// </summary>
    public class RepositoryRolePermissionHistory : HistoryBase
    {
    
        internal RepositoryRolePermissionHistory(DataObjectBase parent) : base(parent) {}
        
        /// <summary>
        /// Only the role's id is returned, not the role object, and no lookup is made, so an id
        /// stays readable here even when no related object is loaded.
        /// </summary>
        public ObjectId IDRepositoryRole 
        {
            get 
            {   
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.RepositoryRolePermission.Properties.IDRepositoryRole);
            }
        }
                   
        public ObjectId IDPermission 
        {
            get 
            {   
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.RepositoryRolePermission.Properties.IDPermission);
            }
        }
    }
}
