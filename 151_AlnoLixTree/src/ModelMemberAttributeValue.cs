/*
 * Represents one stored attribute value that ties a model attribute, a model member and a model
 * dimension attribute table together by Guid and carries an optional string value. Its state moves
 * between a DataRow and private fields: RefreshMember reads the columns named by the MEMBER_
 * constants, and UpdateMember writes the same fields back into a row array by column index. Each
 * reference property resolves its Guid first through the root's object cache and otherwise through
 * a collection loaded with an ID filter. Each object setter refreshes first if the root allows it,
 * then requires CanChange and a shared root before it records the change with SetChanged.
 */
using System;
using System.Data;
using System.Collections.Specialized;

using QuateTo.Tools;
using AlnoLix.Tools;
using AlnoLix.Replication;

namespace AlnoLix.Tree
{
	public class ModelMemberAttributeValue : DataObjectBase
	{
		/// <summary>
		/// CLASSNAME is what ObjectName returns, and OBJECT_TYPE is what ObjectType returns; the
		/// exceptions thrown below identify the object by ObjectType.
		/// </summary>
		internal const string CLASSNAME					= "ModelMemberAttributeValue";

		internal const string OBJECT_TYPE				= "ModelMemberAttributeValue";
		internal const bool OBJECTGROUP_SSO				= false;

		/// <summary>
		/// These column names are used for DataRow lookups in RefreshMember and for IndexOf in
		/// UpdateMember, so renaming one changes which column is both read and written.
		/// </summary>
		internal const string MEMBER_ID					= "ID";
		internal const string MEMBER_IDMODELATTRIBUTE	= "IDModelAttribute";
		internal const string MEMBER_IDMODELMEMBER		= "IDModelMember";
        internal const string MEMBER_IDMODELDIMENSIONATTRIBUTTABLE = "IDModelDimensionAttributTable";
		internal const string MEMBER_VALUE				= "Value";

		private Guid m_ID							= Guid.Empty;
		private Guid m_IDModelAttribute				= Guid.Empty;
		private Guid m_IDModelMember				= Guid.Empty;
        private Guid m_IDModelDimensionAttributTable = Guid.Empty;
		/// <summary>
		/// A null value here stands for a DBNull column, as RefreshMember maps DBNull to null.
		/// </summary>
		private string m_Value						= null;
		
		public static string Property_ID
		{
			get {return MEMBER_ID;}
		}

		public static string Property_IDModelAttribute
		{
			get {return MEMBER_IDMODELATTRIBUTE;}
		}

		public static string Property_IDModelMember
		{
			get {return MEMBER_IDMODELMEMBER;}
		}

		public static string Property_IDModelDimensionAttributTable
		{
            get { return MEMBER_IDMODELDIMENSIONATTRIBUTTABLE; }
		}

		public static string Property_Value
		{
			get {return MEMBER_VALUE;}
		}

		/// <summary>
		/// Builds a new collection on every call, listing the same five columns that RefreshMember
		/// reads and UpdateMember writes, so a new column has to be added in all three places.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection m_oStrings = new StringCollection();

			m_oStrings.Add(MEMBER_ID);
			m_oStrings.Add(MEMBER_IDMODELATTRIBUTE);
			m_oStrings.Add(MEMBER_IDMODELMEMBER);
            m_oStrings.Add(MEMBER_IDMODELDIMENSIONATTRIBUTTABLE);
			m_oStrings.Add(MEMBER_VALUE);

			return m_oStrings;
		}

		#region Constructors
        protected internal ModelMemberAttributeValue(DataCollectionBase Parent, Boolean ReadOnly)
            : base(Parent, ReadOnly)
        {
        }
		#endregion

		/// <summary>
		/// The getter returns the stored ID, while the internal overload below assigns it and
		/// IdentificationColumn names the column it comes from.
		/// </summary>
		public override Guid Identification() { return m_ID; }
		internal override void Identification(Guid ID) {m_ID = ID;}
		internal override string IdentificationColumn() { return MEMBER_ID; }
        internal override bool IsSsoMember() { return false; }
        internal override bool MultipleParentType() { return true; }

		/// <summary>
		/// There is no display name, which matches MakeNameUnique returning false.
		/// </summary>
		public override string IdentificationName() { return string.Empty; }

        /// <summary>
        /// Hides the base Parent: it calls OnAccess before it casts the stored parent directly to
        /// the value collection type.
        /// </summary>
        public new ModelMemberAttributeValues Parent
        {
            get
            {
                OnAccess();
                return (ModelMemberAttributeValues)m_Parent;
            }
        }

        /// <summary>
        /// Asks the root's factory for a new history collection bound to this object on every
        /// access, so callers that need it more than once should keep the result.
        /// </summary>
        public ModelMemberAttributeValueHistories History
        {
            get
            {
                ModelMemberAttributeValueHistories oModelMemberAttributeValueHistories = this.Root().Factory.CreateModelMemberAttributeValueHistories(this.Root(), this);
                return oModelMemberAttributeValueHistories;
            }
        }

		public override string ObjectType() {return OBJECT_TYPE;}
        public static string ObjectName() { return CLASSNAME; }

		protected override void RefreshCollections()
		{
			if(ID == Guid.Empty) return;
		}

		protected override Boolean MakeNameUnique() { return false; }

