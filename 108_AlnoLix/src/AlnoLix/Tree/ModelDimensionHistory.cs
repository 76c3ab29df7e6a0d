using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  /// <summary>
  /// Represents the History Entry for ModelDimension
  /// </summary>
  public class ModelDimensionHistory : HistoryBase
  {
    /// <summary>
    /// Constructor : Only for Datafactory.
    /// </summary>
    internal ModelDimensionHistory(DataObjectBase Parent) : base(Parent)
    {
    }
    internal override void RefreshMember(DataRow dr)
    {
      // Required columns are converted directly, while the optional foreign keys check for DBNull
      // first and map it to Guid.Empty.
      m_ID = DWConvertion.ToGuid(dr["ID"]);
      m_IDModel = DWConvertion.ToGuid(dr["IDModel"]);
      if (!(dr["IDDimensionType"] is DBNull))
      {
        m_IDDimensionType = DWConvertion.ToGuid(dr["IDDimensionType"]);
      }
      else
      {
        m_IDDimensionType = System.Guid.Empty;
      }
      // A DBNull name throws InvalidCastException; Description is the only string column that is
      // checked.
      m_Name = (string)dr["Name"];
      if (!(dr["Description"] is DBNull))
      {
        m_Description = (string)dr["Description"];
      }
      else
      {
        m_Description = null;
      }
      m_FlatEntry = DWConvertion.ToBoolean(dr["FlatEntry"]);
      m_UseOffline = DWConvertion.ToBoolean(dr["UseOffline"]);
      // A missing DAC cube reference is shown as Guid.Empty, so callers test against Guid.Empty
      // and not null.
      if (!(dr["IDDACCube"] is DBNull))
      {
        m_IDDACCube = DWConvertion.ToGuid(dr["IDDACCube"]);
      }
      else
      {
        m_IDDACCube = System.Guid.Empty;
      }
    }
    /// <summary>
    /// Read-Only Member-Property to get ID.
    /// </summary>
    public System.Guid ID
    {
      get
      {
        // The first property read triggers GetMembers; after that the cached values are returned.
        if (!Loaded) GetMembers();
        return m_ID;
      }
    }
    /// <summary>
    /// Read-Only Member-Property to get IDModel.
    /// </summary>
    public System.Guid IDModel
    {
      get
      {
        if (!Loaded) GetMembers();
        return m_IDModel;
      }
    }
    /// <summary>
    /// Read-Only Member-Property to get IDDimensionType.
    /// </summary>
    public System.Guid IDDimensionType
    {
      get
      {
        if (!Loaded) GetMembers();
        return m_IDDimensionType;
      }
    }
    /// <summary>
    /// Read-Only Member-Property to get Name.
    /// </summary>
    public string Name
    {
      get
      {
        if (!Loaded) GetMembers();
        return m_Name;
      }
    }
    /// <summary>
    /// Read-Only Member-Property to get Description.
    /// </summary>
    public string Description
    {
      get
      {
        if (!Loaded) GetMembers();
        return m_Description;
      }
    }
    /// <summary>
    /// Read-Only Member-Property to get FlatEntry.
    /// </summary>
    public bool FlatEntry
    {
      get
      {
        if (!Loaded) GetMembers();
        return m_FlatEntry;
      }
    }
    /// <summary>
    /// Read-Only Member-Property to get UseOffline.
    /// </summary>
    public bool UseOffline
    {
      get
      {
        if (!Loaded) GetMembers();
        return m_UseOffline;
      }
    }
    /// <summary>
    /// Read-Only Member-Property to get IDDACCube.
    /// </summary>
    public System.Guid IDDACCube
    {
      get
      {
        if (!Loaded) GetMembers();
        return m_IDDACCube;
      }
    }

    #region Member Variables
    private System.Guid m_ID;
    private System.Guid m_IDModel;
    private System.Guid m_IDDimensionType;
    private string m_Name;
    private string m_Description;
    private bool m_FlatEntry;
    private bool m_UseOffline;
    private System.Guid m_IDDACCube;

    #endregion
  }
}
