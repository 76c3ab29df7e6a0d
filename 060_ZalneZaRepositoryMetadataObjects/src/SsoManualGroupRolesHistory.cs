using ZalneZa.Common;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

// ReSharper disable once CheckNamespace
namespace ZalneZa.Repository.Metadata.Objects
{
  /// <summary>Strongly typed collection holding <see cref="SsoManualGroupRole">historic objects.</see></summary>
  public class SsoManualGroupRoleHistories : HistoryCollectionBase<SsoManualGroupRoleHistory>
  {
    /// <inheritdoc/>
    protected override SsoManualGroupRoleHistory CreateHistory()
    {
      // The history is bound to the repository and parent role object.
      return Repository.Factory.CreateSsoManualGroupRoleHistory(Repository, Parent);
    }
  }

  /// <summary>Immutable facade for historic data of the <see cref="SsoManualGroupRole">SsoManualGroupRole.</see></summary>
  public class SsoManualGroupRoleHistory : HistoryBase
  {
    /// <summary> Constructor to create a new <see cref="SsoManualGroupRoleHistory" /> object</summary>
    /// <param name='parent'>parent object of the history</param>
    internal SsoManualGroupRoleHistory(DataObjectBase parent)
      : base(parent)
    {
    }
    
    /// <summary> Gets the value of the IDCombAuthObj property in its historic version.</summary>
    public ObjectId IDCombAuthObj
    {
      get
      {
        // OnAccess runs before each raw read so the historic data is prepared first.
        OnAccess();
        return RawData.GetValue<ObjectId>(ObjectDescriptors.SsoManualGroupRole.Properties.IDCombAuthObj);
      }
    }
    
    /// <summary> Gets the value of the IDRole property in its historic version.</summary>
    public ObjectId IDRole
    {
      get
      {
        OnAccess();
        // This is the role id stored in that historic version, not the role currently assigned.
        return RawData.GetValue<ObjectId>(ObjectDescriptors.SsoManualGroupRole.Properties.IDRole);
      }
    }
  }
}
