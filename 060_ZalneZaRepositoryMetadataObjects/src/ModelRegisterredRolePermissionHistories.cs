using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects;
using Container = System.ComponentModel.Container;

namespace ZalneZa.Repository.Metadata.Objects
{	
	/// <summary>
    /// <para>A collection containing ModelRegisterredRolePermissionHistory objects.</para>
    /// </summary>
    /// <remarks>
    /// <note type="caution">The values contained in this collection are read-only.
    /// These values represent prior state of the object and are not meant to
    /// be updated.</note>
    /// </remarks>
    public class ModelRegisterredRolePermissionHistories : HistoryCollectionBase <ModelRegisterredRolePermissionHistory>
    {
        protected override ModelRegisterredRolePermissionHistory CreateHistory()
        {
           // Each history entry is bound to this collection's Parent object.
           return Repository.Factory.CreateModelRegisterredRolePermissionHistory(Repository, Parent);
        }
    }
}
