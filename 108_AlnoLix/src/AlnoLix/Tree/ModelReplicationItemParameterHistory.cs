/*
 * Holds one read-only history snapshot of a replication item parameter: its ID, owning replication
 * item, ordinal position and value text. RefreshMember fills the four fields from a history
 * DataRow. Each getter calls the base GetMembers while Loaded is false before returning its field.
 */
namespace AlnoLix.Tree
{
   using System;
   using System.Data;
   using ZalneZa.Common.Application;
   using ZalneZa.Common;
   using AlnoLix.Tools;
   using AlnoLix.Tree;
   /// <summary>Historytable for ModelReplicationItemParameter</summary>
   public class ModelReplicationItemParameterHistory : HistoryBase
   {
      #region Member Variables
      private System.Guid m_ID;
      private System.Guid m_IDReplicationItem;
      private System.Int32 m_Ordinal;
      private System.String m_Value;
      #endregion //Member Variables

#region Constructors
      /// <summary>Constructor. For internal use only.<br/>
      /// Points to the TreeBase.</summary>
      internal ModelReplicationItemParameterHistory(DataObjectBase Parent) : base(Parent)
      {
      }

#endregion //Constructors (private)

#region Refresh
      internal override void RefreshMember(DataRow dr)
      {
         m_ID = DWConvertion.ToGuid(dr["ID"]);
         m_IDReplicationItem = DWConvertion.ToGuid(dr["IDReplicationItem"]);
         // Ordinal has no DBNull check, so Convert.ToInt32 throws if the column is null. The
         // ordinal is returned as stored, with no range check.
         m_Ordinal = Convert.ToInt32(dr["Ordinal"]);
         // Only Value is nullable here: DBNull becomes null, and anything else is cast to string.
         if (!(dr["Value"] is System.DBNull))
            m_Value = (System.String)dr["Value"];
         else
            m_Value = null;
      }
#endregion //Refresh

#region Getter-Methods
      public System.Guid ID
      {
         get { if (!this.Loaded) GetMembers(); return m_ID; }
      }
      /// <summary>reference of ModelReplicationItem
      /// </summary>
      public System.Guid IDReplicationItem
      {
         get { if (!this.Loaded) GetMembers(); return m_IDReplicationItem; }
      }
      /// <summary>Ordinal position within the paramterlist, with 1 = PARMS
      /// </summary>
      public System.Int32 Ordinal
      {
         get { if (!this.Loaded) GetMembers(); return m_Ordinal; }
      }
      /// <summary>the value, mostly the SAS dataset
      /// </summary>
      public System.String Value
      {
         get { if (!this.Loaded) GetMembers(); return m_Value; }
      }
#endregion //Getter-Methods
   }
}
