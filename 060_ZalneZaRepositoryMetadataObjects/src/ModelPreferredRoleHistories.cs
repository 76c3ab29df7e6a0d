using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects;
using Container = System.ComponentModel.Container;

namespace ZalneZa.Repository.Metadata.Objects
{	
	/// <summary>
    /// <para>A collection containing ModelPreferredRoleHistory objects.</para>
    /// </summary>
    /// <remarks>
    /// <note type="caution">The values contained in this collection are read-only.
    /// These values represent prior state of the object and are not meant to
    /// be updated.</note>
    /// </remarks>
    public class ModelPreferredRoleHistories : HistoryCollectionBase <ModelPreferredRoleHistory>
    {
        /// <summary>
        /// Each history entry is bound to the same Parent object as this collection, so entries
        /// describe earlier states of that one object.
        /// </summary>
        protected override ModelPreferredRoleHistory CreateHistory()
        {
           return Repository.Factory.CreateModelPreferredRoleHistory(Repository, Parent);
        }
    }
}
