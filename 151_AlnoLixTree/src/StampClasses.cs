/*
 * Collects and exposes the stored history entries of one data object. The two collection classes
 * use the Root and parent passed to Init to fetch the parent's history rows from Root.Data. Each
 * row becomes an object through Root.Factory and RefreshStamp, and is stored under its
 * StampVersion. The three HistoryBase subclasses copy one row's columns into private fields, and
 * each getter calls GetMembers while Loaded is false. Init must come before any lookup, and a
 * collection loads only while it is empty. Lookups by position, time or version scan the whole
 * table and return null when nothing matches.
 */
using System;
using System.Data;
using System.Collections;
using AlnoLix.Resource;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools;
namespace AlnoLix.Tree {
		/// <summary>
		/// Holds one parent's history entries in the DictionaryBase hash table, keyed by each
		/// entry's StampVersion.
		/// </summary>
		public class ApplicationBookingStoreRoleAuthorizationObjectHistories: System.Collections.DictionaryBase {
		/// <summary>
		/// Points at this instance through IDictionary, so Add and Contains act directly on the
		/// inherited hash table.
		/// </summary>
		private	System.Collections.IDictionary m_diction;
		private Root m_Root = null;
		private DataObjectBase m_Parent;
		internal ApplicationBookingStoreRoleAuthorizationObjectHistories() {
			m_diction = this;
		}
		public bool Contains(long key) {
			return m_diction.Contains( key );
		}
		public void Clear () {}
		/// <summary>
		/// Stores the Root that GetMembers and CreateMember depend on, keeps the earlier parent
		/// when Parent is null, then loads rows.
		/// </summary>
		public void Init( Root root, DataObjectBase Parent ) {
			m_Root = root;
			if(Parent != null) {
				m_Parent = Parent;
			}
			InitializeCollection();
		}
		/// <summary>
		/// Loads only while empty, so a later Init on a filled collection fetches nothing and
		/// returns false; true means a fetch ran, even if it found no rows.
		/// </summary>
		protected virtual bool InitializeCollection() {
			if(this.Count == 0) {
				GetMembers();
				return true;
			} else {
				return false;
			}
		}
		private void GetMembers() {
			DataTable dt=null;
			try {
				// Queries by the parent's object type and its identification text in upper case;
				// without a prior Init the null Root or parent raises NullReferenceException here.
				dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
				ApplicationBookingStoreRoleAuthorizationObjectHistory Obj;
				foreach (DataRow dr in dt.Rows) {
					Obj = CreateMember(dr);
					// A null from CreateMember skips the row, so no null value is ever stored.
					if (Obj != null) AddMemberToCollection (Obj);
				}
			} catch (Exception e) {
				throw e;
			}
		}
		internal void AddMemberToCollection( ApplicationBookingStoreRoleAuthorizationObjectHistory Obj ) {
			// A second entry with the same StampVersion makes Add throw ArgumentException, which
			// ends the load with the earlier rows already kept.
			m_diction.Add(Obj.StampVersion,Obj);
		}public ApplicationBookingStoreRoleAuthorizationObjectHistory this [int index] {
			get {
				// Counts in hash table order, not load or version order; index 2 returns the third
				// entry enumerated, and a negative or too large index falls through to null.
				int i = -1;
				ApplicationBookingStoreRoleAuthorizationObjectHistory Obj =	null;
				ApplicationBookingStoreRoleAuthorizationObjectHistories.ApplicationBookingStoreRoleAuthorizationObjectHistoriesEnumerator ie = this.GetEnumerator();
				while (ie.MoveNext()) {
					i++;
					Obj = ie.Current;
					if (i==index)  return Obj;
				}
				return null;
			}
		}
		/// <summary>
		/// Hides the base enumerator with a typed wrapper, so the lookups read history objects
		/// rather than DictionaryEntry pairs.
		/// </summary>
		new private ApplicationBookingStoreRoleAuthorizationObjectHistories.ApplicationBookingStoreRoleAuthorizationObjectHistoriesEnumerator GetEnumerator() {
			return new ApplicationBookingStoreRoleAuthorizationObjectHistories.ApplicationBookingStoreRoleAuthorizationObjectHistoriesEnumerator(base.GetEnumerator());
		}
		public ApplicationBookingStoreRoleAuthorizationObjectHistory this [DateTime Index] {
			get {
				return TimeStamp(Index);
			}
		}
		/// <summary>
		/// DateTime.Equals compares ticks, so a time that differs by one tick finds nothing and
		/// yields null.
		/// </summary>
		private ApplicationBookingStoreRoleAuthorizationObjectHistory TimeStamp(DateTime TimeStamp) {
			ApplicationBookingStoreRoleAuthorizationObjectHistory Obj =	null;
			ApplicationBookingStoreRoleAuthorizationObjectHistories.ApplicationBookingStoreRoleAuthorizationObjectHistoriesEnumerator ie = this.GetEnumerator();
			while (ie.MoveNext()) {
				Obj = ie.Current;
				if (Obj != null) { 
					if (Obj.StampTime.Equals(TimeStamp)) return Obj; 
				}
			}
			return null;
		}

