/*
 * Holds one read-only history snapshot of an Excel model documentation entry: its model, name,
 * description, destination filename, template name and SQL list reference. RefreshMember fills the
 * fields from a history DataRow. Each getter first calls the base GetMembers while Loaded is
 * false, then returns the stored field.
 */
namespace AlnoLix.Tree
{
   using System;
   using System.Data;
   using ZalneZa.Common.Application;
   using ZalneZa.Common;
   using AlnoLix.Tools;
   using AlnoLix.Tree;
   /// <summary>Historytable for ModelDocumentationExcel</summary>
   public class ModelDocumentationExcelHistory : HistoryBase
   {
      #region Member Variables
      private System.Guid m_ID;
      private System.Guid m_IDModel;
      private System.String m_Name;
      private System.String m_Description;
      private System.String m_DestinationFilename;
      private System.String m_Templatename;
      private System.Guid m_IDModelSQLList;
      #endregion //Member Variables

#region Constructors
      /// <summary>Constructor. For internal use only.<br/>
      /// Points to the TreeBase.</summary>
      internal ModelDocumentationExcelHistory(DataObjectBase Parent) : base(Parent)
      {
      }

#endregion //Constructors (private)

#region Refresh
      internal override void RefreshMember(DataRow dr)
      {
         // ID and IDModel are converted with no DBNull check, so both columns are expected to be
         // filled.
         m_ID = DWConvertion.ToGuid(dr["ID"]);
         m_IDModel = DWConvertion.ToGuid(dr["IDModel"]);
         // Unlike the columns after it, Name has no DBNull check, so the row must supply a string
         // or the cast throws.
         m_Name = (System.String)dr["Name"];
         // Description, DestinationFilename and Templatename each map DBNull to null, so an empty
         // but present string stays distinct from a missing one.
         if (!(dr["Description"] is System.DBNull))
            m_Description = (System.String)dr["Description"];
         else
            m_Description = null;
         if (!(dr["DestinationFilename"] is System.DBNull))
            m_DestinationFilename = (System.String)dr["DestinationFilename"];
         else
            m_DestinationFilename = null;
         if (!(dr["Templatename"] is System.DBNull))
            m_Templatename = (System.String)dr["Templatename"];
         else
            m_Templatename = null;
         // The optional SQL list reference falls back to Guid.Empty on DBNull. That is the same
         // value IDModelSQLList returns for a missing reference.
         if (!(dr["IDModelSQLList"] is System.DBNull))
            m_IDModelSQLList = DWConvertion.ToGuid(dr["IDModelSQLList"]);
         else
            m_IDModelSQLList = Guid.Empty;
      }
#endregion //Refresh

#region Getter-Methods
      /// <summary>Changeable identification.
      /// </summary>
      public System.Guid ID
      {
         get { if (!this.Loaded) GetMembers(); return m_ID; }
      }
      /// <summary>Id of the Model
      /// </summary>
      public System.Guid IDModel
      {
         get { if (!this.Loaded) GetMembers(); return m_IDModel; }
      }
      public System.String Name
      {
         get { if (!this.Loaded) GetMembers(); return m_Name; }
      }
      /// <summary>Description of the DWDocumentation
      /// </summary>
      public System.String Description
      {
         get { if (!this.Loaded) GetMembers(); return m_Description; }
      }
      /// <summary>Name of the new (with variables) of the destination file.
      /// </summary>
      public System.String DestinationFilename
      {
         // Returns the stored filename text as it is; no variable inside it is expanded here.
         get { if (!this.Loaded) GetMembers(); return m_DestinationFilename; }
      }
      /// <summary>Name of the TemplateFile
      /// </summary>
      public System.String Templatename
      {
         get { if (!this.Loaded) GetMembers(); return m_Templatename; }
      }
      public System.Guid IDModelSQLList
      {
         get { if (!this.Loaded) GetMembers(); return m_IDModelSQLList; }
      }
#endregion //Getter-Methods
   }
}
