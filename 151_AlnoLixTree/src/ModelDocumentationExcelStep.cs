/*
 * Represents one step of a model's Excel documentation as a persisted object whose fields mirror
 * the columns named by its constants. RefreshMember copies a data row into the fields, turning
 * database nulls into null strings, a null GroupLevel or an empty project command id. UpdateMember
 * writes the fields back into a row array, placing each one by column position. Public getters
 * call OnAccess before returning a field, and setters pass through CanChange and then mark the
 * object with SetChanged. The owning Excel document and the project command are held only as ids
 * and are resolved through the root's cache or, failing that, a filtered database load.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Summary description for ModelDocumentationExcelStep.
	/// </summary>
	public class ModelDocumentationExcelStep : DataObjectBase
	{
		#region Constants
		
		internal const string CLASSNAME = "ModelDocumentationExcelStep";
		internal const string OBJECT_TYPE = "ModelDocumentationExcelStep";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDMODELDOCUMENTATIONEXCEL = "IDModelDocumentationExcel";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_RANGE = "Range";
		internal const string MEMBER_GROUPLEVEL = "GroupLevel";
		internal const string MEMBER_PAGEBREAKLEVEL = "PageBreakLevel";
		internal const string MEMBER_HASHEADER = "HasHeader";
		internal const string MEMBER_CONVERTTOVALUE = "ConvertToValue";
		internal const string MEMBER_IDPROJECTCOMMAND = "IDProjectCommand";

		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}

		public static string Property_IDModelDocumentationExcel
		{
			get { return MEMBER_IDMODELDOCUMENTATIONEXCEL; }
		}

		public static string Property_Name
		{
			get { return MEMBER_NAME; }
		}

		public static string Property_Description
		{
			get { return MEMBER_DESCRIPTION; }
		}

		public static string Property_Range
		{
			get { return MEMBER_RANGE; }
		}

		public static string Property_GroupLevel
		{
			get { return MEMBER_GROUPLEVEL; }
		}

		public static string Property_PageBreakLevel
		{
			get { return MEMBER_PAGEBREAKLEVEL; }
		}

		public static string Property_HasHeader
		{
			get { return MEMBER_HASHEADER; }
		}

		public static string Property_ConvertToValue
		{
			get { return MEMBER_CONVERTTOVALUE; }
		}

		public static string Property_IDProjectCommand
		{
			get { return MEMBER_IDPROJECTCOMMAND; }
		}

		/// <summary>
		/// Lists the ten column names this object maps; RefreshMember and UpdateMember read and
		/// write the same names.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection() { 
				MEMBER_ID ,
				MEMBER_IDMODELDOCUMENTATIONEXCEL ,
				MEMBER_NAME ,
				MEMBER_DESCRIPTION ,
				MEMBER_RANGE ,
				MEMBER_GROUPLEVEL ,
				MEMBER_PAGEBREAKLEVEL ,
				MEMBER_HASHEADER ,
				MEMBER_CONVERTTOVALUE ,
				MEMBER_IDPROJECTCOMMAND};
		}

		#endregion

		#region Members and Properties

		/// <summary>
		/// ID has no setter; it changes only through Identification(Guid) or RefreshMember.
		/// </summary>
		private Guid m_ID;
		/// <summary>
		/// Identification
		/// </summary>
		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		private Guid m_IDModelDocumentationExcel;
		private string m_Name = string.Empty;
		private string m_Description;
		private string m_Range;
		private IntValue m_GroupLevel = new IntValue(IntValue.DefaultValue, false);
		private string m_PageBreakLevel;
		private bool m_HasHeader;
		private bool m_ConvertToValue;
		private Guid m_IDProjectCommand;

		#endregion

		#region Constructor

		protected internal ModelDocumentationExcelStep(DataCollectionBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

		#endregion
		#region Core Properties Implementation

		public override Guid Identification()
		{
			return m_ID;
		}

		/// <summary>
		/// Sets the identity directly, without CanChange or SetChanged.
		/// </summary>
		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}

		internal override string IdentificationColumn()
		{
			return ModelDocumentationExcelStep.MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return false;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// OnAccess runs before the name is read, as in the member getters below.
		/// </summary>
		public override string IdentificationName()
		{
			this.OnAccess();
			return m_Name;
		}

		public override string ObjectType()
		{
			return ModelDocumentationExcelStep.OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			return ModelDocumentationExcelStep.OBJECT_TYPE;
		}

		#endregion
		#region Abstract Class Implementation

		protected override void RefreshCollections()
		{
			if (this.ID != Guid.Empty)
			{
			}
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// Resets every mapped field except m_ID to its empty form, so the identity survives a
		/// clear. base.Clear runs first.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDModelDocumentationExcel = Guid.Empty;
			m_Name = string.Empty;
			m_Description = null;
			m_Range = null;
			m_GroupLevel.SetNull();
			m_PageBreakLevel = null;
			m_HasHeader = false;
			m_ConvertToValue = false;
			m_IDProjectCommand = Guid.Empty;
		}

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// Name is cast without a DBNull check, so a null Name column throws InvalidCastException
		/// here. The other optional columns map DBNull to null, SetNull or Guid.Empty.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			
			m_ID = DWConvertion.ToGuid(dr[ModelDocumentationExcelStep.MEMBER_ID].ToString());
			m_IDModelDocumentationExcel = DWConvertion.ToGuid(dr[ModelDocumentationExcelStep.MEMBER_IDMODELDOCUMENTATIONEXCEL].ToString());
			m_Name = (string)dr[ModelDocumentationExcelStep.MEMBER_NAME];
			if (!(dr[ModelDocumentationExcelStep.MEMBER_DESCRIPTION] is System.DBNull))
			{
				m_Description = (string)dr[ModelDocumentationExcelStep.MEMBER_DESCRIPTION];
			}
			else
			{
				m_Description = null;
			}
			if (!(dr[ModelDocumentationExcelStep.MEMBER_RANGE] is System.DBNull))
			{
				m_Range = (string)dr[ModelDocumentationExcelStep.MEMBER_RANGE];
			}
			else
			{
				m_Range = null;
			}
			if (!(dr[ModelDocumentationExcelStep.MEMBER_GROUPLEVEL] is System.DBNull))
			{
				// Convert.ToInt32 accepts any numeric column type; for example, a stored short 2
				// becomes the int 2.
				m_GroupLevel.Value = System.Convert.ToInt32(dr[ModelDocumentationExcelStep.MEMBER_GROUPLEVEL]);
			}
			else
			{
				m_GroupLevel.SetNull();
			}
			if (!(dr[ModelDocumentationExcelStep.MEMBER_PAGEBREAKLEVEL] is System.DBNull))
			{
				m_PageBreakLevel = (string)dr[ModelDocumentationExcelStep.MEMBER_PAGEBREAKLEVEL];
			}
			else
			{
				m_PageBreakLevel = null;
			}
			// Both flags are read without a DBNull check and go through DWConvertion.ToBoolean.
			m_HasHeader = DWConvertion.ToBoolean(dr[ModelDocumentationExcelStep.MEMBER_HASHEADER]);
			m_ConvertToValue = DWConvertion.ToBoolean(dr[ModelDocumentationExcelStep.MEMBER_CONVERTTOVALUE]);
			if (!(dr[ModelDocumentationExcelStep.MEMBER_IDPROJECTCOMMAND] is System.DBNull))
			{
				m_IDProjectCommand = DWConvertion.ToGuid(dr[ModelDocumentationExcelStep.MEMBER_IDPROJECTCOMMAND].ToString());
			}
			else
			{
				m_IDProjectCommand = Guid.Empty;
			}
		}

		/// <summary>
		/// Each value goes to the slot whose index matches its column name in dt, so arr must have
		/// one slot per column. IndexOf returns -1 for a missing column, and writing arr[-1]
		/// throws.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(ModelDocumentationExcelStep.MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(ModelDocumentationExcelStep.MEMBER_IDMODELDOCUMENTATIONEXCEL)] = m_IDModelDocumentationExcel;
			arr[dt.Columns.IndexOf(ModelDocumentationExcelStep.MEMBER_NAME)] = m_Name;
			// Description, Range and PageBreakLevel are written as they are, so a null field goes
			// into the array as null rather than DBNull.
			arr[dt.Columns.IndexOf(ModelDocumentationExcelStep.MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(ModelDocumentationExcelStep.MEMBER_RANGE)] = m_Range;
			// A null GroupLevel and an empty project command id are both stored as DBNull,
			// mirroring how RefreshMember reads them.
			if (m_GroupLevel.Null)
			{
				arr[dt.Columns.IndexOf(ModelDocumentationExcelStep.MEMBER_GROUPLEVEL)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(ModelDocumentationExcelStep.MEMBER_GROUPLEVEL)] = m_GroupLevel.Value;
			}
			arr[dt.Columns.IndexOf(ModelDocumentationExcelStep.MEMBER_PAGEBREAKLEVEL)] = m_PageBreakLevel;
			arr[dt.Columns.IndexOf(ModelDocumentationExcelStep.MEMBER_HASHEADER)] = m_HasHeader;
			arr[dt.Columns.IndexOf(ModelDocumentationExcelStep.MEMBER_CONVERTTOVALUE)] = m_ConvertToValue;
			if (m_IDProjectCommand == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(ModelDocumentationExcelStep.MEMBER_IDPROJECTCOMMAND)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(ModelDocumentationExcelStep.MEMBER_IDPROJECTCOMMAND)] = m_IDProjectCommand;
			}
		}

		protected override void UpdateMemberFinished()
		{
		}

		/// <param name="refresh">when true will rehreah, false will only load</param>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (this.IsValid)
			{
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		/// <summary>
		/// Saves only an object that is valid and either checked out or new. An invalid object, or
		/// one that is neither checked out nor new, returns true without saving. False comes back
		/// only when Update itself fails.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			//Validate object
			if (this.IsValid)
			{
				//is this object checked out or new?
				if ((this.IsCheckedout == true) || (this.IsNew == true))
				{
					//update itsel
					if (this.Update(throwException) == false)
					{
						return false;
					}
				}
			}
			return true;
		}

		#endregion
		#region Myclass Properties

		/// <summary>
		/// Casts the base parent collection, so a parent of another collection type raises
		/// InvalidCastException.
		/// </summary>
		public ModelDocumentationExcelSteps Parent
		{
			get 
			{ 
				this.OnAccess(); 
				return (ModelDocumentationExcelSteps)m_Parent; 
			}
		}

		/// <summary>
		/// Builds a new history collection through the factory on every read; nothing is cached
		/// here.
		/// </summary>
		public ModelDocumentationExcelStepHistories History
		{
			get 
			{
				//Create
				ModelDocumentationExcelStepHistories o = 
					this.Root().Factory.CreateModelDocumentationExcelStepHistories(this.Root(), this);
				return o;
			}
		}

		public Guid IDModelDocumentationExcel
		{
			get 
			{ 
				this.OnAccess(); 
				return m_IDModelDocumentationExcel; }
			set 
			{ 
				// OnAccess runs in a setter only when the root allows it. CanChange(true) then
				// decides whether the value is stored and SetChanged is raised, so a refused
				// change leaves the field as it was. The setters below follow the same pattern.
				if (this.Root().AllowSetterToRefreshMember == true)
				{
					this.OnAccess(); 
				} 
				if (CanChange(true)) 
				{ 
					m_IDModelDocumentationExcel = value; 
					SetChanged(); 
				} 
			}
		}

		/// <summary>
		/// Returns the cached object when the cache holds one of the right type. Otherwise it loads
		/// it from the database by ID. Guid.Empty yields null. This getter calls OnAccess first.
		/// </summary>
		public ModelDocumentationExcel ModelDocumentationExcel
		{
			get
			{
				this.OnAccess();
				if (m_IDModelDocumentationExcel != Guid.Empty)
				{
					ITreeBase o = this.Root().Cache.GetObject(m_IDModelDocumentationExcel);
					if (o is ModelDocumentationExcel)
					{
						return (ModelDocumentationExcel)o;
					}
					//Not Found, Initialize it from database
					ModelDocumentationExcels objs = this.Root().Factory.CreateModelDocumentationExcels(null, this.IsReadOnly);
					objs.Init(WC_PREFIX + "ID='" + m_IDModelDocumentationExcel.ToString().ToUpper() + "'");
					//Search the id
					return objs[m_IDModelDocumentationExcel];
				}
				else
				{
					return null;
				}
				
			}
		}


		public string Name
		{
			get 
			{ 
				this.OnAccess(); 
				return m_Name; }
			set 
			{ 
				if (this.Root().AllowSetterToRefreshMember == true)
				{
					this.OnAccess(); 
				} 
				if (CanChange(true)) 
				{ 
					m_Name = value; 
					SetChanged(); 
				} 
			}
		}

		public string Description
		{
			get 
			{ 
				this.OnAccess(); 
				return m_Description; }
			set 
			{ 
				if (this.Root().AllowSetterToRefreshMember == true)
				{
					this.OnAccess(); 
				} 
				if (CanChange(true)) 
				{ 
					m_Description = value; 
					SetChanged(); 
				} 
			}
		}

		public string Range
		{
			get 
			{ 
				this.OnAccess(); 
				return m_Range; }
			set 
			{ 
				if (this.Root().AllowSetterToRefreshMember == true)
				{
					this.OnAccess(); 
				} 
				if (CanChange(true)) 
				{ 
					m_Range = value; 
					SetChanged(); 
				} 
			}
		}

		public IntValue GroupLevel
		{
			get 
			{ 
				this.OnAccess(); 
				return m_GroupLevel; }
			set 
			{ 
				if (this.Root().AllowSetterToRefreshMember == true)
				{
					this.OnAccess(); 
				} 
				if (CanChange(true)) 
				{ 
					m_GroupLevel = value; 
					SetChanged(); 
				} 
			}
		}

		public string PageBreakLevel
		{
			get 
			{ 
				this.OnAccess(); 
				return m_PageBreakLevel; }
			set 
			{ 
				if (this.Root().AllowSetterToRefreshMember == true)
				{
					this.OnAccess(); 
				} 
				if (CanChange(true)) 
				{ 
					m_PageBreakLevel = value; 
					SetChanged(); 
				} 
			}
		}

		public bool HasHeader
		{
			get 
			{ 
				this.OnAccess(); 
				return m_HasHeader; }
			set 
			{ 
				if (this.Root().AllowSetterToRefreshMember == true)
				{
					this.OnAccess(); 
				} 
				if (CanChange(true)) 
				{ 
					m_HasHeader = value; 
					SetChanged(); 
				} 
			}
		}

		public bool ConvertToValue
		{
			get 
			{ 
				this.OnAccess(); 
				return m_ConvertToValue; }
			set 
			{ 
				if (this.Root().AllowSetterToRefreshMember == true)
				{
					this.OnAccess(); 
				} 
				if (CanChange(true)) 
				{ 
					m_ConvertToValue = value; 
					SetChanged(); 
				} 
			}
		}

		/// <summary>
		/// Reads and writes the raw id with no OnAccess, CanChange or SetChanged, unlike the
		/// ProjectCommand property.
		/// </summary>
		public Guid ProjectCommandID
		{
			get
			{
				return m_IDProjectCommand;
			}
			internal set
			{
				m_IDProjectCommand = value;
			}
		}

		/// <summary>
		/// Resolves the id the same way as ModelDocumentationExcel. A cache hit of the right type
		/// is returned first. Otherwise a ProjectCommands collection is loaded with an ID filter
		/// built from the upper-cased GUID text and then indexed by the id. An empty id returns
		/// null.
		/// </summary>
		public ProjectCommand ProjectCommand
		{
			get
			{
				this.OnAccess();
				if (m_IDProjectCommand != Guid.Empty)
				{
					ITreeBase o = this.Root().Cache.GetObject(m_IDProjectCommand);
					if (o is ProjectCommand)
					{
						return (ProjectCommand)o;
					}
					//Not Found, Initialize it from database
					ProjectCommands objs = this.Root().Factory.CreateProjectCommands(null, this.IsReadOnly);
					objs.Init(WC_PREFIX + "ID='" + m_IDProjectCommand.ToString().ToUpper() + "'");
					//Search the id
					return objs[m_IDProjectCommand];
				}
				else
				{
					return null;
				}
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember == true)
				{
					this.OnAccess();
				}
				if (CanChange(true))
				{
					// A command from a different root, or a null value, clears the link to
					// Guid.Empty. SetChanged runs in all three cases.
					if (value != null) 
					{
						// check root is same object
						if (this.Root() == value.Root()) 
						{ 
							m_IDProjectCommand = value.Identification(); 
						} 
						else 
						{ 
							// object source is different, do not bind
							m_IDProjectCommand = Guid.Empty; 
						}
					} 
					else 
					{ 
						m_IDProjectCommand = Guid.Empty; 
					}
					this.SetChanged();
				}
			}
		}


		#endregion
		#region Associated Classes
		#endregion
	}
}
