/*
 * Holds one read-only history snapshot of a replication variable set: its model, name,
 * description, and whether an external file is used along with that file's name. RefreshMember
 * copies a history DataRow into the fields. Each getter first calls the base GetMembers while
 * Loaded is false, so the snapshot loads on first access.
 */
namespace AlnoLix.Tree
{
   using System;
   using System.Data;
   using ZalneZa.Common.Application;
   using ZalneZa.Common;
   using AlnoLix.Tools;
   using AlnoLix.Tree;
   /// <summary>Historytable for ModelReplicationVariableSet</summary>
   public class ModelReplicationVariableSetHistory : HistoryBase
   {
      #region Member Variables
      private System.Guid m_ID;
      private System.Guid m_IDModel;
      private System.String m_Name;
      private System.String m_Description;
      private System.Boolean m_UseExternalFile;
      private System.String m_ExternalFilename;
      #endregion //Member Variables

#region Constructors
      /// <summary>Constructor. For internal use only.<br/>
      /// Points to the TreeBase.</summary>
      internal ModelReplicationVariableSetHistory(DataObjectBase Parent) : base(Parent)
      {
      }

#endregion //Constructors (private)

#region Refresh
      internal override void RefreshMember(DataRow dr)
      {
         m_ID = DWConvertion.ToGuid(dr["ID"]);
         m_IDModel = DWConvertion.ToGuid(dr["IDModel"]);
         // Name is cast with no DBNull check, so a null Name column makes the cast throw.
         m_Name = (System.String)dr["Name"];
         if (!(dr["Description"] is System.DBNull))
            m_Description = (System.String)dr["Description"];
         else
            m_Description = null;
         // UseExternalFile goes through DWConvertion.ToBoolean with no DBNull check of its own,
         // unlike the string columns around it.
         m_UseExternalFile = DWConvertion.ToBoolean(dr["UseExternalFile"]);
         // ExternalFilename is read regardless of UseExternalFile. The two are stored
         // independently, so a true flag may come with a null filename and a false flag with a set
         // one.
         if (!(dr["ExternalFilename"] is System.DBNull))
            m_ExternalFilename = (System.String)dr["ExternalFilename"];
         else
            m_ExternalFilename = null;
      }
#endregion //Refresh

#region Getter-Methods
      /// <summary>Changeable identification.
      /// </summary>
      public System.Guid ID
      {
         get { if (!this.Loaded) GetMembers(); return m_ID; }
      }
      /// <summary>Set by application
      /// </summary>
      public System.Guid IDModel
      {
         get { if (!this.Loaded) GetMembers(); return m_IDModel; }
      }
      /// <summary>Name of the replication variable set
      /// </summary>
      public System.String Name
      {
         get { if (!this.Loaded) GetMembers(); return m_Name; }
      }
      /// <summary>Description of the replication variable set
      /// </summary>
      public System.String Description
      {
         get { if (!this.Loaded) GetMembers(); return m_Description; }
      }
      /// <summary>Indicator, to use an external file
      /// </summary>
      public System.Boolean UseExternalFile
      {
         get { if (!this.Loaded) GetMembers(); return m_UseExternalFile; }
      }
      /// <summary>Name of the external file
      /// </summary>
      public System.String ExternalFilename
      {
         get { if (!this.Loaded) GetMembers(); return m_ExternalFilename; }
      }
#endregion //Getter-Methods
   }
}
