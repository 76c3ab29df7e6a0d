#pragma warning disable 1591

namespace AlnoLix.Tree
{
	using System;
	using System.Collections.Specialized;
	using System.Data;


	using ZalneZa.Common;
	using ZalneZa.Common.Application;
	using ZalneZa.Common.Diagnostics;
	using ZalneZa.Common.Utility;

	using AlnoLix.Tools;

		
	/// <summary>
	/// Business Object ProjectContentUpdate
	/// </summary>		
	public class ProjectContentUpdate : DataObjectBase
	{
	
		#region Constants

		/// <summary>Class name</summary>
		internal const string CLASSNAME = "ProjectContentUpdate";   
		/// <summary>Object type</summary>
		internal const string OBJECT_TYPE = "ProjectContentUpdate";   
		/// <summary>SSO Group</summary>   
		internal const bool OBJECTGROUP_SSO = false;   


		// The members as they are named in the database table
		internal const string MEMBER_ID = "ID";
		/// <summary>
		/// These strings must match the database column names exactly, since rows are read and
		/// written by indexing on them.
		/// </summary>
		internal const string MEMBER_IDPROJECTCONTENT = "IDProjectContent";
		internal const string MEMBER_UPDATETIME = "UpdateTime";
		internal const string MEMBER_CONTENTVERSION = "ContentVersion";
		internal const string MEMBER_UPDATETYPE = "UpdateType";
		internal const string MEMBER_DESCRIPTION = "Description";

		#endregion

		#region Properties
		
		// Public Link to the member names
		/// <summary>Object-member "ID" Property</summary>
		public static string Property_ID{ get{return MEMBER_ID;} }
		/// <summary>Object-member "IDProjectContent" Property</summary>
		public static string Property_IDProjectContent{ get{return MEMBER_IDPROJECTCONTENT;} }
		/// <summary>Object-member "UpdateTime" Property</summary>
		public static string Property_UpdateTime{ get{return MEMBER_UPDATETIME;} }
		/// <summary>Object-member "ContentVersion" Property</summary>
		public static string Property_ContentVersion{ get{return MEMBER_CONTENTVERSION;} }
		/// <summary>Object-member "UpdateType" Property</summary>
		public static string Property_UpdateType{ get{return MEMBER_UPDATETYPE;} }
		/// <summary>Object-member "Description" Property</summary>
		public static string Property_Description{ get{return MEMBER_DESCRIPTION;} }

		#endregion

		#region Object Members

		/// <summary>
		/// The list names every column this object maps; a column added to the table but not here
		/// is never read or written.
		/// </summary>
		internal override StringCollection DataMembers() 
		{ 
			return	new	StringCollection ( ) { 
				MEMBER_ID, 
				MEMBER_IDPROJECTCONTENT, 
				MEMBER_UPDATETIME, 
				MEMBER_CONTENTVERSION, 
				MEMBER_UPDATETYPE, 
				MEMBER_DESCRIPTION
				};
		}

	
		private ObjectId _id;
		private Guid m_ID;
		private Guid m_IDProjectContent;
		/// <summary>
		/// A new object starts with the current local time, not an empty date, so a save before
		/// UpdateTime is set still writes a real time.
		/// </summary>
		private DateTime m_UpdateTime = DateTime.Now;
		private string m_ContentVersion = "";
		private int m_UpdateType;
		private string m_Description;

		#endregion



		#region Constructors
		
		// Constructor of existing Object 
		internal protected ProjectContentUpdate( DataCollectionBase<ProjectContentUpdate> Parent , bool ReadOnly ) : base(Parent,ReadOnly)
		{
		}

		#endregion

		#region Identification

		/// <summary>
		/// Get the identification (a unique Identification)
		/// </summary>

		public override System.Guid Identification()
		{
			return(this.m_ID);
		}

	
		internal override void Identification( Guid ID )
		{
			this.m_ID = ID;
		}

		/// <summary>
		/// Get the name of inedtification column  set to objectType
		/// </summary>

		internal override string IdentificationColumn()
		{
			return "ID";
		}

		/// <summary>
		/// check if the object type must be an SSO or no
		/// </summary>
		internal override bool IsSsoMember()
		{
			return false;
		}

		internal override	bool MultipleParentType()
		{ 
			return	true;
		}

		/// <summary>
		/// Get the name of Identification (most unique attribut as a string)
		/// </summary>
		/// <remarks>
		/// Must be overwritten in derive class
		/// </remarks>
		public override string IdentificationName()
		{
			return "";
		}

