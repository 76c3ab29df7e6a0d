/*
 * Holds a read-only snapshot of one project data source, taken from a single history row.
 * RefreshMember copies each column of a DataRow into a private field. Database nulls become null
 * strings, Guid.Empty, or an IntValue put into its null state. The public getters only read those
 * fields, and each first calls GetMembers when Loaded is false, so any loading work waits until
 * the first property read. There are no setters, so only RefreshMember changes the state.
 */
using System;
using System.Data;
using AlnoLix.FilterRequestClasses;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  /// <summary>
  ///  ProjectDataSourceHistory represents the state of a ProjectDataSource
  ///  at a given point in time.

  /// The history objects are read only and available only through the 
  /// HistoryCollection
  /// </summary>
  
  public class ProjectDataSourceHistory : HistoryBase
  {
    /// <summary>
    /// Backing fields are written only by RefreshMember and read by the getters below.
    /// </summary>
    private System.Guid m_ID;
    private System.Guid m_IDProject;
    private System.Guid m_IDDatabaseProvider;
    private string m_Name;
    private string m_Description;
    private string m_ConnectionString;
    private string m_DatabasePath;
    private int m_ClusteringSlag;
    private bool m_UseLanguageOfUser;
    private int m_WebLocalTrans;
    private int m_WinLocalTrans;
    private string m_XML;
    private System.Guid m_IDXMLDefinition;
    /// <summary>
    /// The four IntValue fields start at IntValue.DefaultValue. RefreshMember changes them only
    /// through Value or SetNull and never replaces them, so a null column leaves the field in its
    /// null state rather than holding a number.
    /// </summary>
    private IntValue m_ConnectionTimeout=new IntValue(IntValue.DefaultValue,false);
    private IntValue m_SchemaTSRequest=new IntValue(IntValue.DefaultValue,false);
    private IntValue m_PlatoPlaceHolder=new IntValue(IntValue.DefaultValue,false);
    private IntValue m_PlatoUIDGeneration=new IntValue(IntValue.DefaultValue,false);
    private System.Guid m_IDDatabaseAuthenticationType;
    private System.Guid m_IDDatabaseProviderType;
    private System.Guid m_IDProjectContent;
    private int m_ProjectContentState;
    #region Constructors

    /// <summary>
    /// Internal constructor, so only code in this assembly can create history objects; the parent
    /// goes to HistoryBase unchanged.
    /// </summary>
    internal ProjectDataSourceHistory( DataObjectBase Parent )
        : base( Parent )
    {
    }

    #endregion
    #region UpdateLogHistories

    #endregion
    #region Overridden methods defined for DataObjectBase

    /// <summary>
    /// Name, ClusteringSlag, WebLocalTrans, WinLocalTrans and ProjectContentState are read without
    /// a DBNull check. For these, a null cell makes the string cast or Convert.ToInt32 throw
    /// InvalidCastException, so the row must hold values in those columns.
    /// </summary>
    internal override void RefreshMember( System.Data.DataRow dr )
    {
      m_ID = Tools.DWConvertion.ToGuid( dr[ "ID" ] );
      m_IDProject = Tools.DWConvertion.ToGuid( dr[ "IDProject" ] );
      m_IDDatabaseProvider = Tools.DWConvertion.ToGuid( dr[ "IDDatabaseProvider" ] );
      m_Name = (string)dr[ "Name" ];
      // Nullable text columns turn DBNull into null, not an empty string, so callers see null when
      // the history row had no value.
      if ( !( dr[ "Description" ] is DBNull ) )
        m_Description = (string)dr[ "Description" ];
      else
        m_Description = null;
      if ( !( dr[ "ConnectionString" ] is DBNull ) )
        m_ConnectionString = (string)dr[ "ConnectionString" ];
      else
        m_ConnectionString = null;

      // Nullable integer columns go into IntValue rather than int. A stored 30 is set through
      // Value, while DBNull calls SetNull, so a missing timeout stays distinct from 0.
      if (!(dr["ConnectionTimeout"] is DBNull))
        m_ConnectionTimeout.Value = Convert.ToInt32(dr["ConnectionTimeout"]);
      else
          m_ConnectionTimeout.SetNull();

      if ( !( dr[ "DatabasePath" ] is DBNull ) )
        m_DatabasePath = (string)dr[ "DatabasePath" ];
      else
        m_DatabasePath = null;
      // ClusteringSlag is a plain int and has no null handling, unlike the IntValue columns around
      // it.
      m_ClusteringSlag = Convert.ToInt32( dr[ "ClusteringSlag" ] );

      if (!(dr["SchemaTSRequest"] is DBNull))
        m_SchemaTSRequest.Value = Convert.ToInt32(dr["SchemaTSRequest"]);
      else
        m_SchemaTSRequest.SetNull();
      m_UseLanguageOfUser = Tools.DWConvertion.ToBoolean( dr[ "UseLanguageOfUser" ] );
      m_WebLocalTrans = Convert.ToInt32( dr[ "WebLocalTrans" ] );
      m_WinLocalTrans = Convert.ToInt32( dr[ "WinLocalTrans" ] );

      if (!(dr["PlatoPlaceHolder"] is DBNull))
          m_PlatoPlaceHolder.Value = Convert.ToInt32(dr["PlatoPlaceHolder"]);
      else
          m_PlatoPlaceHolder.SetNull();

      if (!(dr["PlatoUIDGeneration"] is DBNull))
          m_PlatoUIDGeneration.Value = Convert.ToInt32(dr["PlatoUIDGeneration"]);
      else
          m_PlatoUIDGeneration.SetNull();

      if ( !( dr[ "XML" ] is DBNull ) )
        m_XML = (string)dr[ "XML" ];
      else
        m_XML = null;
      // Nullable Guid columns turn DBNull into Guid.Empty, so an empty Guid from these getters
      // means the row had no value.
      if ( !( dr[ "IDXMLDefinition" ] is DBNull ) )
        m_IDXMLDefinition = Tools.DWConvertion.ToGuid( dr[ "IDXMLDefinition" ] );
      else    
        m_IDXMLDefinition = Guid.Empty;    
      if ( !( dr[ "IDDatabaseAuthenticationType" ] is DBNull ) )
        m_IDDatabaseAuthenticationType = Tools.DWConvertion.ToGuid( dr[ "IDDatabaseAuthenticationType" ] );
      else    
        m_IDDatabaseAuthenticationType = Guid.Empty;    
      if ( !( dr[ "IDDatabaseProviderType" ] is DBNull ) )
        m_IDDatabaseProviderType = Tools.DWConvertion.ToGuid( dr[ "IDDatabaseProviderType" ] );
      else    
        m_IDDatabaseProviderType = Guid.Empty;    
      if ( !( dr[ "IDProjectContent" ] is DBNull ) )
        m_IDProjectContent = Tools.DWConvertion.ToGuid( dr[ "IDProjectContent" ] );
      else    
        m_IDProjectContent = Guid.Empty;    
      m_ProjectContentState = Convert.ToInt32( dr[ "ProjectContentState" ] );
    }
    #endregion 

    #region Members for interface

    /// <summary>
    /// Every getter follows the same pattern: while Loaded is false, GetMembers is called before
    /// the field is returned. Once Loaded is true, the stored value comes back with no further
    /// work.
    /// </summary>
    public Guid ID
    {
      get
      {
        if ( !Loaded )
          GetMembers();
        return m_ID;
      }
    }

    public Guid IDProject
    {
      get
      {
        if ( !Loaded )
          GetMembers();
        return m_IDProject;
      }
    }

    public Guid IDDatabaseProvider
    {
      get
      {
        if ( !Loaded )
          GetMembers();
        return m_IDDatabaseProvider;
      }
    }

    public string Name
    {
      get
      {
        if ( !Loaded )
          GetMembers();
        return m_Name;
      }
    }

    public string Description
    {
      get
      {
        if ( !Loaded )
          GetMembers();
        return m_Description;
      }
    }

    public string ConnectionString
    {
      get
      {
        if ( !Loaded )
          GetMembers();
        return m_ConnectionString;
      }
    }

    /// <summary>
    /// Returns the IntValue held by this object. Check its null state before using the number,
    /// because a DBNull column leaves it set through SetNull.
    /// </summary>
    public IntValue ConnectionTimeout
    {
      get
      {
        if ( !Loaded )
          GetMembers();
        return m_ConnectionTimeout;
      }
    }

    public string DatabasePath
    {
      get
      {
        if ( !Loaded )
          GetMembers();
        return m_DatabasePath;
      }
    }

    public int ClusteringSlag
    {
      get
      {
        if ( !Loaded )
          GetMembers();
        return m_ClusteringSlag;
      }
    }
    
    public IntValue SchemaTSRequest
    {
      get
      {
        if ( !Loaded )
          GetMembers();
        return m_SchemaTSRequest;
      }
    }

    public bool UseLanguageOfUser
    {
      get
      {
        if ( !Loaded )
          GetMembers();
        return m_UseLanguageOfUser;
      }
    }

    public int WebLocalTrans
    {
      get
      {
        if ( !Loaded )
          GetMembers();
        return m_WebLocalTrans;
      }
    }

    public int WinLocalTrans
    {
      get
      {
        if ( !Loaded )
          GetMembers();
        return m_WinLocalTrans;
      }
    }

    /// <summary>
    /// Like ConnectionTimeout and SchemaTSRequest, this returns an IntValue whose null state
    /// mirrors the DBNull state of its column.
    /// </summary>
    public IntValue PlatoPlaceHolder
    {
      get
      {
        if ( !Loaded )
          GetMembers();
        return m_PlatoPlaceHolder;
      }
    }

    public IntValue PlatoUIDGeneration
    {
        get
        {
            if (!Loaded)
                GetMembers();
            return m_PlatoUIDGeneration;
        }
    }

    /// <summary>
    /// XML carries the column text as stored, or null when the cell was DBNull.
    /// </summary>
    public string XML
    {
      get
      {
        if ( !Loaded )
          GetMembers();
        return m_XML;
      }
    }

    public Guid IDXMLDefinition
    {
      get
      {
        if ( !Loaded )
          GetMembers();
        return m_IDXMLDefinition;
      }
    }

    public Guid IDDatabaseAuthenticationType
    {
      get
      {
        if ( !Loaded )
          GetMembers();
        return m_IDDatabaseAuthenticationType;
      }
    }

    public Guid IDDatabaseProviderType
    {
      get
      {
        if ( !Loaded )
          GetMembers();
        return m_IDDatabaseProviderType;
      }
    }

    public Guid IDProjectContent
    {
      get
      {
        if ( !Loaded )
          GetMembers();
        return m_IDProjectContent;
      }
    }

    /// <summary>
    /// ProjectContentState is always a number here, because RefreshMember converts it with no null
    /// branch.
    /// </summary>
    public int ProjectContentState
    {
      get
      {
        if ( !Loaded )
          GetMembers();
        return m_ProjectContentState;
      }
    }
    #endregion 
  }
}
