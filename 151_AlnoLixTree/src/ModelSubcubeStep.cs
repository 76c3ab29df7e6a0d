/*
 * Maps one database row of a model subcube step onto a tree object and back. RefreshMember copies
 * a DataRow into the private fields, and UpdateMember writes those fields into a row array by
 * column position. Both use the same seven member-name constants that DataMembers lists. Property
 * getters call OnAccess before returning a field. Setters store a value only when CanChange(true)
 * allows it, and then call SetChanged. An empty Guid stands for "no project command" and is
 * converted to and from DBNull at the database boundary. The ModelSubcube and ProjectCommand
 * getters turn stored ids into objects, first through the root's cache and then by loading a
 * collection filtered on that id.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Specialized;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI.Database;
namespace AlnoLix.Tree
{
	/// <summary>
	/// ModelSubcubeStep represents one step of a model subcube;
	/// </summary>
	public class ModelSubcubeStep : DataObjectBase
	{
		internal const string CLASSNAME = "ModelSubcubeStep";
		internal const string OBJECT_TYPE = "ModelSubcubeStep";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_ORDINAL = "Ordinal";
		internal const string MEMBER_IDMODELSUBCUBE = "IDModelSubcube";
		internal const string MEMBER_IDPROJECTCOMMAND = "IDProjectCommand";
		internal const string MEMBER_MDXELEMENTCOLUMNSOURCE = "MDXElementColumnSource";
		internal const string MEMBER_MDXELEMENTROWSOURCE = "MDXElementRowSource";
		internal const string MEMBER_MDXSLICERMAP = "MDXSlicerMap";
		public static string Property_ID 
			{ get { return MEMBER_ID; } }
		public static string Property_Ordinal 
			{ get { return MEMBER_ORDINAL; } }
		public static string Property_IDModelSubcube 
			{ get { return MEMBER_IDMODELSUBCUBE; } }
		public static string Property_IDProjectCommand 
			{ get { return MEMBER_IDPROJECTCOMMAND; } }
		public static string Property_MDXElementColumnSource 
			{ get { return MEMBER_MDXELEMENTCOLUMNSOURCE; } }
		public static string Property_MDXElementRowSource 
			{ get { return MEMBER_MDXELEMENTROWSOURCE; } }
		public static string Property_MDXSlicerMap 
			{ get { return MEMBER_MDXSLICERMAP; } }

		/// <summary>
		/// A new collection is built on each call. A column added to the step must also be added
		/// here, in RefreshMember and in UpdateMember, or it will not be read or written.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection() 
			{
				MEMBER_ID,
				MEMBER_ORDINAL,
				MEMBER_IDMODELSUBCUBE,
				MEMBER_IDPROJECTCOMMAND,
				MEMBER_MDXELEMENTCOLUMNSOURCE,
				MEMBER_MDXELEMENTROWSOURCE,
				MEMBER_MDXSLICERMAP
			};
		}


		protected internal ModelSubcubeStep
			(DataCollectionBase Parent, bool ReadOnly) 
			: base(Parent, ReadOnly)
		{
        }


		/// <summary>
		/// gets the ID of the object; 
		/// please, take into account that the ID uniquely identifies the current instance
		/// and if the object exists in the database the loction in the tree is irrelevant
		/// </summary>
       	public override Guid Identification()
		{
			return m_ID;
		}


		/// <summary>
		/// Writes the id directly, without calling CanChange or SetChanged, so setting it does not
		/// count as an edit.
		/// </summary>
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


		public override string IdentificationName()
		{
			return string.Empty;
		}

		/// <summary>
		/// gets a string with the class type name in a general way
		/// </summary>
		public override string ObjectType() 
			{ return OBJECT_TYPE; }


		/// <summary>
		/// gets the name of the object type class
		/// </summary>
		public static string ObjectName() 
			{ return OBJECT_TYPE; }

		/// <summary>
		/// Apart from the early return for an unsaved step with an empty ID, the method has no
		/// further steps, so refreshing a step reloads no child collections.
		/// </summary>
		protected override void RefreshCollections()
		{

			if (ID == Guid.Empty) 
				return;
		}



		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// Resets the data fields to zero, Guid.Empty and null, the same values RefreshMember uses
		/// when a nullable column holds DBNull.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_Ordinal = 0;
			m_IDModelSubcube = Guid.Empty;
			m_IDProjectCommand = Guid.Empty;
			m_MDXElementColumnSource = null;
			m_MDXElementRowSource = null;
			m_MDXSlicerMap = null;
		}


		
		internal override bool SupportLazyLoading()
		{
			return false;
		}


		/// <summary>
		/// ID, Ordinal and IDModelSubcube are read without a DBNull check, so those columns must
		/// hold values. Ordinal goes through Convert.ToInt32, which throws for DBNull.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_Ordinal = Convert.ToInt32(dr[MEMBER_ORDINAL]);
			m_IDModelSubcube = DWConvertion.ToGuid(dr[MEMBER_IDMODELSUBCUBE].ToString());
			// A NULL project command becomes Guid.Empty, the inverse of the mapping in
			// UpdateMember.
			if (!(dr[MEMBER_IDPROJECTCOMMAND] is DBNull))
				m_IDProjectCommand = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCOMMAND].ToString());
			else
				m_IDProjectCommand = Guid.Empty;
			// The direct string casts require these columns to hold either DBNull or a string; any
			// other type throws InvalidCastException.
			if (!(dr[MEMBER_MDXELEMENTCOLUMNSOURCE] is DBNull)) m_MDXElementColumnSource = (string) dr[MEMBER_MDXELEMENTCOLUMNSOURCE];else m_MDXElementColumnSource = null;
			if (!(dr[MEMBER_MDXELEMENTROWSOURCE] is DBNull)) m_MDXElementRowSource = (string) dr[MEMBER_MDXELEMENTROWSOURCE];else m_MDXElementRowSource = null;
			if (!(dr[MEMBER_MDXSLICERMAP] is DBNull)) m_MDXSlicerMap = (string) dr[MEMBER_MDXSLICERMAP];else m_MDXSlicerMap = null;
		}

		/// <summary>
		/// Values are placed by dt.Columns.IndexOf, so the column order of dt does not matter.
		/// Every member name must exist as a column, because IndexOf returns -1 for a missing name
		/// and indexing the array at -1 throws.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{

			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(MEMBER_ORDINAL)] = this.m_Ordinal;
			arr[dt.Columns.IndexOf(MEMBER_IDMODELSUBCUBE)] = this.m_IDModelSubcube;
			// Guid.Empty is stored as NULL, so a step with no project command round-trips through
			// RefreshMember as Guid.Empty again.
			if (m_IDProjectCommand == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = this.m_IDProjectCommand;
			arr[dt.Columns.IndexOf(MEMBER_MDXELEMENTCOLUMNSOURCE)] = this.m_MDXElementColumnSource;
			arr[dt.Columns.IndexOf(MEMBER_MDXELEMENTROWSOURCE)] = this.m_MDXElementRowSource;
			arr[dt.Columns.IndexOf(MEMBER_MDXSLICERMAP)] = this.m_MDXSlicerMap;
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
		/// The step has no child collections, so the recursive flag has no effect. The method
		/// returns false only when Update returns false. For example, a valid step that is neither
		/// checked out nor new returns true without saving.
		/// </summary>
		internal override Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException)
		{
			if (IsValid)
				if (IsCheckedout || IsNew)
					if (!this.Update(throwException))
						return false;
			return true;
		}

	#region member properties

		/// <summary>
		/// gets the ID of the member 
		/// </summary>
		public Guid ID
		{
			get {
				return m_ID;
			}
		}

		/// <summary>
		/// gets the parent collection reference
		/// </summary>
		public ModelSubcubeSteps Parent
		{
			get
			{
				OnAccess();
				return (ModelSubcubeSteps) m_Parent;
			}
		}

		/// <summary>
		/// gets the histories of the current mamber
		/// </summary>
		public ModelSubcubeStepHistories History
		{
			get
			{
				// A new history collection is created through the root factory on every access.
				// Callers that read it repeatedly should keep the returned reference.
				ModelSubcubeStepHistories historyCol = this.Root().Factory.CreateModelSubcubeStepHistories(this.Root(), this);
				return historyCol;
			}
		}



		/// <summary>
		/// gets or sets the Ordinal of the current object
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
				// OnAccess runs here only when the root allows setters to refresh the member. When
				// CanChange(true) returns false, the value is not stored and nothing is marked as
				// changed.
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_Ordinal = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// gets or sets the reference to other object
		/// </summary>
		public Guid IDModelSubcube
		{
			get
			{
				OnAccess();
				return m_IDModelSubcube;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_IDModelSubcube = value;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// gets the referenced object; 
		/// in a less common way, you can directly manipulate parent objects this way
		/// </summary>
		public ModelSubcube ModelSubcube
		{
			get
			{
				OnAccess();
				// An empty id yields null. Otherwise the root cache is checked first, and only on
				// a miss, or when the cached object has another type, is the subcube loaded from
				// the database.
				if (m_IDModelSubcube != Guid.Empty)
				{
					ITreeBase obj = this.Root().Cache.GetObject(m_IDModelSubcube);
					if (obj is ModelSubcube)
						return (ModelSubcube) obj;
					ModelSubcubes memberCol = this.Root().Factory.CreateModelSubcubes(null, IsReadOnly);
					// The filter compares against the upper-cased Guid string. The lookup goes
					// through a new collection that has no parent and takes this step's read-only
					// flag.
					memberCol.Init(WC_PREFIX + "ID='" + m_IDModelSubcube.ToString().ToUpper() + "'");
					return memberCol[m_IDModelSubcube];
				}
				return null;
			}
		}


		/// <summary>
		/// Unlike the other properties, this one skips OnAccess, CanChange and SetChanged.
		/// Assigning through the internal setter changes the value without marking the step as
		/// changed.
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
		/// gets or sets the reference to other object
		/// </summary>
		public ProjectCommand ProjectCommand
		{
			get
			{
				OnAccess();
				if (m_IDProjectCommand != Guid.Empty)
				{
					ITreeBase obj = this.Root().Cache.GetObject(m_IDProjectCommand);
					if (obj is ProjectCommand)
						return (ProjectCommand) obj;
					ProjectCommands memberCol = this.Root().Factory.CreateProjectCommands(null, IsReadOnly);
					memberCol.Init(WC_PREFIX + "ID='" + m_IDProjectCommand.ToString().ToUpper() + "'");
					return memberCol[m_IDProjectCommand];
				}
				return null;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					// A command from a different root is stored as Guid.Empty, just like null.
					// Assigning an object from another tree therefore clears the reference instead
					// of linking it.
					if (value != null)
					{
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
		/// gets or sets the ColumnSource of the current object
		/// </summary>
		public string MDXElementColumnSource
		{
			get
			{
				OnAccess();
				return m_MDXElementColumnSource;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_MDXElementColumnSource = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// gets or sets the RowSource of the current object
		/// </summary>
		public string MDXElementRowSource
		{
			get
			{
				OnAccess();
				return m_MDXElementRowSource;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_MDXElementRowSource = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// gets or sets the SlicerMap of the current object
		/// </summary>
		public string MDXSlicerMap
		{
			get
			{
				OnAccess();
				return m_MDXSlicerMap;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_MDXSlicerMap = value;
					SetChanged();
				}
			}
		}
	#endregion member properties





	#region members




		private Guid m_ID;
		private int m_Ordinal;
		private Guid m_IDModelSubcube;
		/// <summary>
		/// Guid.Empty means no project command; it is written as NULL and read back from NULL.
		/// </summary>
		private Guid m_IDProjectCommand;
		private string m_MDXElementColumnSource;
		private string m_MDXElementRowSource;
		private string m_MDXSlicerMap;


	#endregion members
	}
}