		/// <summary>
		/// Resets the three reference Guids and the value after the base reset; m_ID is not touched
		/// in this method.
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
		/// The Guid columns go through ToString and DWConvertion.ToGuid, while Value is either
		/// DBNull, which becomes null, or cast to string, so a column of another type would raise
		/// InvalidCastException.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
  			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDModelAttribute = DWConvertion.ToGuid(dr[MEMBER_IDMODELATTRIBUTE].ToString());
			m_IDModelMember = DWConvertion.ToGuid(dr[MEMBER_IDMODELMEMBER].ToString());
            m_IDModelDimensionAttributTable = DWConvertion.ToGuid(dr[MEMBER_IDMODELDIMENSIONATTRIBUTTABLE].ToString());
			if (!(dr[MEMBER_VALUE] is DBNull))
				m_Value = (string)dr[MEMBER_VALUE];
			else m_Value = null;
			
		}

		/// <summary>
		/// Each field is placed at its column's index in dt, so arr must match dt's column layout
		/// and dt must contain all five columns, because IndexOf returns -1 for a missing column
		/// and that index would throw.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref Object[] arr)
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

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (!IsValid)
				return;

		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		/// <summary>
		/// This type has no child collections to save, so only the object itself is written, and
		/// only when it is valid and either checked out or new; the result is false only when
		/// Update reports failure without throwing.
		/// </summary>
		internal override Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException)
		{
			if (IsValid)
			{
			    if (IsCheckedout || IsNew)
			    {
					if (!this.Update(throwException))
						return false;
				}
			}
			return true;
		}
		
		#region Properties
		public Guid ID
		{
			get {return m_ID;}
		}

		/// <summary>
		/// The internal setter stores the Guid directly, without the CanChange check or the
		/// SetChanged call that the object setter below performs.
		/// </summary>
		public Guid ModelAttributeID
		{
			get { return m_IDModelAttribute; }
			internal set { m_IDModelAttribute = value; }
		}
		
		/// <summary>
		/// With an empty Guid this throws EmptyMemberPropertyException. Otherwise a cached object
		/// of the right type is returned, and failing that, a parentless collection with the same
		/// read-only flag is initialised with an ID filter on the upper-cased Guid text and indexed
		/// by that Guid.
		/// </summary>
		public ModelAttribute ModelAttribute
		{
			get 
			{
				if (m_IDModelAttribute != Guid.Empty)
				{
					ITreeBase treeObject = Root().Cache.GetObject(m_IDModelAttribute);
					if (treeObject != null && treeObject is ModelAttribute)
						return (ModelAttribute)treeObject;
					else
					{
						ModelAttributes objects = Root().Factory.CreateModelAttributes(null, this.IsReadOnly);
						objects.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDModelAttribute.ToString().ToUpper() + "'");
						return objects[m_IDModelAttribute]; 
					}
				}
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ModelAttribute");
			}
			// A null value throws DWCoreEmptyArgumentException, and a value from another root
			// throws InconsistentMemberPropertyException carrying both CosIDs; when CanChange
			// returns false, nothing is assigned and SetChanged is not called.
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						if (Root() == value.Root())
							m_IDModelAttribute = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
								ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("ModelAttribute");
					SetChanged();
				}
			}
		}
		
		public Guid ModelMemberID
		{
			get { return m_IDModelMember; }
			internal set { m_IDModelMember = value; }
		}
		
		/// <summary>
		/// Uses the same cache-then-filtered-collection lookup as ModelAttribute, here with the
		/// member Guid.
		/// </summary>
		public ModelMember ModelMember
		{
			get 
			{
				if (m_IDModelMember != Guid.Empty)
				{
					ITreeBase treeObject = Root().Cache.GetObject(m_IDModelMember);
					if (treeObject != null && treeObject is ModelMember)
						return (ModelMember)treeObject;
					else
					{
						ModelMembers objects = Root().Factory.CreateModelMembers(null, this.IsReadOnly);
						objects.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDModelMember.ToString().ToUpper() + "'");
						return objects[m_IDModelMember]; 
					}
				}
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ModelMember");
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						if (Root() == value.Root())
							m_IDModelMember = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
								ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("ModelMember");
					SetChanged();
				}

			}
		}

        /// <summary>
        /// Like the other ID properties, the internal setter bypasses the change tracking of the
        /// object setter.
        /// </summary>
        public Guid ModelDimensionAttributeTableID
        {
            get { return m_IDModelDimensionAttributTable; }
            internal set { m_IDModelDimensionAttributTable = value; }
        }

        /// <summary>
        /// Uses the same lookup pattern as the other reference properties, applied to the dimension
        /// attribute table Guid.
        /// </summary>
        public ModelDimensionAttributeTable ModelDimensionAttributeTable
        {
            get
            {
                if (m_IDModelDimensionAttributTable != Guid.Empty)
                {
                    ITreeBase treeObject = Root().Cache.GetObject(m_IDModelDimensionAttributTable);
                    if (treeObject != null && treeObject is ModelDimensionAttributeTable)
                        return (ModelDimensionAttributeTable)treeObject;
                    else
                    {
                        ModelDimensionAttributeTables objects = Root().Factory.CreateModelDimensionAttributeTables(null, this.IsReadOnly);
                        objects.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDModelDimensionAttributTable.ToString().ToUpper() + "'");
                        return objects[m_IDModelDimensionAttributTable];
                    }
                }
                else
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ModelDimensionAttributeTable");
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                            m_IDModelDimensionAttributTable = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                    }
                    else
                        throw new DWCoreEmptyArgumentException("ModelDimensionAttributeTable");
                    SetChanged();
                }
            }
        }
		
		/// <summary>
		/// Unlike the Guid ID getters, this getter calls OnAccess first, and the setter marks the
		/// object changed only when CanChange allows it.
		/// </summary>
		public string Value
		{
			get {OnAccess();  return m_Value;}
			set 
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_Value = value;
					SetChanged();
				}
			}
		}
		#endregion
    }
}
