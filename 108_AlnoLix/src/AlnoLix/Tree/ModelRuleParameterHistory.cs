/*
 * Holds one history row of a model rule parameter: three Guids and an ordinal, which RefreshMember
 * reads from a DataRow. Every getter calls GetMembers first while Loaded is false, so the row is
 * fetched on first access.
 */
using System;
using System.Data;

using ZalneZa.Common.Application;

using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  /// <summary> Represents a single <see cref="ModelRuleParameterHistory"/> instance. </summary>
  public class ModelRuleParameterHistory : HistoryBase
  {
    private Guid m_ID;
    private Guid m_IDModelRule;
    private Guid m_IDModelSQLList;
    private int m_Ordinal;
        
    internal ModelRuleParameterHistory(DataObjectBase Parent)
      : base(Parent)
    {
    }

    internal override void RefreshMember(DataRow dr)
    {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDModelRule = DWConvertion.ToGuid(dr["IDModelRule"]);
            m_IDModelSQLList = DWConvertion.ToGuid(dr["IDModelSQLList"]);
            // Ordinal goes through Convert.ToInt32, so a numeric column of another integer or
            // decimal type is accepted. DBNull makes the conversion throw.
            m_Ordinal = Convert.ToInt32(dr["Ordinal"]);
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
    
    public System.Guid IDModelRule
    {
      get 
      { 
        if (!Loaded)
        {
          GetMembers();
        }
        return m_IDModelRule;
      }
    }
    
    public System.Guid IDModelSQLList
    {
      get 
      { 
        if (!Loaded)
        {
          GetMembers();
        }
        return m_IDModelSQLList;
      }
    }
    
    public System.Int32 Ordinal
    {
      get 
      { 
        if (!Loaded)
        {
          GetMembers();
        }
        return m_Ordinal;
      }
    }
  }
}
