/*
 * Holds a link record that pairs a planning role with an authorization object. Its three Guid
 * columns move between a DataRow and memory through RefreshMember and UpdateMember, and
 * DataMembers lists the same names. ApplicationPlanningRole and AuthorizationObject resolve their
 * stored ids by trying the root's cache and otherwise initialising a filtered collection from the
 * factory. Their setters accept only a non-null object from the same root and then call
 * SetChanged. With lazy loading off and RefreshCollections empty, saving touches only this record.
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
	/// ApplicationPlanningRoleAuthorizationObject description
	/// </summary>
	public class ApplicationPlanningRoleAuthorizationObject : DataObjectBase
	{
		/// <summary>
		/// Hides an inherited CLASSNAME; type-related calls use OBJECT_TYPE, which is a different
		/// string.
		/// </summary>
		internal new const string CLASSNAME				= "ApplicationPlanningRoleAuthorizationObject";
		internal const string OBJECT_TYPE				= "ModelRoleAuthorizationObject";
		internal const bool	  OBJECTGROUP_SSO			= false;

		/// <summary>
		/// These column names feed DataMembers, the Property_ accessors and IdentificationColumn;
		/// the refresh and update methods repeat them as literals.
		/// </summary>
		internal const String MEMBER_ID  = "ID" ;
     	internal const String MEMBER_IDROLE  = "IDRole" ;
     	internal const String MEMBER_IDAUTHORIZATIONOBJECT  = "IDAuthorizationObject" ;
		/// <summary>
		/// Property ID
		/// </summary>
		public static string Property_ID						{ get { return MEMBER_ID; } }
		/// <summary>
		/// Property IDRole
		/// </summary>
		public static string Property_IDRole						{ get { return MEMBER_IDROLE; } }
		/// <summary>
		/// Property IDAuthorizationObject
		/// </summary>
		public static string Property_IDAuthorizationObject						{ get { return MEMBER_IDAUTHORIZATIONOBJECT; } }
		
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			return new System.Collections.Specialized.StringCollection() { MEMBER_ID,MEMBER_IDROLE,MEMBER_IDAUTHORIZATIONOBJECT};
		}
		
		#region Constructeur
		/// <summary>
		/// Constructeur of ApplicationPlanningRoleAuthorizationObject
		/// </summary>
		protected internal ApplicationPlanningRoleAuthorizationObject(DataCollectionBase<ApplicationPlanningRoleAuthorizationObject> Parent,bool ReadOnly)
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
			// There is no name column, so the identification name is the empty string.
			return (string)"";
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
		/// Clears the base state first, then sets both foreign ids back to Guid.Empty, which makes
		/// the two parent getters throw until the ids are set again; m_ID stays.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDRole  = System.Guid.Empty;
			m_IDAuthorizationObject  = System.Guid.Empty;
		}
		#endregion
		
		/// <summary>
		/// Return true if the object support lazy loading
		/// </summary>
		/// <returns>true,false</returns>
		internal override bool SupportLazyLoading()
		{
			// Returns false, which matches the empty LoadLazy and FreeUnchangedLazyProperties
			// below.
			return false;
		}
		#region Refresh
		internal override void RefreshMember(DataRow dr)
		{
			// Values are converted from their string form; a missing column makes the DataRow
			// indexer throw, so the row must carry ID, IDRole and IDAuthorizationObject.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"].ToString());
          	m_IDRole = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRole"].ToString());
          	m_IDAuthorizationObject = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDAuthorizationObject"].ToString());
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
			// Writes each field into the slot of its column; a column absent from dt makes IndexOf
			// return -1, and the assignment throws.
			arr[dt.Columns.IndexOf("ID")] = m_ID;
    		arr[dt.Columns.IndexOf("IDRole")] = m_IDRole;
    		arr[dt.Columns.IndexOf("IDAuthorizationObject")] = m_IDAuthorizationObject;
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
			// Without braces the second if nests under the first: Update is attempted only when
			// the object is valid and is checked out or new, and the method returns false only if
			// that Update returns false.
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
		/// Backing field for Oid, filled lazily; once built it is not rebuilt if
		/// Identification(Guid) later changes m_ID.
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
	 public ApplicationPlanningRoleAuthorizationObjectHistories History
	 {
		get
		{
			// Each read produces a new histories collection from the factory for this object
			// rather than a stored instance.
			ApplicationPlanningRoleAuthorizationObjectHistories	Item = this.Root().Factory.CreateApplicationPlanningRoleAuthorizationObjectHistories(this.Root(), this);
			return Item;
		}
	 }
     #endregion //History
         #region ApplicationPlanningRoleID
          /// <summary>
          /// Set/Get ApplicationPlanningRoleID
          /// </summary>
          public System.Guid ApplicationPlanningRoleID 
          {
	         get
	         {
	          	return m_IDRole;
          	 }
          	 // A direct internal write with no CanChange check and no SetChanged, unlike the
          	 // object-typed setter.
          	 internal set
          	 {
          		m_IDRole = value;
          	 }
          }
          #endregion
	 #region Parent ApplicationPlanningRole
	 /// <summary>
	 ///  Set/Get ApplicationPlanningRole
	 /// </summary>
	 public ApplicationPlanningRole ApplicationPlanningRole
	 {
		get
		{
			// Load the object in memory
			if(m_IDRole!= System.Guid.Empty)
			{
				// Looks the role up in the root's cache first; an empty m_IDRole skips this lookup
				// and throws EmptyMemberPropertyException.
				ITreeBase cosObject = this.Root().Cache.GetObject(m_IDRole);
				if(cosObject is ApplicationPlanningRole)
				{
					return (ApplicationPlanningRole)cosObject;
				}
				else
				{
					ApplicationPlanningRoles ParentCollection =
					this.Root().Factory.CreateApplicationPlanningRoles(null, IsReadOnly);
					// On a cache miss, a new collection with a null parent and this object's
					// read-only flag is initialised with a filter on the upper-cased id, so text
					// "c3d4…" becomes ID='C3D4…'. The collection is then indexed by m_IDRole.
					ParentCollection.Init(WC_PREFIX+"ID='"+m_IDRole.ToString().ToUpper()+"'");
					return ParentCollection[m_IDRole];
				}
			}
			else
				throw new EmptyMemberPropertyException(this.ObjectType(),this.Identification(),"ApplicationPlanningRole");
		}
		set
		{
			// The AllowSetterToRefreshMember flag governs only this OnAccess call.
			if(this.Root().AllowSetterToRefreshMember)
			OnAccess();
			// If CanChange(true) refuses, nothing happens and no exception is raised; inside, null
			// and foreign-root values throw before m_IDRole is touched.
			if(CanChange(true))
			{
				if(value != null)
				{
					if(this.Root() == value.Root())
						m_IDRole = value.Identification();
					else
						throw new InconsistentMemberPropertyException(	 InconsistentMemberPropertyException.Property.Root,
										 this.ObjectType(),
										 this.Root().CosID,
										 value.Root().CosID);

				}
				else
				 	throw new AlnoLix.Tools.DWCoreEmptyArgumentException("ApplicationPlanningRole");

				// Marks the object changed only after a successful assignment.
				SetChanged();
			}
		}
	 }
	 #endregion //Parent ApplicationPlanningRole
         #region AuthorizationObjectID
          /// <summary>
          /// Set/Get AuthorizationObjectID
          /// </summary>
          public System.Guid AuthorizationObjectID 
          {
	         get
	         {
	          	return m_IDAuthorizationObject;
          	 }
          	 internal set
          	 {
          		m_IDAuthorizationObject = value;
          	 }
          }
          #endregion
	 #region Parent AuthorizationObject
	 /// <summary>
	 ///  Set/Get AuthorizationObject
	 /// </summary>
	 public AuthorizationObject AuthorizationObject
	 {
		get
		{
			// Load the object in memory
			if(m_IDAuthorizationObject!= System.Guid.Empty)
			{
				// Mirrors the role getter: cache first, otherwise a filtered AuthorizationObjects
				// collection indexed by m_IDAuthorizationObject; an empty id throws.
				ITreeBase cosObject = this.Root().Cache.GetObject(m_IDAuthorizationObject);
				if(cosObject is AuthorizationObject)
				{
					return (AuthorizationObject)cosObject;
				}
				else
				{
					AuthorizationObjects ParentCollection =
					this.Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
					ParentCollection.Init(WC_PREFIX+"ID='"+m_IDAuthorizationObject.ToString().ToUpper()+"'");
					return ParentCollection[m_IDAuthorizationObject];
				}
			}
			else
				throw new EmptyMemberPropertyException(this.ObjectType(),this.Identification(),"AuthorizationObject");
		}
		set
		{
			// Follows the same order as the role setter: optional OnAccess, the CanChange gate,
			// the null check, the root comparison, the store, then SetChanged.
			if(this.Root().AllowSetterToRefreshMember)
			OnAccess();
			if(CanChange(true))
			{
				if(value != null)
				{
					if(this.Root() == value.Root())
						m_IDAuthorizationObject = value.Identification();
					else
						throw new InconsistentMemberPropertyException(	 InconsistentMemberPropertyException.Property.Root,
										 this.ObjectType(),
										 this.Root().CosID,
										 value.Root().CosID);

				}
				else
				 	throw new AlnoLix.Tools.DWCoreEmptyArgumentException("AuthorizationObject");

				SetChanged();
			}
		}
	 }
	 #endregion //Parent AuthorizationObject
 
		#endregion //Properties
		#region Members

		private System.Guid m_ID;
		private System.Guid m_IDRole;
		private System.Guid m_IDAuthorizationObject;

		#endregion //Members
	}
}
