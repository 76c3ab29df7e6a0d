#pragma warning disable 1591

namespace AlnoLix.Tree
{
	using System;
	using System.Collections.Specialized;
	using System.Data;


	using ZalneZa.Common;
	using ZalneZa.Common.Application;
	using ZalneZa.Common.Security;

	using AlnoLix.Tools;

		
	/// <summary>
	/// Business Object ProjectOrModelUserPermission
	/// </summary>		
	public class DashboardCatalogUserPermission : DataObjectBase
	{
	
		#region Constants

		/// <summary>Class name</summary>
		internal const string CLASSNAME = "DashboardCatalogUserPermission";   
		/// <summary>Object type</summary>
		internal const string OBJECT_TYPE = "ProjectOrModelUserPermission";   
		/// <summary>SSO Group</summary>   
		internal const bool OBJECTGROUP_SSO = false;   


		// The members as they are named in the database table
		internal const string MEMBER_ID = "ID";
		/// <summary>
		/// These strings must match the database column names exactly, since rows are read and
		/// written by indexing on them.
		/// </summary>
		internal const string MEMBER_IDPERMISSION = "IDPermission";
		internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
		internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";


		#endregion

		#region Properties
		
		// Public Link to the member names
		/// <summary>Object-member "ID" Property</summary>
		public static string Property_ID{ get{return MEMBER_ID;} }
		/// <summary>Object-member "IDPermission" Property</summary>
		public static string Property_IDPermission{ get{return MEMBER_IDPERMISSION;} }
		/// <summary>Object-member "IDAuthorizationObject" Property</summary>
		public static string Property_IDAuthorizationObject{ get{return MEMBER_IDAUTHORIZATIONOBJECT;} }
		/// <summary>Object-member "IDProjectOrModel" Property</summary>
		public static string Property_IDProjectOrModel{ get{return MEMBER_IDPROJECTORMODEL;} }

		#endregion

		#region Object Members

		/// <summary>
		/// The list names every column this object maps; a column not listed is never read or
		/// written.
		/// </summary>
		internal override StringCollection DataMembers() 
		{ 
			return	new	StringCollection ( ) { 
				MEMBER_ID, 
				MEMBER_IDPERMISSION, 
				MEMBER_IDAUTHORIZATIONOBJECT, 
				MEMBER_IDPROJECTORMODEL
				};
		}

	
		private ObjectId _id;
		private Guid m_ID;
		private Guid m_IDPermission;
		private Guid m_IDAuthorizationObject;
		private Guid m_IDProjectOrModel;


		#endregion



		#region Constructors
		
		// Constructor of existing Object 
		internal protected DashboardCatalogUserPermission( DataCollectionBase<DashboardCatalogUserPermission> Parent , bool ReadOnly ) : base(Parent,ReadOnly)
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
			// The object type differs from the class name, so lookups by type use
			// "ProjectOrModelUserPermission".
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
			this.m_IDPermission = Guid.Empty;
			this.m_IDAuthorizationObject = Guid.Empty;
			this.m_IDProjectOrModel = Guid.Empty;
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
 			// All four keys are read through their string form, so the row may hold them as text
 			// or as Guids.
 			this.m_ID = DWConvertion.ToGuid( dr[MEMBER_ID].ToString() );
			this.m_IDPermission = DWConvertion.ToGuid( dr[MEMBER_IDPERMISSION].ToString() );
			this.m_IDAuthorizationObject = DWConvertion.ToGuid( dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString() );
			this.m_IDProjectOrModel = DWConvertion.ToGuid( dr[MEMBER_IDPROJECTORMODEL].ToString() );
			
		}
	
		/// <summary>
		/// Update the members
		/// </summary>
		
