/*
 * Holds one read-only history snapshot of a model attribute table. RefreshMember copies the ID,
 * Name, IDModel and Description columns of a history DataRow into private fields. Each public
 * getter calls the base GetMembers first whenever Loaded is false, so a property read can trigger
 * the load instead of construction doing it.
 */
namespace AlnoLix.Tree
{
   using System;
   using System.Data;
   using ZalneZa.Common.Application;
   using ZalneZa.Common;
   using AlnoLix.Tools;
   using AlnoLix.Tree;
   /// <summary>Historytable for ModelAttributeTable</summary>
   public class ModelAttributeTableHistory : HistoryBase
   {
      #region Member Variables
      private System.Guid m_ID;
      private System.String m_Name;
      private System.Guid m_IDModel;
      private System.String m_Description;
      #endregion //Member Variables

#region Constructors
      /// <summary>Constructor. For internal use only.<br/>
      /// Points to the TreeBase.</summary>
      internal ModelAttributeTableHistory(DataObjectBase Parent) : base(Parent)
      {
      }

#endregion //Constructors (private)

#region Refresh
      internal override void RefreshMember(DataRow dr)
      {
         m_ID = DWConvertion.ToGuid(dr["ID"]);
         // Name is cast directly with no DBNull check, so the row must hold a string here or the
         // cast throws.
         m_Name = (System.String)dr["Name"];
         m_IDModel = DWConvertion.ToGuid(dr["IDModel"]);
         // Description is the only nullable column here; a DBNull becomes null, so callers never
         // see DBNull.
         if (!(dr["Description"] is System.DBNull))
            m_Description = (System.String)dr["Description"];
         else
            m_Description = null;
      }
#endregion //Refresh

#region Getter-Methods
      public System.Guid ID
      {
         get { if (!this.Loaded) GetMembers(); return m_ID; }
      }
      public System.String Name
      {
         get { if (!this.Loaded) GetMembers(); return m_Name; }
      }
      public System.Guid IDModel
      {
         get { if (!this.Loaded) GetMembers(); return m_IDModel; }
      }
      public System.String Description
      {
         get { if (!this.Loaded) GetMembers(); return m_Description; }
      }
#endregion //Getter-Methods
   }
}