		public ApplicationBookingStoreRoleAuthorizationObjectHistory GetHistoryByVersion (int Version) {
			ApplicationBookingStoreRoleAuthorizationObjectHistory Obj =	null;
			ApplicationBookingStoreRoleAuthorizationObjectHistories.ApplicationBookingStoreRoleAuthorizationObjectHistoriesEnumerator ie = this.GetEnumerator();
			while (ie.MoveNext()) {
				Obj = ie.Current;
				// Compares every entry in turn rather than looking up the version key, and returns
				// null if none matches.
				if (Obj.StampVersion == Version) return Obj;
			}
			return null;
		}

		protected internal ApplicationBookingStoreRoleAuthorizationObjectHistory CreateMember (DataRow dr) {
			// The factory gets the Root and parent; RefreshStamp then fills the new object from
			// the row before it is stored by StampVersion.
			ApplicationBookingStoreRoleAuthorizationObjectHistory Obj = m_Root.Factory.CreateApplicationBookingStoreRoleAuthorizationObjectHistory( m_Root, m_Parent) ;
			if(Obj != null) {
				Obj.RefreshStamp( dr );
			}
			return Obj;
		}
		/// <summary>
		/// Current unwraps DictionaryEntry.Value, so reading it before MoveNext or after MoveNext
		/// returns false throws InvalidOperationException.
		/// </summary>
		public class ApplicationBookingStoreRoleAuthorizationObjectHistoriesEnumerator {
			private IEnumerator baseEnumerator;
			public ApplicationBookingStoreRoleAuthorizationObjectHistoriesEnumerator(IEnumerator baseEnum) {
				this.baseEnumerator = baseEnum;
			}
			public bool MoveNext() {
				return baseEnumerator.MoveNext();
			}
			public ApplicationBookingStoreRoleAuthorizationObjectHistory Current {
				get {
					object obj = baseEnumerator.Current;
					return (ApplicationBookingStoreRoleAuthorizationObjectHistory)((System.Collections.DictionaryEntry)obj).Value;
				}
			}
			public void Reset() {
				baseEnumerator.Reset();
			}
		}
	}
	/// <summary>
	/// Holds three Guid columns from one history row; reading any property may first trigger
	/// GetMembers.
	/// </summary>
	public class AleaRolePermissionHistory : HistoryBase {
		private System.Guid m_ID;
		private System.Guid m_IDRole;
		private System.Guid m_IDPermission;

