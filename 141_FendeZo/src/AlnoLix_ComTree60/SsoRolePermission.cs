#pragma warning disable 1591
using System;
using System.Collections;
using System.Data;
using System.ComponentModel;
using System.Runtime.InteropServices;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix_ComTree60
{
	/// <summary>
	/// Map of sso role to sso permission
	/// </summary>
	[Guid("aa54c203-4810-4dcf-a767-d31297a5c0bc")]
	[Description("Map of sso role to sso permission")]
	[ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SsoRolePermission:  DataObjectBase
	{

		#region constants

		internal const string OBJECT_TYPE = "SsoRolePermission";

		//	did we introudce distinct objectgroups for every parent link we have,
		//	or is this object just used for one objectgroup one Parent
		internal const bool OBJECTGROUP_SSO = true;


		//table column in database
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPERM = "IDPerm";
		internal const string MEMBER_IDROLE = "IDRole";


		#endregion constants

		#region member variables

		// member variables are declared here
		private System.Guid m_ID;		
		private System.Guid	m_IDPerm;
		private System.Guid	m_IDRole;

		#endregion member variables

		#region member properties

		protected internal SsoRolePermission(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		[ComVisible(false)]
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
			return OBJECTGROUP_SSO;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		[ComVisible(false)]
		public override String IdentificationName() {
			return string.Empty;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		[ComVisible(false)]
		public override String ObjectType() {
			return OBJECT_TYPE;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		[ComVisible(false)]
		public static string ObjectName() {
			return OBJECT_TYPE;
		}
		#endregion member properties

		#region refresh
		
		/// <summary>
		/// 
		/// </summary>
		protected override void RefreshCollections()
		{
		}
		
		#endregion refresh

		#region internal methods

		protected override bool MakeNameUnique()
		{
			return false;
		}

		protected internal override void Clear()
		{
			// Resetting both references to Guid.Empty makes the SsoPermission and SsoRole getters
			// throw EmptyMemberPropertyException until new values are assigned.
			base.Clear ();

							m_IDPerm = System.Guid.Empty;
				m_IDRole = System.Guid.Empty;
					}

		internal override void RefreshMember(DataRow dr)
		{

						m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDPerm = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDPERM].ToString());
			m_IDRole = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
			
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr){
			// lazy load collections into memory to have up-to-date information
			if (!LazyLoaded())
			{
				LoadLazyProperties(true);
			}

			// Values are placed by column position, so the array must follow dt's column layout. A
			// column missing from dt gives IndexOf -1 and an IndexOutOfRangeException.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPERM)] = m_IDPerm;
			arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
		}

		
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid)
			{
			}
		}
		
		/// <summary>
		/// Returns false only when Update fails without throwing. An invalid object, or one that is
		/// neither checked out nor new, counts as success and writes nothing.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive,bool throwException)
		{
			// only update, when object is valid (exists)
			if (IsValid)
			{
				// if object is checkedout or is new
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
						return false;
				}
			}
			return true;
		}


		#endregion internal methods

		#region Com Visible stuff

		// comvisible stuff, that do not have to be serialized should 'go' here

		/// <summary>
		/// read-only ID of the data object
		/// </summary>
		[DispId(50000)]
		[Description("read-only ID of the data object")]
		public String ID {
			get {
				return m_ID.ToString();
			}
		}

		/// <summary>
		/// Returns the parent object.
		/// </summary>
		[DispId(50001)]
		[Description("Returns the parent object.")]
		public SsoRolePermissions Parent {
			get {
				OnAccess();
				// The cast assumes the parent collection is SsoRolePermissions. Any other parent
				// type gives an InvalidCastException here.
				return (SsoRolePermissions)m_Parent;
			}
		}

		/// <summary>
		/// return the SsoRolePermissionHistories collection
		/// </summary>
		[DispId(50002)]
		[Description("return the SsoRolePermissionHistories collection")]
		public SsoRolePermissionHistories History
		{
			get{
				try
				{
					// A new history collection is built and initialised from this object on every
					// read. Callers that need it more than once should keep the result.
					SsoRolePermissionHistories coll=new SsoRolePermissionHistories(Root);
					coll.Init(this);		
					return coll;
				}
				catch(Exception ex)
				{
					throw new COMTreeException(ex);
				}
			}
		}



		#endregion

		#region member properties
		#endregion member properties
		#region SsoPermission reference

		/// <summary>
		/// Memberproperty SsoPermission is the Id of object SsoPermission
		/// </summary>
		[DispId(110)]
		[Description("Referenced ID of the permission")]
		public SsoPermission SsoPermission {
			get {
				try {
					// Every read builds a fresh collection filtered to this one id, so each access
					// goes back to the server. An empty id throws EmptyMemberPropertyException,
					// wrapped in COMTreeException.
					if (m_IDPerm != System.Guid.Empty){ 
                        SsoPermissions coll = Root.Factory.CreateSsoPermissions(null, IsReadOnly);
                        // Guid.ToString yields lower-case hex in 8-4-4-4-12 form. ToUpper turns it
                        // to upper case before it is quoted into the filter.
                        coll.Init(WC_PREFIX + "ID='" + m_IDPerm.ToString().ToUpper() + "'");
						
						return coll.ItemByGuid(m_IDPerm);}
					else
						throw new EmptyMemberPropertyException(ObjectType(),Identification(),
                                                                                   "SsoPermission");
				}
				catch (Exception ex) {
					throw new COMTreeException(ex);
				}
			}
			set {
				try {
					// When CanChange returns false nothing is assigned and the object is not
					// marked changed.
					if (CanChange(true)) {
						if (value != null) {
							// The referenced object must share this object's Root. Otherwise
							// InconsistentMemberPropertyException reports both CosIDs. A null
							// value throws DWCoreEmptyArgumentException.
							if (Root == value.Root){
								m_IDPerm = value.Identification();}
							else
								throw new InconsistentMemberPropertyException
									(InconsistentMemberPropertyException.Property.Root,ObjectType(),
                                         Root.CosID,value.Root.CosID);
						}
						else
							throw new DWCoreEmptyArgumentException("SsoPermission");
						// Reached only after the id was assigned, because both failure branches
						// throw first.
						SetChanged();
					}
				}
				catch (Exception ex) {
					throw new COMTreeException(ex);
				}
			}
		}
		#endregion
		#region SsoRole reference

		/// <summary>
		/// Memberproperty SsoRole is the Id of object SsoRole
		/// </summary>
		[DispId(120)]
		[Description("Referenced ID of the role")]
		public SsoRole SsoRole {
			get {
				try {
					// Follows the same rules as SsoPermission: an empty id throws, and any other
					// value re-queries the server on every read.
					if (m_IDRole != System.Guid.Empty){ 
                        SsoRoles coll = Root.Factory.CreateSsoRoles(null, IsReadOnly);
                        coll.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
                        
						return coll.ItemByGuid(m_IDRole);}
					else
						throw new EmptyMemberPropertyException(ObjectType(),Identification(),
                                                                                 "SsoRole");
				}
				catch (Exception ex) {
					throw new COMTreeException(ex);
				}
			}
			set {
				try {
					if (CanChange(true)) {
						if (value != null) {
							if (Root == value.Root){
								m_IDRole = value.Identification();}
							else
								throw new InconsistentMemberPropertyException
									(InconsistentMemberPropertyException.Property.Root,ObjectType(),
                                         Root.CosID,value.Root.CosID);
						}
						else
							throw new DWCoreEmptyArgumentException("SsoRole");
						SetChanged();
					}
				}
				catch (Exception ex) {
					throw new COMTreeException(ex);
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// The collection object for data type SsoCustomGroupRole
	/// </summary>
	[Guid("d991c5f5-da1f-4d7d-92ef-96764b09a2e0")]
	[Description("The collection object for data type SsoCustomGroupRole")]
	[ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SsoCustomGroupRoles : DataCollectionBase
	{
		#region protected internal methods

		protected internal SsoCustomGroupRoles(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) { }
		#endregion

		#region private method(s)
		
		internal SsoCustomGroupRolesEnumerator GetStrongEnumerator()
		{            
			// checks the timestamp of the collection
			CheckTimeStamp();
			// marks that the collection strong enumerator also marks that the collection is accessed
			OnAccess();
			return new SsoCustomGroupRolesEnumerator(m_Collection.Values.GetEnumerator());
		}

		#endregion

		#region ComVisible methods

		/// <summary>
		/// Returns a SsoCustomGroupRole object by key. the function returns an exception if the key does not exist.
		/// </summary>
		[DispId(50000)]
		[Description("Returns a SsoCustomGroupRole object by key. the function returns an exception if the key does not exist.")]
		public SsoCustomGroupRole ItemByGuid(string key) {
			try {
				// checks the timestamp of the collection
				CheckTimeStamp();

				// marks that the collection is accessed
				OnAccess();

				// see if the item is there
				object item = m_Collection[new System.Guid(key)];

				if (item == null){
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(),key);
				}
				return (SsoCustomGroupRole)item;
			}
			catch (Exception ex) 
			{
				throw new COMTreeException(ex);
			}
		}

		internal SsoCustomGroupRole ItemByGuid(System.Guid key) {
			try {
				// checks the timestamp of the collection
				CheckTimeStamp();

				// marks that the collection is accessed
				OnAccess();

				// see if the item is there
				object item = m_Collection[key];

				if (item == null){
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(),key);
				}
				return (SsoCustomGroupRole)item;
			}
			catch (Exception ex) 
			{
				throw new COMTreeException(ex);
			}
		}


		/// <summary>
		/// Returns a SsoCustomGroupRole object by numeric index. The function returns null if no SsoCustomGroupRole object with the given index was found.
		/// </summary>
		[DispId(50001)]
		[Description("Returns a SsoCustomGroupRole object by numeric index. The function returns null if no SsoCustomGroupRole object with the given index was found.")]
		public SsoCustomGroupRole Item(int Index) {
			try {
				// Linear walk in m_Collection's value order. A negative Index, or one at or past
				// the count, returns null rather than throwing.
				int counter=-1;
				SsoCustomGroupRole item = null;
				SsoCustomGroupRolesEnumerator enumerator = GetStrongEnumerator(); // calls ontimestamp and also calls onaccess, to inform parent, since SsoCustomGroupRole is accessed
				while (enumerator.MoveNext())
				{
					counter++;
					item=enumerator.Current;
					if (counter == Index)
						return item;
				}
				return null;
			}
			catch (Exception ex) {
				throw new COMTreeException(ex);
			}
		}


		/// <summary>
		/// Returns the deleted SsoCustomGroupRoles which were moved to the trashcan. A checkin empties the trashcan.
		/// </summary>
		[DispId(50005)]
		[Description("Returns the deleted SsoCustomGroupRoles which were moved to the trashcan. A checkin empties the trashcan.")]
		public SsoCustomGroupRoles Trashcan() {
			try {
				// checks the timestamp of the collection
				CheckTimeStamp();

				// marks that the collection is accessed
				OnAccess();

                // The copy has no parent and is read-only. m_isTrash is what still lets UnDelete
                // work on it.
                SsoCustomGroupRoles coll = new SsoCustomGroupRoles(null, true);
                
                 coll.m_isTrash=true;	// mark this collection for use in UnDelete() method , to prevent readonly error!
					coll.SetRoot(Root);

				// copy trashcan array information into the collection
				foreach(System.Collections.DictionaryEntry dict in m_trashcan){
					SsoCustomGroupRole localSsoCustomGroupRole=(SsoCustomGroupRole)dict.Value;
					if (localSsoCustomGroupRole!=null){
						coll.m_Collection.Add(localSsoCustomGroupRole.Identification(),localSsoCustomGroupRole);
					}				
				}

				// if no items are deleted (i.e. trashcan is empty) then fall back to server api
				if(coll.Count==0)
				{
					try
					{
						coll.Refresh(true);
						foreach(DataObjectBase dataBase in coll)
						{	
							//Update the trashcan as the client may not have deleted object information							
							m_trashcan[dataBase.Identification()]=dataBase;
						}
					}
					catch(Exception ex){
                            // A failed server fallback is only logged. The caller then gets null,
                            // as if the trashcan were empty.
                            LOG.WriteError(ex);
					}
				}
			
				// return it
				if (coll.Count > 0)
					return coll;
				else
					return null;
			}
			catch (Exception ex) {
				throw new COMTreeException(ex);
			}
		}
		#endregion

		#region internal methods

		[ComVisible(false)]
		public override String ObjectType() {
			return "SsoRoleAuthenticationObj";
		}
		
		internal override string IdentificationColumn()
		{
			return "ID";
		}

		internal override bool IsSsoMember(){
			return true;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}
		
		internal override bool CheckoutEnabled()
		{
			return true;
		}
		
		#endregion

		#region onrefresh
		internal DataObjectBase Parent{
			get{
				return m_Parent;
			}
		}

		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			// new Guid throws if the identification column does not hold a GUID string. The row is
			// then rejected before any object is created.
			System.Guid guid = new System.Guid(dr[IdentificationColumn()].ToString());
			SsoCustomGroupRole newObject = this.Root.Factory.CreateSsoCustomGroupRole(guid, this, IsReadOnly);
			if (newObject != null)
			{
				// refresh from the row unless the object is valid and checked out
				if (!newObject.IsValid || !newObject.IsCheckedout)
					newObject.Refresh(dr);
			}
			// Any failure while reading StampStatus or initialising is swallowed. The object is
			// then returned without InitStatus and PostInitialize applied.
			try
			{
				EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				newObject.InitStatus(status, false);
				newObject.PostInitialize();
			}
			catch (Exception)
			{
			}
			return newObject;
		}
		#endregion

		#region public methods

		/// <summary>
		/// Create a new SsoCustomGroupRole object and add it to the collection
		/// </summary>
		[DispId(50010)]
		[Description("Create a new SsoCustomGroupRole object and add it to the collection")]
		public SsoCustomGroupRole Add() {
			try {
				OnAccess();
				SsoCustomGroupRole newObject = null;
				// A read-only collection throws CollectionIsReadOnlyException, which is wrapped in
				// COMTreeException.
				if (!IsReadOnly) {
					// create an empty object and add it to the collection
					System.Guid guid = System.Guid.NewGuid();
                    newObject = this.Root.Factory.CreateSsoCustomGroupRole(guid, this, IsReadOnly);
                    
                    if (newObject != null){
						// Create status is set before the references are assigned, so the object
						// is already in Create status when the reference setters run.
						newObject.InitStatus(EObjectStatus.Inserted,true);

						//set the parent referenc
						if (m_Parent.GetType() == typeof(SsoCustomGroup))
							newObject.SsoCustomGroup = (SsoCustomGroup)m_Parent;
						
						if (m_Parent.GetType() == typeof(SsoRole))
							newObject.SsoRole = (SsoRole)m_Parent;
						newObject.PostInitialize();
						// PostInitialize runs before the object joins the collection, so members
						// are only added once fully initialised.
						AddMemberToCollection(newObject);
					}
					// return the new object
					return newObject;
				}
				else
					throw new CollectionIsReadOnlyException(ObjectType());
			}
			catch (Exception ex) {
				throw new COMTreeException(ex);
			}
		}
		#endregion

		internal class SsoCustomGroupRolesEnumerator{
			public SsoCustomGroupRolesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			private System.Collections.IEnumerator baseEnumerator;

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}


            public SsoCustomGroupRole Current
			{
				get
				{
					object var;
					var = baseEnumerator.Current;
                    return (SsoCustomGroupRole)var;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
	}
}
