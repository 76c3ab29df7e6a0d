/*
 * Represents one row-backed parameter with four columns: ID, IDReplicationItem, Ordinal and Value.
 * The MEMBER_ constants name those columns and are shared by DataMembers, by RefreshMember, which
 * copies a DataRow into the fields, and by UpdateMember, which copies the fields into a row array.
 * Getters call OnAccess first. Setters call it only when the root's AllowSetterToRefreshMember is
 * set, then write only if CanChange(true) allows, marking the object changed with SetChanged.
 * There is no lazy loading and there are no child collections, so saving touches only this object.
 * ReplicationItem resolves the referenced item from the root cache or by loading it.
 */
namespace AlnoLix.Tree {
	using System ;
	using System.Collections.Specialized ;
	using System.Data ;

	using AlnoLix.Tools ;
	using AlnoLix.Tools.Log ;
	using AlnoLix.ServerAPI ;
	using AlnoLix.ServerAPI.Database ;

	using QuateTo.Tools ;

	using AlnoLix.LogAPI ;

	public class ModelReplicationItemParameter : DataObjectBase {
		// Mandatory DWCore stuff
		internal const string CLASSNAME = "ModelReplicationItemParameter";
		internal const string OBJECT_TYPE = "ModelReplicationItemParameter";
		internal const bool OBJECTGROUP_SSO = false;
        // End mandatory DWCore stuff

		// Column members
				
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDREPLICATIONITEM = "IDReplicationItem";
		internal const string MEMBER_ORDINAL = "Ordinal";
		internal const string MEMBER_VALUE = "Value";

		// Property members
		
		private System.Guid m_ID;
		private System.Guid m_IDReplicationItem;
		private Int32 m_Ordinal;
		private String m_Value;

		// Access Property mebers
		public static string Property_ID {
			// These static accessors return the column-name constants, so the names can be used
			// without an instance.
			get {
				return MEMBER_ID;
			}
		}
		public static string Property_IDReplicationItem {
			get {
				return MEMBER_IDREPLICATIONITEM;
			}
		}
		public static string Property_Ordinal {
			get {
				return MEMBER_ORDINAL;
			}
		}
		public static string Property_Value {
			get {
				return MEMBER_VALUE;
			}
		}
		
        // DWCore mandatory methodes
		
		internal override System.Collections.Specialized.StringCollection DataMembers() {
            // Builds a new collection of the four column names on each call.
            return new StringCollection(){
				MEMBER_ID,
				MEMBER_IDREPLICATIONITEM,
				MEMBER_ORDINAL,
				MEMBER_VALUE
            };
        }

		// Constructor with Parent and ReadOnly as mandatory argument
		protected internal ModelReplicationItemParameter(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}

		/// <summary>
		/// The identification is the ID column's Guid, held in m_ID.
		/// </summary>
		public override System.Guid Identification() {
            return m_ID;
        }
        internal override void Identification(System.Guid ID) {
            m_ID = ID;
        }
		internal override string IdentificationColumn() {
            return MEMBER_ID ;
        }
        internal override bool IsSsoMember() {
            return OBJECTGROUP_SSO;
        }
        internal override bool MultipleParentType() {
            return true;
        }
		public override string IdentificationName() {
            return string.Empty;
        }
		public override string ObjectType() {
			return OBJECT_TYPE;
		}

		public static string ObjectName() {
			return OBJECT_TYPE;
		}
        protected override void RefreshCollections() {
		}

        protected override bool MakeNameUnique() {
			return false;
		}
		/// <summary>
		/// After the base reset, every field except m_ID is cleared: the reference becomes
		/// Guid.Empty, Ordinal 0 and Value null. The object therefore keeps its identity.
		/// </summary>
		protected internal override void Clear() {
			
			base.Clear() ;
            m_IDReplicationItem = System.Guid.Empty; 

			m_Ordinal = 0; 

			m_Value = null; 
			
		}

        /// <summary>
        /// Lazy loading is off, which is why LoadLazy and FreeUnchangedLazyProperties do nothing.
        /// </summary>
        internal override bool SupportLazyLoading() {
            return false;
        }
		