		internal AleaRolePermissionHistory( DataObjectBase Parent) : base(Parent) {}
		/// <summary>
		/// Each column is read by name, so a row without one of these columns makes the DataRow
		/// indexer throw ArgumentException.
		/// </summary>
		internal override void RefreshMember(DataRow dr) {
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDRole = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRole"]);
			m_IDPermission = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDPermission"]);
		}
		public System.Guid ID { 
			get { 
			if ( !Loaded) { GetMembers(); }
			return m_ID; 
			}
		}
		public System.Guid IDRole { 
			get { 
			if ( !Loaded) { GetMembers(); }
			return m_IDRole; 
			}
		}
		public System.Guid IDPermission { 
			get { 
			if ( !Loaded) { GetMembers(); }
			return m_IDPermission; 
			}
		}
	}
	public class AleaRoleHistory : HistoryBase {
		private System.Guid m_ID;
		private System.Guid m_IDProjectOrModel;
		private string m_Name;
		private string m_Description;
		/// <summary>
		/// Starts at DoubleValue.DefaultValue, so ChildOrder holds a value before any row is read.
		/// </summary>
		private AlnoLix.Tree.DoubleValue m_ChildOrder = new AlnoLix.Tree.DoubleValue(AlnoLix.Tree.DoubleValue.DefaultValue, false);

		internal AleaRoleHistory( DataObjectBase Parent) : base(Parent) {}
		internal override void RefreshMember(DataRow dr) {
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDProjectOrModel = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDProjectOrModel"]);
			// Name is cast directly, so a DBNull Name throws InvalidCastException, while
			// Description and ChildOrder below map DBNull to null.
			m_Name = (string)dr["Name"];
			if(!(dr["Description"] is DBNull)) {
				m_Description = (string)dr["Description"];
			} else {
				m_Description = null;
			}
			if(!(dr["ChildOrder"] is DBNull)) {
				m_ChildOrder.Value = Convert.ToDouble(dr["ChildOrder"]);
			} else {
				// The same DoubleValue object is reused, so SetNull clears any number left from an
				// earlier row.
				m_ChildOrder.SetNull();
			}
		}
		public System.Guid ID { 
			get { 
			if ( !Loaded) { GetMembers(); }
			return m_ID; 
			}
		}
		public System.Guid IDProjectOrModel { 
			get { 
			if ( !Loaded) { GetMembers(); }
			return m_IDProjectOrModel; 
			}
		}
		public string Name { 
			get { 
			if ( !Loaded) { GetMembers(); }
			return m_Name; 
			}
		}
		public string Description { 
			get { 
			if ( !Loaded) { GetMembers(); }
			return m_Description; 
			}
		}
		public AlnoLix.Tree.DoubleValue ChildOrder { 
			get { 
			if ( !Loaded) { GetMembers(); }
			return m_ChildOrder; 
			}
		}
	}
	/// <summary>
	/// Holds three Guid columns from one history row, loaded the same way as the other history
	/// classes.
	/// </summary>
	public class AleaRegisterredRolePermissionHistory : HistoryBase {
		private System.Guid m_ID;
		private System.Guid m_IDRolePerm;
		private System.Guid m_IDRegisterredApplication;

