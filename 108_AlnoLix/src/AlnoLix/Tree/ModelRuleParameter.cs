using System;
using System.Data;
using System.Collections.Specialized;
using System.Data.Common;


using Torvodex.Core.ActiveLibrary;
using AlnoLix.Tools;
using ZalneZa.Common;



namespace AlnoLix.Tree
{
	/// <summary>
	/// The ModelRuleParameter Class represents an association between a ModelRule and the SQLListDefinition that gets the dynamic data 
	/// for the parameter based on the current filter definition.
	/// <para>
	/// The ModelRuleParameter Data Class has several Member Properties defined for each object. Amongst these properties are Identification, 
	/// IDModelRule, and IDModelSQLList. The IDModelRule is referencing the owner ModelRule object and IDModelSQLList the SQLListDefinition. 
	/// The Ordinal member property decides in what order the parameters are received by the SQL source, and is thus critical for the 
	/// filtering process.
	/// </para>
	/// <para>
	/// <b>Remarks:</b> 
	/// <c>ModelRuleParameter.Delete()</c> method will set <c>ObjectDeleted = True</c> to indicate that the object has been deleted. The actual
	/// deletion from the repository is done when <c>ModelRuleParameters.Update()</c> method is called. At this point the properties of the 
	/// <c>ModelRuleParameter</c> object is no longer available and the programmer should no longer reference this object except for calling 
	/// the <c>IsDeleted</c> method.
	/// </para>
	/// </summary>
	public class ModelRuleParameter:DataObjectBase
	{
		#region constructors

		internal const string CLASSNAME = "ModelRuleParameter";
		internal const string OBJECT_TYPE = "ModelRuleParameter";


		internal const bool OBJECTGROUP_SSO = false;

		// Constants for data properties

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDMODELRULE = "IDModelRule";
		internal const string MEMBER_IDMODELSQLLIST = "IDModelSQLList";
		internal const string MEMBER_ORDINAL = "Ordinal";

		/// <summary>Gets the literal for the Object Member Property Identification, useful for constructing filter clause</summary>
		public static string Property_ID{get{return MEMBER_ID;}}

		/// <summary>Gets the literal for the Object Member Property IDModelRule, useful for constructing filter clause</summary>
		public static string Property_IDModelRule { get { return MEMBER_IDMODELRULE; } }


		/// <summary>Gets the literal for the Object Member Property IDModelSQLList, useful for constructing filter clause</summary>
		public static string Property_IDModelSQLList { get { return MEMBER_IDMODELSQLLIST; } }


		/// <summary>Gets the literal for the Object Member Property Ordinal, useful for constructing filter clause</summary>
		public static string Property_Ordinal { get { return MEMBER_ORDINAL; } }

		//===============================================================================
		//Member Variables
		//===============================================================================
		private ObjectId _id; // The Id of this object
		private System.Guid m_ID;
		private System.Guid m_IDModelRule;
		private System.Guid m_IDModelSQLList;
		private int m_Ordinal;

		/// <summary>Returns the complete list of Object Members of this useful for passing arguments completely as strings between layers</summary>
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			// This order must match the columns read in RefreshMember and written in UpdateMember,
			// because it is used to pass members between layers as strings.
			return new StringCollection() { MEMBER_ID, MEMBER_IDMODELRULE, MEMBER_IDMODELSQLLIST, MEMBER_ORDINAL };
		}

		/// <summary>
		/// Constructs an instance of ModelRuleParameter. 
		/// </summary>
		/// <param name="Parent">The parent <c>ModelRuleParameters</c> containing this <c>ModelRuleParameter</c> object.</param>
		/// <param name="ReadOnly">Parameter determining if this object is read only.</param>
		protected internal ModelRuleParameter(DataCollectionBase<ModelRuleParameter> Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}
		#endregion constructors

		#region public methods
		//===============================================================================
		//Public Methods
		//===============================================================================

		/// <summary>
		/// Gets the identification of the object.
		/// </summary> 
		public override Guid Identification()
		{
			return m_ID;
		}

