/*
 * Holds one stored history entry for a project variable's value set by a user, with fields filled
 * from a DataRow by RefreshMember. Every getter calls GetMembers while Loaded is false before
 * returning its field.
 */
#region Using Directives
using System;
using System.Data;
using System.Data.SqlClient;
using DConvertion = AlnoLix.Tools.DWConvertion;
using AlnoLix.Tools;
using AlnoLix.ServerLibrary;
using AlnoLix.Replication;
using AlnoLix.Resource;
using AlnoLix.ServerConnect;
#endregion

namespace AlnoLix.Tree
{
 public class ProjectVariableValueHistory:HistoryBase
 {
  #region Declarations
  #region Variables
  Guid m_ID;
  Guid m_IDProjectVariable;
  Guid m_IDUser;
  string m_Content;
  #endregion
  #endregion

  #region Constructors
  internal ProjectVariableValueHistory(DataObjectBase Parent) : base(Parent)
  {

  }
  #endregion

  #region Methods
  internal override void RefreshMember(DataRow dr)
  {
   m_ID=DConvertion.ToGuid(dr["ID"]);
   m_IDProjectVariable=DConvertion.ToGuid(dr["IDProjectVariable"]);
   // Unlike Content, IDUser gets no DBNull check and goes straight to ToGuid.
   m_IDUser=DConvertion.ToGuid(dr["IDUser"]);
   // DBNull Content maps to null; other values are cast directly to string.
   if(!(dr["Content"] is System.DBNull)) 
    m_Content=(string) dr["Content"];   
   else
    m_Content=null;   
  }

  #endregion

  #region Properties
  public Guid ID
  {
   get 
   { 
    if(!Loaded)
    {
     GetMembers();
    }
    return m_ID;
   }
  }
  public Guid IDProjectVariable
  {
   get 
   { 
    if(!Loaded)
    {
     GetMembers();
    }
    return m_IDProjectVariable;
   }
  }
  public Guid IDUser
  {
   get 
   { 
    if(!Loaded)
    {
     GetMembers();
    }
    return m_IDUser;
   }
  }
  public string Content
  {
   get 
   { 
    if(!Loaded)
    {
     GetMembers();
    }
    return m_Content;
   }
  }
  #endregion 
 }
}
