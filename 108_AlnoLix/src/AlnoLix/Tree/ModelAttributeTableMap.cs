namespace AlnoLix.Tree
{
   using System;
   using System.Collections.Specialized;
   using System.Data;
   using ZalneZa.Common.Application;
   using ZalneZa.Common;
   using AlnoLix.Tools;
   /// <summary>
   /// Mapping between ModelAttribute and ModelAttributeTable
   /// </summary>
   public class ModelAttributeTableMap : DataObjectBase
   {
      #region Variables
      /// <summary>
      /// Built lazily from m_ID and kept, so it does not follow a later Identification(Guid) call.
      /// </summary>
      private ObjectId _id;

#region Member Variables
      private System.Guid m_ID;
      private System.Guid m_IDModelAttribute;
      /// <summary>
      /// The field and column names are spelled "Attribue". The spelling must match the database
      /// column in MEMBER_IDMODELATTRIBUETABLE.
      /// </summary>
      private System.Guid m_IDModelAttribueTable;
      private System.Int32 m_Ordinal;
#endregion //Member Variables

#region Constant Variables
      internal const string CLASSNAME = "ModelAttributeTableMap";
      internal const string OBJECT_TYPE = CLASSNAME;

      internal const bool OBJECTGROUP_SSO = false;
      internal const string MEMBER_ID = "ID";
      internal const string MEMBER_IDMODELATTRIBUTE = "IDModelAttribute";
      internal const string MEMBER_IDMODELATTRIBUETABLE = "IDModelAttribueTable";
      internal const string MEMBER_ORDINAL = "Ordinal";
      #endregion //Constant Variables
      #endregion //Variables

#region Properties
      /// <summary>
      /// Holds the property name for the ModelAttributeTableMap.Identification (bzw. ID) - property for the Queryengine
      /// </summary>
      public static string Property_ID{ get{ return MEMBER_ID; } }
      /// <summary>
      /// Holds the property name for the ModelAttributeTableMap.IDModelAttribute - property for the Queryengine
      /// </summary>
      public static string Property_IDModelAttribute{ get{ return MEMBER_IDMODELATTRIBUTE; } }
      /// <summary>
      /// Holds the property name for the ModelAttributeTableMap.IDModelAttribueTable - property for the Queryengine
      /// </summary>
      public static string Property_IDModelAttribueTable{ get{ return MEMBER_IDMODELATTRIBUETABLE; } }
      /// <summary>
      /// Holds the property name for the ModelAttributeTableMap.Ordinal - property for the Queryengine
      /// </summary>
      public static string Property_Ordinal{ get{ return MEMBER_ORDINAL; } }
      #endregion //Properties

#region Variables
#endregion //Variables

#region Constructors
#endregion //Constructors

#region Internal Methods
      /// <summary>
      /// Returns the names of the columns for the data members.<br/>
      /// For internal use only.
      /// </summary>
      /// <returns>The names of the columns for the data members.</returns>
      internal override StringCollection DataMembers()
      {
         // The order and names must agree with RefreshMember and UpdateMember. A column left out
         // here is neither loaded nor saved.
         return new StringCollection()
    {
      ModelAttributeTableMap.MEMBER_ID        
      ,ModelAttributeTableMap.MEMBER_IDMODELATTRIBUTE        
      ,ModelAttributeTableMap.MEMBER_IDMODELATTRIBUETABLE        
      ,ModelAttributeTableMap.MEMBER_ORDINAL        
    };
      }

      protected internal ModelAttributeTableMap(DataCollectionBase<ModelAttributeTableMap> Parent, bool ReadOnly) : base(Parent, ReadOnly)
      {
      }
#endregion //Constructors

#region Object Identification

      /// <summary>
      /// Returns the ID - a Guid. 
      /// </summary>
      public override Guid Identification()
      {
         return this.m_ID;
      }

      internal override void Identification(Guid ID)
      {
         this.m_ID = ID;
      }

      internal override string IdentificationColumn()
      {
         return ModelAttributeTableMap.MEMBER_ID;
      }

      internal override bool IsSsoMember()
      {
         return ModelAttributeTableMap.OBJECTGROUP_SSO;
      }

      internal override bool MultipleParentType()
      {
         return true;
      }

      public override string IdentificationName()
      {
         // A mapping has no name. It always identifies itself with an empty string and never loads
         // members for this.
         return "";
      }

      public override string ObjectType()
      {
         return ModelAttributeTableMap.OBJECT_TYPE;
      }

      public static string ObjectName()
      {
         return ModelAttributeTableMap.OBJECT_TYPE;
      }
#endregion //Object Identification

#region Refresh
      /// <summary>Refreshes all object collections. For internal use only.</summary>
      protected override void RefreshCollections()
      {
         if(this.ID != Guid.Empty)
         {
         }
      }

      protected override bool MakeNameUnique()
      {
         return false;
      }

      protected internal override void Clear()
      {
         // m_ID is kept and only the links and ordinal are reset. After Clear, both link getters
         // throw until new links are set.
         base.Clear();
         this.m_IDModelAttribute = Guid.Empty;
         this.m_IDModelAttribueTable = Guid.Empty;
         this.m_Ordinal = 0;
      }

      internal override bool SupportLazyLoading()
      {
         return false;
      }

      internal override void RefreshMember(DataRow dr)
      {
         // None of the four columns has a DBNull check. A null key or ordinal in the row makes the
         // conversion fail.
         this.m_ID = DWConvertion.ToGuid(dr[ModelAttributeTableMap.MEMBER_ID].ToString());
         this.m_IDModelAttribute = DWConvertion.ToGuid(dr[ModelAttributeTableMap.MEMBER_IDMODELATTRIBUTE].ToString());
         this.m_IDModelAttribueTable = DWConvertion.ToGuid(dr[ModelAttributeTableMap.MEMBER_IDMODELATTRIBUETABLE].ToString());
         this.m_Ordinal = Convert.ToInt32(dr[ModelAttributeTableMap.MEMBER_ORDINAL]);
      }

      /// <summary>
      /// Both Guid links are written as they stand, so Guid.Empty is saved as an all-zero Guid
      /// rather than DBNull.
      /// </summary>
      protected override void UpdateMember(DataTable dt, ref object[] arr)
      {
         arr[dt.Columns.IndexOf(ModelAttributeTableMap.MEMBER_ID)] = m_ID;
         arr[dt.Columns.IndexOf(ModelAttributeTableMap.MEMBER_IDMODELATTRIBUTE)] = m_IDModelAttribute;
         arr[dt.Columns.IndexOf(ModelAttributeTableMap.MEMBER_IDMODELATTRIBUETABLE)] = m_IDModelAttribueTable;
         arr[dt.Columns.IndexOf(ModelAttributeTableMap.MEMBER_ORDINAL)] = m_Ordinal;
      }

      protected override void UpdateMemberFinished()
      {
      }

      protected override void LoadLazy(DataRow dr, bool refresh)
      {
         if (!this.IsValid) return;
      }

      protected override void FreeUnchangedLazyProperties(bool recursive)
      {
      }
#endregion //Refresh

#region Update
#region UpdateInfo
      /// <summary>
      /// Determines if the object and all child collections need to be updated.
      /// Depends on the state IsNew/IsCheckedout.<br/>
      /// For internal use only.
      /// </summary>
      /// <param name="recursive">If true, will also iterate child object collections.</param>
      /// <param name="throwException">If true, throws a DataNotUpdatedException in case of errors.</param>
      /// <returns>True, if the objects and sub collections are in a valid state.</returns>
      internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
      {
         // if this object is empty, do not update
         if(!this.IsValid) return true;
         // Only new or checked-out mappings are saved. With no child collections, recursive has no
         // effect.
         if(this.IsCheckedout || this.IsNew)
         {
            if(!this.Update(throwException))
               return false;
         }
         return true;
      }
#endregion //UpdateInfo
#endregion //Update

#region Getter-Methods
      /// <summary>
      /// Identification of the Mapping.
      /// </summary>
      public System.Guid ID
      {
         get
         {
            return m_ID;
         }
      }

      /// <summary>
      /// An object containing the ObjectType and the ID) - a Guid. 
      /// </summary>
      public ObjectId Oid
      {
         get
         {
            if (this._id == null)
            {
               this._id = new ObjectId(m_ID);
            }
            
            return this._id;
         }
      }

      public ModelAttributeTableMapHistories History
      {
        get 
	     {
            ModelAttributeTableMapHistories Out;
            // Creates a new history collection on every read.
            Out = Root().Factory.CreateModelAttributeTableMapHistories(Root(), this);
            return Out;
	     }
      }

      /// <summary>
      /// (set by application
      /// </summary>
      public System.Guid ModelAttributeID
      {
         // Raw Guid access with no load, change tracking or validation.
         get { return this.m_IDModelAttribute; }
         internal set { this.m_IDModelAttribute = value; }
      }
      
      /// <summary>
      /// (set by application
      /// </summary>
      public ModelAttribute ModelAttribute
      {
         get {
            // Both ends of a mapping are required. An empty id throws EmptyMemberPropertyException
            // instead of returning null.
            if (m_IDModelAttribute!=Guid.Empty)
            {
               // The cache is tried first, and only on a miss is the attribute loaded by an ID
               // filter on the upper-cased Guid text.
               ITreeBase member = Root().Cache.GetObject(m_IDModelAttribute);
               if (member is ModelAttribute)
               {
                  return (ModelAttribute)member;
               }
               ModelAttributes tmp = Root().Factory.CreateModelAttributes(null, IsReadOnly);
               tmp.Init(WC_PREFIX + "ID='" + m_IDModelAttribute.ToString().ToUpper() + "'");
               return tmp[m_IDModelAttribute];
            }
            else throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ModelAttribute");
         }
         set
         { if (Root().AllowSetterToRefreshMember) { OnAccess(); }
            if (CanChange(true))
            {
               // only accept objects from the same treebase
               if (value!=null)
               {
                  // An attribute from another root is rejected with an exception that names both
                  // roots. SetChanged is not reached in that case.
                  if (Root() == value.Root()) this.m_IDModelAttribute = value.Identification(); else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
               }
               
               // no empty name
               else
               {
                  // Null is refused. A mapping cannot be unlinked through this setter.
                  throw new DWCoreEmptyArgumentException("ModelAttribute");
               }
               SetChanged();
            }
         }
      }
      /// <summary>
      /// (set by application
      /// </summary>
      public System.Guid ModelAttributeTableID
      {
         get { return this.m_IDModelAttribueTable; }
         internal set { this.m_IDModelAttribueTable = value; }
      }
      
      /// <summary>
      /// (set by application
      /// </summary>
      public ModelAttributeTable ModelAttributeTable
      {
         get {
            // Same rules as ModelAttribute: an empty id throws, and the lookup tries the cache
            // before the database.
            if (m_IDModelAttribueTable!=Guid.Empty)
            {
               ITreeBase member = Root().Cache.GetObject(m_IDModelAttribueTable);
               if (member is ModelAttributeTable)
               {
                  return (ModelAttributeTable)member;
               }
               ModelAttributeTables tmp = Root().Factory.CreateModelAttributeTables(null, IsReadOnly);
               tmp.Init(WC_PREFIX + "ID='" + m_IDModelAttribueTable.ToString().ToUpper() + "'");
               return tmp[m_IDModelAttribueTable];
            }
            else throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ModelAttributeTable");
         }
         set
         { if (Root().AllowSetterToRefreshMember) { OnAccess(); }
            if (CanChange(true))
            {
               // only accept objects from the same treebase
               if (value!=null)
               {
                  // A table from another root is rejected, and the stored id is left unchanged.
                  if (Root() == value.Root()) this.m_IDModelAttribueTable = value.Identification(); else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
               }
               
               // no empty name
               else
               {
                  // Null is refused here as well, so a mapping must always point to a table.
                  throw new DWCoreEmptyArgumentException("ModelAttributeTable");
               }
               SetChanged();
            }
         }
      }
      /// <summary>
      /// The ordinal is not range-checked or renumbered. Duplicates between mappings are possible.
      /// </summary>
      public System.Int32 Ordinal
      {
         get { OnAccess();
            return this.m_Ordinal; }
         set { if (Root().AllowSetterToRefreshMember) OnAccess();
            if (CanChange(true))
            {
               this.m_Ordinal = value;
               SetChanged();
            }
         }
      }
#endregion //Getter-Methods
   }
}
