using ZalneZa.Common;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

// ReSharper disable once CheckNamespace
namespace ZalneZa.Repository.Metadata.Objects
{
  /// <summary>Strongly typed collection holding <see cref="SsoManualGroupPropertyValue">historic objects.</see></summary>
  public class SsoManualGroupPropertyValueHistories : HistoryCollectionBase<SsoManualGroupPropertyValueHistory>
  {
    /// <inheritdoc/>
    protected override SsoManualGroupPropertyValueHistory CreateHistory()
    {
      // The history is tied to this collection's repository and parent value object.
      return Repository.Factory.CreateSsoManualGroupPropertyValueHistory(Repository, Parent);
    }
  }

  /// <summary>Immutable facade for historic data of the <see cref="SsoManualGroupPropertyValue">SsoManualGroupPropertyValue.</see></summary>
  public class SsoManualGroupPropertyValueHistory : HistoryBase
  {
    /// <summary> Constructor to create a new <see cref="SsoManualGroupPropertyValueHistory" /> object</summary>
    /// <param name='parent'>parent object of the history</param>
    internal SsoManualGroupPropertyValueHistory(DataObjectBase parent)
      : base(parent)
    {
    }
    
    /// <summary> Gets the value of the IDSsoPropertyDefinition property in its historic version.</summary>
    public ObjectId IDSsoPropertyDefinition
    {
      get
      {
        // OnAccess runs before every raw read so the historic row is prepared before a value is
        // returned.
        OnAccess();
        return RawData.GetValue<ObjectId>(ObjectDescriptors.SsoManualGroupPropertyValue.Properties.IDSsoPropertyDefinition);
      }
    }
    
    /// <summary> Gets the value of the IDCombAuthObj property in its historic version.</summary>
    public ObjectId IDCombAuthObj
    {
      get
      {
        OnAccess();
        // This is the owning group id as recorded in that version, which may differ from the
        // current owner.
        return RawData.GetValue<ObjectId>(ObjectDescriptors.SsoManualGroupPropertyValue.Properties.IDCombAuthObj);
      }
    }
    
    /// <summary> Gets the value of the StringValue property in its historic version.</summary>
    public string StringValue
    {
      get
      {
        OnAccess();
        return RawData.GetValue<string>(ObjectDescriptors.SsoManualGroupPropertyValue.Properties.StringValue);
      }
    }
    
    /// <summary> Gets the value of the XmlValue property in its historic version.</summary>
    public string XmlValue
    {
      get
      {
        OnAccess();
        return RawData.GetValue<string>(ObjectDescriptors.SsoManualGroupPropertyValue.Properties.XmlValue);
      }
    }
    
    /// <summary> Gets the value of the BinaryValue property in its historic version.</summary>
    public byte[] BinaryValue
    {
      get
      {
        OnAccess();
        // The byte array comes straight from the historic raw data.
        return RawData.GetValue<byte[]>(ObjectDescriptors.SsoManualGroupPropertyValue.Properties.BinaryValue);
      }
    }
  }
}
