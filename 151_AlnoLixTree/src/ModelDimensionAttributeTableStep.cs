using System;
using System.Collections.Specialized;
using System.Data;

using AlnoLix.Tools;
using AlnoLix.Resource;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Summary description for ModelDimensionAttributeTableStep.
	/// </summary>
	public class ModelDimensionAttributeTableStep : DataObjectBase
	{
		#region Declarations
		
		/// <summary>
		/// Class name constant kept next to OBJECT_TYPE; both hold the same text, so a rename must
		/// change the two together.
		/// </summary>
		internal const string CLASSNAME = "ModelDimensionAttributeTableStep";
		
		internal const string OBJECT_TYPE = "ModelDimensionAttributeTableStep";
		
		/// <summary>
		/// False means IsSsoMember reports that this type does not hand its security over to the
		/// security service.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;

		// Strings that identify corresponding members in the database.
		internal const string MEMBER_ID = "ID";	
		/// <summary>
		/// These column names must match the database row exactly, since RefreshMember and
		/// UpdateMember index rows and column positions by them.
		/// </summary>
		internal const string MEMBER_ORDINAL = "Ordinal";	
		internal const string MEMBER_IDMODELDIMENSIONATTRIBUTTABLE = "IDModelDimensionAttributTable";	
		internal const string MEMBER_IDPROJECTCOMMAND = "IDProjectCommand";	
		internal const string MEMBER_MDXCUBE = "MDXCube";	
		internal const string MEMBER_MDXDIMENSION = "MDXDimension";	
		internal const string MEMBER_MDXHIERARCHY = "MDXHierarchy";	
		internal const string MEMBER_MDXPROPERTY = "MDXProperty";	
		internal const string MEMBER_MDXATTRIBUTEMAP = "MDXAttributeMap";	
		/// <summary>
		/// MDXElementSource has a column name but no plain field; its value lives in the IntValue
		/// declared beside its property.
		/// </summary>
		internal const string MEMBER_MDXELEMENTSOURCE = "MDXElementSource";	

		// Procedure Step Declaration Section
		// These are the member variables.
		private System.Guid m_ID;
		private int m_Ordinal;
		private System.Guid m_IDModelDimensionAttributTable;
		private System.Guid m_IDProjectCommand;
		private string m_MDXCube;
		private string m_MDXDimension;
		private string m_MDXHierarchy;
		private string m_MDXProperty;
		private string m_MDXAttributeMap;

		
		#region Properties

			public static string Property_ID { get { return MEMBER_ID; } }
			public static string Property_Ordinal { get { return MEMBER_ORDINAL; } }
			public static string Property_IDModelDimensionAttributTable { get { return MEMBER_IDMODELDIMENSIONATTRIBUTTABLE; } }
			public static string Property_IDProjectCommand { get { return MEMBER_IDPROJECTCOMMAND; } }
			public static string Property_MDXCube { get { return MEMBER_MDXCUBE; } }
			public static string Property_MDXDimension { get { return MEMBER_MDXDIMENSION; } }
			public static string Property_MDXHierarchy { get { return MEMBER_MDXHIERARCHY; } }
			public static string Property_MDXProperty { get { return MEMBER_MDXPROPERTY; } }
			public static string Property_MDXAttributeMap { get { return MEMBER_MDXATTRIBUTEMAP; } }
			public static string Property_MDXElementSource { get { return MEMBER_MDXELEMENTSOURCE; } }
		#endregion

		#endregion

		#region Standard Members

		/// <summary>
		/// Lists every persisted column in one place; a new column has to be added here as well as
		/// in RefreshMember, UpdateMember and Clear.
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			System.Collections.Specialized.StringCollection dataMembers = new System.Collections.Specialized.StringCollection();

			dataMembers.Add(MEMBER_ID);
			dataMembers.Add(MEMBER_ORDINAL);
			dataMembers.Add(MEMBER_IDMODELDIMENSIONATTRIBUTTABLE);
			dataMembers.Add(MEMBER_IDPROJECTCOMMAND);
			dataMembers.Add(MEMBER_MDXCUBE);
			dataMembers.Add(MEMBER_MDXDIMENSION);
			dataMembers.Add(MEMBER_MDXHIERARCHY);
			dataMembers.Add(MEMBER_MDXPROPERTY);
			dataMembers.Add(MEMBER_MDXATTRIBUTEMAP);
			dataMembers.Add(MEMBER_MDXELEMENTSOURCE);

			return dataMembers;
		}
		// Protected Constructor
		
		protected internal ModelDimensionAttributeTableStep(DataCollectionBase Parent, bool ReadOnly) : 
			base(Parent, ReadOnly)
		 {}

		
		/// <summary>
		/// This returns the ID of the object
		/// </summary>
		/// <remarks>
		///	Note that all objects in the tree framework have a UUID ID rather than a numeric one. This allows the framework 
		/// to assign the ID of the object at creation. This promotes a better programming style in that the actual value of the 
		/// ID could not be accessed previous to updating the database and getting the objects actual ID. That practice is depricated 
		/// and has been replaced with the UUID type IDentifier. 
		/// </remarks>
		/// <returns>
		/// A Guid with the objects UUID.
		/// </returns>
		/// 


		public override System.Guid Identification()
		{
			return this.m_ID;
		}
											

		internal override void Identification(System.Guid ID)
		{
			this.m_ID = ID;
		}


		internal override string IdentificationColumn() 
		{
			return MEMBER_ID;
		}


		/// <summary>
		/// This is determines if security is managed by the Security Service.
		/// </summary>
		/// <remarks>
		///	This method returns true or false to determine whether all security 
		/// will be delegated to the Singular Tree Security Service. If true the methods are overridden to call the Service.
		/// If false it uses the the current method of determining security through the person assigned to the session.
		/// </remarks>
		/// <returns>
		/// True if the security service is being used false if is not.
		/// </returns>
		///
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
		{
			// Returns true, so the parent may be of more than one type; the Parent property casts
			// it to ModelDimensionAttributeTableSteps all the same.
			return true;
		}

		
		/// <summary>
		/// This returns the string that is the name of the object it is called from.
		/// </summary>
		/// <remarks>
		///	This like the GetObjectType() method is used to determine what type of object is currently being accessed without actually getting an instance of that object. 
		/// </remarks>
		/// <returns>
		/// A String that is a human readable name for the object.
		/// </returns>
		///
		public override String IdentificationName()
		{
			// Returns an empty string because this object has no name column of its own.
			return string.Empty ;
		}

		/// <summary>
		/// This returns the string that is the type name of the object it is called from.
		/// </summary>
		/// <remarks>
		///	This like the GetName() method is used to determine what type of object is currently being accessed without actually getting an instance of that object. It 
		/// used to instance new objects through the framework in cases where object instantiation is held by the entities.
		/// </remarks>
		/// <returns>
		/// A String that is the name of the class called from.
		/// </returns>
		///
		public override String ObjectType()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// This returns the string that is the type name of the object it is called from.
		/// </summary>
		/// <remarks>
		///	This like the GetName() method is used to determine what type of object is currently being accessed without actually getting an instance of that object. It 
		/// used to instance new objects through the framework in cases where object instantiation is held by the entities.
		/// </remarks>
		/// <returns>
		/// A String that is the name of the class called from.
		/// </returns>
		///
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}
 

		protected override void RefreshCollections()
		{
			// Has no child collections to reload, so the empty ID check is the whole body.
			if(ID == System.Guid.Empty)
				return;
		}

		protected override bool MakeNameUnique()
		{
			// A step has no name, so there is nothing to make unique.
			return false;
		}

		/// <summary>
		/// This clears all the data from the current object except for that in children and parents.
		/// </summary>
		/// <remarks>
		///	This clears the data memberst from the current object. It is used internally by the frameworm to clear for refreshing or loading after 
		/// a new or purge operation.
		/// </remarks>

		protected internal override void Clear()
		{
			// Base state is cleared first; the ID is not reset here, so the object keeps its
			// identity through a refresh.
			base.Clear ();

			this.m_Ordinal = 0;
			this.m_IDModelDimensionAttributTable = System.Guid.Empty;
			this.m_IDProjectCommand = System.Guid.Empty;
			this.m_MDXCube = null;
			this.m_MDXDimension = null;
			this.m_MDXHierarchy = null;
			this.m_MDXProperty = null;
			this.m_MDXAttributeMap = null;
			// The element source is marked null rather than set to zero, so a cleared step writes
			// DBNull on save and not 0.
			this.m_MDXElementSource.SetNull ();


		}

		internal override bool SupportLazyLoading()
		{
			// False, so every member is read in RefreshMember and LoadLazy has nothing left to
			// load.
			return false;
		}
	
		internal override void RefreshMember (DataRow dr)
	{
		// The ID, ordinal and attribute table reference are read without a DBNull check, so these
		// columns must never be null in the row.
		this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
		this.m_Ordinal = Convert.ToInt32(dr[MEMBER_ORDINAL]);
		this.m_IDModelDimensionAttributTable = DWConvertion.ToGuid(dr[MEMBER_IDMODELDIMENSIONATTRIBUTTABLE].ToString());

		// A null command column becomes Guid.Empty, and UpdateMember turns Guid.Empty back into
		// DBNull, so "no command" survives a load and save cycle.
		if(!(dr[MEMBER_IDPROJECTCOMMAND] is DBNull))
			this.m_IDProjectCommand = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCOMMAND].ToString());
		else
			this.m_IDProjectCommand = System.Guid.Empty;

			// The string columns map DBNull to null; an empty string in the database stays an
			// empty string.
			if(!(dr[MEMBER_MDXCUBE] is DBNull))
				this.m_MDXCube = (string) dr[MEMBER_MDXCUBE];
			else
				this.m_MDXCube = null;
			if(!(dr[MEMBER_MDXDIMENSION] is DBNull))
				this.m_MDXDimension = (string) dr[MEMBER_MDXDIMENSION];
			else
				this.m_MDXDimension = null;
			if(!(dr[MEMBER_MDXHIERARCHY] is DBNull))
				this.m_MDXHierarchy = (string) dr[MEMBER_MDXHIERARCHY];
			else
				this.m_MDXHierarchy = null;
			if(!(dr[MEMBER_MDXPROPERTY] is DBNull))
				this.m_MDXProperty = (string) dr[MEMBER_MDXPROPERTY];
			else
				this.m_MDXProperty = null;
			if(!(dr[MEMBER_MDXATTRIBUTEMAP] is DBNull))
				this.m_MDXAttributeMap = (string) dr[MEMBER_MDXATTRIBUTEMAP];
			else
				this.m_MDXAttributeMap = null;
			// A null element source maps to the IntValue's null state, and a non-null one is
			// converted with Convert.ToInt32.
			if(!(dr[MEMBER_MDXELEMENTSOURCE] is DBNull))
				this.m_MDXElementSource.Value = Convert.ToInt32(dr[MEMBER_MDXELEMENTSOURCE]);
			else
				this.m_MDXElementSource.SetNull ();






		}

	protected override void UpdateMember (DataTable dt, ref object[] arr)
	{
		// Values are placed by column index looked up by name, so the column order of the table
		// does not matter, but every name must be present.
		arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
		arr[dt.Columns.IndexOf(MEMBER_ORDINAL)] = m_Ordinal;
		arr[dt.Columns.IndexOf(MEMBER_IDMODELDIMENSIONATTRIBUTTABLE)] = m_IDModelDimensionAttributTable;


		// Guid.Empty stands for "no command" and is stored as DBNull, which keeps a nullable
		// foreign key column empty instead of holding an all-zero GUID.
		if(this.m_IDProjectCommand == System.Guid.Empty)
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = System.DBNull.Value;
		else
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = this.m_IDProjectCommand;
		
		// Null strings go into the array as plain null; unlike the command and element source they
		// are not turned into DBNull.Value here.
		arr[dt.Columns.IndexOf(MEMBER_MDXCUBE)] = m_MDXCube;

		arr[dt.Columns.IndexOf(MEMBER_MDXDIMENSION)] = m_MDXDimension;

		arr[dt.Columns.IndexOf(MEMBER_MDXHIERARCHY)] = m_MDXHierarchy;

		arr[dt.Columns.IndexOf(MEMBER_MDXPROPERTY)] = m_MDXProperty;

		arr[dt.Columns.IndexOf(MEMBER_MDXATTRIBUTEMAP)] = m_MDXAttributeMap;

		if (this.m_MDXElementSource.Null)
			arr[dt.Columns.IndexOf(MEMBER_MDXELEMENTSOURCE)] = System.DBNull.Value;
		else
			arr[dt.Columns.IndexOf(MEMBER_MDXELEMENTSOURCE)] = this.m_MDXElementSource.Value;




	}

	protected override void UpdateMemberFinished ()
	{
	}


	protected override void LoadLazy (DataRow dr, bool refresh)
	{
		if(!this.IsValid)
			return;
	}

	protected override void FreeUnchangedLazyProperties (bool recursive)
	{
	}
	
		/// <summary>
		/// Only a valid object that is new or checked out is written; any other state counts as
		/// success without a write. A failed Update returns false.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (this.IsValid)
			{
				if (this.IsCheckedout || this.IsNew)
				{
					 if (!this.Update(throwException))
						return false;		
				}	
			}
			return true;
		}

	#endregion

	#region Regular Accesor Methods

	public System.Guid ID
	{
		get
		{ 
			return this.m_ID;
		}
	}
		
		public ModelDimensionAttributeTableSteps  Parent
		{
			get
			{
				this.OnAccess();
				return (ModelDimensionAttributeTableSteps ) this.m_Parent; 
			}
		}

		/// <summary>
		/// Each read asks the factory for a fresh history collection, so callers that need it more
		/// than once should hold the result.
		/// </summary>
		public ModelDimensionAttributeTableStepHistories History
		{
			get
			{
				ModelDimensionAttributeTableStepHistories HIST = this.Root().Factory.CreateModelDimensionAttributeTableStepHistories (this.Root(),this);
				return HIST;
			}
		}
		public int Ordinal
		{
			get
			{ 
				this.OnAccess();
				return this.m_Ordinal;
			}
			set
			{
				// When the root allows it, the setter refreshes the object first, so the new value
				// is not overwritten by a later load.
				if(this.Root().AllowSetterToRefreshMember) this.OnAccess();	//refresh option while setting properties
				// The new value is stored and marked changed only if CanChange allows it;
				// otherwise the assignment is silently ignored.
				if (this.CanChange (true))
				{
					this.m_Ordinal = value;
					this.SetChanged ();
				}
			}
		}

		public System.Guid IDModelDimensionAttributTable
		{
			get
			{ 
				this.OnAccess();
				return this.m_IDModelDimensionAttributTable;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember) this.OnAccess();	//refresh option while setting properties
				if (this.CanChange (true))
				{
					this.m_IDModelDimensionAttributTable = value;
					this.SetChanged ();
				}
			}
		}

		/// <summary>
		/// Unlike the other getters, this one does not call OnAccess before it reads the stored ID.
		/// </summary>
		public ModelDimensionAttributeTable  ModelDimensionAttributTable
		{
			get
			{
				// The object cache is tried first; only a miss queries the database with an ID
				// filter built from the upper-case GUID.
				if (this.m_IDModelDimensionAttributTable != System.Guid.Empty)
				{
					ITreeBase o = this.Root().Cache.GetObject(this.m_IDModelDimensionAttributTable);
				    if (o is ModelDimensionAttributeTable) return (ModelDimensionAttributeTable) o;

					// A null parent gives a standalone collection, and it keeps the read-only flag
					// of this step.
					ModelDimensionAttributeTables objs=this.Root().Factory.CreateModelDimensionAttributeTables( null, this.IsReadOnly );
					objs.Init (DataObjectBase.WC_PREFIX + "ID='" + this.m_IDModelDimensionAttributTable.ToString().ToUpper() + "'");
					return objs[this.m_IDModelDimensionAttributTable];					
				}
				return null;
			}
		}

		/// <summary>
		/// The setter bypasses CanChange and SetChanged, so a value assigned here is not flagged as
		/// a change.
		/// </summary>
		public System.Guid ProjectCommandID
		{
			get
			{ 
				return this.m_IDProjectCommand;
			}
			internal set
			{
					this.m_IDProjectCommand = value;
			}
		}

		public ProjectCommand  ProjectCommand
		{
			get
			{
				this.OnAccess();
				if (this.m_IDProjectCommand != System.Guid.Empty)
				{
					ITreeBase o = this.Root().Cache.GetObject(this.m_IDProjectCommand);
				    if (o is ProjectCommand) return (ProjectCommand) o;

					ProjectCommands objs=this.Root().Factory.CreateProjectCommands( null, this.IsReadOnly );
					objs.Init (DataObjectBase.WC_PREFIX + "ID='" + this.m_IDProjectCommand.ToString().ToUpper() + "'");
					return objs[this.m_IDProjectCommand];					
				}
				return null;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember) this.OnAccess();	//refresh option while setting properties
				if (this.CanChange (true))
				{
					if (value != null)
					{
						// A command from another root is not linked; the reference is cleared
						// instead, just as it is for null.
						if (this.Root() == value.Root())
							this.m_IDProjectCommand = value.Identification();
						else
							this.m_IDProjectCommand = System.Guid.Empty;
					}
					else this.m_IDProjectCommand = System.Guid.Empty;
					this.SetChanged ();
				}
			}
		}

		public string MDXCube
		{
			get
			{ 
				this.OnAccess();
				return this.m_MDXCube;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember) this.OnAccess();	//refresh option while setting properties
				if (this.CanChange (true))
				{
					this.m_MDXCube = value;
					this.SetChanged ();
				}
			}
		}

		public string MDXDimension
		{
			get
			{ 
				this.OnAccess();
				return this.m_MDXDimension;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember) this.OnAccess();	//refresh option while setting properties
				if (this.CanChange (true))
				{
					this.m_MDXDimension = value;
					this.SetChanged ();
				}
			}
		}

		public string MDXHierarchy
		{
			get
			{ 
				this.OnAccess();
				return this.m_MDXHierarchy;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember) this.OnAccess();	//refresh option while setting properties
				if (this.CanChange (true))
				{
					this.m_MDXHierarchy = value;
					this.SetChanged ();
				}
			}
		}

		public string MDXProperty
		{
			get
			{ 
				this.OnAccess();
				return this.m_MDXProperty;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember) this.OnAccess();	//refresh option while setting properties
				if (this.CanChange (true))
				{
					this.m_MDXProperty = value;
					this.SetChanged ();
				}
			}
		}

		public string MDXAttributeMap
		{
			get
			{ 
				this.OnAccess();
				return this.m_MDXAttributeMap;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember) this.OnAccess();	//refresh option while setting properties
				if (this.CanChange (true))
				{
					this.m_MDXAttributeMap = value;
					this.SetChanged ();
				}
			}
		}

		/*exclude*/	IntValue m_MDXElementSource = new IntValue (IntValue.DefaultValue,false);
		public IntValue MDXElementSource
		{
			get
			{ 
				this.OnAccess();
				return this.m_MDXElementSource;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember) this.OnAccess();	//refresh option while setting properties
				if (this.CanChange (true))
				{
					// The IntValue object itself is replaced; any change made to its Value
					// directly does not pass through CanChange or SetChanged.
					this.m_MDXElementSource = value;
					this.SetChanged ();
				}
			}
		}




	#endregion
	}
}
