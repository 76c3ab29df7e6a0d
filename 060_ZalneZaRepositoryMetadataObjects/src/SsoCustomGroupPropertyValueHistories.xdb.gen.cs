/*
 * History collection for SsoCustomGroupPropertyValue. HistoryCollectionBase calls CreateHistory to
 * get each entry, and it is built through the repository factory from the owning repository and
 * Parent.
 */
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Exceptions;

using ZalneZa.Common;
using ZalneZa.Common.Validation;
using OR = ZalneZa.Repository.Common.Metadata.ObjectDescriptors;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// SSOロール(SSO)プロパティ値履歴
    /// </summary>
    public class SsoCustomGroupPropertyValueHistories : HistoryCollectionBase<SsoCustomGroupPropertyValueHistory> 
    {

        /// <summary>
        /// Every entry comes from the repository factory and is bound to Parent, the property value
        /// whose history this is.
        /// </summary>
        protected override SsoCustomGroupPropertyValueHistory CreateHistory() 
        {
            return Repository.Factory.CreateSsoCustomGroupPropertyValueHistory(Repository, Parent);	
        }
        
        public SsoCustomGroupPropertyValueHistories() : base() {}    
    }
}
