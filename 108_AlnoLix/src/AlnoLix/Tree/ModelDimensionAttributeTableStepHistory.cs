/*
 * Holds one read-only history snapshot of a dimension attribute table step, including its MDX
 * cube, dimension, hierarchy, property, attribute map and element source. RefreshMember copies a
 * history DataRow into the private fields and maps each nullable column to a neutral value: null
 * for strings, Guid.Empty for the project command reference, and a cleared IntValue for the
 * element source. Every getter checks Loaded and calls the base GetMembers before returning its
 * field, so reading any property can trigger the load.
 */
namespace AlnoLix.Tree
{
   using System;
   using System.Data;
   using ZalneZa.Common.Application;
   using ZalneZa.Common;
   using AlnoLix.Tools;
   using AlnoLix.Tree;
   /// <summary>Historytable for ModelDimensionAttributeTableStep</summary>
   public class ModelDimensionAttributeTableStepHistory : HistoryBase
   {
      #region Member Variables
      private System.Guid m_ID;
      private System.Int32 m_Ordinal;
      private System.Guid m_IDModelDimensionAttributTable;
      private System.Guid m_IDProjectCommand;
      private System.String m_MDXCube;
      private System.String m_MDXDimension;
      private System.String m_MDXHierarchy;
      private System.String m_MDXProperty;
      private System.String m_MDXAttributeMap;
      /// <summary>
      /// Created together with the object, then updated in place by RefreshMember through Value or
      /// SetNull and never reassigned in this class.
      /// </summary>
      private IntValue m_MDXElementSource= new IntValue(IntValue.DefaultValue, false);
      #endregion //Member Variables

#region Constructors
      /// <summary>Constructor. For internal use only.<br/>
      /// Points to the TreeBase.</summary>
      internal ModelDimensionAttributeTableStepHistory(DataObjectBase Parent) : base(Parent)
      {
      }

#endregion //Constructors (private)

#region Refresh
      internal override void RefreshMember(DataRow dr)
      {
         m_ID = DWConvertion.ToGuid(dr["ID"]);
         // Ordinal is converted with no DBNull check, so the column must hold a number.
         // Convert.ToInt32 throws on DBNull, and also throws when a value falls outside the Int32
         // range.
         m_Ordinal = Convert.ToInt32(dr["Ordinal"]);
         m_IDModelDimensionAttributTable = DWConvertion.ToGuid(dr["IDModelDimensionAttributTable"]);
         // A missing project command is stored as Guid.Empty, so IDProjectCommand cannot tell a
         // null column apart from a stored empty Guid.
         if (!(dr["IDProjectCommand"] is System.DBNull))
            m_IDProjectCommand = DWConvertion.ToGuid(dr["IDProjectCommand"]);
         else
            m_IDProjectCommand = Guid.Empty;
         // The five MDX text columns follow one pattern: DBNull becomes null, and any other value
         // is cast to string.
         if (!(dr["MDXCube"] is System.DBNull))
            m_MDXCube = (System.String)dr["MDXCube"];
         else
            m_MDXCube = null;
         if (!(dr["MDXDimension"] is System.DBNull))
            m_MDXDimension = (System.String)dr["MDXDimension"];
         else
            m_MDXDimension = null;
         if (!(dr["MDXHierarchy"] is System.DBNull))
            m_MDXHierarchy = (System.String)dr["MDXHierarchy"];
         else
            m_MDXHierarchy = null;
         if (!(dr["MDXProperty"] is System.DBNull))
            m_MDXProperty = (System.String)dr["MDXProperty"];
         else
            m_MDXProperty = null;
         if (!(dr["MDXAttributeMap"] is System.DBNull))
            m_MDXAttributeMap = (System.String)dr["MDXAttributeMap"];
         else
            m_MDXAttributeMap = null;
         // A non-null element source is converted to Int32 and written into the existing IntValue.
         // On DBNull, SetNull is called on it, so a value from an earlier refresh does not
         // survive.
         if (!(dr["MDXElementSource"] is System.DBNull))
            m_MDXElementSource.Value = Convert.ToInt32(dr["MDXElementSource"]);
         else
            m_MDXElementSource.SetNull();
      }
#endregion //Refresh

#region Getter-Methods
      /// <summary>Changeable identification.
      /// </summary>
      public System.Guid ID
      {
         get { if (!this.Loaded) GetMembers(); return m_ID; }
      }
      public System.Int32 Ordinal
      {
         get { if (!this.Loaded) GetMembers(); return m_Ordinal; }
      }
      /// <summary>Id of the ModelDimensionAttributeTable
      /// </summary>
      public System.Guid IDModelDimensionAttributTable
      {
         get { if (!this.Loaded) GetMembers(); return m_IDModelDimensionAttributTable; }
      }
      /// <summary>Optional. Id of the Project-Command
      /// </summary>
      public System.Guid IDProjectCommand
      {
         get { if (!this.Loaded) GetMembers(); return m_IDProjectCommand; }
      }
      public System.String MDXCube
      {
         get { if (!this.Loaded) GetMembers(); return m_MDXCube; }
      }
      public System.String MDXDimension
      {
         get { if (!this.Loaded) GetMembers(); return m_MDXDimension; }
      }
      public System.String MDXHierarchy
      {
         get { if (!this.Loaded) GetMembers(); return m_MDXHierarchy; }
      }
      public System.String MDXProperty
      {
         get { if (!this.Loaded) GetMembers(); return m_MDXProperty; }
      }
      public System.String MDXAttributeMap
      {
         get { if (!this.Loaded) GetMembers(); return m_MDXAttributeMap; }
      }
      /// <summary>import source of the attribute
      /// </summary>
      public IntValue MDXElementSource
      {
         get { if (!this.Loaded) GetMembers(); return m_MDXElementSource; }
      }
#endregion //Getter-Methods
   }
}
