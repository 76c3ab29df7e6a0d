/*
 * Gives read-only access to past values of a repository role's name and description. The
 * collection builds each entry through the repository factory, tied to its parent. Each getter
 * calls OnAccess before reading, then reads raw data using the RepositoryRole descriptor's
 * property keys.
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
    /// A collection of RepositoryRole history objects.
    /// </summary>
    public class RepositoryRoleHistories : HistoryCollectionBase<RepositoryRoleHistory>
    {
        /// <summary>
        /// Invoked by the base collection for each entry; the new entry is bound to this
        /// collection's Parent.
        /// </summary>
        protected override RepositoryRoleHistory CreateHistory()
        {            
            return this.Repository.Factory.CreateRepositoryRoleHistory(this.Repository, Parent);            
        }
    }

    /// <summary>
    /// Repository role.
    /// </summary>
    public class RepositoryRoleHistory : HistoryBase
    {
    
        internal RepositoryRoleHistory(DataObjectBase parent) : base(parent) {}
        
        /// <summary>
        /// OnAccess runs before the read, so the raw data is read only after it has run.
        /// </summary>
        public string Name 
        {
            get 
            {   
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.RepositoryRole.Properties.Name);
            }
        }
                   
        public string Description 
        {
            get 
            {   
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.RepositoryRole.Properties.Description);
            }
        }
    }
}
