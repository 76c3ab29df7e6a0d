/*
 * Holds one history row of a project role permission as three Guids, which RefreshMember fills
 * from a DataRow. While Loaded is false, every getter calls GetMembers first, so the values are
 * read on first access.
 */
using System;
using System.Data;

using ZalneZa.Common.Application;

using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  /// <summary> Represents a single <see cref="ProjectRolePermissionHistory"/> instance. </summary>
  public class ProjectRolePermissionHistory : HistoryBase
  {
    private Guid m_ID;
    private Guid m_IDRole;
    private Guid m_IDPermission;
        
    internal ProjectRolePermissionHistory(DataObjectBase Parent)
      : base(Parent)
    {
    }

    /// <summary>
    /// Converts the ID, IDRole and IDPermission columns with DWConvertion.ToGuid. The DataRow
    /// indexer throws if any of those columns is absent.
    /// </summary>
    internal override void RefreshMember(DataRow dr)
    {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
            m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);
    }
        
    public System.Guid ID
    {
      get 
      { 
        if (!Loaded)
        {
          GetMembers();
        }
        return m_ID;
      }
    }
    
    public System.Guid IDRole
    {
      get 
      { 
        if (!Loaded)
        {
          GetMembers();
        }
        return m_IDRole;
      }
    }
    
    public System.Guid IDPermission
    {
      get 
      { 
        if (!Loaded)
        {
          GetMembers();
        }
        return m_IDPermission;
      }
    }
  }
}
