/*
 * Read-only record of one history row for a setting: its ID and the IDs of its parent setting,
 * type, data type and authentication level, plus its name, description, default value, version
 * range and XML definition. RefreshMember copies a DataRow into private fields. While Loaded is
 * false, every public getter calls GetMembers before returning its field. Nothing here writes
 * values back.
 */
namespace AlnoLix.Tree
{
  public class SettingHistory : HistoryBase
  {
    private System.Guid m_ID;
    private System.Guid m_IDParentSetting;
    private System.Guid m_IDSettingType;
    private System.Guid m_IDSettingDataType;
    private System.Guid m_IDSettingAuthenticationLevel;
    private string m_Name;
    private string m_Description;
    private string m_DefaultValue;
    private string m_FromVersion;
    private string m_ToVersion;
    private string m_XMLDefinition;
    private System.Guid m_IDXMLDefinition;
    internal SettingHistory(DataObjectBase Parent) : base(Parent)
    {
    }

    internal override void RefreshMember(System.Data.DataRow dr)
    {
      // GUID columns are handed to ToGuid as raw cell values rather than as text.
      m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
      // IDParentSetting and IDXMLDefinition are the optional GUID columns and map DBNull to
      // Guid.Empty; the other ID columns are converted without a DBNull check.
      if ((dr["IDParentSetting"] is System.DBNull) == false)
      {
        m_IDParentSetting = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDParentSetting"]);
      }
      else
      {
				m_IDParentSetting = System.Guid.Empty;
      }
      m_IDSettingType = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDSettingType"]);
      m_IDSettingDataType = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDSettingDataType"]);
      m_IDSettingAuthenticationLevel = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDSettingAuthenticationLevel"]);
      // Name is cast directly, so this column must not be DBNull, while each optional text column
      // below maps DBNull to null.
      m_Name = (string)dr["Name"];
      // string
      if ((dr["Description"] is System.DBNull) == false)
      {
        m_Description = (string)dr["Description"];
      }
      else
      {
				m_Description = null;
      }
      // string
      if ((dr["DefaultValue"] is System.DBNull) == false)
      {
        m_DefaultValue = (string)dr["DefaultValue"];
      }
      else
      {
				m_DefaultValue = null;
      }
      // string
      if ((dr["FromVersion"] is System.DBNull) == false)
      {
        m_FromVersion = (string)dr["FromVersion"];
      }
      else
      {
				m_FromVersion = null;
      }
      // string
      if ((dr["ToVersion"] is System.DBNull) == false)
      {
        m_ToVersion = (string)dr["ToVersion"];
      }
      else
      {
				m_ToVersion = null;
      }
      // string
      if ((dr["XMLDefinition"] is System.DBNull) == false)
      {
        m_XMLDefinition = (string)dr["XMLDefinition"];
      }
      else
      {
				m_XMLDefinition = null;
      }
      if ((dr["IDXMLDefinition"] is System.DBNull) == false)
      {
        m_IDXMLDefinition = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDXMLDefinition"]);
      }
      else
      {
				m_IDXMLDefinition = System.Guid.Empty;
      }
    }

    public System.Guid ID
    {
      get
      {
        // Each getter follows this pattern: a read while Loaded is false calls GetMembers first,
        // and the stored field is returned in every case.
        if (Loaded == false)
          GetMembers();
        return m_ID;
      }
    }

    public System.Guid IDParentSetting
    {
      get
      {
        if (Loaded == false)
          GetMembers();
        // Guid.Empty here means the row held DBNull for its parent setting.
        return m_IDParentSetting;
      }
    }

    public System.Guid IDSettingType
    {
      get
      {
        if (Loaded == false)
          GetMembers();
        return m_IDSettingType;
      }
    }

    public System.Guid IDSettingDataType
    {
      get
      {
        if (Loaded == false)
          GetMembers();
        return m_IDSettingDataType;
      }
    }

    public System.Guid IDSettingAuthenticationLevel
    {
      get
      {
        if (Loaded == false)
          GetMembers();
        return m_IDSettingAuthenticationLevel;
      }
    }

    public string Name
    {
      get
      {
        if (Loaded == false)
          GetMembers();
        return m_Name;
      }
    }

    public string Description
    {
      get
      {
        if (Loaded == false)
          GetMembers();
        return m_Description;
      }
    }

    public string DefaultValue
    {
      get
      {
        if (Loaded == false)
          GetMembers();
        return m_DefaultValue;
      }
    }

    public string FromVersion
    {
      get
      {
        if (Loaded == false)
          GetMembers();
        return m_FromVersion;
      }
    }

    public string ToVersion
    {
      get
      {
        if (Loaded == false)
          GetMembers();
        return m_ToVersion;
      }
    }

    public string XMLDefinition
    {
      get
      {
        if (Loaded == false)
          GetMembers();
        return m_XMLDefinition;
      }
    }

    public System.Guid IDXMLDefinition
    {
      get
      {
        if (Loaded == false)
          GetMembers();
        // Guid.Empty here means the row held DBNull for IDXMLDefinition.
        return m_IDXMLDefinition;
      }
    }

  }

}
