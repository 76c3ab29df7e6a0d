namespace AlnoLix.Tree
{
	using System;
	using System.Data;
	using System.Data.SqlTypes;
	using System.Xml.Serialization;

	using ZalneZa.Common;
	using ZalneZa.Common.Application;
	using ZalneZa.Data;
	using AlnoLix.ServerAPI;
	using AlnoLix.ServerAPI.Data;
	using AlnoLix.ServerAPI.Security;
	using AlnoLix.Tree;
	using AlnoLix.Tools;

	/// <summary>
	/// Represents the class ModelDimensionStep
	/// </summary>
	public class  ModelDimensionStep : DataObjectBase
	{
        #region ** Constants **
		/// <summary>
		/// The constant holding the Name of this class
		/// </summary>
		internal const string CLASSNAME = "ModelDimensionStep";

		/// <summary>
		/// The constant holding the Name of this class
		/// </summary>
		/// <remarks>This constant is used the type of the object is needed, BUT AVOID relying on this (see RTTI in .NET)
		/// we still support it because it has always been there and in theory someone may rely on this</remarks>
		internal const string OBJECT_TYPE = "ModelDimensionStep";

		/// <summary>
		/// If object is true will this object be shared, that is, all users will have their own copy from the database
		/// but will share the data in the data view
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;

		// Name of members in underlying data source (not exactly but mostly the same as the name in data base)
		/// <summary>
		/// Property name for ModelDimensionStep.ID
		/// The name of this property in the uderlying data table
		///
		/// </summary>
		internal const string MEMBER_ID = "ID";
		/// <summary>
		/// Property name for ModelDimensionStep.IDModelDimension
		/// The name of this property in the uderlying data table
		///
		/// </summary>
		internal const string MEMBER_IDMODELDIMENSION = "IDModelDimension";
		/// <summary>
		/// Property name for ModelDimensionStep.Ordinal
		/// The name of this property in the uderlying data table
		///
		/// </summary>
		internal const string MEMBER_ORDINAL = "Ordinal";
		/// <summary>
		/// Property name for ModelDimensionStep.IDProjectCommand
		/// The name of this property in the uderlying data table
		/// References the object ProjectCommand
		/// </summary>
		internal const string MEMBER_IDPROJECTCOMMAND = "IDProjectCommand";
		/// <summary>
		/// Property name for ModelDimensionStep.MDXCube
		/// The name of this property in the uderlying data table
		///
		/// </summary>
		internal const string MEMBER_MDXCUBE = "MDXCube";
		/// <summary>
		/// Property name for ModelDimensionStep.MDXDimension
		/// The name of this property in the uderlying data table
		///
		/// </summary>
		internal const string MEMBER_MDXDIMENSION = "MDXDimension";
		/// <summary>
		/// Property name for ModelDimensionStep.MDXHierarchy
		/// The name of this property in the uderlying data table
		///
		/// </summary>
		internal const string MEMBER_MDXHIERARCHY = "MDXHierarchy";
		/// <summary>
		/// Property name for ModelDimensionStep.MDXProperty
		/// The name of this property in the uderlying data table
		///
		/// </summary>
		internal const string MEMBER_MDXPROPERTY = "MDXProperty";
		/// <summary>
		/// Property name for ModelDimensionStep.MDXElementSource
		/// The name of this property in the uderlying data table
		///
		/// </summary>
		internal const string MEMBER_MDXELEMENTSOURCE = "MDXElementSource";
        #endregion

		//Member variables - as specified in the UML model
		private Guid m_ID;
		private Guid m_IDModelDimension;
		private int m_Ordinal;
		private Guid m_IDProjectCommand;
		private string m_MDXCube;
		private string m_MDXDimension;
		private string m_MDXHierarchy;
		private string m_MDXProperty;

		#region ** Property names **
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}

		public static string Property_IDModelDimension
		{
			get { return MEMBER_IDMODELDIMENSION; }
		}

		public static string Property_Ordinal
		{
			get { return MEMBER_ORDINAL; }
		}

		public static string Property_IDProjectCommand
		{
			get { return MEMBER_IDPROJECTCOMMAND; }
		}

		public static string Property_MDXCube
		{
			get { return MEMBER_MDXCUBE; }
		}

		public static string Property_MDXDimension
		{
			get { return MEMBER_MDXDIMENSION; }
		}

		public static string Property_MDXHierarchy
		{
			get { return MEMBER_MDXHIERARCHY; }
		}

		public static string Property_MDXProperty
		{
			get { return MEMBER_MDXPROPERTY; }
		}

		public static string Property_MDXElementSource
		{
			get { return MEMBER_MDXELEMENTSOURCE; }
		}

		/// <summary>
		/// Lists the column names used to map this object to its data row, in the same set that
		/// RefreshMember and UpdateMember read and write.
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			System.Collections.Specialized.StringCollection members = new System.Collections.Specialized.StringCollection();
			members.Add(MEMBER_ID);
			members.Add(MEMBER_IDMODELDIMENSION);
			members.Add(MEMBER_ORDINAL);
			members.Add(MEMBER_IDPROJECTCOMMAND);
			members.Add(MEMBER_MDXCUBE);
			members.Add(MEMBER_MDXDIMENSION);
			members.Add(MEMBER_MDXHIERARCHY);
			members.Add(MEMBER_MDXPROPERTY);
			members.Add(MEMBER_MDXELEMENTSOURCE);
			return members;
		}
		#endregion

        #region ** Internal variables for properties that require special context **
		//These are object that use a data type that does not support null value
		private IntValue m_MDXElementSource = new IntValue(IntValue.DefaultValue, false);
		#endregion
		
		#region ** Constructor **
		protected internal ModelDimensionStep(DataCollectionBase<ModelDimensionStep> Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}
		#endregion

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
			return MEMBER_ID;
		}
		internal override bool IsSsoMember()
		{
			return ModelDimensionStep.OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		public override string IdentificationName()
		{
			// This type has no name, so it always returns an empty identification name.
			return "";
		}

		public override string ObjectType()
		{
			return ModelDimensionStep.OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			return ModelDimensionStep.OBJECT_TYPE;
		}

		protected override void RefreshCollections()
		{
			if(ID != Guid.Empty)
			{
			}
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		protected internal override void Clear()
		{
			base.Clear();
			m_IDModelDimension = Guid.Empty;
			m_Ordinal = 0;
			m_IDProjectCommand = Guid.Empty;
			m_MDXCube = null;
			m_MDXDimension = null;
			m_MDXHierarchy = null;
			m_MDXProperty = null;
			m_MDXElementSource.SetNull();
		}

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// Ordinal must not be DBNull, because Convert.ToInt32 throws on DBNull. A null
		/// IDProjectCommand maps to Guid.Empty, and Guid.Empty maps back to DBNull in UpdateMember.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDModelDimension = DWConvertion.ToGuid(dr[MEMBER_IDMODELDIMENSION].ToString());
			m_Ordinal = Convert.ToInt32(dr[MEMBER_ORDINAL]);
			if (! (dr[MEMBER_IDPROJECTCOMMAND] is DBNull))
				m_IDProjectCommand = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCOMMAND].ToString());
			else
				m_IDProjectCommand = Guid.Empty;

			if (! (dr[MEMBER_MDXCUBE] is DBNull))
				m_MDXCube = (string) dr[MEMBER_MDXCUBE];
			else
				m_MDXCube = null;
			if (! (dr[MEMBER_MDXDIMENSION] is DBNull))
				m_MDXDimension = (string) dr[MEMBER_MDXDIMENSION];
			else
				m_MDXDimension = null;
			if (! (dr[MEMBER_MDXHIERARCHY] is DBNull))
				m_MDXHierarchy = (string) dr[MEMBER_MDXHIERARCHY];
			else
				m_MDXHierarchy = null;
			if (! (dr[MEMBER_MDXPROPERTY] is DBNull))
				m_MDXProperty = (string) dr[MEMBER_MDXPROPERTY];
			else
				m_MDXProperty = null;
			if (! (dr[MEMBER_MDXELEMENTSOURCE] is DBNull))
				m_MDXElementSource.Value = Convert.ToInt32(dr[MEMBER_MDXELEMENTSOURCE]);
			else
				m_MDXElementSource.SetNull();
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDMODELDIMENSION)] = m_IDModelDimension;
			arr[dt.Columns.IndexOf(MEMBER_ORDINAL)] = m_Ordinal;
			// Guid.Empty is written as DBNull so an unset project command is stored as a database
			// null.
			if (m_IDProjectCommand == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = m_IDProjectCommand;
			// Null strings are stored as they are; whether the data layer turns them into DBNull
			// is left to that layer.
			arr[dt.Columns.IndexOf(MEMBER_MDXCUBE)] = m_MDXCube;
			arr[dt.Columns.IndexOf(MEMBER_MDXDIMENSION)] = m_MDXDimension;
			arr[dt.Columns.IndexOf(MEMBER_MDXHIERARCHY)] = m_MDXHierarchy;
			arr[dt.Columns.IndexOf(MEMBER_MDXPROPERTY)] = m_MDXProperty;
			if (m_MDXElementSource.Null)
				arr[dt.Columns.IndexOf(MEMBER_MDXELEMENTSOURCE)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_MDXELEMENTSOURCE)] = m_MDXElementSource.Value;
		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid)
			{
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		/// <summary>
		/// Only a valid object that is checked out or new is written. There are no child
		/// collections, so the recursive flag has no effect here.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if(IsValid)
			{
				if(IsCheckedout || IsNew)
					if (! Update(throwException))
						return false;
			}

			return true;

		}
        #region ** Class Members **
		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		private ObjectId _id;
		public ObjectId Oid
		{
			// Created lazily from m_ID on first use and cached, so a later change of ID is not
			// reflected.
			get { return _id ?? (_id = new ObjectId(m_ID)); }
		}

		public ModelDimensionStepHistories History
		{
			get
			{
				// Each read builds a new history collection through the factory; nothing is
				// cached.
				ModelDimensionStepHistories history = Root().Factory.CreateModelDimensionStepHistories(this.Root(), this);
				return history;
			}
		}


		/// <summary>
		/// Read Write Property: Access to the source data for the property IDModelDimension.
		/// The name of this property in the uderlying data table
		///
		/// </summary>
		public Guid IDModelDimension
		{
			get
			{ 
				OnAccess();
				return m_IDModelDimension;
			}
			set
			{ 
				// Setters refresh the object first only when the root allows it; otherwise a stale
				// value may be overwritten.
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange())
				{
					m_IDModelDimension = value;
					// Setting the dimension id also moves this step into the new dimension's
					// ModelDimensionSteps collection when its parent differs. The change is
					// skipped if the dimension cannot be resolved.
					if (ModelDimension != null)
                    {
                        if (!Parent.Equals(ModelDimension.ModelDimensionSteps))
                        {
                            ApplicationContext.Log.Debug(GetType(), 101, "ModelDimensionStep {0} is changing Parent to {1}", Identification(), ModelDimension.Identification());
                            Parent = ModelDimension.ModelDimensionSteps;
                        }
                    }
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Handles the read of navigation property ModelDimension.
		///
		/// </summary>
		public ModelDimension ModelDimension
		{
			get
			{
				//Implements the 1 to many relationship
				if (m_IDModelDimension != Guid.Empty)
				{
					// Looks in the root cache first; on a miss it loads only the row with that ID
					// via a where clause. The Guid is upper-cased for the text comparison.
					ITreeBase item = Root().Cache.GetObject(m_IDModelDimension);
					if (item is ModelDimension)
					{
						return (ModelDimension) item;
					}
					else
					{
						ModelDimensions objs;
						objs = Root().Factory.CreateModelDimensions(null, IsReadOnly);
						objs.Init(WC_PREFIX + "ID=" + "'" + m_IDModelDimension.ToString().ToUpper() + "'");
						// The id indexer is used for the lookup, so a missing row yields whatever
						// that indexer returns.
						return objs[m_IDModelDimension];
					}
				}
				else
					return null;
			}
		}

		/// <summary>
		/// Read Write Property: Access to the source data for the property Ordinal.
		/// The name of this property in the uderlying data table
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
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange())
				{
					m_Ordinal = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Handles read access to the property ProjectCommandID
		/// The name of this property in the uderlying data table
		/// This property references the object ProjectCommand
		/// </summary>
		public Guid ProjectCommandID
		{
			get
			{
				// Unlike the other getters, this reads the raw id without OnAccess, so it may be
				// stale if the object is not loaded.
				return m_IDProjectCommand;
			}
			internal set
			{
				m_IDProjectCommand = value;
			}
		}

		/// <summary>
		/// Read Write Property: Access to the source data for the property .
		/// This property references the object ProjectCommand
		/// </summary>
		public ProjectCommand ProjectCommand
		{
			get
			{ 
				OnAccess();
				//Implements the many to one relationship
				if (m_IDProjectCommand != Guid.Empty)
				{
					ITreeBase item = Root().Cache.GetObject(m_IDProjectCommand);
					if (item is ProjectCommand)
					{
						return (ProjectCommand) item;
					}
					else
					{
						ProjectCommands objs;
						objs = Root().Factory.CreateProjectCommands(null, IsReadOnly);
						objs.Init(WC_PREFIX + "ID=" + "'" + m_IDProjectCommand.ToString().ToUpper() + "'");
						return objs[m_IDProjectCommand];
					}
				}
				else
					return null;
			}
			set
			{ 
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange())
				{
					if (value != null)
					{
						// An object from a different root is not linked, and the reference is
						// cleared to Guid.Empty instead.
						if (this.Root() == value.Root())
							m_IDProjectCommand = value.Identification();
						else
							m_IDProjectCommand = Guid.Empty;
					}
					else
						m_IDProjectCommand = Guid.Empty;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Read Write Property: Access to the source data for the property MDXCube.
		/// The name of this property in the uderlying data table
		///
		/// </summary>
		public string MDXCube
		{
			get
			{ 
				OnAccess();
				return m_MDXCube;
			}
			set
			{ 
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange())
				{
					m_MDXCube = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Read Write Property: Access to the source data for the property MDXDimension.
		/// The name of this property in the uderlying data table
		///
		/// </summary>
		public string MDXDimension
		{
			get
			{ 
				OnAccess();
				return m_MDXDimension;
			}
			set
			{ 
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange())
				{
					m_MDXDimension = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Read Write Property: Access to the source data for the property MDXHierarchy.
		/// The name of this property in the uderlying data table
		///
		/// </summary>
		public string MDXHierarchy
		{
			get
			{ 
				OnAccess();
				return m_MDXHierarchy;
			}
			set
			{ 
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange())
				{
					m_MDXHierarchy = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Read Write Property: Access to the source data for the property MDXProperty.
		/// The name of this property in the uderlying data table
		///
		/// </summary>
		public string MDXProperty
		{
			get
			{ 
				OnAccess();
				return m_MDXProperty;
			}
			set
			{ 
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange())
				{
					m_MDXProperty = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Read Write Property: Access to the source data for the property MDXElementSource.
		/// The name of this property in the uderlying data table
		///
		/// </summary>
		public IntValue MDXElementSource
		{
			get
			{ 
				OnAccess();
				return m_MDXElementSource;
			}
			set
			{ 
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange())
				{
					// This replaces the IntValue instance itself, so the caller's object is kept
					// by reference.
					m_MDXElementSource = value;
					SetChanged();
				}
			}
		}
        #endregion
	}
}
