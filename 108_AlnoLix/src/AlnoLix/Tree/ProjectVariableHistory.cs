/*
 * Holds a read-only snapshot of a project variable, taken from one history row. RefreshMember
 * copies the columns into private fields, turning DBNull into null for Description and OldName and
 * into Guid.Empty for IDProjectContent. Each getter calls GetMembers first whenever Loaded is
 * false, and nothing else writes the fields.
 */
using System;
using System.Data;
using AlnoLix.FilterRequestClasses;

namespace AlnoLix.Tree
{
  /// <summary>
  ///  ProjectVariableHistory represents the state of a ProjectVariable
  ///  at a given point in time.

  /// The history objects are read only and available only through the 
  /// HistoryCollection
  /// </summary>
  
  public class ProjectVariableHistory : HistoryBase
  {
    private System.Guid m_ID;
    private System.Guid m_IDProject;
    private string m_Name;
    private string m_Description;
    private string m_OldName;
    private int m_Persistency;
    private System.Guid m_IDProjectContent;
    private int m_ProjectContentState;
    #region Constructors

    internal ProjectVariableHistory( DataObjectBase Parent )
        : base( Parent )
    {
    }

    #endregion
    #region UpdateLogHistories

    #endregion
    #region Overridden methods defined for DataObjectBase

    /// <summary>
    /// Name, Persistency and ProjectContentState are read without a DBNull check. A null there
    /// makes the string cast or Convert.ToInt32 throw InvalidCastException, so those columns must
    /// hold values.
    /// </summary>
    internal override void RefreshMember( System.Data.DataRow dr )
    {
      m_ID = Tools.DWConvertion.ToGuid( dr[ "ID" ] );
      m_IDProject = Tools.DWConvertion.ToGuid( dr[ "IDProject" ] );
      m_Name = (string)dr[ "Name" ];
      if ( !( dr[ "Description" ] is DBNull ) )
        m_Description = (string)dr[ "Description" ];
      else
        m_Description = null;
      // DBNull becomes null rather than an empty string, so a missing value stays distinguishable.
      if ( !( dr[ "OldName" ] is DBNull ) )
        m_OldName = (string)dr[ "OldName" ];
      else
        m_OldName = null;
      m_Persistency = Convert.ToInt32( dr[ "Persistency" ] );
      // A missing IDProjectContent is stored as Guid.Empty.
      if ( !( dr[ "IDProjectContent" ] is DBNull ) )
        m_IDProjectContent = Tools.DWConvertion.ToGuid( dr[ "IDProjectContent" ] );
      else    
        m_IDProjectContent = Guid.Empty;    
      m_ProjectContentState = Convert.ToInt32( dr[ "ProjectContentState" ] );
    }
    #endregion 

    #region Members for interface

    /// <summary>
    /// Same lazy pattern on every getter: GetMembers is called only while Loaded is false, then the
    /// field is returned as stored.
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


      public string Name
      {
          get
          {
              if (!Loaded)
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
      

    public string OldName
    {
      get
      {
        if ( !Loaded )
          GetMembers();
        return m_OldName;
      }
    }
      

    /// <summary>
    /// Returns the raw integer from the row; no mapping or range check is applied here.
    /// </summary>
    public int Persistency
    {
      get
      {
        if ( !Loaded )
          GetMembers();
        return m_Persistency;
      }
    }

    public System.Guid IDProjectContent
    {
      get
      {
        if ( !Loaded )
          GetMembers();
        return m_IDProjectContent;
      }
    }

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
