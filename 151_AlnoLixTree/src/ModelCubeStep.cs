/*
 * Maps one step record between a data row and typed fields. RefreshMember copies a DataRow into
 * the private fields, turning DBNull into Guid.Empty or null. UpdateMember writes the fields back
 * into an object array, placing each value by its column index. Public setters follow one pattern:
 * optionally refresh through OnAccess, check CanChange(true), assign, then SetChanged. The
 * ModelCube and ProjectCommand getters resolve their stored IDs through the root cache first, and
 * otherwise load a collection filtered on that ID.
 */
using System;
using System.Data;
using AlnoLix.ServerAPI;
using Microsoft.Win32.SafeHandles;
using AlnoLix.Tools;
namespace AlnoLix.Tree
{
	/// <summary>
	/// Object representing a ModelCubeStep.
	/// </summary>
	public class ModelCubeStep : DataObjectBase
	{

    #region constants
		internal const string CLASSNAME = "ModelCubeStep";
		/// <summary>
		/// ObjectType and ObjectName both return this value.
		/// </summary>
		internal const string OBJECT_TYPE = "ModelCubeStep";
		/// <summary>
		/// IsSsoMember returns this flag.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;

		/// <summary>
		/// Each name is used as a DataRow key in RefreshMember and as a DataTable column lookup in
		/// UpdateMember, so it must match the source column exactly.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_ORDINAL = "Ordinal";
		internal const string MEMBER_IDMODELCUBE = "IDModelCube";
		internal const string MEMBER_IDPROJECTCOMMAND = "IDProjectCommand";
		internal const string MEMBER_MDXELEMENTCOLUMNSOURCE = "MDXElementColumnSource";
		internal const string MEMBER_MDXELEMENTROWSOURCE = "MDXElementRowSource";
		internal const string MEMBER_MDXSLICERMAP = "MDXSlicerMap";
    #endregion

    #region static properties
		/// <summary>
		/// These static accessors let callers get the column names without an instance.
		/// </summary>
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}

		public static string Property_Ordinal
		{
			get { return MEMBER_ORDINAL; }
		}

		public static string Property_IDModelCube
		{
			get { return MEMBER_IDMODELCUBE; }
		}

		public static string Property_IDProjectCommand
		{
			get { return MEMBER_IDPROJECTCOMMAND; }
		}

		public static string Property_MDXElementColumnSource
		{
			get { return MEMBER_MDXELEMENTCOLUMNSOURCE; }
		}

		public static string Property_MDXElementRowSource
		{
			get { return MEMBER_MDXELEMENTROWSOURCE; }
		}

		public static string Property_MDXSlicerMap
		{
			get { return MEMBER_MDXSLICERMAP; }
		}

    #endregion

