using System;
using System.Collections.Specialized;
using System.Data;

using AlnoLix.Tools;

// Generated on 4/29/2008 7:11:25 AM
namespace AlnoLix.Tree
{
	/// <summary>
	/// Replication variable row with Value treated as a lazy column, loaded separately from the
	/// other members and tracked by its own load and change flags.
	/// </summary>
	public class ModelReplicationVariable : DataObjectBase
	{
        internal const string CLASSNAME = "ModelReplicationVariable";
		internal const string OBJECT_TYPE = "ModelReplicationVariable";
		internal const bool OBJECTGROUP_SSO = false;

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDREPLICATIONVARIABLESET = "IDReplicationVariableSet";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_VALUE = "Value";

		private Guid m_ID;
		private Guid m_IDReplicationVariableSet;
		private String m_Name = String.Empty;
		private String m_Description;
        
		
		public static string Property_ID {get {return MEMBER_ID;}}
		public static string Property_IDReplicationVariableSet {get {return MEMBER_IDREPLICATIONVARIABLESET;}}
		public static string Property_Name {get {return MEMBER_NAME;}}
		public static string Property_Description {get {return MEMBER_DESCRIPTION;}}
		public static string Property_Value {get {return MEMBER_VALUE;}}
		

		#region Construction
		internal override StringCollection DataMembers()
		{

			return new StringCollection
					{
						MEMBER_ID,
						MEMBER_IDREPLICATIONVARIABLESET,
						MEMBER_NAME,
						MEMBER_DESCRIPTION,
						MEMBER_VALUE
					};
		}

		protected internal ModelReplicationVariable(DataCollectionBase Parent, bool ReadOnly)
			:base(Parent, ReadOnly)
		{

		}
		#endregion

		#region Data properties support: Identification, IdentificationName, IdentificationColumnName, ObjectType, ObjectName
		public override Guid Identification()
		{
			return m_ID;
		}

		//Provides a property identification. See TreeLazyLoad.vm for more details
		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}

		//Returns main idntification column in a database. 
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