		internal AleaRegisterredRolePermissionHistory( DataObjectBase Parent) : base(Parent) {}
		internal override void RefreshMember(DataRow dr) {
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDRolePerm = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRolePerm"]);
			m_IDRegisterredApplication = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRegisterredApplication"]);
		}
		public System.Guid ID { 
			get { 
			if ( !Loaded) { GetMembers(); }
			return m_ID; 
			}
		}
		public System.Guid IDRolePerm { 
			get { 
			if ( !Loaded) { GetMembers(); }
			return m_IDRolePerm; 
			}
		}
		public System.Guid IDRegisterredApplication { 
			get { 
			if ( !Loaded) { GetMembers(); }
			return m_IDRegisterredApplication; 
			}
		}
	}
		/// <summary>
		/// Uses the same loading and lookup scheme as the first collection, for entries built by
		/// the factory's matching create method.
		/// </summary>
		public class AleaRegisterredRolePermissionHistories: System.Collections.DictionaryBase {
		private	System.Collections.IDictionary m_diction;
		private Root m_Root = null;
		private DataObjectBase m_Parent;
		internal AleaRegisterredRolePermissionHistories() {
			m_diction = this;
		}
		public bool Contains(long key) {
			return m_diction.Contains( key );
		}
		public void Clear () {}
		public void Init( Root root, DataObjectBase Parent ) {
			m_Root = root;
			if(Parent != null) {
				m_Parent = Parent;
			}
			InitializeCollection();
		}
		protected virtual bool InitializeCollection() {
			if(this.Count == 0) {
				GetMembers();
				return true;
			} else {
				return false;
			}
		}
		private void GetMembers() {
			DataTable dt=null;
			try {
				// The query uses the parent's type and upper-cased identification, so results
				// depend on the parent given to Init.
				dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
				AleaRegisterredRolePermissionHistory Obj;
				foreach (DataRow dr in dt.Rows) {
					Obj = CreateMember(dr);
					if (Obj != null) AddMemberToCollection (Obj);
				}
			} catch (Exception e) {
				throw e;
			}
		}
		internal void AddMemberToCollection( AleaRegisterredRolePermissionHistory Obj ) {
			// StampVersion is the hash key, so a duplicate version throws and stops the load.
			m_diction.Add(Obj.StampVersion,Obj);
		}public AleaRegisterredRolePermissionHistory this [int index] {
			get {
				// Position follows hash table order, and an index that is out of range returns
				// null.
				int i = -1;
				AleaRegisterredRolePermissionHistory Obj =	null;
				AleaRegisterredRolePermissionHistories.AleaRegisterredRolePermissionHistoriesEnumerator ie = this.GetEnumerator();
				while (ie.MoveNext()) {
					i++;
					Obj = ie.Current;
					if (i==index)  return Obj;
				}
				return null;
			}
		}
		new private AleaRegisterredRolePermissionHistories.AleaRegisterredRolePermissionHistoriesEnumerator GetEnumerator() {
			return new AleaRegisterredRolePermissionHistories.AleaRegisterredRolePermissionHistoriesEnumerator(base.GetEnumerator());
		}
		public AleaRegisterredRolePermissionHistory this [DateTime Index] {
			get {
				return TimeStamp(Index);
			}
		}
		/// <summary>
		/// Returns the first entry whose StampTime matches to the tick, or null.
		/// </summary>
		private AleaRegisterredRolePermissionHistory TimeStamp(DateTime TimeStamp) {
			AleaRegisterredRolePermissionHistory Obj =	null;
			AleaRegisterredRolePermissionHistories.AleaRegisterredRolePermissionHistoriesEnumerator ie = this.GetEnumerator();
			while (ie.MoveNext()) {
				Obj = ie.Current;
				if (Obj != null) { 
					if (Obj.StampTime.Equals(TimeStamp)) return Obj; 
				}
			}
			return null;
		}

		/// <summary>
		/// Scans linearly, and returns null when no entry carries that version.
		/// </summary>
		public AleaRegisterredRolePermissionHistory GetHistoryByVersion (int Version) {
			AleaRegisterredRolePermissionHistory Obj =	null;
			AleaRegisterredRolePermissionHistories.AleaRegisterredRolePermissionHistoriesEnumerator ie = this.GetEnumerator();
			while (ie.MoveNext()) {
				Obj = ie.Current;
				if (Obj.StampVersion == Version) return Obj;
			}
			return null;
		}

		protected internal AleaRegisterredRolePermissionHistory CreateMember (DataRow dr) {
			// A null from the factory is passed back unchanged, and GetMembers then skips the row.
			AleaRegisterredRolePermissionHistory Obj = m_Root.Factory.CreateAleaRegisterredRolePermissionHistory( m_Root, m_Parent) ;
			if(Obj != null) {
				Obj.RefreshStamp( dr );
			}
			return Obj;
		}
		/// <summary>
		/// Typed wrapper whose Current casts each DictionaryEntry.Value to the history type.
		/// </summary>
		public class AleaRegisterredRolePermissionHistoriesEnumerator {
			private IEnumerator baseEnumerator;
			public AleaRegisterredRolePermissionHistoriesEnumerator(IEnumerator baseEnum) {
				this.baseEnumerator = baseEnum;
			}
			public bool MoveNext() {
				return baseEnumerator.MoveNext();
			}
			public AleaRegisterredRolePermissionHistory Current {
				get {
					object obj = baseEnumerator.Current;
					return (AleaRegisterredRolePermissionHistory)((System.Collections.DictionaryEntry)obj).Value;
				}
			}
			public void Reset() {
				baseEnumerator.Reset();
			}
		}
	}
}