		/// <summary>
		/// Sets the identification of the object.
		/// </summary> 
		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}

		/// <summary>
		/// Gets the name of the primary key column in the underlying data structure.
		/// </summary> 
		internal override string IdentificationColumn()
		{
			return Tree.ModelRuleParameter.MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return false;
		}

		/// <summary>
		/// Gets a boolean indicating if this object has muliple parent types.
		/// </summary> 
		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// Gets the name of the object.
		/// </summary> 
		public override string IdentificationName()
		{
			return "";
		}

		/// <summary>
		/// Override of ObjectType.
		/// </summary> 
		public override string ObjectType()
		{
			return Tree.ModelRuleParameter.OBJECT_TYPE;
		}

		/// <summary>
		/// Gets information of the class name of the object.
		/// </summary> 
		public static string ObjectName()
		{
			// This returns CLASSNAME, unlike ModelSetStep.ObjectName, which returns OBJECT_TYPE.
			// Both constants have the same text here.
			return Tree.ModelRuleParameter.CLASSNAME;
		}
		#endregion public methods

		#region protected methods
		//===============================================================================
		//Protected Methods
		//===============================================================================

		/// <summary>
		/// Override of the RefreshCollection
		/// </summary> 
		protected override void RefreshCollections()
		{
			if (this.ID == Guid.Empty)
			{
				//Nothing at the moment
			}
		}

		/// <summary>
		/// Override of the MakeNameUnique to indicate if the name of this <c>ModelRuleParameter</c> object must be unique.
		/// </summary> 
		protected override bool MakeNameUnique()
		{
		    return false;
		}





		/// <summary>
		/// The Clear method (which is declared in the <c>Collectionbase</c> class) removes any data from the 
		/// collection by calling its internal <c>ClearList</c> method. All members are then set to (their default) cleared value.
		/// When overriding this method the <c>ClearList</c> method in the <c>CollectionBase</c> class MUST be called.
		/// This turns on the event procedures for removed. Note that this method will NOT be called if this object 
		/// has been marked read only, either explicitely or implicitely through the entire Cube being read only.
		/// </summary>
		protected internal override void Clear()
		{
			//clear parent first
			base.Clear();

			//Clear the member variables
			m_IDModelRule = Guid.Empty;
			m_IDModelSQLList = Guid.Empty;
			m_Ordinal = 0;

		}
		#endregion protected methods

		#region internal methods
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// Override of the RefreshMember method. This populates the object with information from <c>DataRow</c>.
		/// </summary> 
		internal override void RefreshMember(DataRow dr)
		{
            // All four columns are required. There is no DBNull handling, so a NULL ordinal makes
            // Convert.ToInt32 throw. A parameter must always reference both its rule and its SQL
            // list.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDModelRule = DWConvertion.ToGuid(dr[MEMBER_IDMODELRULE].ToString());
            m_IDModelSQLList = DWConvertion.ToGuid(dr[MEMBER_IDMODELSQLLIST].ToString());
            m_Ordinal = Convert.ToInt32(dr[MEMBER_ORDINAL]);

		}

		/// <summary>
		/// Override of the UpdateMember method. This populates the update <c>DataRow</c> with information from this object.
		/// This method is called from within <c>CollectionBase.Update()</c> method to update the member information of the 
		/// object into the repository.
		/// </summary> 
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			//the arr object contains the values which will be initialized when creating a new DataRow for the DataTable
			//use the DataTable to get the ordinal value of each column
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDMODELRULE)] = m_IDModelRule;
			arr[dt.Columns.IndexOf(MEMBER_IDMODELSQLLIST)] = m_IDModelSQLList;
			// The ordinal fixes the position in which the SQL source receives this parameter.
			// Duplicate or changed values alter the order in which the filter values are bound.
			arr[dt.Columns.IndexOf(MEMBER_ORDINAL)] = m_Ordinal;

		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (!this.IsValid)
			{
			}
			else
			{
			}

		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (this.IsValid)
			{
				// Only new or checked-out parameters are written. Unchanged or invalid ones return
				// true without touching the repository.
				if (this.IsCheckedout | this.IsNew)
				{
					if (!Update(throwException))
					{
						return false;
					}
				}
			}
			return true;
		}

		#endregion internal methods

		#region public properties
		//===============================================================================
		//Public Properties
		//===============================================================================

		/// <summary>Gets the identification (the surrogate key) of this object</summary>
		public System.Guid ID
		{
			get { return m_ID; }
		}

		/// <summary>
		/// Gets the unique identifier of the object
		/// </summary>
		public ZalneZa.Common.ObjectId Oid
		{
			get
			{
				// The ObjectId is created lazily from the ID as it is on first access, and then
				// reused.
				_id = _id ?? new ZalneZa.Common.ObjectId(m_ID);
				return _id;
			}
		}

		/// <summary>
		/// Gets the history <c>ModelRuleParameterHistories</c> of this <c>ModelRuleParameter</c> object.
		/// </summary> 
		public Tree.ModelRuleParameterHistories History
		{
			get
			{
				Tree.ModelRuleParameterHistories colModelRuleParameterHistory = this.Root().Factory.CreateModelRuleParameterHistories(this.Root(), this);
				return colModelRuleParameterHistory;
			}
		}










		/// <summary>
		/// Gets the ID of the containing ModelRule object.
		/// </summary>
		public System.Guid ModelRuleID
		{
			get
			{
				return m_IDModelRule;
			}
			// This assigns the rule ID without CanChange or SetChanged, so an object changed this
			// way is not marked for update.
			internal set
			{
				m_IDModelRule = value;
			}
		}

		/// <summary>
		/// Gets the containing ModelRule object.
		/// </summary> 
		public Tree.ModelRule ModelRule
		{
			get
			{
				// An empty rule reference is treated as an error and throws
				// EmptyMemberPropertyException, where ModelSetStep returns null in the same case.
				// Callers can rely on a non-empty ID after loading.
				if ((m_IDModelRule != Guid.Empty))
				{
					ITreeBase aM = this.Root().Cache.GetObject(m_IDModelRule);
					if (aM is Tree.ModelRule)
					{
						return (Tree.ModelRule)aM;
					}
					else
					{
						Tree.ModelRules col = this.Root().Factory.CreateModelRules(null, this.IsReadOnly);
						col.Init(WC_PREFIX + "ID='" + m_IDModelRule.ToString().ToUpper() + "'");
						return col[m_IDModelRule];
					}
				}
				else
				{
					throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ModelRule");
				}
			}

			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					if ((value != null))
					{
						// Rules from another root are rejected with an exception, not silently
						// cleared. The ID and the changed flag stay untouched when this throws.
						if ((this.Root() == value.Root()))
						{
							m_IDModelRule = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						// A null rule is rejected because the parameter must always belong to a
						// rule. There is no way to clear the link through this setter.
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("ModelRule");
					}
					SetChanged();
				}
			}
		}







		/// <summary>
		/// Gets the ID of the contained SQLListDefinition object.
		/// </summary>
		public System.Guid ModelSQLListID
		{
			get
			{
				return m_IDModelSQLList;
			}
			internal set
			{
				m_IDModelSQLList = value;
			}
		}

		/// <summary>
		/// Gets and sets the contained SQLListDefinition object.
		/// </summary> 
		public Tree.ModelSQLList ModelSQLList
		{
			get
			{
				// On a cache miss, a one-row list collection is loaded with a filter on the
				// upper-case Guid text, and the list is returned by its ID.
				if ((m_IDModelSQLList != Guid.Empty))
				{
					ITreeBase aM = this.Root().Cache.GetObject(m_IDModelSQLList);
					if (aM is Tree.ModelSQLList)
					{
						return (Tree.ModelSQLList)aM;
					}
					else
					{
						Tree.ModelSQLLists col = this.Root().Factory.CreateModelSQLLists(null, this.IsReadOnly);
						col.Init(WC_PREFIX + "ID='" + m_IDModelSQLList.ToString().ToUpper() + "'");
						return col[m_IDModelSQLList];
					}
				}
				else
				{
					throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ModelSQLList");
				}
			}

			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					if ((value != null))
					{
						// The SQL list has to share this parameter's root. A mismatch or a null
						// value throws before anything changes.
						if ((this.Root() == value.Root()))
						{
							m_IDModelSQLList = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("ModelSQLList");
					}
					SetChanged();
				}
			}
		}



		/// <summary>
		///Gets and sets the ordinal for the ModelRuleParameter in the defined order.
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
					OnAccess();
				if (CanChange(true))
				{
					m_Ordinal = value;
					SetChanged();
				}
			}
		}



		#endregion public properties

	}
}