		//Return an obje	   ct readable name, if any. others must implement IdentificationName method too
		public override string IdentificationName()
		{
			OnAccess();
			return m_Name;
		}
		//Provides a well known type name
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}
		//Provides a class name for a dynamic access
		public static string ObjectName()
		{
			return CLASSNAME;
		}
		#endregion

		#region DataObjectBase overwrites
		

		/// <summary>
		///  This method should be implemented to refresh any internal collections after a successful database udpate
		///  If this object contains any internal collections, this method should be overwritten by the childs
		/// </summary>
		protected override void RefreshCollections()
		{
			if(ID == Guid.Empty) 
				return;



		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		//Clear the object
		protected internal override void Clear()
		{
			base.Clear();
			m_IDReplicationVariableSet = Guid.Empty;
			m_Name = String.Empty;
			m_Description = null;
			m_Value = null;
			m_Lazy_Value = false;
			m_Changed_Value = false;
			;
		}

		//This method has to find out if this particular object supports lazy loading
		internal override bool SupportLazyLoading()
		{
			return true;
		}

		internal override void RefreshMember(DataRow dr)
		{
			// The ID columns go through ToString before conversion, so both Guid and string column
			// types are accepted.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDReplicationVariableSet = DWConvertion.ToGuid(dr[MEMBER_IDREPLICATIONVARIABLESET].ToString());
			// Value is deliberately not read here; it arrives only through LoadLazy.
			m_Name = (String)dr[MEMBER_NAME];
			if(!(dr[MEMBER_DESCRIPTION] is DBNull))
				m_Description = (String)dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;
		}


		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{


			// Ensures Value has been fetched before the row array is built, so saving does not
			// write a null over a stored Value that was never loaded.
			if (!LazyLoaded() ) 
			{
				LoadLazyProperties(true);
			}
			
			
			// Each member is placed by column name, so the order of the table's columns does not
			// matter, but every name must exist in the table.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDREPLICATIONVARIABLESET)] = m_IDReplicationVariableSet;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
			

		}

		// Called after successfull notification on insert or update.
		// Changed Lazy loading properties to unchanged.
		// In this example Changed_LazyProp becames UnchangedLazy 
		protected override void UpdateMemberFinished()
		{
			
			// Once saved, Value is no longer treated as changed, which lets
			// FreeUnchangedLazyProperties release it again.
			m_Changed_Value = false;
		}

		// Called when text, ntext, BLOB, and image columns should be loaded
		// All columns except ID should be explicitly loaded in this method
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if(IsValid)
			{
					
				// Loads when Value is not yet loaded, or reloads on refresh; a loaded Value is
				// otherwise kept, including one set locally and not yet saved.
				if(!m_Lazy_Value || (m_Lazy_Value && refresh == true)) 
				{
					if(!(dr[MEMBER_VALUE] is DBNull))
						m_Value = (String)dr[MEMBER_VALUE];
					else
						m_Value = null;
					m_Lazy_Value = true;
					m_Changed_Value = false;
				}
			}
		}
		
		//Called when any contained object needs be unloaded.
		//All object members except ID should be unloaded here.
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			
			// Only an unmodified Value is dropped; a changed Value stays in memory until it is
			// saved, so edits are not lost.
			if(m_Lazy_Value && m_Changed_Value != true)
			{
				m_Lazy_Value = false;				
				m_Value = null;
			}		
		}


		//Placeholder for the method to update parent and all internal collections in ice 
		//if function returns false, all further processing should be stopped
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{

            // Saves only when the object is checked out or new; it has no child collections to
            // pass the call on to.
            if (IsValid)  // valid object
            {

                // current object
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                        return false;
                }
            }
			
			return true;

		}
		#endregion

		#region Public members

		//Provides object's unique database identification 
		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		//Provides object's parent
		public new ModelReplicationVariables Parent
		{
			get
			{
				OnAccess();
				return (ModelReplicationVariables)m_Parent;
			}
		}

	   //Provides object's history. See TreeLazyLoad.vm for more details
		public ModelReplicationVariableHistories History
		{
			get
			{
				ModelReplicationVariableHistories coll = Root().Factory.CreateModelReplicationVariableHistories(this.Root(), this);
				return coll;
			}
		}

		//Property memebers
		
		//Acess IDReplicationVariableSet DB type AccessType.ReadWrite
		public Guid IDReplicationVariableSet
		{
			get
			{
				OnAccess();
				return m_IDReplicationVariableSet;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
					m_IDReplicationVariableSet = value;
					SetChanged();
				}
			}
		}
		
		//Provides an object reference.
		public ModelReplicationVariableSet ReplicationVariableSet
		{
			get
			{
				// An empty set ID means there is no reference and null is returned; otherwise the
				// cache is tried before a database query.
				if(m_IDReplicationVariableSet != Guid.Empty)
				{
					// Read from the cache first
					ITreeBase obj = Root().Cache.GetObject(m_IDReplicationVariableSet);
					if(obj is ModelReplicationVariableSet) // successful cache acccess
						return (ModelReplicationVariableSet)obj;
					ModelReplicationVariableSets objColl = Root().Factory.CreateModelReplicationVariableSets(null, IsReadOnly);
					// The Guid is upper-cased in the filter, matching the format used for every ID
					// filter in these classes.
					objColl.Init(WC_PREFIX + "ID='" + m_IDReplicationVariableSet.ToString().ToUpper() + "'");
					return objColl[m_IDReplicationVariableSet]; // << throws FetchFailedException when failed
				}
				return null;
			}
		}


		
		//Acess Name DB type AccessType.ReadWrite
		public String Name
		{
			get
			{
				OnAccess();
				return m_Name;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}
		
		//Acess Description DB type AccessType.ReadWrite
		public String Description
		{
			get
			{
				OnAccess();
				return m_Description;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}
		
		String m_Value;//lazy properties data holder
		bool m_Lazy_Value;//lazy property load state flag
		bool m_Changed_Value;//lazy property changed state flag
		//Acess Value DB type AccessType.ReadWrite
		public String Value
		{
			get
			{
				OnAccess();
				//Load lazy propeties
				if(!m_Lazy_Value && !LazyLoaded()) 
				{
					LoadLazyProperties(true);
				}
				return m_Value;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
					m_Value = value;
					//Lazy property change
					//Will loaded by dbvariable.dblazyload(true) if NULL only
					m_Lazy_Value = true;
					m_Changed_Value = true;
					SetChanged();
					
				}
			}
		}
		
		#endregion //Public Members
	}
}
