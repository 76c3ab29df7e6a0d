/*
 * Holds one step row of a model dimension: a GUID identity, the owning model dimension's ID, an
 * ordinal, an optional project command ID, four MDX strings and an element-source integer that may
 * be null. The row cycle comes from DataObjectBase. RefreshMember fills the fields from a DataRow,
 * UpdateMember writes them back into an object array by column index, and DataMembers names the
 * columns both use. Most getters call OnAccess before reading. Setters go through CanChange and
 * SetChanged, so edits are gated and marked. Related objects are looked up in the root cache first
 * and otherwise loaded by ID.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.Tools;
using QuateTo.Tools;

namespace AlnoLix.Tree
{
	/// <summary >
	///  Represents one Job realized in a ModelDimension.
	/// </summary >
	public class ModelDimensionStep : DataObjectBase
	{
		#region constants, statics, enums

		#region internal constants

		internal const string CLASSNAME = "ModelDimensionStep";
		internal const string OBJECT_TYPE = "ModelDimensionStep";
		internal const bool OBJECTGROUP_SSO = false;
		/// <summary>
		/// The MEMBER_ constants are the DataRow column names that RefreshMember, UpdateMember and
		/// DataMembers share, so renaming one changes the column that is read and written.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDMODELDIMENSION = "IDModelDimension";
		internal const string MEMBER_ORDINAL = "Ordinal";
		internal const string MEMBER_IDPROJECTCOMMAND = "IDProjectCommand";
		internal const string MEMBER_MDXCUBE = "MDXCube";
		internal const string MEMBER_MDXDIMENSION = "MDXDimension";
		internal const string MEMBER_MDXHIERARCHY = "MDXHierarchy";
		internal const string MEMBER_MDXPROPERTY = "MDXProperty";
		internal const string MEMBER_MDXELEMENTSOURCE = "MDXElementSource";

		#endregion

		/// <summary>
		/// These static Property_ accessors expose the internal column-name constants to callers
		/// outside the assembly.
		/// </summary>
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

		#endregion // statics

		#region internal Methods

		/// <summary>
		/// Lists every column this object maps. It is the same set that RefreshMember reads and
		/// UpdateMember writes, so a new field needs an entry here and in both methods.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection sc = new StringCollection();
			
			sc.Add(MEMBER_ID);
			sc.Add(MEMBER_IDMODELDIMENSION);
			sc.Add(MEMBER_ORDINAL);
			sc.Add(MEMBER_IDPROJECTCOMMAND);
			sc.Add(MEMBER_MDXCUBE);
			sc.Add(MEMBER_MDXDIMENSION);
			sc.Add(MEMBER_MDXHIERARCHY);
			sc.Add(MEMBER_MDXPROPERTY);
			sc.Add(MEMBER_MDXELEMENTSOURCE);

			return sc;
		}

		#endregion

		#region variables

		#region private variables

		private Guid m_ID;
		private Guid m_IDModelDimension;
		private int m_Ordinal;
		private Guid m_IDProjectCommand;
		private string m_MDXCube;
		private string m_MDXDimension;
		private string m_MDXHierarchy;
		private string m_MDXProperty;
		/// <summary>
		/// Starts from IntValue.DefaultValue. Clear and RefreshMember mark it null with SetNull,
		/// and UpdateMember turns that null state into DBNull.
		/// </summary>
		private IntValue m_MDXElementSource = new IntValue(IntValue.DefaultValue, false);

		#endregion

		#endregion

		#region constructors

		protected internal ModelDimensionStep(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{}

		#endregion

		#region override & inheritance

		/// <summary>
		/// The identity is the m_ID GUID. IdentificationColumn below tells the base class that it
		/// lives in the "ID" column.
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
			return MEMBER_ID;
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
		/// A step has no name field, so its name for identification is always empty.
		/// </summary>
		public override string IdentificationName()
		{
			return string.Empty;
		}
		
		public override string ObjectType()
		{
			return "ModelDimensionStep";
		}

		public static string ObjectName()
		{
			return "ModelDimensionStep";
		}

		protected override void RefreshCollections()
		{
			if (ID != Guid.Empty)
			{ }
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// Resets every field except m_ID, which keeps its value after base.Clear.
		/// </summary>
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
		/// ID, IDModelDimension and Ordinal are read without a DBNull check. The other columns map
		/// DBNull to Guid.Empty, null or SetNull. For example, a row with DBNull in
		/// IDProjectCommand and 1 in MDXElementSource gives Guid.Empty and an IntValue whose Value
		/// is 1.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDModelDimension = DWConvertion.ToGuid(dr[MEMBER_IDMODELDIMENSION].ToString());
			m_Ordinal = Convert.ToInt32(dr[MEMBER_ORDINAL]);
			if (!(dr[MEMBER_IDPROJECTCOMMAND] is DBNull))
				m_IDProjectCommand = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCOMMAND].ToString());
			else
				m_IDProjectCommand = Guid.Empty;

			if (!(dr[MEMBER_MDXCUBE] is DBNull))
				m_MDXCube = (String)dr[MEMBER_MDXCUBE];
			else
				m_MDXCube = null;
			if (!(dr[MEMBER_MDXDIMENSION] is DBNull))
				m_MDXDimension = (String)dr[MEMBER_MDXDIMENSION];
			else
				m_MDXDimension = null;
			if (!(dr[MEMBER_MDXHIERARCHY] is DBNull))
				m_MDXHierarchy = (String)dr[MEMBER_MDXHIERARCHY];
			else
				m_MDXHierarchy = null;
			if (!(dr[MEMBER_MDXPROPERTY] is DBNull))
				m_MDXProperty = (String)dr[MEMBER_MDXPROPERTY];
			else
				m_MDXProperty = null;
			if (!(dr[MEMBER_MDXELEMENTSOURCE] is DBNull))
				m_MDXElementSource.Value = Convert.ToInt32(dr[MEMBER_MDXELEMENTSOURCE]);
			else
				m_MDXElementSource.SetNull();
		}

		/// <summary>
		/// Each value goes to the array slot of its column's index in dt, so every mapped column
		/// must exist in dt: IndexOf returns -1 for a missing column and arr[-1] throws. Guid.Empty
		/// for the project command and a null IntValue become DBNull. The MDX strings go in as they
		/// are.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDMODELDIMENSION)] = m_IDModelDimension;
			arr[dt.Columns.IndexOf(MEMBER_ORDINAL)] = m_Ordinal;
			if (m_IDProjectCommand == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = m_IDProjectCommand;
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
			if (!IsValid)
			{
				//according to property collectionmethod
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			//according to property collectionmethod
		}

		/// <summary>
		/// The step has no child collections, so only the object itself is written. This happens
		/// when it is valid and checked out or new. The method returns false only when Update
		/// fails.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Update this Instance itself
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
						return false;
				}
			}

			return true;
		}

		#endregion
		
		#region public methods
		
		#region properties

		public Guid ID
		{
    		get { return m_ID; }
		}

		/// <summary>
		/// Casts the base class's m_Parent, so the parent must be a ModelDimensionSteps collection
		/// or the cast throws.
		/// </summary>
		public ModelDimensionSteps Parent
		{
    		get 
			{ 
				OnAccess();
				return (ModelDimensionSteps)m_Parent; 
			}
		}

		/// <summary >
		/// Get the History-Object (only from Version 2).
		/// </summary >
		/// <value >
		/// <see cref="AlnoLix.Tree.ModelDimensionStepHistories" />
		/// </value >
		public ModelDimensionStepHistories History
		{
			// Asks the factory for a history collection on each read, so keep the result if you
			// need it more than once.
			get 
			{
				ModelDimensionStepHistories history = Root().Factory.CreateModelDimensionStepHistories( Root(), this );
				return history;
			}
		}

		/// <summary >
		/// The dWh ID of the related <see cref="AlnoLix.Tree.ModelDimension" />.
		/// </summary >
		/// <value >
		/// System.Guid
		/// </value >
		public Guid IDModelDimension
		{
			get 
			{
				OnAccess();

				return m_IDModelDimension; 
			}

			set 
			{ 
				// Setters call OnAccess only when the root's AllowSetterToRefreshMember is set. If
				// CanChange(true) refuses, the new value is dropped without an error and nothing
				// is marked changed.
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange( true ))
				{
					m_IDModelDimension = value;
					SetChanged();
				}
			}
		}

		/// <summary >
		/// The related <see cref="AlnoLix.Tree.ModelDimension" />.
		/// </summary >
		/// <value >
		/// AlnoLix.Tree.ModelDimension - The related ModelDimension
		/// </value >
		public ModelDimension ModelDimension
		{
			// An empty ID gives null. Otherwise the root cache is tried first. If the cached
			// object is missing or not a ModelDimension, a parentless collection is filtered on
			// this ID and indexed by it.
			get
			{
				if (m_IDModelDimension != Guid.Empty)
				{
					ITreeBase Object = Root().Cache.GetObject( m_IDModelDimension );
					if (Object is ModelDimension)
						return (ModelDimension) Object;
					else
					{
						ModelDimensions cms = Root().Factory.CreateModelDimensions( null, IsReadOnly );
						// The filter is WC_PREFIX followed by ID='<upper-case GUID>', which
						// narrows the collection to the one row that the indexer then reads.
						cms.Init( WC_PREFIX + "ID='" + m_IDModelDimension.ToString().ToUpper() + "'" );
						return cms[m_IDModelDimension];
					}
				}
				return null;
			}
		}

		/// <value >
		/// System.Int32
		/// </value >
		public int Ordinal
		{
			get 
			{
				OnAccess();

				return m_Ordinal; 
			}

			set 
			{ 
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange( true ))
				{
					m_Ordinal = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// The id of the related ProjetCommand. (Only for Internal use!)
		/// </summary>
		public Guid ProjectCommandID
		{
			// Reads and writes the raw field without OnAccess, CanChange or SetChanged, so an
			// internal set is not recorded as a change.
			get { return m_IDProjectCommand; }
			internal set { m_IDProjectCommand = value; } 
		}

		/// <value >
		/// AlnoLix.Tree.ProjectCommand
		/// </value >
		public ProjectCommand ProjectCommand
		{
			get 
			{
				OnAccess();

				if (m_IDProjectCommand != Guid.Empty)
				{
					ITreeBase Object = Root().Cache.GetObject( m_IDProjectCommand );
					if (Object is ProjectCommand)
						return (ProjectCommand) Object;
					else
					{
						ProjectCommands cms = Root().Factory.CreateProjectCommands( null, IsReadOnly );
						cms.Init( WC_PREFIX + "ID='" + m_IDProjectCommand.ToString().ToUpper() + "'" );
						return cms[m_IDProjectCommand];
					}
				}
				return null;
			}

			// The ID is taken only when the command belongs to the same root. A command from
			// another root, or null, stores Guid.Empty, which UpdateMember saves as DBNull. The
			// object is marked changed in every case.
			set 
			{ 
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange( true ))
				{
					if (value != null)
					{
						if (Root() == value.Root())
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

		/// <summary >
		/// MDX-Definition of the Cube.
		/// </summary >
		/// <value >
		/// System.String
		/// </value >
		public string MDXCube
		{
			get 
			{
				OnAccess();

				return m_MDXCube; 
			}

			set 
			{ 
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange( true ))
				{
					m_MDXCube = value;
					SetChanged();
				}
			}
		}

		/// <summary >
		/// MDX-Definition of the Dimension.
		/// </summary >
		/// <value >
		/// System.String
		/// </value >
		public string MDXDimension
		{
			get 
			{
				OnAccess();

				return m_MDXDimension; 
			}

			set 
			{ 
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange( true ))
				{
					m_MDXDimension = value;
					SetChanged();
				}
			}
		}

		/// <summary >
		/// MDX-Definition of the Hierarchy.
		/// </summary >
		/// <value >
		/// System.String
		/// </value >
		public string MDXHierarchy
		{
			get 
			{
				OnAccess();

				return m_MDXHierarchy; 
			}

			set 
			{ 
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange( true ))
				{
					m_MDXHierarchy = value;
					SetChanged();
				}
			}
		}

		/// <summary >
		/// MDX-Definition of the Property.
		/// </summary >
		/// <value >
		/// System.String
		/// </value >
		public string MDXProperty
		{
			get 
			{
				OnAccess();

				return m_MDXProperty; 
			}

			set 
			{ 
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange( true ))
				{
					m_MDXProperty = value;
					SetChanged();
				}
			}
		}

		/// <summary >
		/// Is the Source a Named Set or a native MDX Query.
		/// </summary >
		/// <value >
		/// QuateTo.Tools.IntValue (Possible Values: 
		/// 	<list type="table">
		/// 		<item><term>0</term> <description>NativeMdxQuery</description></item>
		/// 		<item><term>1</term> <description>NamedSet</description></item>
		/// 	</list>
		/// )
		/// </value >
		public IntValue MDXElementSource
		{
			get 
			{
				OnAccess();

				return m_MDXElementSource; 
			}

			set 
			{ 
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				// The values 0 and 1 listed in the summary are not checked here, so any IntValue
				// is stored.
				if (CanChange( true ))
				{
					m_MDXElementSource = value;
					SetChanged();
				}
			}
		}

    	#endregion

    	#region methods

		#endregion # methods

		#endregion
	}
}
