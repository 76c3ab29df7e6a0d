/*
 * Read-only record of one history row for a custom group property value: its ID, property
 * definition, IDCombAuthObj and a string, XML or binary value. RefreshMember fills the fields from
 * a DataRow, and while Loaded is false each getter calls GetMembers before returning its field.
 */
namespace AlnoLix.Tree
{
  public class SsoCustomGroupPropertyValueHistory : HistoryBase
  {
    private System.Guid m_ID;
    private System.Guid m_IDSsoPropertyDefinition;
    private System.Guid m_IDCombAuthObj;
    private string m_StringValue;
    private string m_XmlValue;
    private byte[] m_BinaryValue;
    internal SsoCustomGroupPropertyValueHistory(DataObjectBase Parent) : base(Parent)
    {
    }

    internal override void RefreshMember(System.Data.DataRow dr)
    {
      // The three GUID columns are converted without a DBNull check, while the string, XML and
      // binary columns map DBNull to null.
      m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
      m_IDSsoPropertyDefinition = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDSsoPropertyDefinition"]);
      m_IDCombAuthObj = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDCombAuthObj"]);
      // string
      if ((dr["StringValue"] is System.DBNull) == false)
      {
        m_StringValue = (string)dr["StringValue"];
      }
      else
      {
				m_StringValue = null;
      }
      // string
      if ((dr["XmlValue"] is System.DBNull) == false)
      {
        m_XmlValue = (string)dr["XmlValue"];
      }
      else
      {
				m_XmlValue = null;
      }
      // Byte()
      if ((dr["BinaryValue"] is System.DBNull) == false)
      {
        // The cast hands over the row's own byte array, so BinaryValue returns that same array,
        // not a copy.
        m_BinaryValue = (byte[])dr["BinaryValue"];
      }
      else
      {
				m_BinaryValue = null;
      }
    }

    public System.Guid ID
    {
      get
      {
        if (Loaded == false)
          GetMembers();
        return m_ID;
      }
    }

    public System.Guid IDSsoPropertyDefinition
    {
      get
      {
        if (Loaded == false)
          GetMembers();
        return m_IDSsoPropertyDefinition;
      }
    }

    public System.Guid IDCombAuthObj
    {
      get
      {
        if (Loaded == false)
          GetMembers();
        return m_IDCombAuthObj;
      }
    }

    public string StringValue
    {
      get
      {
        if (Loaded == false)
          GetMembers();
        return m_StringValue;
      }
    }

    public string XmlValue
    {
      get
      {
        if (Loaded == false)
          GetMembers();
        return m_XmlValue;
      }
    }

    public byte[] BinaryValue
    {
      get
      {
        if (Loaded == false)
          GetMembers();
        return m_BinaryValue;
      }
    }

  }

}
