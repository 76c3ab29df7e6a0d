using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using AlnoLix.Interfaces;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Implements a 'one object window' into the DataWarehouse database to 'ModelDocumentationWord'.
	/// </summary>
	/// <remarks>
	/// <b>Table ModelDocumentationWord description:</b><br>
	/// </remarks>
	public class ModelDocumentationWord : DataObjectBase
	{

	#region class constants
		/// <summary>The classname of the object.</summary>
		internal const string CLASSNAME = "ModelDocumentationWord";
		/// <summary>The object type ('ModelDocumentationWord') of this member.</summary>
		internal const string OBJECT_TYPE = "ModelDocumentationWord";
		/// <summary>Defines, if this object is a SSO object.</summary>
		internal const bool OBJECTGROUP_SSO = false;
		/// <summary>Gets the property 'ID'.</summary>
		internal const string MEMBER_ID = "ID";
		/// <summary>Gets the property 'IDModel'.</summary>
		internal const string MEMBER_IDMODEL = "IDModel";
		/// <summary>Gets the property 'Name'.</summary>
		internal const string MEMBER_NAME = "Name";
		/// <summary>Gets the property 'Description'.</summary>
		internal const string MEMBER_DESCRIPTION = "Description";
		/// <summary>Gets the property 'DestinationFilename'.</summary>
		internal const string MEMBER_DESTINATIONFILENAME = "DestinationFilename";
		/// <summary>Gets the property 'Templatename'.</summary>
		internal const string MEMBER_TEMPLATENAME = "Templatename";
		/// <summary>Gets the property 'Columnsize'.</summary>
		internal const string MEMBER_COLUMNSIZE = "Columnsize";
		/// <summary>Gets the property 'Header'.</summary>
		internal const string MEMBER_HEADER = "Header";
		/// <summary>Gets the property 'IDProjectCommand'.</summary>
		internal const string MEMBER_IDPROJECTCOMMAND = "IDProjectCommand";
		/// <summary>Gets the property 'IDModelSQLList'.</summary>
		internal const string MEMBER_IDMODELSQLLIST = "IDModelSQLList";

		/// <summary>Gets the name of property 'ID'.</summary>
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}
		/// <summary>Gets the name of property 'IDModel'.</summary>
		public static string Property_IDModel
		{
			get { return MEMBER_IDMODEL; }
		}
		/// <summary>Gets the name of property 'Name'.</summary>
		public static string Property_Name
		{
			get { return MEMBER_NAME; }
		}
		/// <summary>Gets the name of property 'Description'.</summary>
		public static string Property_Description
		{
			get { return MEMBER_DESCRIPTION; }
		}
		/// <summary>Gets the name of property 'DestinationFilename'.</summary>
		public static string Property_DestinationFilename
		{
			get { return MEMBER_DESTINATIONFILENAME; }
		}
		/// <summary>Gets the name of property 'Templatename'.</summary>
		public static string Property_Templatename
		{
			get { return MEMBER_TEMPLATENAME; }
		}
		/// <summary>Gets the name of property 'Columnsize'.</summary>
		public static string Property_Columnsize
		{
			get { return MEMBER_COLUMNSIZE; }
		}
		/// <summary>Gets the name of property 'Header'.</summary>
		public static string Property_Header
		{
			get { return MEMBER_HEADER; }
		}
		/// <summary>Gets the name of property 'IDProjectCommand'.</summary>
		public static string Property_IDProjectCommand
		{
			get { return MEMBER_IDPROJECTCOMMAND; }
		}
		/// <summary>Gets the name of property 'IDModelSQLList'.</summary>
		public static string Property_IDModelSQLList
		{
			get { return MEMBER_IDMODELSQLLIST; }
		}

		/// <summary>
		/// The order of this list follows the MEMBER_ constants; each name must match a column read
		/// in RefreshMember.
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			return new System.Collections.Specialized.StringCollection
				{
					MEMBER_ID, MEMBER_IDMODEL, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_DESTINATIONFILENAME, MEMBER_TEMPLATENAME, MEMBER_COLUMNSIZE, MEMBER_HEADER, MEMBER_IDPROJECTCOMMAND, MEMBER_IDMODELSQLLIST}; 
		}
	#endregion

	#region member variables and properties

		/// <summary>
		/// Created on first read of Oid from m_ID, and not reset when the ID changes.
		/// </summary>
		private ZalneZa.Common.ObjectId _id;
		private Guid	m_ID;
		private Guid	m_IDModel;
		private string	m_Name = "";
		private string	m_Description;
		private string	m_DestinationFilename;
		private string	m_Templatename;
		private string	m_Columnsize;
		private string	m_Header;
		private Guid	m_IDProjectCommand;
		private Guid	m_IDModelSQLList;
	#endregion

	#region constructor and destructor
		/// <summary>
		/// The constructor. This should not been used. To create a new instance use the Factory instead.
		/// </summary>
		/// <param name="Parent">Returns the Parent.</param>
		/// <param name="ReadOnly">'readonly' specifies a readonly object.</param>
		protected internal ModelDocumentationWord(DataCollectionBase<ModelDocumentationWord> Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

	#endregion

	#region DataObject

		#region Identification
		
		public override Guid Identification()
		{
			return m_ID; 
		}

		internal override void Identification(Guid ID)
		{
			this.m_ID = ID;
		}

		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}
		
		// dangerous for versions before 5.4 because of core dynamic tries
		internal override bool MultipleParentType()
		{
			return true;
		}
		
		public override string IdentificationName()
		{
			OnAccess();
			return m_Name;
		}
		#endregion
		
		#region ObjectType
		/// <summary>
		/// Gets the name of the static type of this object*
		/// </summary>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}
		
		/// <summary>
		/// Gets the name of the static type of this object (without need ot instance object)*
		/// </summary>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}
		#endregion

		#region Refreshing members
		
		#region abstract methods
		/// <summary>
		/// Refreshes all typed ChildCollections of this object, if any.
		/// </summary>
		protected override void RefreshCollections()
		{
		}
		/// <summary>
		/// Returns true, if this object's name is an unique one for all members of a collection.
		/// </summary>
		protected override bool MakeNameUnique()
		{
			return false;
		}
		
		/// <summary>
		/// Frees external objects, if any (and all unchanged lazy properties). Called from base.Clear().
		/// </summary>
		protected internal override void Clear()
		{
			// ID is kept, so the object stays identifiable after its values are cleared; Name goes
			// back to an empty string, not null.
			base.Clear();
			this.m_IDModel = Guid.Empty;
			this.m_Name = "";
			this.m_Description = null;
			this.m_DestinationFilename = null;
			this.m_Templatename = null;
			this.m_Columnsize = null;
			this.m_Header = null;
			this.m_IDProjectCommand = Guid.Empty;
			this.m_IDModelSQLList = Guid.Empty;
		}
		
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		/// <summary>
		/// Refresh the properties of the object by the given row from the collection.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			// ID, IDModel and Name are read without a DBNull check, so a null in any of them
			// throws.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"].ToString());
			m_IDModel = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDModel"].ToString());
			m_Name = (string) dr["Name"];
			if (!(dr["Description"] is System.DBNull))
				m_Description = (string) dr["Description"];
			else
				m_Description = null;
			if (!(dr["DestinationFilename"] is System.DBNull))
				m_DestinationFilename = (string) dr["DestinationFilename"];
			else
				m_DestinationFilename = null;
			if (!(dr["Templatename"] is System.DBNull))
				m_Templatename = (string) dr["Templatename"];
			else
				m_Templatename = null;
			if (!(dr["Columnsize"] is System.DBNull))
				m_Columnsize = (string) dr["Columnsize"];
			else
				m_Columnsize = null;
			if (!(dr["Header"] is System.DBNull))
				m_Header = (string) dr["Header"];
			else
				m_Header = null;
			// A database NULL in an optional reference is held as Guid.Empty in memory.
			if (!(dr["IDProjectCommand"] is System.DBNull))
				m_IDProjectCommand = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDProjectCommand"].ToString());
			else
				m_IDProjectCommand = System.Guid.Empty;
			if (!(dr["IDModelSQLList"] is System.DBNull))
				m_IDModelSQLList = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDModelSQLList"].ToString());
			else
				m_IDModelSQLList = System.Guid.Empty;
		}
		#endregion

		#region class methods
		/// <summary>
		/// Methods to facilitate DB updates. Primary operations insert and update are mutually exclusive. Appropriate status needs to be set prior to calling methods.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Columns are found by name through IndexOf, so the column order of the table does not
			// matter.
			arr[dt.Columns.IndexOf("ID")] = m_ID;
			arr[dt.Columns.IndexOf("IDModel")] = m_IDModel;
			arr[dt.Columns.IndexOf("Name")] = m_Name;
			arr[dt.Columns.IndexOf("Description")] = m_Description;
			arr[dt.Columns.IndexOf("DestinationFilename")] = m_DestinationFilename;
			arr[dt.Columns.IndexOf("Templatename")] = m_Templatename;
			arr[dt.Columns.IndexOf("Columnsize")] = m_Columnsize;
			arr[dt.Columns.IndexOf("Header")] = m_Header;
			// Guid.Empty is written back as DBNull, the reverse of the mapping in RefreshMember.
			if (m_IDProjectCommand != System.Guid.Empty)
				arr[dt.Columns.IndexOf("IDProjectCommand")] = m_IDProjectCommand;
			else
				arr[dt.Columns.IndexOf("IDProjectCommand")] = DBNull.Value; 
			if (m_IDModelSQLList != System.Guid.Empty)
				arr[dt.Columns.IndexOf("IDModelSQLList")] = m_IDModelSQLList;
			else
				arr[dt.Columns.IndexOf("IDModelSQLList")] = DBNull.Value; 
		}
		#endregion
				
		#region class methods
		/// <summary>
		/// Method called after a DB update has taken place.
		/// </summary>
		protected override void UpdateMemberFinished()
		{ 
		}
		#endregion
		#region LoadLazy
		/// <summary>
		/// Loads the values of all lazy properties from the database. Call only if SupportLazyLoading() returns true.
		/// </summary>
		/// <param name="dr">Returns the datarow of the node.</param>
		/// <param name="refresh">true, if the method is called from the Refresh surrounding. Lazy updates otherwise.</param>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
		}
		#endregion

		#region class methods
		#region FreeUnchangedLazyProperties
		/// <summary>
		/// Free all 'lazy' properties if not changed. Called from base.FreeMemory();
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}
		#endregion

		#endregion
		#endregion
		
		#region class methods
		#region UpdateWithChildCollections
		/// <summary>
		/// Updates this object in the database.
		/// </summary>
		/// <param name="recursive">True, if you're calling the method for an child (non-root) object and its children.
		/// Set it always to false, if you have to call the method for the root object.
		/// </param>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Invalid objects, and valid ones that are neither checked out nor new, count as
			// success without any write.
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{ // update youself
					if (Update(throwException) == false)
					{
						return false;
					}
				}
			}
			return true;
		}
		#endregion
		#endregion

	#endregion

	#region public members
		/// <summary>
		/// Gets the ID. (ID)
		/// </summary>
		///<remarks>
		/// 
		///</remarks>
		public Guid ID
		{
			get
			{
				
				// Unlike the other getters, this one does not call OnAccess, so it returns the ID
				// as it stands.
				return m_ID;
			}
		}
		/// <summary>
		/// Gets the unique ObjectId.
		/// </summary>
		public ZalneZa.Common.ObjectId Oid
		{
			get { return _id ?? (_id = new ZalneZa.Common.ObjectId(m_ID)); }
		}
		/// <summary>
		/// Returns the History of this object. The history after refreshing is always filtered by object id. 
		/// Change the history filter by accessing the history member.
		/// </summary>
		public ModelDocumentationWordHistories History
		{
			get
			{
				// A new history collection is built on every read, so the caller should keep a
				// reference instead of reading the property again.
				ModelDocumentationWordHistories tmpH =  Root().Factory.CreateModelDocumentationWordHistories(this.Root(), this);
				return tmpH;
			}
		}
		/// <summary>
		/// Gets or sets the IDModel. (Reference/Id to a 'Model' object)
		/// </summary>
		///<remarks>
		/// - References the ID of type 'Model'.
		///</remarks>
		public Guid IDModel
		{
			get
			{
				OnAccess();
				return m_IDModel;
			}
			set
			{
				// Loading before the write is optional and controlled by the root.
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true)) 
				{
					m_IDModel = value;
					// Moving to another model also moves the object into that model's collection;
					// this setter is the only place that changes Parent.
					if ((this.Model != null) && !Parent.Equals(Model.ModelDocumentationWords))
					{
						ApplicationContext.Log.Debug(GetType(), 101, "ModelDocumentationWord {0} is changing Parent to {1}", Identification(), Model.Identification());
						Parent = Model.ModelDocumentationWords;
					}
					SetChanged();
				}
			}
					
		}
					
		/// <summary> This method returns the referenced Model.</summary>
		///<remarks>Returns the Model and loads it from the Database, if needed.
		///The referenced Model (Parent), this member belongs to.</remarks>
		/// <value> The object of type Model. If the member is 'null' it returns null.</value>
		public Model Model
		{
			get
			{
				// Guid.Empty means there is no reference, so null is returned.
				if (m_IDModel != System.Guid.Empty)
				{
					// The cache is tried first; only on a miss is a single-row query built from
					// the upper-case ID.
					ITreeBase obj = this.Root().Cache.GetObject(m_IDModel);
					if (obj is Model)
						return (Model)obj;
					Models coll = this.Root().Factory.CreateModels(null, IsReadOnly); 
					coll.Init(WC_PREFIX + "ID='" + m_IDModel.ToString().ToUpper() + "'"); 
					return coll[m_IDModel];
				}
				else
					return null;
			}
		}
		
		/// <summary>
		/// Gets or sets the Name. (Object name)
		/// </summary>
		///<remarks>
		/// 
		///</remarks>
		public string Name
		{
			get
			{
				OnAccess();
				return m_Name;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true)) 
				{
					m_Name = value;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the Description. (Object description)
		/// </summary>
		///<remarks>
		/// - Is NULL able.
		///</remarks>
		public string Description
		{
			get
			{
				OnAccess();
				return m_Description;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true)) 
				{
					m_Description = value;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the DestinationFilename.
		/// </summary>
		///<remarks>
		/// - Is NULL able.
		///</remarks>
		public string DestinationFilename
		{
			get
			{
				OnAccess();
				return m_DestinationFilename;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true)) 
				{
					m_DestinationFilename = value;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the Templatename.
		/// </summary>
		///<remarks>
		/// - Is NULL able.
		///</remarks>
		public string Templatename
		{
			get
			{
				OnAccess();
				return m_Templatename;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true)) 
				{
					m_Templatename = value;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the Columnsize.
		/// </summary>
		///<remarks>
		/// - Is NULL able.
		///</remarks>
		public string Columnsize
		{
			get
			{
				OnAccess();
				return m_Columnsize;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true)) 
				{
					m_Columnsize = value;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the Header.
		/// </summary>
		///<remarks>
		/// - Is NULL able.
		///</remarks>
		public string Header
		{
			get
			{
				OnAccess();
				return m_Header;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true)) 
				{
					m_Header = value;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the IDProjectCommand. (Reference/Id to a 'ProjectCommand' object)
		/// </summary>
		///<remarks>
		/// - References the ID of type 'ProjectCommand'.
		/// - Is NULL able.
		///</remarks>
		public Guid ProjectCommandID
		{
			// This getter skips OnAccess and may return a value that is not yet loaded; the
			// internal setter bypasses CanChange and change tracking.
			get
			{
				return m_IDProjectCommand;
			}
			internal set
			{ 
				m_IDProjectCommand = value;
			}
		}

		/// <summary> This method returns the referenced ProjectCommand.</summary>
		///<remarks>Returns the ProjectCommand and loads it from the Database, if needed.
		///The referenced ProjectCommand</remarks>
		/// <value> The object of type ProjectCommand. If the member is 'null' it returns null.</value>
		public ProjectCommand ProjectCommand
		{
			get
			{
				OnAccess();
				if (m_IDProjectCommand != System.Guid.Empty)
				{
					ITreeBase obj = this.Root().Cache.GetObject(m_IDProjectCommand);
					if (obj is ProjectCommand)
						return (ProjectCommand)obj;
					ProjectCommands coll = this.Root().Factory.CreateProjectCommands(null, IsReadOnly); 
					coll.Init(WC_PREFIX + "ID='" + m_IDProjectCommand.ToString().ToUpper() + "'"); 
					return coll[m_IDProjectCommand];
				}
				else
					return null;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true)) 
				{
					if (value != null)
					{
						// An object from another root is not linked; the reference is cleared
						// instead.
						if ((object)this.Root() == (object)value.Root())
							m_IDProjectCommand = value.Identification();
						else
							m_IDProjectCommand = System.Guid.Empty;
					}
					else
						m_IDProjectCommand = System.Guid.Empty;
					SetChanged();
				}
			}
					
		}
		/// <summary>
		/// Gets or sets the IDModelSQLList. (Reference/Id to a 'ModelSQLList' object)
		/// </summary>
		///<remarks>
		/// - References the ID of type 'ModelSQLList'.
		/// - Is NULL able.
		///</remarks>
		public Guid ModelSQLListID
		{
			// This getter skips OnAccess, and the internal setter bypasses CanChange and change
			// tracking.
			get
			{
				return m_IDModelSQLList;
			}
			internal set
			{ 
				m_IDModelSQLList = value;
			}
		}

		/// <summary> This method returns the referenced ModelSQLList.</summary>
		///<remarks>Returns the ModelSQLList and loads it from the Database, if needed.
		///The referenced ModelSQLList</remarks>
		/// <value> The object of type ModelSQLList. If the member is 'null' it returns null.</value>
		public ModelSQLList ModelSQLList
		{
			get
			{
				OnAccess();
				if (m_IDModelSQLList != System.Guid.Empty)
				{
					ITreeBase obj = this.Root().Cache.GetObject(m_IDModelSQLList);
					if (obj is ModelSQLList)
						return (ModelSQLList)obj;
					ModelSQLLists coll = this.Root().Factory.CreateModelSQLLists(null, IsReadOnly); 
					coll.Init(WC_PREFIX + "ID='" + m_IDModelSQLList.ToString().ToUpper() + "'"); 
					return coll[m_IDModelSQLList];
				}
				else
					return null;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true)) 
				{
					if (value != null)
					{
						// An object from another root is not linked; the reference is cleared
						// instead.
						if ((object)this.Root() == (object)value.Root())
							m_IDModelSQLList = value.Identification();
						else
							m_IDModelSQLList = System.Guid.Empty;
					}
					else
						m_IDModelSQLList = System.Guid.Empty;
					SetChanged();
				}
			}
					
		}
	#endregion
	}
}
