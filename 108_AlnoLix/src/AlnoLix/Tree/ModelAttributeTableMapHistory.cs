using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  /// <summary>
  ///   Represents the history entries for ModelAttributeTableMap
  /// </summary>
  public class ModelAttributeTableMapHistory : HistoryBase
  {
    /// <summary>
	/// Constructor : Only for Datafactory.
    /// </summary>
    internal ModelAttributeTableMapHistory(DataObjectBase Parent) : base(Parent)
    {
    }
    internal override void RefreshMember(DataRow dr)
    {
        m_ID = DWConvertion.ToGuid(dr["ID"]);
        m_IDModelAttribute = DWConvertion.ToGuid(dr["IDModelAttribute"]);
        // The column name "IDModelAttribueTable" is spelled as in the database and must match it
        // exactly.
        m_IDModelAttribueTable = DWConvertion.ToGuid(dr["IDModelAttribueTable"]);
        // Convert.ToInt32 throws on DBNull, so the Ordinal column is required.
        m_Ordinal = Convert.ToInt32(dr["Ordinal"]);
    }
    /// <summary>
    /// Read-Only Member-Property to get ID.
    /// </summary>
    public System.Guid ID 
    {
        get
        {
          // The first property read loads all members at once, and later reads return the cached
          // values.
          if (!Loaded) GetMembers();
          return m_ID;
		    }
    }
    /// <summary>
    /// Read-Only Member-Property to get IDModelAttribute.
    /// </summary>
    public System.Guid IDModelAttribute 
    {
        get
        {
          if (!Loaded) GetMembers();
          return m_IDModelAttribute;
		    }
    }
    /// <summary>
    /// Read-Only Member-Property to get IDModelAttribueTable.
    /// </summary>
    public System.Guid IDModelAttribueTable 
    {
        get
        {
          if (!Loaded) GetMembers();
          return m_IDModelAttribueTable;
		    }
    }
    /// <summary>
    /// Read-Only Member-Property to get Ordinal.
    /// </summary>
    public int Ordinal 
    {
        get
        {
          if (!Loaded) GetMembers();
          return m_Ordinal;
		    }
    }
    #region Member Variables
    private System.Guid m_ID;
    private System.Guid m_IDModelAttribute;
    private System.Guid m_IDModelAttribueTable;
    private int m_Ordinal;

    #endregion
  }
}
