/*
 * Holds one history row of a model role permission as three Guids, which RefreshMember fills from
 * a DataRow. Each getter calls GetMembers first while Loaded is false, so the values are fetched
 * on first read and then served from the fields.
 */
using System;
using System.Data;

using ZalneZa.Common.Application;

using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  /// <summary> Represents a single <see cref="ModelRolePermissionHistory"/> instance. </summary>
  public class ModelRolePermissionHistory : HistoryBase
  {
    private Guid m_ID;
    private Guid m_IDRole;
    private Guid m_IDPermission;
        
    internal ModelRolePermissionHistory(DataObjectBase Parent)
      : base(Parent)
    {
    }

    /// <summary>
    /// Reads the ID, IDRole and IDPermission columns through DWConvertion.ToGuid. If one of those
    /// columns is missing, the DataRow indexer throws.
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
