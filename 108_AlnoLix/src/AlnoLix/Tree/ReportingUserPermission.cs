namespace AlnoLix.Tree {
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Collections.Specialized;
	using System.Xml.Serialization;
	using System.Web.Services;
	using AlnoLix.Tools;
	using AlnoLix.Tools.DWConverters.Json;
	using AlnoLix.TreeDb;
	using ZalneZa.Common;
	using ZalneZa.Common.Application;
	using ZalneZa.CoreAPI;

	using AlnoLix.ServerAPI.Database;

	/// <summary>
	/// One permission grant: links a Permission, an AuthorizationObject and a Reporting (project or
	/// model). All three foreign keys are required.
	/// </summary>
	public class ReportingUserPermission : DataObjectBase {

		#region ReportingUserPermission Constructors

		protected internal ReportingUserPermission(DataCollectionBase<ReportingUserPermission> Parent, Boolean ReadOnly) : base(Parent, ReadOnly) {
		}

		#endregion

		#region DataObject Members

		// Class name	member
		internal const String CLASSNAME = "ReportingUserPermission";
		/// <summary>
		/// The object type name differs from the class name, and
		/// ReportingUserPermissions.ObjectType reuses this constant, so a change here reaches both.
		/// </summary>
		internal const String OBJECT_TYPE = "ProjectOrModelUserPermission";
		internal const Boolean OBJECTGROUP_SSO = false;

		// Properties members
		internal const String MEMBER_ID = "ID";
		internal const String MEMBER_IDPERMISSION = "IDPermission";
		internal const String MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
		internal const String MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";


		/// <summary>
		/// Built once from m_ID on first use and reused after that. If Identification(Guid) later
		/// changes m_ID, Oid still holds the old value.
		/// </summary>
		private ObjectId _id;		// cached value, not to be serialized.

		/// <summary>
		/// Closed Object to access Public ID-Property
		/// </summary>
		public ObjectId Oid { get { return (_id == null) ? _id = new ObjectId(this.m_ID) : _id; } }




		/// <summary>
		/// Get the ID for the current object.
		/// </summary>
		/// <returns>At first instance it should be Guid.Empty.</returns> 
		public override Guid Identification() {
			return m_ID;
		}

		/// <summary>
		/// Set the ID for the current object.
		/// </summary>
		/// <param name="ID">An unique ID for this Data Object instance.</param>
		internal override void Identification(Guid ID) {
			m_ID = ID;
		}

		/// <summary>
		/// The column name to be used as the member´s identification column.
		/// </summary>
		/// <returns>"ID"</returns>
		internal override String IdentificationColumn() {
			return (ReportingUserPermission.MEMBER_ID);
		}

		/// <summary>
		/// Returns a StringCollection of all member property names.
		/// </summary>
		/// <returns>The names of all public properties.</returns>
		internal override StringCollection DataMembers() {
			// The order here follows the column layout. Every name must match a DataRow column, or
			// RefreshMember and UpdateMember fail on lookup.
			return new StringCollection { ReportingUserPermission.MEMBER_ID, ReportingUserPermission.MEMBER_IDPERMISSION, ReportingUserPermission.MEMBER_IDAUTHORIZATIONOBJECT, ReportingUserPermission.MEMBER_IDPROJECTORMODEL };
		}

		/// <summary>
		/// Returns true if this object is a member of the Security Object Group (SSO).
		/// </summary>
		/// <returns>A boolean value witch indicates if this object is an SSO object (TRUE) or not (FALSE). </returns>
		internal override Boolean IsSsoMember() {
			return ReportingUserPermission.OBJECTGROUP_SSO;
		}


		/// <summary>
		/// Checks if the id in propertyvalue must be unique.
		/// </summary>
		/// <returns>True if the namemembers value must be unique in the data source. False if not.</returns>
		protected override Boolean MakeNameUnique() { return false; }


		/// <summary>
		/// Determines whether this data object is part of shared ownership.
		/// </summary>
		/// <returns>Boolean</returns>
		internal override Boolean MultipleParentType() {
			// Returns true because the same permission row can sit under more than one parent
			// collection.
			return true;
		}

		/// <summary>
		/// A name for the current data object - normally it would to one of the properties.
		/// </summary>
		/// <returns>Mostly "ID" or "Name".</returns>
		public override string IdentificationName() {
			return "";
		}

		/// <summary>
		/// Returns the objecttype for this data object.
		/// </summary>
		/// <returns>The name of the object type as string.</returns>
		public override string ObjectType(){
			return ReportingUserPermission.OBJECT_TYPE;
		}

		/// <summary>
		/// Returns the objecttype for this data object.
		/// </summary>
		/// <returns>The name of the object type as string.</returns>
		public static string ObjectName() {
			return ReportingUserPermission.OBJECT_TYPE;
		}

		/// <summary>
		/// Update references. 
		/// (e.g. an object got saved to database for the first time => the dependend objects has to be updated with the new ID)
		/// </summary>
		protected override void RefreshCollections() {

			// This branch is empty: no dependent collections need a new ID written in.
			if (ID == Guid.Empty) {
			}

		}

		/// <summary>
		/// Tells the object to clear all recources it holds
		/// </summary>
		protected internal override void Clear() {
			base.Clear();

			// m_ID is kept on Clear, so the object still has its identity and can be reloaded.
			m_IDPermission = Guid.Empty;
			m_IDAuthorizationObject = Guid.Empty;
			m_IDProjectOrModel = Guid.Empty;
		}

		internal override Boolean SupportLazyLoading() {
			return false;
		}

		/// <summary>
		/// Takes all property members from a dataset and assigns them to the local instance members. 
		/// For empty columns in the database the property will be initialized to the type-specific default values.
		/// </summary>
		/// <param name="dr">The DataRow which holds the raw members to be copied to the properties of this instance.</param>
		internal override void RefreshMember(DataRow dr) {

			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());

			// None of these columns is checked for DBNull, so all three are expected to be filled.
			// Whatever DWConvertion.ToGuid makes of an empty string is what gets stored.
			m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());

			m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());

			m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
		}

		/// <summary>
		/// Takes all property members and assigns them to an array which is to be updated to the database.
		/// </summary>
		/// <param name="arr">The array of object[] that holds all values of the instance in column order.</param> 
		protected override void UpdateMember(DataTable dt, ref object[] arr) {
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;
			// Unlike ReportingUserSetting, Guid.Empty is written as is and not as DBNull, so an
			// unset link is saved as a zero GUID.
			arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
		}

		protected override void UpdateMemberFinished() {
		}

		/// <summary>
		/// Refreshes the property to an content detailed used for LazyLoading.
		/// </summary>
		/// <param name="dr">Contains the detailed record to fill the member properties with. 
		/// If null, the property will be filled with the server.</param>
		/// <param name="refresh">True if a replacement of all serialized and non-serialized 
		/// members should be forced.. False if only certain members should be updated.</param>
		protected override void LoadLazy(DataRow dr, Boolean refresh) {
			if (IsValid) {
			}
		}

		/// <summary>
		/// Tells the object to free all possibly unchanged lazy-loading properties for memory-savings.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(Boolean recursive) {
		}

		/// <summary>
		/// Only valid objects are saved, and only when checked out or new. A false result comes
		/// only from a failed Update when throwException is false.
		/// </summary>
		internal override Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException) {

			// Save local Properties
			if ((IsValid)) {
				if ((IsCheckedout || IsNew)) {
					if ((!(Update(throwException)))) {
						return false;
					}
				}
			}

			return true;

		}

		#endregion

		#region ReportingUserPermission Members

		// Properties definitions members
		public static string Property_ID { get { return "ID"; } }
		public static string Property_IDPermission { get { return "IDPermission"; } }
		public static string Property_IDAuthorizationObject { get { return "IDAuthorizationObject"; } }
		public static string Property_IDProjectOrModel { get { return "IDProjectOrModel"; } }

		private Guid m_ID;
		private Guid m_IDPermission;
		private Guid m_IDAuthorizationObject;
		private Guid m_IDProjectOrModel;


		/// <summary>
		/// Returns the identification.
		/// </summary>
		public Guid ID {
			get {
				return this.m_ID;
			}
		}

		public ReportingUserPermissionHistories History {
			get {
				// A new history collection is built from the factory on every read. Cache it in
				// the caller if you enumerate it more than once.
				ReportingUserPermissionHistories r = this.Root().Factory.CreateReportingUserPermissionHistories(this.Root(), this);

				return r;
			}
		}



		/// <summary>
		/// The internal setter skips CanChange and SetChanged, so it is meant for loading and
		/// wiring, not for edits that must be saved.
		/// </summary>
		public Guid PermissionID {
			get { return this.m_IDPermission; }
			internal set { this.m_IDPermission = value; }
		}

		/// <summary>
		/// Unlike ReportingUserSetting, these getters do not call OnAccess first, so they read
		/// whatever IDs are loaded at the moment.
		/// </summary>
		public Permission Permission {
			get {
				if (m_IDPermission != Guid.Empty) {
					// The root cache is checked first. On a miss, a fresh Permissions collection
					// with no parent is loaded, filtered by an upper-case ID string.
					ITreeBase tb = this.Root().Cache.GetObject(m_IDPermission);
					if (tb is Permission) {
						return (Permission)tb;
					}
					else {
						Permissions dwc = this.Root().Factory.CreatePermissions(null, IsReadOnly);
						dwc.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'");

						return dwc[this.m_IDPermission];
					}
				}

				// Permission is required, so an empty ID throws instead of returning null.
				throw (new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "Permission"));
			}
			set {
				if (Root().AllowSetterToRefreshMember) {
					OnAccess(); // set needs a Access in some cases
				}

				if (CanChange(true)) {
					if (value != null) {
						if (this.Root() == value.Root()) {
							this.m_IDPermission = value.Identification();
						}
						else {
							// An object from another root is rejected, because its ID would point
							// into a different repository.
							throw (new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID));
						}
					}
					else { throw (new AlnoLix.Tools.DWCoreEmptyArgumentException("Permission")); }
					SetChanged();
				}
			}
		}




		public Guid AuthorizationObjectID {
			get { return this.m_IDAuthorizationObject; }
			internal set { this.m_IDAuthorizationObject = value; }
		}

		public AuthorizationObject AuthorizationObject {
			get {
				if (m_IDAuthorizationObject != Guid.Empty) {
					ITreeBase tb = this.Root().Cache.GetObject(m_IDAuthorizationObject);
					if (tb is AuthorizationObject) {
						return (AuthorizationObject)tb;
					}
					else {
						AuthorizationObjects dwc = this.Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
						dwc.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");

						return dwc[this.m_IDAuthorizationObject];
					}
				}

				// AuthorizationObject is required here, so it throws on an empty ID. In
				// ReportingUserSetting the same link is optional.
				throw (new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "AuthorizationObject"));
			}
			set {
				if (Root().AllowSetterToRefreshMember) {
					OnAccess(); // set needs a Access in some cases
				}

				if (CanChange(true)) {
					if (value != null) {
						if (this.Root() == value.Root()) {
							this.m_IDAuthorizationObject = value.Identification();
						}
						else {
							throw (new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID));
						}
					}
					else { throw (new AlnoLix.Tools.DWCoreEmptyArgumentException("AuthorizationObject")); }
					SetChanged();
				}
			}
		}




		/// <summary>
		/// Named ReportingID, but it maps to the IDProjectOrModel column.
		/// </summary>
		public Guid ReportingID {
			get { return this.m_IDProjectOrModel; }
			internal set { this.m_IDProjectOrModel = value; }
		}

		public Reporting Reporting {
			get {
				if (m_IDProjectOrModel != Guid.Empty) {
					ITreeBase tb = this.Root().Cache.GetObject(m_IDProjectOrModel);
					if (tb is Reporting) {
						return (Reporting)tb;
					}
					else {
						Reportings dwc = this.Root().Factory.CreateReportings(null, IsReadOnly);
						dwc.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");

						return dwc[this.m_IDProjectOrModel];
					}
				}

				throw (new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "Reporting"));
			}
			set {
				if (Root().AllowSetterToRefreshMember) {
					OnAccess(); // set needs a Access in some cases
				}

				if (CanChange(true)) {
					if (value != null) {
						if (this.Root() == value.Root()) {
							this.m_IDProjectOrModel = value.Identification();
						}
						else {
							throw (new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID));
						}
					}
					else { throw (new AlnoLix.Tools.DWCoreEmptyArgumentException("Reporting")); }
					SetChanged();
				}
			}
		}

		#endregion
	}
	/// <summary>
	/// A list of objects of type "ProjectOrModelUserPermission".
	/// </summary>
	public class ReportingUserPermissions : DataCollectionBase<ReportingUserPermission> {

		#region ReportingUserPermissions Constructors

		protected internal ReportingUserPermissions(DataObjectBase Parent, Boolean ReadOnly) : base(Parent, ReadOnly) {
		}

		#endregion

		/// <summary>
		/// Removes all deleted instances of this object from memory.
		/// </summary>
		/// <returns>Collection of ReportingUserPermission objects</returns>
		public ReportingUserPermissions RummageTrashcan() {
			// The timestamp is checked and the collection accessed before the trash is read, so
			// the result matches the current state of the collection.
			CheckTimeStamp();
			OnAccess();

			// A read-only, parentless trash collection that shares this root and where clause, so
			// Refresh runs the same filter against the deleted rows.
			ReportingUserPermissions ReportingUserPermissions = new ReportingUserPermissions(null, true);
			ReportingUserPermissions.IsTrash = true;
			ReportingUserPermissions.Root(this.Root());
			ReportingUserPermissions.WhereClause = this.WhereClause;

			// read all trash can objects
			foreach (KeyValuePair<Guid, ReportingUserPermission> poolItem in TrashCan) {
				if (poolItem.Value != null) {
					// Add throws on a duplicate key, so this relies on the TrashCan keys matching
					// each object's Identification.
					ReportingUserPermissions.InnerDictionary.Add(poolItem.Value.Identification(), poolItem.Value);
				}
			}

			// try to refresh if no objects are available
			if (ReportingUserPermissions.Count == 0) {
				try {
					ReportingUserPermissions.Refresh(true);

					// add found objects to TrashCan Pool
					foreach (ReportingUserPermission b in ReportingUserPermissions) {
						TrashCan[b.Identification()] = b;
					}
				}
				catch (Exception e) {
					ApplicationContext.Log.Error(this.GetType(), e);
				}
			}

			// check if trashcan was emptied meanwhile.. 
			if (ReportingUserPermissions.Count == 0) {
				// Returns null, not an empty collection, when there is nothing in the trash, so
				// callers must check for null.
				return null;
			}

			return ReportingUserPermissions;
		}

		/// <summary>
		/// Returns the objecttype for the objects in this collection base.
		/// </summary>
		/// <returns>The name of the object type name as string.</returns>	
		public override string ObjectType() {
			return ReportingUserPermission.OBJECT_TYPE;
		}

		/// <summary>
		/// The column name to be used as the members identification column.
		/// </summary>
		/// <returns>"ID"</returns>
		internal override String IdentificationColumn() {
			return ReportingUserPermission.MEMBER_ID;
		}

		/// <summary>
		/// Returns true if this object is a member of the Security Object Group (SSO).
		/// </summary>
		/// <returns>A boolean value witch indicates if this object is an SSO object (TRUE) or not (FALSE). </returns>
		internal override Boolean IsSsoMember() {
			return ReportingUserPermission.OBJECTGROUP_SSO;
		}

		/// <summary>
		/// Determines whether this data object is part of shared ownership.
		/// </summary>
		/// <returns>Boolean</returns>
		internal override Boolean MultipleParentType() {
			return true;
		}

		/// <summary>
		/// Determines wether this object class supports checkout.
		/// </summary>
		/// <returns>True if this DataObject support multiple modification states. False if this member is read only.</returns>
		internal override Boolean CheckoutEnabled() {
			return true;
		}

		/// <summary>
		/// Factory method wich produces a new Member.
		/// </summary>
		/// <param name="dr">The DataRow containing Information for the 
		/// <paramref name="ReportingUserPermission" /> object to create.</param>
		/// <returns>A new <paramref name="ReportingUserPermission" /> Object.</returns>
		///		
		protected internal override ReportingUserPermission CreateMember(DataRow dr) {
			// create a stub from id
			Guid id = new Guid(dr[this.IdentificationColumn()].ToString());

			ReportingUserPermission drb = Root().Factory.CreateReportingUserPermission(id, this, IsReadOnly);

			if (drb != null) {
				// fill in only if drb is not already filled in
				if ((!(drb.IsValid)) && (!(drb.IsCheckedout))) {
					drb.Refresh(dr);
				}

				// A missing or invalid StampStatus column is swallowed. The object is still
				// returned, but InitStatus and PostInitialize have not run on it.
				try {
					EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
					drb.InitStatus(status, false);
					drb.PostInitialize();
				}
				catch (Exception) {
				}
			}

			return drb;
		}

		/// <summary>
		/// Createmethod for a new object - with a new GUID
		/// </summary>
		/// <returns>The created object.</returns>
		public ReportingUserPermission Add() {
			return Add(Guid.NewGuid());
		}


		/// <summary>
		/// Createmethod for a new object
		/// </summary>
		/// <returns>The created object.</returns>
		public ReportingUserPermission Add(Guid id) {
			OnAccess();

			ReportingUserPermission setObj = null;

			if (!IsReadOnly) {

				ReportingUserPermission drb = Root().Factory.CreateReportingUserPermission(id, this, IsReadOnly);
				if (drb != null) {

					// The status is set to Inserted before the parent link is assigned, so the
					// setter's CanChange check passes on the new object.
					drb.InitStatus(EObjectStatus.Inserted, true);

					// The link is set only when the parent is a Reporting. Under any other parent
					// the required Reporting link stays empty, and reading it throws until someone
					// sets it.
					if (ParentObject is Reporting) {
						drb.Reporting = (Reporting)ParentObject;
					}

					drb.PostInitialize();

					AddMemberToCollection(drb);
					setObj = drb;
				}
			}
			else {
				// A read-only collection throws instead of returning null. A null result comes
				// only from the factory returning null.
				throw (new CollectionIsReadOnlyException(this.ObjectType()));
			}

			return setObj;
		}

	}
}