    #region informational overrides
		/// <summary>
		/// Builds a new collection on every call, holding all seven column names in the order of
		/// the constants.
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			return new System.Collections.Specialized.StringCollection {MEMBER_ID, MEMBER_ORDINAL, MEMBER_IDMODELCUBE, MEMBER_IDPROJECTCOMMAND, MEMBER_MDXELEMENTCOLUMNSOURCE, MEMBER_MDXELEMENTROWSOURCE, MEMBER_MDXSLICERMAP};
		}

    #endregion

    #region private declarations
		/// <summary>
		/// Set only by RefreshMember or Identification(Guid); the public ID property is read-only.
		/// </summary>
		private System.Guid m_ID;
		private int m_Ordinal;
		private System.Guid m_IDModelCube;
		/// <summary>
		/// Guid.Empty stands for no project command and is persisted as DBNull.
		/// </summary>
		private System.Guid m_IDProjectCommand;
		private string m_MDXElementColumnSource;
		private string m_MDXElementRowSource;
		private string m_MDXSlicerMap;
    #endregion

    #region init/cleanup
		/// <summary>
		/// Fields keep their default values until RefreshMember or the setters fill them.
		/// </summary>
		protected internal ModelCubeStep(DataCollectionBase Parent, bool ReadOnly): base(Parent, ReadOnly)
		{
		}

    #endregion

    #region identification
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
			return OBJECTGROUP_SSO;
		}
		
		internal override bool MultipleParentType()
		{
			return true;
		}
		
		/// <summary>
		/// No member in DataMembers holds a name, so this returns an empty string.
		/// </summary>
		public override string IdentificationName()
		{
			return string.Empty;
		}
		
		public override string ObjectType()
		{
			return ModelCubeStep.OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}
    #endregion

		protected override void RefreshCollections()
		{
      if (ID == System.Guid.Empty)
			{
			}
		}

  	protected override bool MakeNameUnique()
		{
			return false;
		}

    #region read/write access and validation methods
		/// <summary>
		/// Resets every field except m_ID, so an object keeps its identity after Clear.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
	    m_Ordinal = 0;
	    m_IDModelCube = System.Guid.Empty;
	    m_IDProjectCommand = System.Guid.Empty;
	    m_MDXElementColumnSource = null;
	    m_MDXElementRowSource = null;
	    m_MDXSlicerMap = null;
		}
    #endregion

    #region load & refresh methods
		/// <summary>
		/// Returning false means RefreshMember must read every column at once.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		internal override void RefreshMember(DataRow dr)
		{
	    // ID, Ordinal and IDModelCube are read without a DBNull check, so these columns must hold
	    // values; Convert.ToInt32 on DBNull throws InvalidCastException.
	    m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
	    m_Ordinal = Convert.ToInt32(dr[MEMBER_ORDINAL]);
	    m_IDModelCube = DWConvertion.ToGuid(dr[MEMBER_IDMODELCUBE].ToString());
	    // A null IDProjectCommand becomes Guid.Empty. UpdateMember reverses this, so the value
	    // survives a round trip.
	    if (!(dr[MEMBER_IDPROJECTCOMMAND] is System.DBNull))
	    {
	      m_IDProjectCommand = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCOMMAND].ToString());
	    }
	    else
	    {
	      m_IDProjectCommand = System.Guid.Empty;
	    }
	    if (!(dr[MEMBER_MDXELEMENTCOLUMNSOURCE] is System.DBNull))
	    {
	      // The direct cast requires the column to hold a string when it is not DBNull.
	      m_MDXElementColumnSource = (string)(dr[MEMBER_MDXELEMENTCOLUMNSOURCE]);
	    }
	    else
	    {
	      m_MDXElementColumnSource = null;
	    }
	    if (!(dr[MEMBER_MDXELEMENTROWSOURCE] is System.DBNull))
	    {
	      m_MDXElementRowSource = (string)(dr[MEMBER_MDXELEMENTROWSOURCE]);
	    }
	    else
	    {
	      m_MDXElementRowSource = null;
	    }
	    if (!(dr[MEMBER_MDXSLICERMAP] is System.DBNull))
	    {
	      m_MDXSlicerMap = (string)(dr[MEMBER_MDXSLICERMAP]);
	    }
	    else
	    {
	      m_MDXSlicerMap = null;
	    }
  	}

    #endregion
    #region create/update methods
		/// <summary>
		/// Each slot is found by column name, so the array follows the column order of dt. If a
		/// column is missing, IndexOf returns -1 and the assignment throws.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
	    arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
	    arr[dt.Columns.IndexOf(MEMBER_ORDINAL)] = m_Ordinal;
	    arr[dt.Columns.IndexOf(MEMBER_IDMODELCUBE)] = m_IDModelCube;
	    // For example, a step with no project command stores DBNull.Value here rather than an
	    // all-zero Guid.
	    if (m_IDProjectCommand == System.Guid.Empty)
	    {
	      arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = System.DBNull.Value;
	    }
	    else
	    {
	      arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = m_IDProjectCommand;
	    }
	    // The strings are written as they are, so a null field goes into the array as null, not
	    // DBNull.Value.
	    arr[dt.Columns.IndexOf(MEMBER_MDXELEMENTCOLUMNSOURCE)] = m_MDXElementColumnSource;
	    arr[dt.Columns.IndexOf(MEMBER_MDXELEMENTROWSOURCE)] = m_MDXElementRowSource;
	    arr[dt.Columns.IndexOf(MEMBER_MDXSLICERMAP)] = m_MDXSlicerMap;
		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (!IsValid) return;
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}
		
		/// <summary>
		/// Saves only a valid object that is checked out or new. The method returns false only when
		/// Update fails. There are no child collections, so recursive has no effect.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid && (IsCheckedout || IsNew))
			{
				if (!this.Update(throwException))
				{
					return false;
				}
			}
			return true;
		}

    #endregion

    #region properties
		public System.Guid ID
		{
			get { return this.m_ID; }
		}

		/// <summary>
		/// Hides the base Parent and casts the stored parent to ModelCubeSteps after OnAccess.
		/// </summary>
		public new ModelCubeSteps Parent
		{
			get 
			{ 
				OnAccess();
				return (ModelCubeSteps)this.m_Parent;
			}
		}

		/// <summary>
		/// Builds a new collection through the factory on every read; the result is not cached.
		/// </summary>
		public ModelCubeStepHistories History
		{
			get
			{
				ModelCubeStepHistories newCollection;
				newCollection = this.Root().Factory.CreateModelCubeStepHistories(this.Root(), this);
				return newCollection;
			}
		}
		public int Ordinal
		{
			get
			{
        OnAccess();
				return this.m_Ordinal;
			}
			set
			{
        // OnAccess runs before the change only when the root allows it. CanChange(true) decides
        // whether the assignment and SetChanged happen at all.
        if (Root().AllowSetterToRefreshMember)
        {
          OnAccess();
        }
				if (CanChange(true))
				{
					this.m_Ordinal = value;
					this.SetChanged();
				}
			}
		}
		public System.Guid IDModelCube
		{
			get
			{
        OnAccess();
				return this.m_IDModelCube;
			}
			set
			{
        if (Root().AllowSetterToRefreshMember)
        {
          OnAccess();
        }
				if (CanChange(true))
				{
					this.m_IDModelCube = value;
					this.SetChanged();
				}
			}
		}
		/// <summary>
		/// Returns null for Guid.Empty. It tries the root cache first. On a miss, it creates an
		/// unparented ModelCubes collection filtered by the upper-cased ID and indexes it by that
		/// ID.
		/// </summary>
		public ModelCube ModelCube
		{
			get
			{
        OnAccess();
        if (m_IDModelCube != System.Guid.Empty)
				{
					ITreeBase objChildTmp = Root().Cache.GetObject(m_IDModelCube);
					if (objChildTmp is ModelCube)
					{
						return ((ModelCube)objChildTmp);
					}
					else
					{
					  ModelCubes objReturn = Root().Factory.CreateModelCubes(null, IsReadOnly);
					  objReturn.Init(WC_PREFIX + "ID='" + m_IDModelCube.ToString().ToUpper() + "'");
					  return objReturn[m_IDModelCube];
					}
				}
				else
				{
					return null;
				}
			}
		}
		/// <summary>
		/// The getter skips OnAccess, and the internal setter bypasses CanChange and SetChanged, so
		/// changes made through it are not marked as changed.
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
		public ProjectCommand ProjectCommand
		{
			get
			{
        OnAccess();
        if (m_IDProjectCommand != System.Guid.Empty)
				{
					ITreeBase objChildTmp = Root().Cache.GetObject(m_IDProjectCommand);
					if (objChildTmp is ProjectCommand)
					{
						return ((ProjectCommand)objChildTmp);
					}
					else
					{
					  ProjectCommands objReturn = Root().Factory.CreateProjectCommands(null, IsReadOnly);
					  objReturn.Init(WC_PREFIX + "ID='" + m_IDProjectCommand.ToString().ToUpper() + "'");
					  return objReturn[m_IDProjectCommand];
					}
				}
				else
				{
					return null;
				}
			}
			set
			{
        if (Root().AllowSetterToRefreshMember)
        {
          OnAccess();
        }
				if (CanChange(true))
				{
		      // Keeps the command's ID only when both objects share the same root. A null value or
		      // a command from another root clears the link to Guid.Empty, and SetChanged still
		      // runs.
		      if (value != null)
		      {
		        if (this.Root() == value.Root())
		        {
					    m_IDProjectCommand = value.Identification();
		        }
		        else
		        {
					    m_IDProjectCommand = System.Guid.Empty;
		        }
		      }
		      else
		      {
		        m_IDProjectCommand = System.Guid.Empty;
		      }
					this.SetChanged();
				}
			}
		}
		/// <summary>
		/// Null is accepted and is later written to the array as null.
		/// </summary>
		public string MDXElementColumnSource
		{
			get
			{
        OnAccess();
				return this.m_MDXElementColumnSource;
			}
			set
			{
        if (Root().AllowSetterToRefreshMember)
        {
          OnAccess();
        }
				if (CanChange(true))
				{
					this.m_MDXElementColumnSource = value;
					this.SetChanged();
				}
			}
		}
		public string MDXElementRowSource
		{
			get
			{
        OnAccess();
				return this.m_MDXElementRowSource;
			}
			set
			{
        if (Root().AllowSetterToRefreshMember)
        {
          OnAccess();
        }
				if (CanChange(true))
				{
					this.m_MDXElementRowSource = value;
					this.SetChanged();
				}
			}
		}
		/// <summary>
		/// Follows the same read and set pattern as the other MDX string properties.
		/// </summary>
		public string MDXSlicerMap
		{
			get
			{
        OnAccess();
				return this.m_MDXSlicerMap;
			}
			set
			{
        if (Root().AllowSetterToRefreshMember)
        {
          OnAccess();
        }
				if (CanChange(true))
				{
					this.m_MDXSlicerMap = value;
					this.SetChanged();
				}
			}
		}
    #endregion
	}
}
