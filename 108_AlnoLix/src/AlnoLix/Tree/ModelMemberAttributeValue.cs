/*
 * Maps one stored attribute-value row onto a tree object and back. RefreshMember copies the row's
 * ID, three reference IDs and the nullable Value text into fields, UpdateMember writes the same
 * five fields into an object array placed by column name, and DataMembers lists the same five
 * columns, so these three must change together. The ModelAttribute, ModelMember and
 * ModelDimensionAttributeTable properties store only Guids. Their getters resolve the object first
 * from the root's cache and otherwise by loading a one-row collection filtered on that ID. Setters
 * pass through CanChange and then SetChanged, and UpdateWithChildCollections saves the object only
 * when it is valid and also checked out or new.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using System.Data.SqlTypes;
using ZalneZa.Common.Data;
using ZalneZa.Common.Application;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	/// <summary>
	/// A tree object with no child collections: it holds three foreign-key Guids and one text
	/// value, and only its own row is read and written.
	/// </summary>
	public class ModelMemberAttributeValue : DataObjectBase
	{
		internal const string CLASSNAME = "ModelMemberAttributeValue";
		internal const string OBJECT_TYPE = "ModelMemberAttributeValue";
		/// <summary>
		/// Returned by IsSsoMember here and by the collection's IsSsoMember, so both the object and
		/// its collection report false.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;
		/// <summary>
		/// Cached ObjectId that Oid creates from m_ID on its first read; Clear and
		/// Identification(Guid) in this class leave it untouched.
		/// </summary>
		private ZalneZa.Common.ObjectId _id;
		#region Enums

		#endregion                      

		#region Members
		/// <summary>
		/// These constants are the DataRow column names read by RefreshMember, written by
		/// UpdateMember and listed by DataMembers; changing one text changes the column in all
		/// three places.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDMODELATTRIBUTE = "IDModelAttribute";
		internal const string MEMBER_IDMODELMEMBER = "IDModelMember";
		/// <summary>
		/// The column text is spelled "IDModelDimensionAttributTable", while the public Guid
		/// property is ModelDimensionAttributeTableID; code must use the constant, not the property
		/// name, to reach the column.
		/// </summary>
		internal const string MEMBER_IDMODELDIMENSIONATTRIBUTTABLE = "IDModelDimensionAttributTable";
		internal const string MEMBER_VALUE = "Value";

		private Guid         m_ID;
		private Guid         m_IDModelAttribute;
		private Guid         m_IDModelMember;
		private Guid         m_IDModelDimensionAttributTable;
		/// <summary>
		/// Null when the Value column held DBNull at the last RefreshMember, or after Clear.
		/// </summary>
		private string       m_Value;
	
		#endregion 
		#region Property Names
        /// <summary>
        /// Each Property_ getter returns the matching MEMBER_ constant, so outside code can name a
        /// column by the same text RefreshMember reads.
        /// </summary>
        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }

        public static string Property_IDModelAttribute
        {
            get { return MEMBER_IDMODELATTRIBUTE; }
        }

        public static string Property_IDModelMember
        {
            get { return MEMBER_IDMODELMEMBER; }
        }

        public static string Property_IDModelDimensionAttributTable
        {
            get { return MEMBER_IDMODELDIMENSIONATTRIBUTTABLE; }
        }

        public static string Property_Value
        {
            get { return MEMBER_VALUE; }
        }

		#endregion
		#region Data member collections
		/// <summary>
		/// Builds a fresh StringCollection on every call, with the five columns in the order the
		/// fields are declared.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection members = new StringCollection();
			members.Add(MEMBER_ID);
			members.Add(MEMBER_IDMODELATTRIBUTE);
			members.Add(MEMBER_IDMODELMEMBER);
			members.Add(MEMBER_IDMODELDIMENSIONATTRIBUTTABLE);
			members.Add(MEMBER_VALUE);

			return members;
		}
		#endregion		
		#region Constructors
        /// <summary>
        /// Instances come from the root factory's CreateModelMemberAttributeValue (see the
        /// collection class); the owning collection and the read-only flag go straight to the base
        /// class.
        /// </summary>
        protected internal ModelMemberAttributeValue(DataCollectionBase<ModelMemberAttributeValue> Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}
		#endregion 
        #region Generic object methods
        /// <summary>
        /// Returns Guid.Empty until RefreshMember or Identification(Guid) has set m_ID.
        /// </summary>
        public override Guid Identification()
        {
            return m_ID;
        }

        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        internal override string IdentificationColumn()
        {
            return ModelMemberAttributeValue.MEMBER_ID;
        }

        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        /// <summary>
        /// Returns true: the collection's Add fills either the ModelMember or the
        /// ModelDimensionAttributeTable reference, depending on which kind of object owns the
        /// collection.
        /// </summary>
        internal override bool MultipleParentType()
        {
            return true;
        }

        /// <summary>
        /// There is no name field, so the identifying name is always the empty string.
        /// </summary>
        public override string IdentificationName()
        {
            return "";
        }

        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// Returns early for an unsaved, empty ID; the type has no child collections, so a
        /// non-empty ID does nothing more either.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (this.ID == Guid.Empty) return;
		}


        
        
        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// After base.Clear the three reference IDs return to Guid.Empty and Value to null; m_ID is
        /// left as it is.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDModelAttribute = Guid.Empty;
            m_IDModelMember = Guid.Empty;
            m_IDModelDimensionAttributTable = Guid.Empty;
            m_Value = null;
        }


        internal override bool SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// Each Guid column is turned into text and passed to DWConvertion.ToGuid. Value maps
        /// DBNull to null; any other non-string content would make the cast throw
        /// InvalidCastException.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDModelAttribute = DWConvertion.ToGuid(dr[MEMBER_IDMODELATTRIBUTE].ToString());
            m_IDModelMember = DWConvertion.ToGuid(dr[MEMBER_IDMODELMEMBER].ToString());
            m_IDModelDimensionAttributTable = DWConvertion.ToGuid(dr[MEMBER_IDMODELDIMENSIONATTRIBUTTABLE].ToString());
            if (!(dr[MEMBER_VALUE] is System.DBNull)) m_Value = (string)dr[MEMBER_VALUE]; else m_Value  = null;
        }

        /// <summary>
        /// Each field is written at its column's index in dt, so arr must have dt's column layout.
        /// If a column is missing, IndexOf returns -1 and the assignment throws
        /// IndexOutOfRangeException.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDMODELATTRIBUTE)] = m_IDModelAttribute;
            arr[dt.Columns.IndexOf(MEMBER_IDMODELMEMBER)] = m_IDModelMember;
            arr[dt.Columns.IndexOf(MEMBER_IDMODELDIMENSIONATTRIBUTTABLE)] = m_IDModelDimensionAttributTable;
            arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
        }

        protected override void UpdateMemberFinished()
        {
        }

		protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            bool valid = this.IsValid;
        }
 


        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
		}

        /// <summary>
        /// Saves this object only when it is valid and also checked out or new, and returns false
        /// only when Update fails. With no child collections, the recursive flag does not change
        /// the outcome.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

		
		#endregion 
		#region Generic properties

		public Guid ID
		{
            get 
            {
                return m_ID;
            }
		}

        /// <summary>
        /// Built from m_ID on first read and then returned unchanged on later reads.
        /// </summary>
        public ZalneZa.Common.ObjectId Oid
        {
            get
            {
                if (_id == null)
                {
                    _id = new ZalneZa.Common.ObjectId(m_ID);
                }
                return _id;
            }
        }

        /// <summary>
        /// Asks the factory for a new history collection on every read; nothing is cached on this
        /// object.
        /// </summary>
        public ModelMemberAttributeValueHistories History
        {
            get
            {
                ModelMemberAttributeValueHistories result = this.Root().Factory.CreateModelMemberAttributeValueHistories(this.Root(), this);
                return result;
            }
        }

		#endregion
		#region Public Properties
	
		/// <summary>
		/// The internal setter writes the field directly, with no CanChange check and no
		/// SetChanged, so the object is not marked as changed.
		/// </summary>
		public Guid ModelAttributeID
		{
			get
			{
				return m_IDModelAttribute;
			}
			internal set
			{

				m_IDModelAttribute = value;
			}
	
		}

		/// <summary>
		/// An empty ID throws EmptyMemberPropertyException. Otherwise, if the cache entry is not a
		/// ModelAttribute, a parentless collection is loaded with the filter WC_PREFIX +
		/// "ID='&lt;upper-case Guid&gt;'" and indexed by the ID. Example:
		/// 3f2504e0-4f89-11d3-9a0c-0305e82c3301 becomes ID='3F2504E0-4F89-11D3-9A0C-0305E82C3301'.
		/// </summary>
		public ModelAttribute ModelAttribute
		{
			get
			{
                if (m_IDModelAttribute != Guid.Empty)
                {
                    ITreeBase member = this.Root().Cache.GetObject(m_IDModelAttribute);

                    if (member is ModelAttribute)
                    {
                        return (ModelAttribute)member;
                    }
                    else
                    {
                        ModelAttributes coll = this.Root().Factory.CreateModelAttributes(null, this.IsReadOnly);
                        coll.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDModelAttribute.ToString().ToUpper() + "'");
                        return coll[m_IDModelAttribute];
                    }
                }
                else
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ModelAttribute");
			}
			// When AllowSetterToRefreshMember is set, OnAccess runs first so the stored fields are
			// current before one is replaced. Inside CanChange, a null value throws
			// DWCoreEmptyArgumentException and a value from another root throws
			// InconsistentMemberPropertyException, both before SetChanged. When CanChange returns
			// false, the assignment is skipped.
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

			    if ( this.CanChange(true) )
			    {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDModelAttribute = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("ModelAttribute");
                    }
                    
				    this.SetChanged();
			    }
			}

		}

		public Guid ModelMemberID
		{
			get
			{
				return m_IDModelMember;
			}
			internal set
			{

				m_IDModelMember = value;
			}
	
		}

		/// <summary>
		/// Same cache-then-load lookup as ModelAttribute, keyed on m_IDModelMember and throwing
		/// EmptyMemberPropertyException when that ID is empty.
		/// </summary>
		public ModelMember ModelMember
		{
			get
			{
                if (m_IDModelMember != Guid.Empty)
                {
                    ITreeBase member = this.Root().Cache.GetObject(m_IDModelMember);

                    if (member is ModelMember)
                    {
                        return (ModelMember)member;
                    }
                    else
                    {
                        ModelMembers coll = this.Root().Factory.CreateModelMembers(null, this.IsReadOnly);
                        coll.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDModelMember.ToString().ToUpper() + "'");
                        return coll[m_IDModelMember];
                    }
                }
                else
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ModelMember");
			}
			// Same rules as the ModelAttribute setter: null and cross-root values throw, and only
			// the referenced object's Identification is stored.
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

			    if ( this.CanChange(true) )
			    {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDModelMember = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("ModelMember");
                    }
                    
				    this.SetChanged();
			    }
			}

		}

		/// <summary>
		/// Same internal, unchecked write as ModelAttributeID, targeting the dimension attribute
		/// table reference.
		/// </summary>
		public Guid ModelDimensionAttributeTableID
		{
			get
			{
				return m_IDModelDimensionAttributTable;
			}
			internal set
			{

				m_IDModelDimensionAttributTable = value;
			}
	
		}

		/// <summary>
		/// Same cache-then-load lookup, keyed on m_IDModelDimensionAttributTable.
		/// </summary>
		public ModelDimensionAttributeTable ModelDimensionAttributeTable
		{
			get
			{
                if (m_IDModelDimensionAttributTable != Guid.Empty)
                {
                    ITreeBase member = this.Root().Cache.GetObject(m_IDModelDimensionAttributTable);

                    if (member is ModelDimensionAttributeTable)
                    {
                        return (ModelDimensionAttributeTable)member;
                    }
                    else
                    {
                        ModelDimensionAttributeTables coll = this.Root().Factory.CreateModelDimensionAttributeTables(null, this.IsReadOnly);
                        coll.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDModelDimensionAttributTable.ToString().ToUpper() + "'");
                        return coll[m_IDModelDimensionAttributTable];
                    }
                }
                else
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ModelDimensionAttributeTable");
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

			    if ( this.CanChange(true) )
			    {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDModelDimensionAttributTable = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("ModelDimensionAttributeTable");
                    }
                    
				    this.SetChanged();
			    }
			}

		}

        /// <summary>
        /// The getter calls OnAccess before returning the field. The setter accepts null, which
        /// RefreshMember also produces for a DBNull column.
        /// </summary>
        public string Value
        {
            get
            {
                OnAccess();

                return m_Value;
            }
            set
            {

                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if ( this.CanChange(true) )
                {
                    m_Value = value;
                    this.SetChanged();
                }
            }

        }

		#endregion 
	}
}
