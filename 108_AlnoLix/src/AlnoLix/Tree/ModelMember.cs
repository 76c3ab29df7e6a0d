/*
 * Maps one row of the ModelMember table to an editable object, and maps past versions of that row
 * to read-only ModelMemberHistory snapshots. The MEMBER_* constants hold the column names.
 * DataMembers lists them, and RefreshMember and UpdateMember use them to copy values between a
 * DataRow or row array and the private fields. Most getters call OnAccess before returning a
 * field. Setters pass through CanChange and then SetChanged, so edits are gated and flagged for
 * the next save. The owning dimension is resolved from its stored GUID through the root cache or a
 * fresh query. The two child collections are built on first read and are saved after the member
 * itself by UpdateWithChildCollections.
 */
using System;
using System.Data;
using System.Collections.Specialized;

using ZalneZa.Common.Application;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	#region HistorybleClass
		/// <summary>
		/// Read-only snapshot of one past ModelMember row. Its fields are filled only by
		/// RefreshMember, and every getter calls GetMembers while Loaded is still false before
		/// returning its field.
		/// </summary>
		public class ModelMemberHistory : HistoryBase
		{    
            #region Member
            /// <summary>
            /// Column values of the snapshot; they keep their type defaults until RefreshMember
            /// assigns them.
            /// </summary>
            private System.Guid m_ID ;
            private System.Guid m_IDModelDimension ;
            private string m_Name ;
            private string m_Description ;
            private int m_Ordinal ;
            private string m_Type ;   
            #endregion

            #region stock code
            
            internal ModelMemberHistory (DataObjectBase Parent) : base (Parent) {}

			/// <summary>
			/// Copies the row by literal column names. Name and Type are cast straight to String,
			/// so a DBNull in either throws InvalidCastException; only Description turns DBNull
			/// into null. Ordinal goes through Convert.ToInt32, which takes any numeric column type
			/// but throws OverflowException for a value outside the int range.
			/// </summary>
			internal override void RefreshMember (DataRow dr)
			{
                m_ID = DWConvertion.ToGuid(dr["ID"]);
                m_IDModelDimension = DWConvertion.ToGuid(dr["IDModelDimension"]);
                m_Name = (String)dr["Name"];
                if (!(dr["Description"] is System.DBNull))
                {
                    m_Description = (String)dr["Description"];
                }
                else
                {
                    m_Description = null;
                }
                m_Ordinal = Convert.ToInt32(dr["Ordinal"]);
                m_Type = (String)dr["Type"];
            }

            #endregion

            #region Public Properties
            /// <summary>
            /// Property "ID" ( - System.Guid - ) 
            /// 
            /// </summary>
            public System.Guid ID
            {
                // Whenever Loaded is false, GetMembers runs before the field is returned; each of
                // the remaining getters repeats this exact check.
                get 
                {
                    if (!Loaded)
                    {
                        GetMembers(); 
                    }
                    return m_ID;
                }
            }

            /// <summary>
            /// Property "IDModelDimension" ( - System.Guid - ) 
            /// 
            /// </summary>
            public System.Guid IDModelDimension
            {
                get 
                {
                    if (!Loaded)
                    {
                        GetMembers(); 
                    }
                    return m_IDModelDimension;
                }
            }

            /// <summary>
            /// Property "Name" ( - String - ) 
            /// 
            /// </summary>
            public String Name
            {
                get 
                {
                    if (!Loaded)
                    {
                        GetMembers(); 
                    }
                    return m_Name;
                }
            }

            /// <summary>
            /// Property "Description" ( - String - ) 
            /// 
            /// </summary>
            public String Description
            {
                get 
                {
                    if (!Loaded)
                    {
                        GetMembers(); 
                    }
                    return m_Description;
                }
            }

            /// <summary>
            /// Property "Ordinal" ( - int - ) 
            /// 
            /// </summary>
            public int Ordinal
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

            /// <summary>
            /// Property "Type" ( - String - ) 
            /// 
            /// </summary>
            public String Type
            {
                get 
                {
                    if (!Loaded)
                    {
                        GetMembers(); 
                    }
                    return m_Type;
                }
            }
            #endregion
		}
		#endregion // HistoryClass


        #region DataClass

		/// <summary>
	    /// ModelMember
		/// 
        /// Read or save a ModelMember object in Database.
        /// 
		/// </summary>
		/// 
		public class ModelMember : DataObjectBase
		{   
            #region Member
            /// <summary>
            /// Holds the ObjectId built by Oid. It stays null until Oid is first read, and Clear
            /// does not reset it.
            /// </summary>
            private global::ZalneZa.Common.ObjectId _id;

            internal const String CLASSNAME = "ModelMember" ;
            internal const string OBJECT_TYPE = "ModelMember";
            /// <summary>
            /// This is the value IsSsoMember reports for every ModelMember.
            /// </summary>
            internal const bool OBJECTGROUP_SSO = false ;

            /// <summary>
            /// Column names shared by DataMembers, RefreshMember, UpdateMember and the static
            /// Property_* accessors; changing one changes the column read, written and listed in
            /// all of them.
            /// </summary>
            internal const String MEMBER_ID = "ID" ;
            internal const String MEMBER_IDMODELDIMENSION = "IDModelDimension" ;
            internal const String MEMBER_NAME = "Name" ;
            internal const String MEMBER_DESCRIPTION = "Description" ;
            internal const String MEMBER_ORDINAL = "Ordinal" ;
            internal const String MEMBER_TYPE = "Type" ;   

            /// <summary>
            /// Defaults of a new, unsaved object. ID is Guid.Empty until Identification(Guid) or
            /// RefreshMember sets it, and while it is empty neither child collection can be
            /// created. Description is the only text field that starts as null rather than an empty
            /// string.
            /// </summary>
            private System.Guid m_ID = new System.Guid()  ;
            private System.Guid m_IDModelDimension = new System.Guid()  ;
            private string m_Name = ""  ;
            private string m_Description = null  ;
            private int m_Ordinal = 0 ;
            private string m_Type = ""  ;
            /// <summary>
            /// Child collections, created on the first read of their properties, reused afterwards,
            /// and set back to null by Clear.
            /// </summary>
            private ModelMemberAttributeValues m_ModelMemberAttributeValues = null;
            private ModelMemberRelations m_ModelMemberRelations = null;   

            /// <summary>
            /// Property with name of "ID" - this can be used in Linq-to-DM
            /// </summary>
            public static string Property_ID { get { return ModelMember.MEMBER_ID; } }
            
            /// <summary>
            /// Property with name of "IDModelDimension" - this can be used in Linq-to-DM
            /// </summary>
            public static string Property_IDModelDimension { get { return ModelMember.MEMBER_IDMODELDIMENSION; } }
            
            /// <summary>
            /// Property with name of "Name" - this can be used in Linq-to-DM
            /// </summary>
            public static string Property_Name { get { return ModelMember.MEMBER_NAME; } }
            
            /// <summary>
            /// Property with name of "Description" - this can be used in Linq-to-DM
            /// </summary>
            public static string Property_Description { get { return ModelMember.MEMBER_DESCRIPTION; } }
            
            /// <summary>
            /// Property with name of "Ordinal" - this can be used in Linq-to-DM
            /// </summary>
            public static string Property_Ordinal { get { return ModelMember.MEMBER_ORDINAL; } }
            
            /// <summary>
            /// Property with name of "Type" - this can be used in Linq-to-DM
            /// </summary>
            public static string Property_Type { get { return ModelMember.MEMBER_TYPE; } }
            #endregion // Private Members

        
			#region stock code

            /// <summary>
            /// Builds a new collection on every call, listing the six column names in the order ID,
            /// IDModelDimension, Name, Description, Ordinal, Type, so callers can modify the result
            /// without affecting later calls.
            /// </summary>
            internal override System.Collections.Specialized.StringCollection DataMembers()
            {
                StringCollection retVal = new StringCollection() ;

                retVal.Add(MEMBER_ID);
                retVal.Add(MEMBER_IDMODELDIMENSION);
                retVal.Add(MEMBER_NAME);
                retVal.Add(MEMBER_DESCRIPTION);
                retVal.Add(MEMBER_ORDINAL);
                retVal.Add(MEMBER_TYPE);

                return retVal ;
			}


			/// <summary>
			/// Initializes a new instance of the <see cref="ModelMember"/> class.
			/// 
			/// <p>
			/// To create a new ModelMember object from scratch, use the ModelMembers collection's <see cref="ModelMembers.AddNew" /> method.
			/// </p>
			/// </summary>
			/// <param name="Parent">The container instance.</param>
            protected internal ModelMember(DataCollectionBase<ModelMember> Parent, bool ReadOnly) : base (Parent, ReadOnly) {}


            /// <summary>
            /// Returns m_ID directly, without OnAccess, which is the same value the ID property
            /// gives.
            /// </summary>
            public override System.Guid Identification()
            {
                return m_ID;
            }


            /// <summary>
            /// Sets the key without CanChange or SetChanged. An ObjectId already cached by Oid
            /// keeps the old value.
            /// </summary>
            internal override void Identification(System.Guid ID)
            {
                m_ID = ID;
            }

            
            /// <summary>
            /// Names the key column, which is the same column RefreshMember reads m_ID from.
            /// </summary>
            internal override string IdentificationColumn()
            {
                return ModelMember.MEMBER_ID;
            }


            internal override bool IsSsoMember()
            {
                return OBJECTGROUP_SSO;
            }


            internal override bool MultipleParentType()
            {
                return true;
            }
            
            /// <summary>
            /// Returns the name of the object.
            /// <p>
            /// This property is read-only.
            /// </p>
            /// </summary>
            public override string IdentificationName()
            {
                // Unlike Identification and ID, reading the name goes through OnAccess first.
                this.OnAccess();
            
                return this.m_Name;
            }
            
            /// <summary>
            /// For "standalone" object, returns the name of object class.
            /// For object that are children of other object group, returns the relationship between the current object and its parent - or in the family... 
            /// Used as main part of the database objectname, table name, view name, procedure names, etc.
            /// </summary>
            public override string ObjectType()
            {
                // Delegates to the static ObjectName, so both return the same literal that
                // CLASSNAME holds.
                return ObjectName();
            }
            
            /// <summary>
            /// Returns the name of the object class.
            /// </summary>
            public static string ObjectName()
            {
                return "ModelMember";
            }


            /// <summary>
            /// Re-queries only the child collections that already exist. Collections never read
            /// stay null and are built again on their next access. An object whose ID is still
            /// empty returns at once with nothing refreshed.
            /// </summary>
            protected override void RefreshCollections()
            {
                if (ID ==  System.Guid.Empty)
                {// object is not saved to database yet
                    return ; // ChildCollections should be EMPTY
                }

                if (this.m_ModelMemberAttributeValues != null)
                {
                    this.m_ModelMemberAttributeValues.ForceRefresh();
                }
                if (this.m_ModelMemberRelations != null)
                {
                    this.m_ModelMemberRelations.ForceRefresh();
                }
            }

            
            protected override bool MakeNameUnique()
            {
                return false ;
            }
            #endregion

            #region public & internal methods

            /// <summary>
            /// Resets every field except m_ID, so the object keeps its key. Dropping the child
            /// collection references makes their next read create and initialise new ones.
            /// </summary>
            protected internal override void Clear()
            {
                 base.Clear();
                      
                #pragma warning disable 0219
                m_IDModelDimension = System.Guid.Empty;
                m_Name = "" ;
                m_Description = null ;
                m_Ordinal = 0;
                m_Type = "" ;
                this.m_ModelMemberAttributeValues = null ;
                this.m_ModelMemberRelations = null ;
            }

			
			internal override bool SupportLazyLoading()
			{
				return false ;
			}
			

			/// <summary>
			/// Fills the fields from a DataRow by the MEMBER_* names, converting each GUID column's
			/// text form through DWConvertion.ToGuid. As in the history class, a DBNull in Name or
			/// Type throws InvalidCastException, Description alone maps DBNull to null, and Ordinal
			/// outside the int range throws OverflowException.
			/// </summary>
			internal override void RefreshMember(DataRow dr)
			{
                m_ID = DWConvertion.ToGuid(dr[ModelMember.MEMBER_ID].ToString());
                m_IDModelDimension = DWConvertion.ToGuid(dr[ModelMember.MEMBER_IDMODELDIMENSION].ToString());
                m_Name = (String)dr[ModelMember.MEMBER_NAME];
                if (!(dr[ModelMember.MEMBER_DESCRIPTION] is System.DBNull))
                {
                    m_Description = (String)dr[ModelMember.MEMBER_DESCRIPTION];
                }
                else
                {
                    m_Description = null;
                }
                m_Ordinal = Convert.ToInt32(dr[ModelMember.MEMBER_ORDINAL]);
                m_Type = (String)dr[ModelMember.MEMBER_TYPE];
                
			}
			
			/// <summary>
			/// Writes each field into arr at the position of its column in dt, found by name with
			/// Columns.IndexOf. A column missing from dt gives index -1, and writing to arr[-1]
			/// throws IndexOutOfRangeException. Slots of columns not listed here keep whatever arr
			/// already held.
			/// </summary>
			protected override void UpdateMember(DataTable dt, ref object[] arr)
			{
                arr[dt.Columns.IndexOf( ModelMember.MEMBER_ID)] = this.m_ID;
                arr[dt.Columns.IndexOf( ModelMember.MEMBER_IDMODELDIMENSION)] = this.m_IDModelDimension;
                arr[dt.Columns.IndexOf( ModelMember.MEMBER_NAME)] = this.m_Name;
                arr[dt.Columns.IndexOf( ModelMember.MEMBER_DESCRIPTION)] = this.m_Description;
                arr[dt.Columns.IndexOf( ModelMember.MEMBER_ORDINAL)] = this.m_Ordinal;
                arr[dt.Columns.IndexOf( ModelMember.MEMBER_TYPE)] = this.m_Type;
			}


			protected override void UpdateMemberFinished()
			{

			}

			protected override void LoadLazy (DataRow dr, bool refresh)
			{
				if (! this.IsValid) {}
			}

			/// <summary>
			/// The member has no lazy fields of its own. With recursive set, the call is forwarded
			/// to the child collections that have been created; uncreated ones are skipped.
			/// </summary>
			protected override void FreeUnchangedLazyProperties (bool recursive)
			{
                if (recursive)
                {
                    if (m_ModelMemberAttributeValues != null) { m_ModelMemberAttributeValues.UnloadLazyProperties(true); }
                    if (m_ModelMemberRelations != null) { m_ModelMemberRelations.UnloadLazyProperties(true); }
                }
			}


			/// <summary>
			/// Saves this member first, then its children. An invalid object is skipped and still
			/// reports true. Update runs only for a checked-out or new object, and if it fails the
			/// children are not touched and false is returned. With recursive set, attribute values
			/// are saved before relations, and the first collection that fails stops the method
			/// with false. Collections never read are null and are skipped.
			/// </summary>
			internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
			{
				if (this.IsValid) {
					if (this.IsCheckedout || this.IsNew)
					{
						if (!this.Update(throwException)) 
						{ 
							return false ; 
						}
					}
                
                    if (recursive && m_ModelMemberAttributeValues != null && !m_ModelMemberAttributeValues.UpdateChilds(recursive, throwException)) { return false; }
                    if (recursive && m_ModelMemberRelations != null && !m_ModelMemberRelations.UpdateChilds(recursive, throwException)) { return false; }
				}

				return true ;
			}

            #endregion

            #region Public Properties
            /// <summary>
            /// Property "ID" ( - System.Guid - ) 
            /// 
            /// 
            /// </summary>
            public System.Guid ID
            {
                // Reads the field without OnAccess, unlike the other getters of this class.
                get 
                {
                    return m_ID;
                }
            }

            /// <summary>
            /// Returns Oid
            /// </summary>
            public global::ZalneZa.Common.ObjectId Oid
            {
                get
                {
                    // Built once from ID on first read and reused afterwards. A read before ID is
                    // assigned caches an ObjectId for Guid.Empty, and later changes to ID do not
                    // replace it.
                    return _id ?? (_id = new global::ZalneZa.Common.ObjectId(this.ID));
                }
            }
            /// <summary>
            /// Property "History" ( - ModelMemberHistories - ) read-only
            /// The edit history of this object.
            /// </summary>
            public ModelMemberHistories History
            {
                get 
                {
                    // The factory creates a new history collection on every read; nothing is
                    // stored in a field.
                    ModelMemberHistories retVal = this.Root().Factory.CreateModelMemberHistories(this.Root(), this);
                    return retVal;
                }
            }

            /// <summary>
            /// Property "IDModelDimension" ( - System.Guid - ) 
           /// 
            /// </summary>
            public System.Guid IDModelDimension
            {
                get 
                {
                    OnAccess();
                    return m_IDModelDimension;
                }
                set 
                {
                    // When the root allows it, OnAccess runs before the write. Every setter in
                    // this class opens the same way.
                    if (this.Root().AllowSetterToRefreshMember) 
                    { 
                        OnAccess(); 
                    }
                    // If CanChange(true) returns false, nothing is assigned and SetChanged is not
                    // called.
                    if (this.CanChange(true)) 
                    {
						m_IDModelDimension = value;
                        // After the new ID is stored, ModelDimension resolves it from the cache or
                        // by a query. If the member sits in a collection other than that
                        // dimension's ModelMembers, it is moved there and the move is logged at
                        // debug level. An empty ID resolves to null, so the parent is left as it
                        // is.
                        if (ModelDimension != null && ! base.Parent.Equals(this.ModelDimension.ModelMembers))
                        {
                            ApplicationContext.Log.Debug(base.GetType(), 101, "ModelMember {0} is changing Parent to {1}", this.Identification(), this.ModelDimension.Identification());
                            this.Parent = this.ModelDimension.ModelMembers;
                        }
						SetChanged();
                    }
                }
            }

	 
            /// <summary>
            /// Property "ModelDimension" ( - ModelDimension - ) 
            /// 
            /// 
            /// </summary>
            public ModelDimension ModelDimension
            {
                get
                {
                    // Returns null when no dimension ID is set. Otherwise the root cache is tried
                    // first. On a miss, a new ModelDimensions collection with no parent is
                    // initialised with the filter ID='<GUID in upper-case text>' and indexed by
                    // the same GUID. The result is not stored, so every cache miss repeats the
                    // query.
                    if (m_IDModelDimension != System.Guid.Empty)
                    {
                        ITreeBase internalObject = this.Root().Cache.GetObject(m_IDModelDimension);
                        if (internalObject is ModelDimension)
                        {
                            return (ModelDimension) internalObject;
                        }
                        else
                        {
                            // The temporary collection takes this member's read-only flag.
                            ModelDimensions Parent =  this.Root().Factory.CreateModelDimensions(null, this.IsReadOnly) ;
                            Parent.Init(WC_PREFIX + "ID='"+m_IDModelDimension.ToString().ToUpper()+"'") ;
                            
                            return Parent[m_IDModelDimension];
                        }
                    }
                    return null ;
                }
            }


            /// <summary>
            /// Property "Name" ( - String - ) 
            /// 
            /// 
            /// </summary>
            public String Name
            {
                get 
                {
                    OnAccess();
                    return m_Name;
                }
                // No validation is done here; null or empty text is stored exactly as given.
                set 
                {
                    if (this.Root().AllowSetterToRefreshMember) 
                    { 
                        OnAccess(); 
                    }
                    if (this.CanChange(true)) 
                    {
						m_Name = value;
						SetChanged();
                    }
                }
            }


            /// <summary>
            /// Property "Description" ( - String - ) 
            /// 
            /// 
            /// </summary>
            public String Description
            {
                get 
                {
                    OnAccess();
                    return m_Description;
                }
                // Null is a valid value here and matches what RefreshMember stores for a DBNull
                // column.
                set 
                {
                    if (this.Root().AllowSetterToRefreshMember) 
                    { 
                        OnAccess(); 
                    }
                    if (this.CanChange(true)) 
                    {
						m_Description = value;
						SetChanged();
                    }
                }
            }


            /// <summary>
            /// Property "Ordinal" ( - int - ) 
            /// 
            /// 
            /// </summary>
            public int Ordinal
            {
                get 
                {
                    OnAccess();
                    return m_Ordinal;
                }
                // Any int is accepted; no order or uniqueness among sibling members is kept by
                // this setter.
                set 
                {
                    if (this.Root().AllowSetterToRefreshMember) 
                    { 
                        OnAccess(); 
                    }
                    if (this.CanChange(true)) 
                    {
						m_Ordinal = value;
						SetChanged();
                    }
                }
            }


            /// <summary>
            /// Property "Type" ( - String - ) 
            /// 
            /// 
            /// </summary>
            public String Type
            {
                get 
                {
                    OnAccess();
                    return m_Type;
                }
                // Type is free text to this class; no value list is checked before storing.
                set 
                {
                    if (this.Root().AllowSetterToRefreshMember) 
                    { 
                        OnAccess(); 
                    }
                    if (this.CanChange(true)) 
                    {
						m_Type = value;
						SetChanged();
                    }
                }
            }

            /// <summary>
            /// Get the child collection type ModelMemberAttributeValues.
            /// 
            /// </summary>
            public ModelMemberAttributeValues ModelMemberAttributeValues
			{
				get
				{
                    // Created only once, and only when the member has a non-empty ID; until then
                    // the property returns null. The filter selects rows whose IDModelMember
                    // equals this ID in upper-case text. The second Init argument is true for any
                    // object that is not new.
                    if (m_ModelMemberAttributeValues == null && this.Identification() != System.Guid.Empty)
                    {
					    m_ModelMemberAttributeValues = this.Root().Factory.CreateModelMemberAttributeValues(this, this.IsReadOnly);
						m_ModelMemberAttributeValues.Init(DataObjectBase.WC_PREFIX + "IDModelMember='" + this.Identification().ToString().ToUpper() + "'", ! this.IsNew );
	                }
				
					return m_ModelMemberAttributeValues;
				}
            }
            

            /// <summary>
            /// Get the child collection type ModelMemberRelations.
            /// 
            /// </summary>
            public ModelMemberRelations ModelMemberRelations
			{
				get
				{
                    // Follows the same lazy rule as ModelMemberAttributeValues, but filters on
                    // ParentMember. The collection therefore holds only relations in which this
                    // member is the parent; relations that name it as ChildMember are not
                    // included.
                    if (m_ModelMemberRelations == null && this.Identification() != System.Guid.Empty)
                    {
					    m_ModelMemberRelations = this.Root().Factory.CreateModelMemberRelations(this, this.IsReadOnly);
						m_ModelMemberRelations.Init(DataObjectBase.WC_PREFIX + "ParentMember='" + this.Identification().ToString().ToUpper() + "'", ! this.IsNew );
	                }
				
					return m_ModelMemberRelations;
				}
            }
            #endregion
		}
		#endregion // ClassClass
}
