/*
 * Holds a link record that joins a booking store role permission to a registered application: its
 * own ID plus the two foreign ids. RefreshMember reads them from a DataRow, and UpdateMember
 * writes them back into a row array. The two parent properties turn a stored id into an object by
 * looking in the root's cache first and otherwise initialising a filtered collection from the
 * factory. Their setters check changeability and root before storing the id and calling
 * SetChanged. Lazy loading is off and RefreshCollections is empty, so UpdateWithChildCollections
 * saves only this object.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using System.Collections.Specialized;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Serialization.Formatters.Binary;

using ZalneZa.Common;

namespace AlnoLix.Tree
{
	/// <summary>
	/// ApplicationBookingStoreRegisterredRolePermission description
	/// </summary>
	public class ApplicationBookingStoreRegisterredRolePermission : DataObjectBase
	{
		/// <summary>
		/// Declared new to hide an inherited CLASSNAME; ObjectType and ObjectName return
		/// OBJECT_TYPE instead, which is a different string.
		/// </summary>
		internal new const string CLASSNAME				= "ApplicationBookingStoreRegisterredRolePermission";
		internal const string OBJECT_TYPE				= "RegisterredModelRolePermission";
		internal const bool	  OBJECTGROUP_SSO			= false;

		/// <summary>
		/// These column names feed DataMembers, the Property_ accessors and IdentificationColumn,
		/// while RefreshMember and UpdateMember spell the same names out literally, so a rename
		/// must touch both places.
		/// </summary>
		internal const String MEMBER_ID  = "ID" ;
     	internal const String MEMBER_IDROLEPERM  = "IDRolePerm" ;
     	internal const String MEMBER_IDREGISTERREDAPPLICATION  = "IDRegisterredApplication" ;
		/// <summary>
		/// Property ID
		/// </summary>
		public static string Property_ID						{ get { return MEMBER_ID; } }
		/// <summary>
		/// Property IDRolePerm
		/// </summary>
		public static string Property_IDRolePerm						{ get { return MEMBER_IDROLEPERM; } }
		/// <summary>
		/// Property IDRegisterredApplication
		/// </summary>
		public static string Property_IDRegisterredApplication						{ get { return MEMBER_IDREGISTERREDAPPLICATION; } }
		
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			// A fresh collection is built on each call, so a caller can modify the returned list
			// without affecting later calls.
			return new System.Collections.Specialized.StringCollection() { MEMBER_ID,MEMBER_IDROLEPERM,MEMBER_IDREGISTERREDAPPLICATION};
		}
		
		#region Constructeur
		/// <summary>
		/// Constructeur of ApplicationBookingStoreRegisterredRolePermission
		/// </summary>
		protected internal ApplicationBookingStoreRegisterredRolePermission(DataCollectionBase Parent,bool ReadOnly)
			: base(Parent, ReadOnly)
		{ 
		}
		#endregion Constructeur
		#region Virtual Method
		/// <summary>
		/// Returns the object's identifier
		/// </summary>
		/// <returns>Identifier</returns>
		public override System.Guid Identification() 
		{
			return m_ID;
		}
		internal override void Identification(System.Guid ID)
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
		/// In this ojbect have no Name .
		/// </summary>
		/// <returns>Empty String</returns>
		public override String IdentificationName() 
		{
			return "";
		}
		/// <summary>
		/// Returns the object's class name
		/// </summary>
		/// <returns>Class name</returns>
		public override String ObjectType() 
		{ 
			return OBJECT_TYPE;
		}
		/// <summary>
		/// Returns the object's class name
		/// </summary>
		/// <returns>Class name</returns>
		public static new String ObjectName()
		{
			return OBJECT_TYPE;
		}
		protected override void RefreshCollections()
		{
		}
		protected override bool MakeNameUnique()
		{
			return false;
		}
		/// <summary>
		/// Only the two foreign ids are reset after the base clear; m_ID is left untouched, so the
		/// object keeps its identifier.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDRolePerm  = System.Guid.Empty;
			m_IDRegisterredApplication  = System.Guid.Empty;
		}
		#endregion
		
		/// <summary>
		/// Return true if the object support lazy loading
		/// </summary>
		/// <returns>true,false</returns>
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		#region Refresh
		internal override void RefreshMember(DataRow dr)
		{
			// Each value goes through ToString before conversion, so the columns may be Guid or
			// string typed; all three columns must exist, or the DataRow indexer throws.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"].ToString());
          	m_IDRolePerm = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRolePerm"].ToString());
          	m_IDRegisterredApplication = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRegisterredApplication"].ToString());
		}
		#endregion //Refresh
		#region Update
		/// <summary>
		/// Update object with data
		/// </summary>
		/// <remarks>
		/// Do not call this method directly. It is called internally.
		/// </remarks>
		protected override void UpdateMember(DataTable dt, ref Object[] arr)
		{
			// Each field is placed at its column's position in arr; DataColumnCollection.IndexOf
			// returns -1 for a missing column, so the table must carry all three columns or the
			// write throws.
			arr[dt.Columns.IndexOf("ID")] = m_ID;
    		arr[dt.Columns.IndexOf("IDRolePerm")] = m_IDRolePerm;
    		arr[dt.Columns.IndexOf("IDRegisterredApplication")] = m_IDRegisterredApplication;
		}
		#endregion //Update
		protected override void UpdateMemberFinished()
		{
		}
		#region LazyLoading
		#region LoadLazy
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			bool forceNew = !IsValid;
		}
		#endregion//LoadLazy
		#region FreeUnchangedLazyProperties
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}
		#endregion //FreeUnchangedLazyProperties
		#endregion //LazyLoading
		#region UpdateWithChildCollections
		/// <summary>
		/// Update the object in database, then its colleactions
		/// </summary>
		/// <returns>HasChanged</returns>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// The inner if binds to this one, so Update runs only for a valid object that is
			// checked out or new; false comes back only when Update itself fails, and every other
			// case, including an invalid object, returns true.
			if(IsValid)
			if(IsCheckedout||IsNew)
			{
				if(!Update(throwException))
				{
					return false;
				}
			}
			return true;
		}
		#endregion //UpdateWithChildCollections
		#region Properties
         #region ID
         /// <summary>
         /// Get Property ID
         /// </summary>
         /// <value>Get Property ID</value>
         public global::System.Guid ID 
         {
           get { return m_ID; }
         }
         #endregion
		/// <summary>
		/// Backing field for Oid, created on first read from the m_ID value at that moment and
		/// reused afterwards.
		/// </summary>
		private global::ZalneZa.Common.ObjectId _id;
		/// <summary>
		/// Return the id of the object
		/// </summary>
		public global::ZalneZa.Common.ObjectId Oid { get { return _id ?? (_id = new global::ZalneZa.Common.ObjectId(m_ID)); } }
         #region History
	 /// <summary>
	 /// Return the history objects 
	 /// </summary>
	 public ApplicationBookingStoreRegisterredRolePermissionHistories History
	 {
		get
		{
			// The factory makes a new histories collection on every read, tied to this object and
			// its root; nothing is cached.
			ApplicationBookingStoreRegisterredRolePermissionHistories	Item = this.Root().Factory.CreateApplicationBookingStoreRegisterredRolePermissionHistories(this.Root(), this);
			return Item;
		}
	 }
     #endregion //History
         #region ApplicationBookingStoreRolePermissionID
          /// <summary>
          /// Set/Get ApplicationBookingStoreRolePermissionID
          /// </summary>
          public System.Guid ApplicationBookingStoreRolePermissionID 
          {
	         get
	         {
	          	return m_IDRolePerm;
          	 }
          	 // Writes the id directly, bypassing the CanChange gate, the root check and the
          	 // SetChanged call that the object-typed setter applies.
          	 internal set
          	 {
          		m_IDRolePerm = value;
          	 }
          }
          #endregion
	 #region Parent ApplicationBookingStoreRolePermission
	 /// <summary>
	 ///  Set/Get ApplicationBookingStoreRolePermission
	 /// </summary>
	 public ApplicationBookingStoreRolePermission ApplicationBookingStoreRolePermission
	 {
		// An empty m_IDRolePerm makes this getter throw EmptyMemberPropertyException instead of
		// returning null.
		get
		{
			// Load the object in memory
			if(m_IDRolePerm!= System.Guid.Empty)
			{
				// A cache hit of the expected type returns the already loaded object; anything
				// else, including an object of another type under the same id, falls through to
				// the collection lookup.
				ITreeBase cosObject = this.Root().Cache.GetObject(m_IDRolePerm);
				if(cosObject is ApplicationBookingStoreRolePermission)
				{
					return (ApplicationBookingStoreRolePermission)cosObject;
				}
				else
				{
					ApplicationBookingStoreRolePermissions ParentCollection =
					this.Root().Factory.CreateApplicationBookingStoreRolePermissions(null, IsReadOnly);
					// The filter uses the upper-cased Guid text, so an id whose ToString starts
					// "a1b2" appears as ID='A1B2…' after the prefix; the collection is then
					// indexed by the same id.
					ParentCollection.Init(WC_PREFIX+"ID='"+m_IDRolePerm.ToString().ToUpper()+"'");
					return ParentCollection[m_IDRolePerm];
				}
			}
			else
				throw new EmptyMemberPropertyException(this.ObjectType(),this.Identification(),"ApplicationBookingStoreRolePermission");
		}
		set
		{
			// Only OnAccess depends on AllowSetterToRefreshMember; the change below runs whatever
			// the flag's value.
			if(this.Root().AllowSetterToRefreshMember)
			OnAccess();
			// When CanChange(true) is false the assignment is skipped silently; otherwise a null
			// value throws DWCoreEmptyArgumentException, and a value from another root throws
			// InconsistentMemberPropertyException carrying both CosID values.
			if(CanChange(true))
			{
				if(value != null)
				{
					if(this.Root() == value.Root())
						m_IDRolePerm = value.Identification();
					else
						throw new InconsistentMemberPropertyException(	 InconsistentMemberPropertyException.Property.Root,
										 this.ObjectType(),
										 this.Root().CosID,
										 value.Root().CosID);

				}
				else
				 	throw new AlnoLix.Tools.DWCoreEmptyArgumentException("ApplicationBookingStoreRolePermission");

				// Reached only after the id was stored, so a failed check never marks the object
				// changed.
				SetChanged();
			}
		}
	 }
	 #endregion //Parent ApplicationBookingStoreRolePermission
         #region RegisterredApplicationID
          /// <summary>
          /// Set/Get RegisterredApplicationID
          /// </summary>
          public System.Guid RegisterredApplicationID 
          {
	         get
	         {
	          	return m_IDRegisterredApplication;
          	 }
          	 internal set
          	 {
          		m_IDRegisterredApplication = value;
          	 }
          }
          #endregion
	 #region Parent RegisterredApplication
	 /// <summary>
	 ///  Set/Get RegisterredApplication
	 /// </summary>
	 public RegisterredApplication RegisterredApplication
	 {
		get
		{
			// Load the object in memory
			if(m_IDRegisterredApplication!= System.Guid.Empty)
			{
				// Uses the same cache-then-collection lookup as the role permission parent, keyed
				// by m_IDRegisterredApplication.
				ITreeBase cosObject = this.Root().Cache.GetObject(m_IDRegisterredApplication);
				if(cosObject is RegisterredApplication)
				{
					return (RegisterredApplication)cosObject;
				}
				else
				{
					RegisterredApplications ParentCollection =
					this.Root().Factory.CreateRegisterredApplications(null, IsReadOnly);
					ParentCollection.Init(WC_PREFIX+"ID='"+m_IDRegisterredApplication.ToString().ToUpper()+"'");
					return ParentCollection[m_IDRegisterredApplication];
				}
			}
			else
				throw new EmptyMemberPropertyException(this.ObjectType(),this.Identification(),"RegisterredApplication");
		}
		set
		{
			// Follows the same sequence as the other parent setter: optional OnAccess, the
			// CanChange gate, the null and root checks, then SetChanged.
			if(this.Root().AllowSetterToRefreshMember)
			OnAccess();
			if(CanChange(true))
			{
				if(value != null)
				{
					if(this.Root() == value.Root())
						m_IDRegisterredApplication = value.Identification();
					else
						throw new InconsistentMemberPropertyException(	 InconsistentMemberPropertyException.Property.Root,
										 this.ObjectType(),
										 this.Root().CosID,
										 value.Root().CosID);

				}
				else
				 	throw new AlnoLix.Tools.DWCoreEmptyArgumentException("RegisterredApplication");

				SetChanged();
			}
		}
	 }
	 #endregion //Parent RegisterredApplication
 
		#endregion //Properties
		#region Members

		private System.Guid m_ID;
		private System.Guid m_IDRolePerm;
		private System.Guid m_IDRegisterredApplication;

		#endregion //Members
	}
}