        // Refresh members from database.
        internal override void RefreshMember(DataRow dr) {
						
			// Both Guid columns are read through their string form with DWConvertion.ToGuid.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString()); 

			m_IDReplicationItem = DWConvertion.ToGuid(dr[MEMBER_IDREPLICATIONITEM].ToString()); 

			// Ordinal is converted with Convert.ToInt32 without a DBNull check, while Value below
			// maps DBNull to null.
			m_Ordinal = System.Convert.ToInt32(dr[MEMBER_ORDINAL]); 
			if (!(dr[MEMBER_VALUE] is DBNull)) {
				m_Value = (String)dr[MEMBER_VALUE]; 
			}
			else {
				m_Value = null; 
			}

        }
		
        // Update members.
        protected override void UpdateMember(DataTable dt, ref object[] arr) {
			
			// Each field is written at the index of its column in dt, looked up by name, so the
			// array must be laid out to match dt's columns.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID ;

			arr[dt.Columns.IndexOf(MEMBER_IDREPLICATIONITEM)] = m_IDReplicationItem ;

			arr[dt.Columns.IndexOf(MEMBER_ORDINAL)] = m_Ordinal ;

			arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value ;
			
		}

        protected override void UpdateMemberFinished() {
        }

        protected override void LoadLazy(DataRow dr, bool refresh) {
			if (IsValid) {
			}
		}
		
        #region FreeUnchangedLazyProperties Not supported
        protected override void FreeUnchangedLazyProperties(bool recursive) {
			// Not supported
			// Load of lazy properties are not supported.
        }
        #endregion
       
        // UpdateChilds recursive
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {
            // Only a valid object that is checked out or new is saved. It returns false only when
            // Update fails, and the recursive flag has no effect because the object has no child
            // collections.
            if (IsValid) {
                if (IsCheckedout || IsNew) {
                    if (! Update(throwException)) {
                        return false ;
                    }
                }
            }
            return true;
        }

		public System.Guid ID {
			get {
				return m_ID;
			}
		}

		/// <summary>
		/// OnAccess runs before the stored parent is cast to ModelReplicationItemParameters.
		/// </summary>
		public new ModelReplicationItemParameters Parent {
            get {
                OnAccess();
				return (ModelReplicationItemParameters)m_Parent;
			}
		}

		/// <summary>
		/// Each read asks the factory for a new histories object for this item and root.
		/// </summary>
		public ModelReplicationItemParameterHistories History {
			get {
				ModelReplicationItemParameterHistories histories = Root().Factory.CreateModelReplicationItemParameterHistories(Root(),this);
				return histories;
			}
		}

		#region IDReplicationItem
		public System.Guid IDReplicationItem {
			get {
				OnAccess();
                return m_IDReplicationItem;
			}
			set {
                // Same setter pattern as Ordinal and Value: refresh only if the root allows it,
                // then assign and mark changed only when CanChange(true) permits.
                if (Root().AllowSetterToRefreshMember) {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_IDReplicationItem = value;
                    SetChanged();
                }
			}
		}

		/// <summary>
		/// An empty reference gives null. Otherwise the root cache is tried first, and a cached
		/// object of another type is ignored. The fallback builds a parentless collection with this
		/// object's read-only flag, filters on the ID column equal to the upper-cased Guid text,
		/// and reads it through the key indexer. A missing item therefore gives null or throws,
		/// depending on IndexerThrowsException.
		/// </summary>
		public ModelReplicationItem ReplicationItem {
			get {

				if (m_IDReplicationItem != System.Guid.Empty ){
					ITreeBase obj = Root().Cache.GetObject(m_IDReplicationItem);
					if (obj is ModelReplicationItem){
						return (ModelReplicationItem)obj;
					}

					ModelReplicationItems objs = Root().Factory.CreateModelReplicationItems(null, IsReadOnly);
                    objs.Init(DataObjectBase.WC_PREFIX + ModelReplicationItemParameter.MEMBER_ID + @"='" + m_IDReplicationItem.ToString().ToUpper() + @"'");
                    return objs[m_IDReplicationItem];
				}
				return null;
			}
		}

		#endregion
		#region Ordinal
		public Int32 Ordinal {
			get {
				OnAccess();
				return m_Ordinal;
			}
			set {
                if (Root().AllowSetterToRefreshMember) {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_Ordinal = value;
                    SetChanged();
                }
			}
		}

		#endregion
		#region Value
		public string Value {
			get {
				OnAccess();
				return m_Value;
			}
			set {
                if (Root().AllowSetterToRefreshMember) {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_Value = value;
                    SetChanged();
                }
			}
		}

		#endregion
		}
}