		///<summary>
		/// Get the ObjectType as a string
		///</summary>

		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// Get the ObjectType as a string
		/// </summary>

		static public string ObjectName()
		{
			return OBJECT_TYPE;
		}
		#endregion

		#region Base Members

		/// <summary>
		/// Refresh the children collections
		/// </summary>
		/// <remarks>
		/// Refresh the collections only when created
		/// by factory method (to allow the correct evaluation
		/// when the Object is new)
		/// </remarks>

		protected override void RefreshCollections()
		{
			// A new object has no ID yet, so there are no children to refresh.
			if ( ID == Guid.Empty ) {
				return;
			}
		
		
		}

		/// <summary>
		/// Get the applicable MakeNameUnique value
		/// </summary>
		/// <returns>
		/// TRUE the name of the object has to be made unique
		/// </returns>
	
		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// Clear all member for a new empty object
		/// </summary>

		protected internal override void Clear()
		{	
			base.Clear();
			this.m_IDProjectContent = Guid.Empty;
			this.m_ContentVersion = "";
			this.m_UpdateType   = 0;
			this.m_Description 	= null;
		}

		internal override bool SupportLazyLoading() 
		{ 
			return	false;
		} 

		/// <summary>
		/// Refresh the members
		/// </summary>
		
		internal override void RefreshMember( DataRow dr ) 
		{
 			// The ID column is read through its string form, so the row may hold it as text or as
 			// a Guid.
 			this.m_ID = DWConvertion.ToGuid( dr[MEMBER_ID].ToString() );
			this.m_IDProjectContent = DWConvertion.ToGuid( dr[MEMBER_IDPROJECTCONTENT].ToString() );
			// UpdateTime, ContentVersion and UpdateType are cast without a DBNull check, so a null
			// in any of them throws here.
			this.m_UpdateTime = (DateTime) dr[MEMBER_UPDATETIME];
			this.m_ContentVersion = (string) dr[MEMBER_CONTENTVERSION];
			this.m_UpdateType = Convert.ToInt32 ( dr[MEMBER_UPDATETYPE] );
			// Description is the only nullable column here; DBNull becomes null in memory.
			if (! ( dr[MEMBER_DESCRIPTION] is System.DBNull)) {
				this.m_Description = (string) dr[MEMBER_DESCRIPTION];
			} else {
				this.m_Description = null;
			}
			
		}
	
		/// <summary>
		/// Update the members
		/// </summary>
		
