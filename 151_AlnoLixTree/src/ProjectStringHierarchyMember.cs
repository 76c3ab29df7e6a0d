/*
 * Maps one member of a string hierarchy between a database row and typed fields, using the MEMBER_
 * constants as column names. RefreshMember fills the fields from a DataRow, and UpdateMember
 * writes them back into a row array keyed by column position. Getters call OnAccess before they
 * read. Setters change a field and call SetChanged only when CanChange(true) allows it. Related
 * objects are looked up first in the Root cache and then through a collection filtered by ID.
 * Children are the members whose IDParentStringHierarchyMember equals this ID, and
 * UpdateWithChildCollections saves this member before its loaded children.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using System.Security.Cryptography.X509Certificates;

using QuateTo.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.Tools;
using AlnoLix.LogAPI;
using AlnoLix.Replication;
namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents the ProjectStringHierarchyMember of the CalcEngine system - MO.
	/// </summary>	
	public class ProjectStringHierarchyMember : DataObjectBase
	{
		#region --- Constants - Member Names - Object Type ---
		/// <summary>
		/// These names are the DataRow and DataTable column names read in RefreshMember and written
		/// in UpdateMember.
		/// </summary>
		internal const string 	CLASSNAME								= "ProjectStringHierarchyMember";
		internal const string 	OBJECT_TYPE                             = "ProjectStringHierarchyMember";
		internal const bool 	OBJECTGROUP_SSO							= false;
		internal const string 	MEMBER_ID                               = "ID";
		internal const string 	MEMBER_IDPROJECTSTRINGHIERARCHY         = "IDProjectStringHierarchy";
		internal const string 	MEMBER_NAME                             = "Name";
		internal const string 	MEMBER_IDPARENTSTRINGHIERARCHYMEMBER    = "IDParentStringHierarchyMember";
		internal const string 	MEMBER_IDPROJECTSHAREDSTRING            = "IDProjectSharedString";
		internal const string 	MEMBER_CHILDORDER                       = "ChildOrder";

		
		/// <summary>
		/// Gets the member name ID.
		/// </summary>
		public static string Property_ID
		{
			get{return ProjectStringHierarchyMember.MEMBER_ID;}
		}
		
		/// <summary>
		/// Gets the member name IDProjectStringHierarchy.
		/// </summary>
		public static string Property_IDProjectStringHierarchy
		{
			get{return ProjectStringHierarchyMember.MEMBER_IDPROJECTSTRINGHIERARCHY;}
		}
		
		/// <summary>
		/// Gets the member name Name.
		/// </summary>
		public static string Property_Name
		{
			get{return ProjectStringHierarchyMember.MEMBER_NAME;}
		}
		
		/// <summary>
		/// Gets the member name IDParentStringHierarchyMember.
		/// </summary>
		public static string Property_IDParentStringHierarchyMember
		{
			get{return ProjectStringHierarchyMember.MEMBER_IDPARENTSTRINGHIERARCHYMEMBER;}
		}
		
		/// <summary>
		/// Gets the member name IDProjectSharedString.
		/// </summary>
		public static string Property_IDProjectSharedString
		{
			get{return ProjectStringHierarchyMember.MEMBER_IDPROJECTSHAREDSTRING;}
		}
		
		/// <summary>
		/// Gets the member name ChildOrder.
		/// </summary>
		public static string Property_ChildOrder
		{
			get{return ProjectStringHierarchyMember.MEMBER_CHILDORDER;}
		}
		#endregion

		#region --- Data Members ---
		/// <summary>
		/// Gets the member names of the collection into a collection of strings.
		/// </summary>
		/// <returns></returns>
		internal override StringCollection DataMembers()
		{			
			// Lists all six column constants; the non-member fields below, such as the child
			// collection, have no column.
			return new StringCollection() {MEMBER_ID, MEMBER_IDPROJECTSTRINGHIERARCHY, MEMBER_NAME, MEMBER_IDPARENTSTRINGHIERARCHYMEMBER, MEMBER_IDPROJECTSHAREDSTRING, MEMBER_CHILDORDER};
		}		
		#endregion

		#region --- Internal properties of the class ---
		
		private Guid m_ID;
		private Guid m_IDProjectStringHierarchy;
		private Guid m_IDParentStringHierarchyMember;
		private Guid m_IDProjectSharedString;
		private Double m_ChildOrder;
		/// <summary>
		/// Child collection; it stays null until the ProjectStringHierarchyMembers getter builds
		/// it, and Clear sets it back to null.
		/// </summary>
		private ProjectStringHierarchyMembers m_ProjectStringHierarchyMembers ;
		private string m_Name = string.Empty;
		
		#endregion

		#region --- Public constructors ---
		
		protected internal ProjectStringHierarchyMember(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{		
		}
		
		#endregion

		#region --- Public propeties and methods ---
		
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
			return ProjectStringHierarchyMember.OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}
		
		public override string IdentificationName()
		{
			OnAccess();
			return m_Name;
		}
		
		public override string ObjectType()
		{
			//call to MO
			return OBJECT_TYPE;
		}
		
        public static string ObjectName()        
        {
            //call to MO
            return OBJECT_TYPE;
        }
		
		protected override void RefreshCollections()
		{
			// An existing child collection is only told to refresh; one that was never built is
			// not created here.
			if (ID == Guid.Empty) return;//Dummy client
			//call to MO
			if (this.m_ProjectStringHierarchyMembers != null) this.m_ProjectStringHierarchyMembers.ForceRefresh();
		}
		
		protected override bool MakeNameUnique()
		{
			return true;
		}

        protected internal override void Clear()
		{
			// Relation IDs, the name and the child collection are reset, so the next
			// ProjectStringHierarchyMembers access builds a fresh collection.
			base.Clear();            
			m_IDProjectStringHierarchy = Guid.Empty; 
			m_Name = string.Empty;            
			m_IDParentStringHierarchyMember = Guid.Empty;            
			m_IDProjectSharedString = Guid.Empty; 
            m_ProjectStringHierarchyMembers = null;
		}
		#endregion

		#region --- Internal members to support the object mechanics ---
		
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		
		internal override void RefreshMember(DataRow dr)
		{
			// GUID columns go through ToString before conversion; Name is cast directly, so a
			// DBNull name would raise InvalidCastException.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProjectStringHierarchy = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTSTRINGHIERARCHY].ToString());
			m_Name =(string) dr[MEMBER_NAME];
			if (!(dr[MEMBER_IDPARENTSTRINGHIERARCHYMEMBER] is DBNull)) m_IDParentStringHierarchyMember = DWConvertion.ToGuid(dr[MEMBER_IDPARENTSTRINGHIERARCHYMEMBER].ToString());else m_IDParentStringHierarchyMember = Guid.Empty;
			m_IDProjectSharedString = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTSHAREDSTRING].ToString());
			m_ChildOrder =Convert.ToDouble(dr[MEMBER_CHILDORDER]);
		}

		
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
            // Each slot is found by column name, so the array follows the table's column order,
            // not the order of DataMembers.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSTRINGHIERARCHY)] = m_IDProjectStringHierarchy;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			// Writing DBNull for Guid.Empty keeps the round trip with RefreshMember symmetric, so
			// an empty parent is never stored as an all-zero GUID.
			if(m_IDParentStringHierarchyMember == Guid.Empty) arr[dt.Columns.IndexOf(MEMBER_IDPARENTSTRINGHIERARCHYMEMBER)] = DBNull.Value;else arr[dt.Columns.IndexOf(MEMBER_IDPARENTSTRINGHIERARCHYMEMBER)] = m_IDParentStringHierarchyMember;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDSTRING)] = m_IDProjectSharedString;
			arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = m_ChildOrder;		}
		
		protected override void UpdateMemberFinished()
		{
		}
		
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if(this.IsValid){ }
		}
		
		
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// A non-recursive call frees nothing; a recursive one only reaches children when their
			// collection has already been built.
			if (!recursive) return;
            if (m_ProjectStringHierarchyMembers != null) m_ProjectStringHierarchyMembers.UnloadLazyProperties(true);
		}
		
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// An invalid object is skipped and reported as success.
			if(IsValid)
			{
				// Only checked-out or new members are saved; a failed Update returns false before
				// any child is written, so the parent is always saved before its children.
				if ((IsCheckedout) || (IsNew) )	
				{
					if (!Update(throwException)) return false;
				}
                if (recursive)
                {
                    // Children are saved only if their collection was built by the getter.
                    if (m_ProjectStringHierarchyMembers != null && !m_ProjectStringHierarchyMembers.UpdateChilds(recursive, throwException)) return false;
                }
			}
			return true;			
		}
		#endregion

        #region --- Public Field members ---

        public Guid ID
		{
			get
			{
				return m_ID;
			}
		}
        
        public ProjectStringHierarchyMembers Parent
		{
			get
			{
				OnAccess();
				return ((ProjectStringHierarchyMembers)m_Parent);
			}
		}
		public ProjectStringHierarchyMemberHistories History
		{
			get
			{
				// A new history collection is created by the factory on every access; nothing is
				// cached in this object.
				ProjectStringHierarchyMemberHistories history = this.Root().Factory.CreateProjectStringHierarchyMemberHistories(this.Root(), this);
				//call to MO
				return history;
			}
		}
		public Guid IDProjectStringHierarchy
		{
			get
			{
				OnAccess();
				return m_IDProjectStringHierarchy;
			}
			set
			{
				// The member may be refreshed before the write, so a later refresh cannot
				// overwrite the new value; the assignment and SetChanged happen only when
				// CanChange(true) returns true.
				if(this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_IDProjectStringHierarchy = value;
					SetChanged();
				}
			}
		}
		
        public ProjectStringHierarchy ProjectStringHierarchy
		{
			get
			{
				OnAccess();
				// An empty ID yields null. Otherwise the cache is tried first, then a collection
				// initialised with a filter such as ID='3F2504E0-4F89-11D3-9A0C-0305E82C3301',
				// using the uppercase GUID, and indexed by the same ID.
				if( this.m_IDProjectStringHierarchy != Guid.Empty )
				{
					ITreeBase Aux = this.Root().Cache.GetObject(this.m_IDProjectStringHierarchy);
					if (Aux != null && Aux is ProjectStringHierarchy) return (ProjectStringHierarchy)Aux; else {
						ProjectStringHierarchys auxCollection = this.Root().Factory.CreateProjectStringHierarchys(null, IsReadOnly);
						auxCollection.Init(WC_PREFIX + "ID='" + this.m_IDProjectStringHierarchy.ToString().ToUpper() + "'" );
						return auxCollection[this.m_IDProjectStringHierarchy];
					}
				}
				return null;
			}
		}
		public string Name
		{
			get
			{
				OnAccess();
				return m_Name;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}
		public Guid IDParentStringHierarchyMember
		{
			get
			{
				OnAccess();
				return m_IDParentStringHierarchyMember;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_IDParentStringHierarchyMember = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Unlike the other properties, this reads the field without OnAccess, and the internal
		/// setter does not call CanChange or SetChanged.
		/// </summary>
		public Guid ProjectSharedStringID
		{
			get{ return m_IDProjectSharedString; }
            internal set { m_IDProjectSharedString = value; }
		}
		public ProjectSharedString ProjectSharedString
		{
			get
			{
				OnAccess();
				// Unlike ProjectStringHierarchy, an empty ID throws EmptyMemberPropertyException
				// instead of returning null.
				if( this.m_IDProjectSharedString != Guid.Empty )
				{
					ITreeBase Aux = this.Root().Cache.GetObject(this.m_IDProjectSharedString);
					if (Aux != null && Aux is ProjectSharedString) return (ProjectSharedString)Aux; else {
						ProjectSharedStrings auxCollection = this.Root().Factory.CreateProjectSharedStrings(null, IsReadOnly);
						auxCollection.Init(WC_PREFIX + "ID='" + this.m_IDProjectSharedString.ToString().ToUpper() + "'" );
						return auxCollection[this.m_IDProjectSharedString];
					}
				}
				else
				{
					throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ProjectSharedString");
				}
			}
			set
			{	
				if(this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{					
					// Null throws DWCoreEmptyArgumentException and an object from another Root
					// throws InconsistentMemberPropertyException; only a value with the same Root
					// is stored and marked changed.
					if (value != null)
					{
						if (this.Root() == value.Root()) 
							this.m_IDProjectSharedString =  value.Identification();
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,this.ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("ProjectSharedString");				
					}
					SetChanged();
				}
			}
		}
		public Double ChildOrder
		{
			get
			{
				OnAccess();
				return m_ChildOrder;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_ChildOrder = value;
					SetChanged();
				}
			}
		}

        public ProjectStringHierarchyMembers ProjectStringHierarchyMembers
        {
            get
            {
                // The collection is built once and only for a member with a non-empty ID;
                // otherwise null is returned. Its filter selects rows whose
                // IDParentStringHierarchyMember equals this ID in uppercase, giving the next level
                // of the tree.
                if (this.m_ProjectStringHierarchyMembers == null && this.Identification() != System.Guid.Empty)
                {
                    this.m_ProjectStringHierarchyMembers = this.Root().Factory.CreateProjectStringHierarchyMembers(this, this.IsReadOnly);
                    this.m_ProjectStringHierarchyMembers.Init(WC_PREFIX + "IDParentStringHierarchyMember='" + this.Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return this.m_ProjectStringHierarchyMembers;
            }
        }
        #endregion
    }
}