		protected override void UpdateMember(DataTable dt, ref object[] arr) 
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = this.m_IDPermission;
			arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = this.m_IDAuthorizationObject;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = this.m_IDProjectOrModel;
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
			// An invalid object skips its save but still reports success.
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
					// Only checked-out or new objects are written; unchanged ones count as
					// success.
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
				// The ObjectId is built once and cached, so it keeps the ID it saw first.
				return this._id ?? (this._id = new ObjectId(this.m_ID));
			}
		}

		/// <summary>
		/// Get an instance History for this object
		/// </summary>

		public DashboardCatalogUserPermissionHistories History
        {
            get
            {
				DashboardCatalogUserPermissionHistories FooHistory = this.Root().Factory.CreateDashboardCatalogUserPermissionHistories( this.Root(), this );
				return( FooHistory );
			}
		}

		/// <summary>
		/// Get or Set the stored value as a foreign key
		/// </summary>
		/// <remarks>IDPermission will not trigger a refresh of the member</remarks>
		public System.Guid PermissionID
		{
			get{

				return this.m_IDPermission;
			}
			// The internal setter writes the key directly, with no check-out test and no change
			// mark, so the change is not saved by itself.
			internal set{ 

					this.m_IDPermission = value;
			}
		}

		/// <summary>
		/// Gets a Permission referenced by the member IDPermission 
		/// or sets a reference to IDPermission. 
		/// </summary>
		
		public Permission Permission
		{
			get{ 	
				if ( this.m_IDPermission != Guid.Empty )
				{
					// The shared cache is tried first; only on a miss is the permission loaded by
					// its ID.
					ITreeBase  foo = this.Root().Cache.GetObject  ( m_IDPermission );	
					if ( foo is Permission)
					{
						return ((Permission) foo );				
					}
					Permissions  FooCollection = this.Root().Factory.CreatePermissions ( null , this.IsReadOnly );
					FooCollection.Init( DataObjectBase.WC_PREFIX + $"ID='{m_IDPermission.ToString().ToUpper()}'" );
					return  FooCollection[m_IDPermission];
				}
				// Unlike the optional links in the other objects, an empty permission key throws
				// instead of giving null.
				throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "Permission" );
			}
			set{ 
				if ( this.Root().AllowSetterToRefreshMember )
				{
					OnAccess();
				}
				if ( this.CanChange(true) ) {

					// A null value throws, so the link cannot be cleared through this setter.
					if ( value != null )
					{
						// check members root
						if ( this.Root() == value.Root() )
						{
							m_IDPermission = value.Identification();
						}
						else
						{ 
							throw new InconsistentMemberPropertyException(
								InconsistentMemberPropertyException.Property.Root,
								ObjectType(), Root().CosID, value.Root().CosID );

						}					
					}
					else
					{ 
						throw new DWCoreEmptyArgumentException("Permission"); 
					}

					SetChanged();
				}	
			}
		}
		/// <summary>
		/// Get or Set the stored value as a foreign key
		/// </summary>
		/// <remarks>IDAuthorizationObject will not trigger a refresh of the member</remarks>
		public System.Guid AuthorizationObjectID
		{
			get{

				return this.m_IDAuthorizationObject;
			}
			// The internal setter writes the key directly, with no check-out test and no change
			// mark.
			internal set{ 

					this.m_IDAuthorizationObject = value;
			}
		}

		/// <summary>
		/// Gets a AuthorizationObject referenced by the member IDAuthorizationObject 
		/// or sets a reference to IDAuthorizationObject. 
		/// </summary>
		
		public AuthorizationObject AuthorizationObject
		{
			get{ 	
				if ( this.m_IDAuthorizationObject != Guid.Empty )
				{
					ITreeBase  foo = this.Root().Cache.GetObject  ( m_IDAuthorizationObject );	
					if ( foo is AuthorizationObject)
					{
						return ((AuthorizationObject) foo );				
					}
					AuthorizationObjects  FooCollection = this.Root().Factory.CreateAuthorizationObjects ( null , this.IsReadOnly );
					FooCollection.Init( DataObjectBase.WC_PREFIX + $"ID='{m_IDAuthorizationObject.ToString().ToUpper()}'" );
					return  FooCollection[m_IDAuthorizationObject];
				}
				// An empty authorization key throws instead of giving null.
				throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "AuthorizationObject" );
			}
			set{ 
				if ( this.Root().AllowSetterToRefreshMember )
				{
					OnAccess();
				}
				if ( this.CanChange(true) ) {

					// A null value throws and objects from another root are refused, so the key
					// always names an object from this root.
					if ( value != null )
					{
						// check members root
						if ( this.Root() == value.Root() )
						{
							m_IDAuthorizationObject = value.Identification();
						}
						else
						{ 
							throw new InconsistentMemberPropertyException(
								InconsistentMemberPropertyException.Property.Root,
								ObjectType(), Root().CosID, value.Root().CosID );

						}					
					}
					else
					{ 
						throw new DWCoreEmptyArgumentException("AuthorizationObject"); 
					}

					SetChanged();
				}	
			}
		}
		/// <summary>
		/// Get or Set the stored value as a foreign key
		/// </summary>
		/// <remarks>IDProjectOrModel will not trigger a refresh of the member</remarks>
		public System.Guid DashboardCatalogID
		{
			get{

				return this.m_IDProjectOrModel;
			}
			// The internal setter writes the key directly, with no check-out test and no change
			// mark.
			internal set{ 

					this.m_IDProjectOrModel = value;
			}
		}

		/// <summary>
		/// Gets a DashboardCatalog referenced by the member IDProjectOrModel 
		/// or sets a reference to IDProjectOrModel. 
		/// </summary>
		
		public DashboardCatalog DashboardCatalog
		{
			get{ 	
				if ( this.m_IDProjectOrModel != Guid.Empty )
				{
					// The catalogue is kept in the IDProjectOrModel column; the cache is tried
					// before a query by ID.
					ITreeBase  foo = this.Root().Cache.GetObject  ( m_IDProjectOrModel );	
					if ( foo is DashboardCatalog)
					{
						return ((DashboardCatalog) foo );				
					}
					DashboardCatalogs  FooCollection = this.Root().Factory.CreateDashboardCatalogs ( null , this.IsReadOnly );
					FooCollection.Init( DataObjectBase.WC_PREFIX + $"ID='{m_IDProjectOrModel.ToString().ToUpper()}'" );
					return  FooCollection[m_IDProjectOrModel];
				}
				// An empty catalogue key throws instead of giving null.
				throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "DashboardCatalog" );
			}
			set{ 
				if ( this.Root().AllowSetterToRefreshMember )
				{
					OnAccess();
				}
				if ( this.CanChange(true) ) {

					// A null value throws and objects from another root are refused, so the key
					// always names an object from this root.
					if ( value != null )
					{
						// check members root
						if ( this.Root() == value.Root() )
						{
							m_IDProjectOrModel = value.Identification();
						}
						else
						{ 
							throw new InconsistentMemberPropertyException(
								InconsistentMemberPropertyException.Property.Root,
								ObjectType(), Root().CosID, value.Root().CosID );

						}					
					}
					else
					{ 
						throw new DWCoreEmptyArgumentException("DashboardCatalog"); 
					}

					SetChanged();
				}	
			}
		}
		
		#endregion

	}
}