		protected override void UpdateMember(DataTable dt, ref object[] arr) 
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCONTENT)] = this.m_IDProjectContent;
			arr[dt.Columns.IndexOf(MEMBER_UPDATETIME)] = this.m_UpdateTime;
			arr[dt.Columns.IndexOf(MEMBER_CONTENTVERSION)] = this.m_ContentVersion;
			arr[dt.Columns.IndexOf(MEMBER_UPDATETYPE)] = this.m_UpdateType;
			// A null Description is stored into the row array as null, not DBNull.
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = this.m_Description;
		}


		protected override void UpdateMemberFinished()
		{}

	
		/// <summary>
		/// Load a lazy member
		/// </summary>
		/// <remarks>
		/// Loads one of the member classes that are not loaded by default.
		/// </remarks>

		protected override void LoadLazy( DataRow dr, bool refresh ) 
		{
			if(! IsValid){ // to bypass the resharper warning
				return;}

		}


		/// <summary>
		/// Free the Lazy loading member if not modified
		/// </summary>
		/// <param name="recursive">True force all members to be recursively unloaded</param>
		/// <remarks>
		/// The property will only be freed in memory if a member-classe
		/// is present and wasn't modified.
		/// </remarks>

		protected override void FreeUnchangedLazyProperties( bool recursive)
		{
			if(! recursive){
				return;}
		}

		



		/// <summary>
		/// Save all memory changes to the repository
		/// </summary>
		/// <param name="recursive">Flag to force the reload of all 
		/// sub-collections.</param>
		/// <param name="throwException">Flag to throw an eventual occured Exception</param>
		
		internal override bool UpdateWithChildCollections( bool recursive , bool throwException )
		{
			// An invalid object skips its own save but still reports success, so the caller sees
			// true.
			if ( ! this.IsValid )
			{
                // 1104-DWO - whenever an object will be created in a wha context, 
                // we have to make shure that invalid objects could not save.
			}
			else
			{
				// update own data object

				if ( this.IsCheckedout || this.IsNew )
				{
					// Only checked-out or new objects are written; unchanged ones are left alone
					// and count as success.
					if (! this.Update ( throwException ) )
					{
						return false;
					}
				}
			}
			return true;
		}	
		
		#endregion

		#region Objects Members

		// Simple Members

		/// <summary>
		/// Gets the Guid ID (read-only)
		/// </summary>
		public System.Guid ID
		{
			get{
				return this.m_ID;
			}
		}

		public ObjectId Oid
		{
			get{
				// The ObjectId is built once and cached, so it keeps the ID it saw first even if
				// the ID changes later.
				return this._id ?? (this._id = new ObjectId(this.m_ID));
			}
		}

		/// <summary>
		/// Get an instance History for this object
		/// </summary>

		public ProjectContentUpdateHistories History
        {
            get
            {
				// A new history collection is created on every read of this property.
				ProjectContentUpdateHistories FooHistory = this.Root().Factory.CreateProjectContentUpdateHistories( this.Root(), this );
				return( FooHistory );
			}
		}

		/// <summary>
		/// Get or Set the stored value as a foreign key
		/// </summary>
		/// <remarks>IDProjectContent will not trigger a refresh of the member</remarks>
		public System.Guid IDProjectContent
		{
			get{
				OnAccess();
				return this.m_IDProjectContent;
			}
			set{ 
				if ( this.Root().AllowSetterToRefreshMember )
				{
					OnAccess();
				}
				if ( CanChange(true) ) {
					this.m_IDProjectContent = value;
					// Setting the foreign key also moves this object into the new parent's
					// ProjectContentUpdates collection, so the old parent stops listing it.
					if ( ProjectContent != null && ! Parent.Equals( ProjectContent.ProjectContentUpdates ) )
					{
						ApplicationContext.Log.Debug( GetType() , 101 , "ProjectContentUpdate {0} is changing Parent to {1}", Identification(), ProjectContent.Identification() );
						Parent = ProjectContent.ProjectContentUpdates;
					}		
					SetChanged();
				}
			}
		}

		public ProjectContent ProjectContent
		{
			get{ 	
				if ( this.m_IDProjectContent != Guid.Empty )
				{
					// The shared cache is tried first; only on a miss is the parent loaded from
					// the database with a query on its ID.
					ITreeBase  foo = this.Root().Cache.GetObject  ( m_IDProjectContent );	
					if ( foo is ProjectContent)
					{
						return ((ProjectContent) foo );				
					}
					ProjectContents  FooCollection = this.Root().Factory.CreateProjectContents ( null , this.IsReadOnly );
					// The ID is upper-cased in the filter so it matches the stored text form.
					FooCollection.Init( DataObjectBase.WC_PREFIX + $"ID='{m_IDProjectContent.ToString().ToUpper()}'" );
					return  FooCollection[m_IDProjectContent];
				}
				// An empty foreign key gives null rather than an exception.
				return	null ;
			}
		}
		/// <summary>
		/// Gets and sets UpdateTime
		/// </summary>

		public System.DateTime UpdateTime
		{
			get{
				OnAccess();
				return this.m_UpdateTime;
			}
			set{ 
				if ( this.Root().AllowSetterToRefreshMember )
				{
					OnAccess();
				}
				if ( CanChange(true) ) {	
					this.m_UpdateTime = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Gets and sets ContentVersion
		/// </summary>

		public System.String ContentVersion
		{
			get{
				OnAccess();
				return this.m_ContentVersion;
			}
			set{ 
				if ( this.Root().AllowSetterToRefreshMember )
				{
					OnAccess();
				}
				if ( CanChange(true) ) {	
					this.m_ContentVersion = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Gets and sets UpdateType
		/// </summary>

		public System.Int32 UpdateType
		{
			get{
				OnAccess();
				return this.m_UpdateType;
			}
			set{ 
				if ( this.Root().AllowSetterToRefreshMember )
				{
					OnAccess();
				}
				if ( CanChange(true) ) {	
					this.m_UpdateType = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Gets and sets Description
		/// </summary>
		///<remarks>
		///Can contain a value or a DBNull
		///</remarks>        
		
		public System.String Description
		{
			get{
				OnAccess();
				return this.m_Description;
			}
			set{ 
				if ( this.Root().AllowSetterToRefreshMember )
				{
					OnAccess();
				}
				if ( CanChange(true) ) {
					this.m_Description = value;
					SetChanged();
				}
			}
		}
		
		#endregion

	}
}
