using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.ServerAPI;
using AlnoLix.ServerConnect;
using AlnoLix.Tools;



namespace AlnoLix.Tree
{
	
	/// <summary>
	/// This object represents the properties and methods of a ModelStoredProcedureParameter.
	/// </summary>
	public class ModelStoredProcedureParameter:DataObjectBase
	{
		
		internal const string CLASSNAME = "ModelStoredProcedureParameter";
		internal const string OBJECT_TYPE = "ModelStoredProcedureParameter";
		internal const bool OBJECTGROUP_SSO = false;
		
		
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDDATATYPE = "IDDataType";
		internal const string MEMBER_IDMODELSTOREDPROCEDURE = "IDModelStoredProcedure";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_ORDINAL = "Ordinal";
		internal const string MEMBER_DIRECTION = "Direction";
		internal const string MEMBER_DEFAULTVALUE = "DefaultValue";
		
		
		private System.Guid m_ID;
		private System.Guid m_IDDataType;
		private System.Guid m_IDModelStoredProcedure;
		private string m_Name = System.String.Empty;
		private string m_Description;
		private int m_Ordinal;
		private int m_Direction;
		private string m_DefaultValue = System.String.Empty;
		
		public static string Property_ID
		{
			get
			{
				return ModelStoredProcedureParameter.MEMBER_ID;
			}
		}
		
		public static string Property_IDDataType
		{
			get
			{
				return ModelStoredProcedureParameter.MEMBER_IDDATATYPE;
			}
		}
		
		public static string Property_IDModelStoredProcedure
		{
			get
			{
				return ModelStoredProcedureParameter.MEMBER_IDMODELSTOREDPROCEDURE;
			}
		}
		
		public static string Property_Name
		{
			get
			{
				return ModelStoredProcedureParameter.MEMBER_NAME;
			}
		}
		
		public static string Property_Description
		{
			get
			{
				return ModelStoredProcedureParameter.MEMBER_DESCRIPTION;
			}
		}
		
		public static string Property_Ordinal
		{
			get
			{
				return ModelStoredProcedureParameter.MEMBER_ORDINAL;
			}
		}
		
		public static string Property_Direction
		{
			get
			{
				return ModelStoredProcedureParameter.MEMBER_DIRECTION;
			}
		}
		
		public static string Property_DefaultValue
		{
			get
			{
				return ModelStoredProcedureParameter.MEMBER_DEFAULTVALUE;
			}
		}
		
		
		/// <summary>
		/// Lists every persisted column name, one per field read in RefreshMember and written in
		/// UpdateMember; a new field needs its name added here as well as in both of those methods.
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			return new StringCollection{
				ModelStoredProcedureParameter.MEMBER_ID,
				ModelStoredProcedureParameter.MEMBER_IDDATATYPE,
				ModelStoredProcedureParameter.MEMBER_IDMODELSTOREDPROCEDURE,
				ModelStoredProcedureParameter.MEMBER_NAME,
				ModelStoredProcedureParameter.MEMBER_DESCRIPTION,
				ModelStoredProcedureParameter.MEMBER_ORDINAL,
				ModelStoredProcedureParameter.MEMBER_DIRECTION,
				ModelStoredProcedureParameter.MEMBER_DEFAULTVALUE,
			};
		}
		
		
		protected internal ModelStoredProcedureParameter(DataCollectionBase Parent, bool ReadOnly): base(Parent, ReadOnly)
		{
		}
		/// <summary>
		/// this identification is object unique, actually the object ID is this
		/// identification, do not use this function, use ID property to get identification
		/// </summary>
		public override Guid Identification()
		{
			return m_ID;
		}
		
