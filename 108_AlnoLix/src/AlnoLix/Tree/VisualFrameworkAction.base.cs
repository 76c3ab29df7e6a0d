using System;
using System.Collections.Specialized;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.Tools;

namespace AlnoLix.Tree {
	/// <summary>
	/// Represents an object within the DataWarehouse.
	/// </summary>
	public class VisualFrameworkAction  : DataObjectBase {
		// class constants
		internal const string CLASSNAME = "VisualFrameworkAction";
		internal const string OBJECT_TYPE = "VisualFrameworkAction";
		internal const bool OBJECTGROUP_SSO = false;

		// database members
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDVISUALFRAMEWORKSUBSYSTEM = "IDVisualFrameworkSubSystem";
		internal const string MEMBER_ACTION = "Action";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_NAME = "Name";
		
		// database member vars
		private ObjectId _id;
		private Guid m_ID;
		private Guid m_IDVisualFrameworkSubSystem;
		private int m_Action;
		private string m_Description;
		
		// child collections
		private VisualFrameworkIconSubsystemLinks m_VisualFrameworkIconSubsystemLinks;

		// public property constant accessors (to aid clients in referencing the properties)
		public static string Property_ID { get { return VisualFrameworkAction.MEMBER_ID; } }
		public static string Property_IDVisualFrameworkSubSystem { get { return VisualFrameworkAction.MEMBER_IDVISUALFRAMEWORKSUBSYSTEM; } }
		public static string Property_Action { get { return VisualFrameworkAction.MEMBER_ACTION; } }
		public static string Property_Description { get { return VisualFrameworkAction.MEMBER_DESCRIPTION; } }
		public static string Property_Name { get { return VisualFrameworkAction.MEMBER_NAME; } }
		

		// This method is used internally by the persistent framework only.
		internal override StringCollection DataMembers() {
			// The order and names must match the columns that RefreshMember and UpdateMember use.
			return new StringCollection () {MEMBER_ID, MEMBER_IDVISUALFRAMEWORKSUBSYSTEM, MEMBER_ACTION, MEMBER_DESCRIPTION, MEMBER_NAME};
		}
		
		private string m_Name = "";
		
		protected internal VisualFrameworkAction(DataCollectionBase<VisualFrameworkAction> Parent, bool ReadOnly) : base (Parent, ReadOnly) { }

		/// <summary>
		/// This method returns the identification value of this object.
		/// </summary>
		public override Guid Identification() { return m_ID; }

		internal override void Identification(Guid ID) { m_ID = ID; }

		internal override string IdentificationColumn() { return MEMBER_ID; }
		
		internal override bool IsSsoMember() { return false; }

		// Determines, if this object type has multiple parent types.
		internal override bool MultipleParentType() { return true; }

		/// <summary>
		/// This method returns the name of the object. This is an optional
		/// method to identify the object for a human readable representation.
		/// </summary>
		public override string IdentificationName() { 
			OnAccess(); 
			return m_Name; 
		}

		/// <summary>
		/// This method returns the type/class name of the object
		/// that is represented by this DWObject. 
		/// </summary>
		public override string ObjectType() { return OBJECT_TYPE; }

		/// <summary>
		/// This method returns the collection class name of the object.
		/// </summary>
		public static string ObjectName() { return CLASSNAME; }

		/// <summary>
		/// This method is called internally by the persistence framework after
		/// UPDATING a TREE4+/DW5/DW4+ object.
		/// </summary>
		protected override void RefreshCollections() {
			// An object with no id has no stored child rows, so there is nothing to refresh.
			if (ID == Guid.Empty) return;
			
			if (m_VisualFrameworkIconSubsystemLinks != null) m_VisualFrameworkIconSubsystemLinks.ForceRefresh();
		}

		// Determines, if duplicate objects with same name are allowed in the parent.
		protected override bool MakeNameUnique() { return false; }
		
		/// <summary>
		/// This method is called internally by our framework as soon as  
		/// the collection receives the command to CLEAR the collection. All
		/// members of that collection will be removed and reinitialized.
		/// </summary>
		protected internal override void Clear() {
			// Clearing the child collection to null makes its next access rebuild it from the
			// database.
			base.Clear();
			m_IDVisualFrameworkSubSystem = Guid.Empty;
			m_Action = 0;
			m_Description = null;
			
			m_Name = "";
			m_VisualFrameworkIconSubsystemLinks = null;
		}

		//Returns true if object supports lazy loading. Otherwise returns false.
		internal override bool SupportLazyLoading() {
			return false;
		}

		// used internally by our framework to refresh/update the specified object
		internal override void RefreshMember(System.Data.DataRow dr) {
			// The id and subsystem id are read as strings, so the column may hold text or raw
			// values.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDVisualFrameworkSubSystem = DWConvertion.ToGuid(dr[MEMBER_IDVISUALFRAMEWORKSUBSYSTEM].ToString());
			m_Action = Convert.ToInt32(dr[MEMBER_ACTION]);
			
			// A DBNull description becomes null, and UpdateMember writes that null back.
			if (!(dr[MEMBER_DESCRIPTION] is DBNull)) m_Description = (string) dr[MEMBER_DESCRIPTION]; 
			else m_Description = null;
			
			// Name is cast directly, so a DBNull name throws InvalidCastException.
			m_Name = (string)dr[MEMBER_NAME];
		}
		
