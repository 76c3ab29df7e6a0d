#pragma warning disable 1591

namespace AlnoLix.Tree
{
	using System;
	using System.Collections.Specialized;
	using System.Data;


	using ZalneZa.Common;
	using ZalneZa.Common.Application;

	using AlnoLix.Tools;

		
	/// <summary>
	/// Business Object DashboardWidgetNetwork
	/// </summary>		
	public class DashboardWidgetNetwork : DataObjectBase
	{
	
		#region Constants

		/// <summary>Class name</summary>
		internal const string CLASSNAME = "DashboardWidgetNetwork";   
		/// <summary>Object type</summary>
		internal const string OBJECT_TYPE = "DashboardWidgetNetwork";   
		/// <summary>SSO Group</summary>   
		internal const bool OBJECTGROUP_SSO = false;   


		// The members as they are named in the database table
		internal const string MEMBER_ID = "ID";
		/// <summary>
		/// These strings must match the database column names exactly, since rows are read and
		/// written by indexing on them.
		/// </summary>
		internal const string MEMBER_IDDASHBOARD = "IDDashboard";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_PARAMETERVALUETYPE = "ParameterValueType";
		internal const string MEMBER_PARAMETERVALUE = "ParameterValue";


		#endregion

		#region Properties
		
		// Public Link to the member names
		/// <summary>Object-member "ID" Property</summary>
		public static string Property_ID{ get{return MEMBER_ID;} }
		/// <summary>Object-member "IDDashboard" Property</summary>
		public static string Property_IDDashboard{ get{return MEMBER_IDDASHBOARD;} }
		/// <summary>Object-member "Name" Property</summary>
		public static string Property_Name{ get{return MEMBER_NAME;} }
		/// <summary>Object-member "ParameterValueType" Property</summary>
		public static string Property_ParameterValueType{ get{return MEMBER_PARAMETERVALUETYPE;} }
		/// <summary>Object-member "ParameterValue" Property</summary>
		public static string Property_ParameterValue{ get{return MEMBER_PARAMETERVALUE;} }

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
				MEMBER_IDDASHBOARD, 
				MEMBER_NAME, 
				MEMBER_PARAMETERVALUETYPE, 
				MEMBER_PARAMETERVALUE
				};
		}

	
		private ObjectId _id;
		private Guid m_ID;
		private Guid m_IDDashboard;
		private string m_Name = "";
		private string m_ParameterValueType;
		private string m_ParameterValue;
		private DashboardWidgetNetworkNodes m_DashboardWidgetNetworkNodes;


		#endregion



		#region Constructors
		
		// Constructor of existing Object 
		internal protected DashboardWidgetNetwork( DataCollectionBase<DashboardWidgetNetwork> Parent , bool ReadOnly ) : base(Parent,ReadOnly)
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
			// The name is loaded before it is returned, since it serves as this object's
			// identifying name.
			this.OnAccess();
			return this.m_Name;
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
			if ( ID == Guid.Empty ) {
				return;
			}
		
		
			// Only a node collection already loaded is refreshed; one never read stays unloaded.
			if ( m_DashboardWidgetNetworkNodes != null )
			{
				m_DashboardWidgetNetworkNodes.ForceRefresh();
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
			// Network names are made unique, unlike the other objects here.
			return true;
		}

		/// <summary>
		/// Clear all member for a new empty object
		/// </summary>

		protected internal override void Clear()
		{	
			base.Clear();
			this.m_IDDashboard = Guid.Empty;
			this.m_Name = "";
			this.m_ParameterValueType = null;
			this.m_ParameterValue = null;
			// Dropping the node collection makes the next read of DashboardWidgetNetworkNodes load
			// it again.
			this.m_DashboardWidgetNetworkNodes = null;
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
 			this.m_ID = DWConvertion.ToGuid( dr[MEMBER_ID].ToString() );
			this.m_IDDashboard = DWConvertion.ToGuid( dr[MEMBER_IDDASHBOARD].ToString() );
			// Name is cast without a DBNull check, so a null name in the row throws here.
			this.m_Name = (string) dr[MEMBER_NAME];
			// The two parameter columns may be null; DBNull becomes null in memory.
			if (! ( dr[MEMBER_PARAMETERVALUETYPE] is System.DBNull)) {
				this.m_ParameterValueType = (string) dr[MEMBER_PARAMETERVALUETYPE];
			} else {
				this.m_ParameterValueType = null;
			}
			if (! ( dr[MEMBER_PARAMETERVALUE] is System.DBNull)) {
				this.m_ParameterValue = (string) dr[MEMBER_PARAMETERVALUE];
			} else {
				this.m_ParameterValue = null;
			}
			
		}
	
		/// <summary>
		/// Update the members
		/// </summary>
		
		protected override void UpdateMember(DataTable dt, ref object[] arr) 
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDDASHBOARD)] = this.m_IDDashboard;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = this.m_Name;
			arr[dt.Columns.IndexOf(MEMBER_PARAMETERVALUETYPE)] = this.m_ParameterValueType;
			arr[dt.Columns.IndexOf(MEMBER_PARAMETERVALUE)] = this.m_ParameterValue;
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


			// Only a loaded node collection is asked to unload; nothing is loaded just to free it.
			if ( m_DashboardWidgetNetworkNodes != null )
			{
				m_DashboardWidgetNetworkNodes.UnloadLazyProperties(recursive);
			}
        
		}

		



		/// <summary>
		/// Save all memory changes to the repository
		/// </summary>
		/// <param name="recursive">Flag to force the reload of all 
		/// sub-collections.</param>
		/// <param name="throwException">Flag to throw an eventual occured Exception</param>
		
		internal override bool UpdateWithChildCollections( bool recursive , bool throwException )
		{
			// An invalid object skips its own save and its children, yet still returns true.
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
					if (! this.Update ( throwException ) )
					{
						return false;
					}
				}

				// Nodes are saved only after the network itself, so a new network row exists
				// before its nodes refer to it; a failed network save stops before any node is
				// written.
				if ( recursive )
				{
					if ( ( m_DashboardWidgetNetworkNodes != null ) )
					{
						if (! m_DashboardWidgetNetworkNodes.UpdateChilds ( recursive , throwException) )
						{
							return false;
						}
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

		public DashboardWidgetNetworkHistories History
        {
            get
            {
				DashboardWidgetNetworkHistories FooHistory = this.Root().Factory.CreateDashboardWidgetNetworkHistories( this.Root(), this );
				return( FooHistory );
			}
		}

		/// <summary>
		/// Get or Set the stored value as a foreign key
		/// </summary>
		/// <remarks>IDDashboard will not trigger a refresh of the member</remarks>
		public System.Guid IDDashboard
		{
			get{
				OnAccess();
				return this.m_IDDashboard;
			}
			set{ 
				if ( this.Root().AllowSetterToRefreshMember )
				{
					OnAccess();
				}
				if ( CanChange(true) ) {
					this.m_IDDashboard = value;
					// Setting the foreign key also moves this network into the new dashboard's
					// DashboardWidgetNetworks collection.
					if ( Dashboard != null && ! Parent.Equals( Dashboard.DashboardWidgetNetworks ) )
					{
						ApplicationContext.Log.Debug( GetType() , 101 , "DashboardWidgetNetwork {0} is changing Parent to {1}", Identification(), Dashboard.Identification() );
						Parent = Dashboard.DashboardWidgetNetworks;
					}		
					SetChanged();
				}
			}
		}

		public Dashboard Dashboard
		{
			get{ 	
				if ( this.m_IDDashboard != Guid.Empty )
				{
					// The shared cache is tried first; only on a miss is the dashboard loaded by
					// its ID.
					ITreeBase  foo = this.Root().Cache.GetObject  ( m_IDDashboard );	
					if ( foo is Dashboard)
					{
						return ((Dashboard) foo );				
					}
					Dashboards  FooCollection = this.Root().Factory.CreateDashboards ( null , this.IsReadOnly );
					FooCollection.Init( DataObjectBase.WC_PREFIX + $"ID='{m_IDDashboard.ToString().ToUpper()}'" );
					return  FooCollection[m_IDDashboard];
				}
				return	null ;
			}
		}
		/// <summary>
		/// Gets and sets Name
		/// </summary>

		public System.String Name
		{
			get{
				OnAccess();
				return this.m_Name;
			}
			set{ 
				if ( this.Root().AllowSetterToRefreshMember )
				{
					OnAccess();
				}
				if ( CanChange(true) ) {	
					this.m_Name = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Gets and sets ParameterValueType
		/// </summary>
		///<remarks>
		///Can contain a value or a DBNull
		///</remarks>        
		
		public System.String ParameterValueType
		{
			get{
				OnAccess();
				return this.m_ParameterValueType;
			}
			set{ 
				if ( this.Root().AllowSetterToRefreshMember )
				{
					OnAccess();
				}
				if ( CanChange(true) ) {
					this.m_ParameterValueType = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Gets and sets ParameterValue
		/// </summary>
		///<remarks>
		///Can contain a value or a DBNull
		///</remarks>        
		
		public System.String ParameterValue
		{
			get{
				OnAccess();
				return this.m_ParameterValue;
			}
			set{ 
				if ( this.Root().AllowSetterToRefreshMember )
				{
					OnAccess();
				}
				if ( CanChange(true) ) {
					this.m_ParameterValue = value;
					SetChanged();
				}
			}
		}
		
		// Composite Members

		/// <summary>
		/// Get the child collection for the object
		/// </summary>


		public DashboardWidgetNetworkNodes DashboardWidgetNetworkNodes
		{
			get
			{
				// Nodes are loaded once on first read; with an empty ID the property stays null.
				if ( m_DashboardWidgetNetworkNodes == null && Identification() != Guid.Empty )
				{
					m_DashboardWidgetNetworkNodes = this.Root().Factory.CreateDashboardWidgetNetworkNodes( this, this.IsReadOnly);
					// The second argument is false for a new network, whose nodes are not in the
					// database yet.
					m_DashboardWidgetNetworkNodes.Init( DataObjectBase.WC_PREFIX + $"IDDashboardWidgetNetwork='{this.Identification().ToString().ToUpper()}'", ( ! this.IsNew ) );
				}
				return m_DashboardWidgetNetworkNodes;
			}
  
		}
		#endregion

	}
}