		/// <summary>
		/// Sets the key without calling CanChange or SetChanged, so the new ID is not itself
		/// recorded as a pending change.
		/// </summary>
		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}
		
		internal override string IdentificationColumn()
		{
			return ModelStoredProcedureParameter.MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return ModelStoredProcedureParameter.OBJECTGROUP_SSO;
		}
		
		internal override bool MultipleParentType()
		{
			return true;
		}


		/// <summary>
		/// return object identification name
		/// </summary>
		public override string IdentificationName()
		{
			
			OnAccess();
			return m_Name;
			
		}
		
		/// <summary>
		/// return object type
		/// </summary>
		public override string ObjectType()
		{
			return ModelStoredProcedureParameter.OBJECT_TYPE;
		}
		
		/// <summary>
		/// return object type
		/// </summary>
		public static string ObjectName()
		{
			return ModelStoredProcedureParameter.OBJECT_TYPE;
		}
		
		/// <summary>
		/// refresh collcctions
		/// </summary>
		protected override void RefreshCollections()
		{
		}
		/// <summary>
		/// make name unique if duplicated
		/// </summary>
		protected override bool MakeNameUnique()
		{
			return false;
		}
		/// <summary>
		/// m_ID is left untouched so the object keeps its identity after its other fields are reset
		/// to their initializer values.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			
			m_IDDataType = Guid.Empty;
			m_IDModelStoredProcedure = Guid.Empty;
			m_Name = System.String.Empty;
			m_Description = null;
			m_Ordinal = 0;
			m_Direction = 0;
			m_DefaultValue = System.String.Empty;
		}
		
		
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		
		/// <summary>
		/// Name is cast straight to string, so a DBNull Name throws InvalidCastException;
		/// Description and DefaultValue are allowed to be null.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[ModelStoredProcedureParameter.MEMBER_ID].ToString());
			m_IDDataType = DWConvertion.ToGuid(dr[ModelStoredProcedureParameter.MEMBER_IDDATATYPE].ToString());
			m_IDModelStoredProcedure = DWConvertion.ToGuid(dr[ModelStoredProcedureParameter.MEMBER_IDMODELSTOREDPROCEDURE].ToString());
			m_Name = ((string)(dr[ModelStoredProcedureParameter.MEMBER_NAME]));
			
			if (!(dr[ModelStoredProcedureParameter.MEMBER_DESCRIPTION] is System.DBNull))
			{
				m_Description = ((string)(dr[ModelStoredProcedureParameter.MEMBER_DESCRIPTION]));
			}
			else
			{
				m_Description = null;
			}
			
			// Convert.ToInt32 throws on DBNull, so Ordinal and Direction columns must always hold
			// a value.
			m_Ordinal = System.Convert.ToInt32(dr[ModelStoredProcedureParameter.MEMBER_ORDINAL]);
			m_Direction = System.Convert.ToInt32(dr[ModelStoredProcedureParameter.MEMBER_DIRECTION]);
			if (!(dr[ModelStoredProcedureParameter.MEMBER_DEFAULTVALUE] is System.DBNull))
			{
				m_DefaultValue = ((string)(dr[ModelStoredProcedureParameter.MEMBER_DEFAULTVALUE]));
			}
			else
			{
				m_DefaultValue = null;
			}
		}
		
		/// <summary>
		/// Each value is placed by looking up its column index, so the order of columns in the
		/// table does not matter, but every column name must exist in it.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			
			arr[dt.Columns.IndexOf(ModelStoredProcedureParameter.MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(ModelStoredProcedureParameter.MEMBER_IDDATATYPE)] = m_IDDataType;
			arr[dt.Columns.IndexOf(ModelStoredProcedureParameter.MEMBER_IDMODELSTOREDPROCEDURE)] = m_IDModelStoredProcedure;
			arr[dt.Columns.IndexOf(ModelStoredProcedureParameter.MEMBER_NAME)] = m_Name;
			// A null description is written as a plain null reference, not as DBNull.
			arr[dt.Columns.IndexOf(ModelStoredProcedureParameter.MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(ModelStoredProcedureParameter.MEMBER_ORDINAL)] = m_Ordinal;
			arr[dt.Columns.IndexOf(ModelStoredProcedureParameter.MEMBER_DIRECTION)] = m_Direction;
			arr[dt.Columns.IndexOf(ModelStoredProcedureParameter.MEMBER_DEFAULTVALUE)] = m_DefaultValue;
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
		/// update with child if exists
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (! this.Update(throwException))
					{
						return false;
					}
				}
			}
			return true;
		}
		/// <summary>
		/// This member points to the ID of the identification of this object.
		/// The identification of this object is ModelStoredProcedureParameter identification.
		/// </summary>
		public Guid ID
		{
			get
			{
				
				return m_ID;
			}
		}
		
		/// <summary>
		/// This member points to the parent of this object.
		/// The parent of this object is ModelStoredProcedureParameters identification.
		/// </summary>
		public ModelStoredProcedureParameters Parent
		{
			get
			{
				
				OnAccess();
				return (ModelStoredProcedureParameters) m_Parent;
			}
		}
		
		/// <summary>
		/// this property returns back a collection of object ModelStoredProcedureParameterHistory, 
		/// which contains the histories of ModelStoredProcedureParameter object
		/// operation(s), such as update.
		/// </summary>
		/// <remarks>
		/// this collection provide the whole historical view of this object.
		/// </remarks>
		public ModelStoredProcedureParameterHistories History
		{
			get
			{
				
				// Builds a new history collection on every read, so callers that use it more than
				// once should keep the returned instance.
				ModelStoredProcedureParameterHistories History = this.Root().Factory.CreateModelStoredProcedureParameterHistories(this.Root(), this);
				return History;
			}
		}
		
		/// <summary>
		/// Returns the identification of the object which this object point
		/// </summary>
		public Guid DataTypeID
		{
			get
			{
				return m_IDDataType;
			}
			internal set
			{
				m_IDDataType = value;
			}
		}
		
		/// <summary>
		/// Returns DatabaseProviderDataType object, which is the object that this object point
		/// </summary>
		/// <exception cref="AlnoLix.Tree.EmptyMemberPropertyException">
		/// This field is mandatory. The exception will be thrown if DatabaseProviderDataType is empty.
		/// </exception>
		public DatabaseProviderDataType DataType
		{
			get
			{
				
				OnAccess();
				// Looks in the root cache first and falls back to loading a single row filtered by
				// the upper-case ID when the cached object is missing or of a different type.
				if (m_IDDataType != Guid.Empty)
				{
					ITreeBase obj = this.Root().Cache.GetObject(m_IDDataType);
					if (obj is DatabaseProviderDataType)
					{
						return (DatabaseProviderDataType) obj;
					}
					else
					{
						DatabaseProviderDataTypes DatabaseProviderDataTypes1 = this.Root().Factory.CreateDatabaseProviderDataTypes(null, IsReadOnly);
						DatabaseProviderDataTypes1.Init(WC_PREFIX + "ID=\'" + m_IDDataType.ToString().ToUpper() + "\'");
						return DatabaseProviderDataTypes1[m_IDDataType];
					}
				}
				else
				{
					// The data type is mandatory, so an empty ID throws instead of returning null.
					throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "DataType");
				}
			}
			set
			{
			    // CanChange(true) decides if the edit is allowed; when it refuses, the value is
			    // dropped and SetChanged is not called.
			    if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					if ((value != null))
					{
						// Only objects from the same root may be linked, because the link is
						// stored as a bare ID that is resolved against this root's cache.
						if ((this.Root() == value.Root()))
						{
							m_IDDataType = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("DataType");
					}
					// Reached only after a valid value has been stored, since both failure paths
					// throw first.
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// This member points to the ID of the identification of this object.
		/// The identification of this object is ModelStoredProcedure identification.
		/// </summary>
		public Guid IDModelStoredProcedure
		{
			get
			{
				
				OnAccess();
				return m_IDModelStoredProcedure;
			}
			set
			{
			    if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					// The raw ID is stored with no check that a matching stored procedure exists
					// or that the ID is not empty.
					m_IDModelStoredProcedure = value;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// Returns ModelStoredProcedure object, which is the object that this object point
		/// </summary>
		public ModelStoredProcedure ModelStoredProcedure
		{
			// Unlike DataType, this getter returns null rather than throwing when no ID is set.
			get
			{
				
				OnAccess();
				if (m_IDModelStoredProcedure != Guid.Empty)
				{
					ITreeBase obj = this.Root().Cache.GetObject(m_IDModelStoredProcedure);
					if (obj is ModelStoredProcedure)
					{
						return (ModelStoredProcedure) obj;
					}
					else
					{
						ModelStoredProcedures ModelStoredProcedures1 = this.Root().Factory.CreateModelStoredProcedures(null, IsReadOnly);
						ModelStoredProcedures1.Init(WC_PREFIX + "ID=\'" + m_IDModelStoredProcedure.ToString().ToUpper() + "\'");
						return ModelStoredProcedures1[m_IDModelStoredProcedure];
					}
				}
				else
				{
					return null;
				}
			}
		}
		
		/// <summary>
		/// This member represents the name of this object.
		/// </summary>
		
		public string Name
		{
			get
			{
				
				OnAccess();
				return m_Name;
			}
			set
			{
			    if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// This member represents the description of this object.
		/// </summary>
		
		public string Description
		{
			get
			{
				
				OnAccess();
				return m_Description;
			}
			set
			{
			    if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// This member represents the ordinal this object.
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
			    if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_Ordinal = value;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// This member represents the direction this object.
		/// </summary>
		
		public int Direction
		{
			get
			{
				
				OnAccess();
				return m_Direction;
			}
			set
			{
			    if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_Direction = value;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// This member represents the default value this object.
		/// </summary>
		
		public string DefaultValue
		{
			get
			{
				
				OnAccess();
				return m_DefaultValue;
			}
			set
			{
			    if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_DefaultValue = value;
					SetChanged();
				}
			}
		}
	}
}
