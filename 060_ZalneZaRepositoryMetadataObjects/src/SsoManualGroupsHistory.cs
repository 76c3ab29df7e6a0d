using ZalneZa.Common;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

// ReSharper disable once CheckNamespace
namespace ZalneZa.Repository.Metadata.Objects
{
  /// <summary>Strongly typed collection holding <see cref="SsoManualGroup">historic objects.</see></summary>
  public class SsoManualGroupHistories : HistoryCollectionBase<SsoManualGroupHistory>
  {
    /// <inheritdoc/>
    protected override SsoManualGroupHistory CreateHistory()
    {
      // The history is bound to the repository and parent object of this collection.
      return Repository.Factory.CreateSsoManualGroupHistory(Repository, Parent);
    }
  }

  /// <summary>Immutable facade for historic data of the <see cref="SsoManualGroup">SsoManualGroup.</see></summary>
  public class SsoManualGroupHistory : HistoryBase
  {
    /// <summary> Constructor to create a new <see cref="SsoManualGroupHistory" /> object</summary>
    /// <param name='parent'>parent object of the history</param>
    internal SsoManualGroupHistory(DataObjectBase parent)
      : base(parent)
    {
    }
    
    /// <summary> Gets the value of the Name property in its historic version.</summary>
    public string Name
    {
      get
      {
        // Every getter calls OnAccess before reading raw data, so any preparation of the historic
        // row happens before the first value is read.
        OnAccess();
        return RawData.GetValue<string>(ObjectDescriptors.SsoManualGroup.Properties.Name);
      }
    }
    
    /// <summary> Gets the value of the Description property in its historic version.</summary>
    public string Description
    {
      get
      {
        OnAccess();
        return RawData.GetValue<string>(ObjectDescriptors.SsoManualGroup.Properties.Description);
      }
    }
    
    /// <summary> Gets the value of the IDParentManualGroup property in its historic version.</summary>
    public ObjectId IDParentManualGroup
    {
      get
      {
        OnAccess();
        // The parent group id as it was stored in this historic version; it may differ from the
        // current parent.
        return RawData.GetValue<ObjectId>(ObjectDescriptors.SsoManualGroup.Properties.IDParentManualGroup);
      }
    }
    
    /// <summary> Gets the value of the AccountDisabled property in its historic version.</summary>
    public bool AccountDisabled
    {
      get
      {
        OnAccess();
        // The flag as recorded at that point in history, read from the raw data.
        return RawData.GetValue<bool>(ObjectDescriptors.SsoManualGroup.Properties.AccountDisabled);
      }
    }
    
    /// <summary> Gets the value of the Validity property in its historic version.</summary>
    public string Validity
    {
      get
      {
        OnAccess();
        return RawData.GetValue<string>(ObjectDescriptors.SsoManualGroup.Properties.Validity);
      }
    }
  }
}