		// used internally by our framework to commit the specified object
		protected override void UpdateMember(DataTable dt, ref object[] arr) {
			// Each value goes to the column found by its name, so the column order in the table
			// does not matter.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKSUBSYSTEM)] = m_IDVisualFrameworkSubSystem;
			arr[dt.Columns.IndexOf(MEMBER_ACTION)] = m_Action;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
		}
		
		// Updates members after roundtrip.
		protected override void UpdateMemberFinished() {}
				
		// System internal methods for refreshing the class members
		protected override void LoadLazy(System.Data.DataRow dr, bool refresh) {
			bool load = IsValid;
		}
		
		protected override void FreeUnchangedLazyProperties(bool recursive) {

			if (recursive) {
				if (m_VisualFrameworkIconSubsystemLinks != null) m_VisualFrameworkIconSubsystemLinks.UnloadLazyProperties(recursive);
			}
		}
		
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {
			
			if (this.IsValid) {
				// Only checked-out or new objects are written; the child links are still updated
				// when recursive is set.
				if (this.IsCheckedout || this.IsNew) {
					if (this.Update(throwException) == false) return false;
				}

				if (recursive) {
				if (this.m_VisualFrameworkIconSubsystemLinks != null) {
						if (this.m_VisualFrameworkIconSubsystemLinks.UpdateChilds(recursive, throwException) == false) return false;
				}
				}
				}

			return true;
		}
	
        // Identification accessor
        public Guid ID { get { return m_ID; } }
		public ObjectId Oid {
		    // The ObjectId is created once, on first use; a later change to the id does not change
		    // it.
		    get { return _id ?? (_id = new ObjectId(m_ID)); }
		}
		
        // History accessor
        public VisualFrameworkActionHistories History {
            get {
                // A new history collection is created on every access, so callers should keep the
                // result instead of reading History again.
                VisualFrameworkActionHistories collection = Root().Factory.CreateVisualFrameworkActionHistories(this.Root(), this);
                return collection;
            }
        }
		
		public Guid IDVisualFrameworkSubSystem {
			get {
				OnAccess();
				return m_IDVisualFrameworkSubSystem;
			}
			set {
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					m_IDVisualFrameworkSubSystem = value;
					// Setting the subsystem id moves the action into that subsystem's action
					// collection, unless it is already there.
					if (this.VisualFrameworkSubSystem != null) {
						if (!this.Parent.Equals(this.VisualFrameworkSubSystem.VisualFrameworkActions)) {
							ApplicationContext.Log.Debug(this.GetType(), 101, "VisualFrameworkAction {0} is changing Parent to {1}", this.Identification(), this.VisualFrameworkSubSystem.Identification());
							this.Parent = this.VisualFrameworkSubSystem.VisualFrameworkActions;
						}
					}

					// SetChanged runs even when the id does not resolve to a subsystem, so the new
					// id is saved without moving the action.
					SetChanged();
				}
			}
		}
		
		public VisualFrameworkSubSystem VisualFrameworkSubSystem { 
				get {	
				    if (m_IDVisualFrameworkSubSystem != Guid.Empty) {
						// The cache is tried first; on a miss, a one-row collection is loaded by
						// id.
						ITreeBase obj = Root().Cache.GetObject(m_IDVisualFrameworkSubSystem);
						if (obj is VisualFrameworkSubSystem) return (VisualFrameworkSubSystem) obj;
						
						VisualFrameworkSubSystems collection = Root().Factory.CreateVisualFrameworkSubSystems(null, IsReadOnly);
						collection.Init(WC_PREFIX + "ID='" + m_IDVisualFrameworkSubSystem.ToString().ToUpper() + "'");
						return collection[m_IDVisualFrameworkSubSystem];
					}
					
					// An empty subsystem id means the action has no subsystem.
					return null;
				}				
		}
		
		public int Action {
			get {
				OnAccess();
				return m_Action;
			}
			set {
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					m_Action = value;
					SetChanged();
				}
			}
		}
		
		public string Description {
			get {
				OnAccess();
				return m_Description;
			}
			set {
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					m_Description = value;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the name of the item.
		/// </summary>
		public string Name {
			get { 
				OnAccess();
				return m_Name; 
			}
			set {
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					m_Name = value;
					SetChanged();
				}
			}
		}
		
		public VisualFrameworkIconSubsystemLinks VisualFrameworkIconSubsystemLinks { 
				get {
					// Until the action has an id, this returns null; once loaded, the collection
					// is cached until Clear.
					if (m_VisualFrameworkIconSubsystemLinks == null && Identification() != Guid.Empty) {
					    m_VisualFrameworkIconSubsystemLinks = Root().Factory.CreateVisualFrameworkIconSubsystemLinks(this,IsReadOnly);
					    // For a new action the collection starts without a database read, since no
					    // stored links can exist yet.
					    m_VisualFrameworkIconSubsystemLinks.Init(WC_PREFIX + "IDVisualFrameworkAction='" + Identification().ToString().ToUpper() + "'",!IsNew);
					}

                    return m_VisualFrameworkIconSubsystemLinks;
				}
		}
	}
} // Namespace
