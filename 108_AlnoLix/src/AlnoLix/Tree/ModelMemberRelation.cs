/*
 * Maps one row of the ModelMemberRelation table to an editable object. Each row links a parent
 * ModelMember to a child ModelMember and carries a Weight and an Ordinal.
 * ModelMemberRelationHistory gives read-only snapshots of past rows. The MEMBER_* constants name
 * the five columns that DataMembers lists and that RefreshMember and UpdateMember copy between a
 * DataRow or row array and the fields. Both links are stored as GUIDs. The ModelMember properties
 * resolve them through the root cache or a fresh query, and they throw instead of returning or
 * accepting a missing member. The relation has no child collections, so saving it writes only its
 * own row.
 */
using System;
using System.Data;
using System.Collections.Specialized;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	#region HistorybleClass
		/// <summary>
		/// Snapshot of a past relation row. As in ModelMemberHistory, each getter calls GetMembers
		/// while Loaded is false before returning its field.
		/// </summary>
		public class ModelMemberRelationHistory : HistoryBase
		{    
            #region Member
            private System.Guid m_ID ;
            private System.Guid m_ParentMember ;
            private System.Guid m_ChildMember ;
            private Double m_Weight ;
            private int m_Ordinal ;   
            #endregion

            #region stock code
            
            internal ModelMemberRelationHistory (DataObjectBase Parent) : base (Parent) {}

			internal override void RefreshMember (DataRow dr)
			{
                m_ID = DWConvertion.ToGuid(dr["ID"]);
                m_ParentMember = DWConvertion.ToGuid(dr["ParentMember"]);
                m_ChildMember = DWConvertion.ToGuid(dr["ChildMember"]);
                m_Weight = Convert.ToDouble(dr["Weight"]);
                m_Ordinal = Convert.ToInt32(dr["Ordinal"]);
            }

            #endregion

            #region Public Properties
            /// <summary>
            /// Property "ID" ( - System.Guid - ) 
            /// 
            /// </summary>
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

            /// <summary>
            /// Property "ParentMember" ( - System.Guid - ) 
            /// 
            /// </summary>
            public System.Guid ParentMember
            {
                get 
                {
                    if (!Loaded)
                    {
                        GetMembers(); 
                    }
                    return m_ParentMember;
                }
            }

            /// <summary>
            /// Property "ChildMember" ( - System.Guid - ) 
            /// 
            /// </summary>
            public System.Guid ChildMember
            {
                get 
                {
                    if (!Loaded)
                    {
                        GetMembers(); 
                    }
                    return m_ChildMember;
                }
            }

            /// <summary>
            /// Property "Weight" ( - Double - ) 
            /// 
            /// </summary>
            public Double Weight
            {
                get 
                {
                    if (!Loaded)
                    {
                        GetMembers(); 
                    }
                    return m_Weight;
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
            #endregion
		}
		#endregion // HistoryClass


        #region DataClass

		/// <summary>
	    /// ModelMemberRelation
		/// 
        /// Read or save a ModelMemberRelation object in Database.
        /// 
		/// </summary>
		/// 
		public class ModelMemberRelation : DataObjectBase
		{   
            #region Member
            /// <summary>
            /// Holds the ObjectId built by Oid; it stays null until Oid is first read and is never
            /// reset by Clear.
            /// </summary>
            private global::ZalneZa.Common.ObjectId _id;

            internal const String CLASSNAME = "ModelMemberRelation" ;
            internal const string OBJECT_TYPE = "ModelMemberRelation";
            /// <summary>
            /// This is the value IsSsoMember reports for every ModelMember.
            /// </summary>
            internal const bool OBJECTGROUP_SSO = false ;

            /// <summary>
            /// Column names shared by DataMembers, RefreshMember, UpdateMember, the error messages
            /// of the link properties and the static Property_* accessors.
            /// </summary>
            internal const String MEMBER_ID = "ID" ;
            internal const String MEMBER_PARENTMEMBER = "ParentMember" ;
            internal const String MEMBER_CHILDMEMBER = "ChildMember" ;
            internal const String MEMBER_WEIGHT = "Weight" ;
            internal const String MEMBER_ORDINAL = "Ordinal" ;   

            /// <summary>
            /// A new relation starts with both member GUIDs empty, so reading ParentMember or
            /// ChildMember throws until each link is set. Weight and Ordinal start at zero.
            /// </summary>
            private System.Guid m_ID = new System.Guid()  ;
            private System.Guid m_ParentMember = new System.Guid()  ;
            private System.Guid m_ChildMember = new System.Guid()  ;
            private Double m_Weight = 0 ;
            private int m_Ordinal = 0 ;   

            /// <summary>
            /// Property with name of "ID" - this can be used in Linq-to-DM
            /// </summary>
            public static string Property_ID { get { return ModelMemberRelation.MEMBER_ID; } }
            
            /// <summary>
            /// Property with name of "ParentMember" - this can be used in Linq-to-DM
            /// </summary>
            public static string Property_ParentMember { get { return ModelMemberRelation.MEMBER_PARENTMEMBER; } }
            
            /// <summary>
            /// Property with name of "ChildMember" - this can be used in Linq-to-DM
            /// </summary>
            public static string Property_ChildMember { get { return ModelMemberRelation.MEMBER_CHILDMEMBER; } }
            
            /// <summary>
            /// Property with name of "Weight" - this can be used in Linq-to-DM
            /// </summary>
            public static string Property_Weight { get { return ModelMemberRelation.MEMBER_WEIGHT; } }
            
            /// <summary>
            /// Property with name of "Ordinal" - this can be used in Linq-to-DM
            /// </summary>
            public static string Property_Ordinal { get { return ModelMemberRelation.MEMBER_ORDINAL; } }
            #endregion // Private Members

        
			#region stock code

            /// <summary>
            /// Builds a new collection on each call, listing the five columns in the order ID,
            /// ParentMember, ChildMember, Weight, Ordinal.
            /// </summary>
            internal override System.Collections.Specialized.StringCollection DataMembers()
            {
                StringCollection retVal = new StringCollection() ;

                retVal.Add(MEMBER_ID);
                retVal.Add(MEMBER_PARENTMEMBER);
                retVal.Add(MEMBER_CHILDMEMBER);
                retVal.Add(MEMBER_WEIGHT);
                retVal.Add(MEMBER_ORDINAL);

                return retVal ;
			}


			/// <summary>
			/// Initializes a new instance of the <see cref="ModelMemberRelation"/> class.
			/// 
			/// <p>
			/// To create a new ModelMemberRelation object from scratch, use the ModelMemberRelations collection's <see cref="ModelMemberRelations.AddNew" /> method.
			/// </p>
			/// </summary>
			/// <param name="Parent">The container instance.</param>
            protected internal ModelMemberRelation(DataCollectionBase<ModelMemberRelation> Parent, bool ReadOnly) : base (Parent, ReadOnly) {}


            /// <summary>
            /// Returns the key directly, without OnAccess.
            /// </summary>
            public override System.Guid Identification()
            {
                return m_ID;
            }


            /// <summary>
            /// Sets the key without CanChange or SetChanged; a cached Oid keeps its earlier value.
            /// </summary>
            internal override void Identification(System.Guid ID)
            {
                m_ID = ID;
            }

            
            internal override string IdentificationColumn()
            {
                return ModelMemberRelation.MEMBER_ID;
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
                // There is no name column, so the result is always the empty string and OnAccess
                // is not called.
                return "";
            }
            
            /// <summary>
            /// For "standalone" object, returns the name of object class.
            /// For object that are children of other object group, returns the relationship between the current object and its parent - or in the family... 
            /// Used as main part of the database objectname, table name, view name, procedure names, etc.
            /// </summary>
            public override string ObjectType()
            {
                // Delegates to the static ObjectName, which returns the same literal as CLASSNAME.
                return ObjectName();
            }
            
            /// <summary>
            /// Returns the name of the object class.
            /// </summary>
            public static string ObjectName()
            {
                return "ModelMemberRelation";
            }


            /// <summary>
            /// The relation owns no child collections, so after the empty-ID check there is nothing
            /// left to refresh.
            /// </summary>
            protected override void RefreshCollections()
            {
                if (ID ==  System.Guid.Empty)
                {// object is not saved to database yet
                    return ; // ChildCollections should be EMPTY
                }
            }

            
            protected override bool MakeNameUnique()
            {
                return false ;
            }
            #endregion

            #region public & internal methods

            /// <summary>
            /// Resets the members, Weight included, back to their defaults.
            /// </summary>
            protected internal override void Clear()
            {
                 // m_ID is not reset, so the object keeps its key. The cached _id is left as it
                 // was.
                 base.Clear();
                      
                #pragma warning disable 0219
                m_ParentMember = System.Guid.Empty;
                m_ChildMember = System.Guid.Empty;
                m_Weight = 0;
                m_Ordinal = 0;
            }

			
			internal override bool SupportLazyLoading()
			{
				return false ;
			}
			

			/// <summary>
			/// The GUID columns are read as text and converted by DWConvertion.ToGuid. Weight and
			/// Ordinal use Convert, so a DBNull in either throws InvalidCastException.
			/// </summary>
			internal override void RefreshMember(DataRow dr)
			{
                m_ID = DWConvertion.ToGuid(dr[ModelMemberRelation.MEMBER_ID].ToString());
                m_ParentMember = DWConvertion.ToGuid(dr[ModelMemberRelation.MEMBER_PARENTMEMBER].ToString());
                m_ChildMember = DWConvertion.ToGuid(dr[ModelMemberRelation.MEMBER_CHILDMEMBER].ToString());
                m_Weight = Convert.ToDouble(dr[ModelMemberRelation.MEMBER_WEIGHT]);
                m_Ordinal = Convert.ToInt32(dr[ModelMemberRelation.MEMBER_ORDINAL]);
                
			}
			
			/// <summary>
			/// Uses the same index-by-name scheme as ModelMember.UpdateMember. Each field lands in
			/// arr at dt.Columns.IndexOf of its column, and a column missing from dt gives -1 and
			/// an IndexOutOfRangeException.
			/// </summary>
			protected override void UpdateMember(DataTable dt, ref object[] arr)
			{
                arr[dt.Columns.IndexOf( ModelMemberRelation.MEMBER_ID)] = this.m_ID;
                arr[dt.Columns.IndexOf( ModelMemberRelation.MEMBER_PARENTMEMBER)] = this.m_ParentMember;
                arr[dt.Columns.IndexOf( ModelMemberRelation.MEMBER_CHILDMEMBER)] = this.m_ChildMember;
                arr[dt.Columns.IndexOf( ModelMemberRelation.MEMBER_WEIGHT)] = this.m_Weight;
                arr[dt.Columns.IndexOf( ModelMemberRelation.MEMBER_ORDINAL)] = this.m_Ordinal;
			}


			protected override void UpdateMemberFinished()
			{

			}

			protected override void LoadLazy (DataRow dr, bool refresh)
			{
				if (! this.IsValid) {}
			}

			protected override void FreeUnchangedLazyProperties (bool recursive)
			{
			}


			/// <summary>
			/// Saves only its own row, and only when the object is checked out or new; recursive
			/// has no effect because there are no child collections. An invalid object returns true
			/// without saving, and a failed Update returns false.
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
                get 
                {
                    // Reads the field without OnAccess, unlike Weight and Ordinal.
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
                    // Built once from ID on first read and reused afterwards. Later changes to ID
                    // through Identification(Guid) do not replace it.
                    return _id ?? (_id = new global::ZalneZa.Common.ObjectId(this.ID));
                }
            }
            /// <summary>
            /// Property "History" ( - ModelMemberRelationHistories - ) read-only
            /// The edit history of this object.
            /// </summary>
            public ModelMemberRelationHistories History
            {
                get 
                {
                    // The factory builds a new history collection on every read; nothing is
                    // cached.
                    ModelMemberRelationHistories retVal = this.Root().Factory.CreateModelMemberRelationHistories(this.Root(), this);
                    return retVal;
                }
            }

            /// <summary>
            /// Property "ParentMemberID" ( - System.Guid - ) 
           /// 
            /// </summary>
            public System.Guid ParentMemberID
            {
                // Gives raw access to the GUID. The getter skips OnAccess and the empty check of
                // ParentMember, so it returns Guid.Empty for an unset link. The internal setter
                // writes the field without CanChange, the root check or SetChanged.
                get 
                {
                    return m_ParentMember;
                }
                internal set 
                {
                        m_ParentMember = value;
                }
            }

            /// <summary>
            /// Property "ParentMember" ( - ModelMember - ) - NOT ALLOW NULL
            /// 
            /// 
            /// </summary>
            /// <remarks>
            /// <exception cref="AlnoLix.Tools.DWCoreEmptyArgumentException">Thrown when attempting to set a value to null.</exception>
            /// </remarks>
            public ModelMember ParentMember
            {
                get
                {
                    // An empty GUID throws EmptyMemberPropertyException instead of returning null.
                    // Otherwise a cached ModelMember is returned. On a cache miss, a parentless
                    // ModelMembers collection is initialised with ID='<GUID in upper-case text>'
                    // and indexed by the GUID, and this query runs again on every miss.
                    if (m_ParentMember != System.Guid.Empty)
                    {
                        ITreeBase internalObject = this.Root().Cache.GetObject(m_ParentMember);
                        if (internalObject is ModelMember)
                        {
                            return (ModelMember) internalObject;
                        }
                        else
                        {
                            ModelMembers Parent =  this.Root().Factory.CreateModelMembers(null, this.IsReadOnly) ;
                            Parent.Init(WC_PREFIX + "ID='"+m_ParentMember.ToString().ToUpper()+"'") ;
                            
                            return Parent[m_ParentMember];
                        }
                    }
                    else
                    {
                        throw new EmptyMemberPropertyException(ObjectType(), Identification(), MEMBER_PARENTMEMBER);
                    }
                }
                set 
                {
                    if (this.Root().AllowSetterToRefreshMember) 
                    { 
                        OnAccess(); 
                    }
                    // The null and root checks run only inside this branch. When CanChange(true)
                    // is false, even a null value passes without an exception and nothing changes.
                    if (this.CanChange(true)) 
                    {
						if (value != null) 
						{
							// Both objects must belong to the same Root. Otherwise the exception
							// reports the two CosID values.
							if (this.Root() == value.Root())
							{
								// Only the key is kept. For an unsaved ModelMember whose ID is
								// still Guid.Empty, the stored GUID is empty, and the next read of
								// ParentMember throws EmptyMemberPropertyException.
								m_ParentMember=value.Identification();
							}
							else 
							{
								throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
							}
						}
                        else
                        {
                           throw new DWCoreEmptyArgumentException(MEMBER_PARENTMEMBER) ;
                        }

						// Reached only after a successful assignment, because both failure
						// branches throw first.
						SetChanged();
                    }
                }
            }


            /// <summary>
            /// Property "ChildMemberID" ( - System.Guid - ) 
            /// 
            /// 
            /// </summary>
            public System.Guid ChildMemberID
            {
                // Gives the same raw access as ParentMemberID, for the child link: no OnAccess, no
                // empty check, and no change flag from the internal setter.
                get 
                {
                    return m_ChildMember;
                }
                internal set 
                {
                        m_ChildMember = value;
                }
            }

	 
            /// <summary>
            /// Property "ChildMember" ( - ModelMember - ) - NOT ALLOW NULL
            /// 
            /// 
            /// </summary>
            /// <remarks>
            /// <exception cref="AlnoLix.Tools.DWCoreEmptyArgumentException">Thrown when attempting to set a value to null.</exception>
            /// </remarks>
            public ModelMember ChildMember
            {
                get
                {
                    // Mirrors ParentMember for m_ChildMember, including the exception on an empty
                    // GUID and a fresh query on every cache miss.
                    if (m_ChildMember != System.Guid.Empty)
                    {
                        ITreeBase internalObject = this.Root().Cache.GetObject(m_ChildMember);
                        if (internalObject is ModelMember)
                        {
                            return (ModelMember) internalObject;
                        }
                        else
                        {
                            ModelMembers Parent =  this.Root().Factory.CreateModelMembers(null, this.IsReadOnly) ;
                            Parent.Init(WC_PREFIX + "ID='"+m_ChildMember.ToString().ToUpper()+"'") ;
                            
                            return Parent[m_ChildMember];
                        }
                    }
                    else
                    {
                        throw new EmptyMemberPropertyException(ObjectType(), Identification(), MEMBER_CHILDMEMBER);
                    }
                }
                set 
                {
                    if (this.Root().AllowSetterToRefreshMember) 
                    { 
                        OnAccess(); 
                    }
                    // Applies the same checks in the same order as the ParentMember setter:
                    // CanChange, then null, then same Root, then the key is stored and the change
                    // flagged. Nothing here compares the new child with the stored parent.
                    if (this.CanChange(true)) 
                    {
						if (value != null) 
						{
							if (this.Root() == value.Root())
							{
								m_ChildMember=value.Identification();
							}
							else 
							{
								throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
							}
						}
                        else
                        {
                           throw new DWCoreEmptyArgumentException(MEMBER_CHILDMEMBER) ;
                        }

						SetChanged();
                    }
                }
            }


            /// <summary>
            /// Property "Weight" ( - Double - ) 
            /// 
            /// 
            /// </summary>
            public Double Weight
            {
                get 
                {
                    OnAccess();
                    return m_Weight;
                }
                set 
                {
                    if (this.Root().AllowSetterToRefreshMember) 
                    { 
                        OnAccess(); 
                    }
                    // Any double is stored; there is no range check, so zero and negative weights
                    // are accepted.
                    if (this.CanChange(true)) 
                    {
						m_Weight = value;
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
                set 
                {
                    if (this.Root().AllowSetterToRefreshMember) 
                    { 
                        OnAccess(); 
                    }
                    // Any int is accepted; no order among sibling relations is kept by this
                    // setter.
                    if (this.CanChange(true)) 
                    {
						m_Ordinal = value;
						SetChanged();
                    }
                }
            }
            #endregion
		}
		#endregion // ClassClass
}
