/*
 * Holds one value record that ties a setting to an authorization object, mapped to a data row
 * through the DataObjectBase hooks. RefreshMember copies row columns into the fields, UpdateMember
 * writes them back into a row array, and Clear resets them. The Setting and AuthorizationObject
 * getters turn the stored Guids into objects, first through the root cache and then by loading a
 * collection filtered on that ID. Setters first pass CanChange and then call SetChanged so the
 * change is tracked. Lazy loading is off, so every column is read at once.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.Tools;
using AlnoLix.Resource;

namespace AlnoLix.Tree {
	public class AuthorizationSettingValue : DataObjectBase {
		internal const string CLASSNAME = "AuthorizationSettingValue";
		internal const string OBJECT_TYPE = "AuthorizationSettingValue";

		/// <summary>
		/// Returned by IsSsoMember.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;

		// Member variables
		private Guid m_ID;
		private Guid m_IDSetting;
		private Guid m_IDAuthorizationObject;
		private String m_Value;


		#region Static helpers for Propertynames

		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_IDSetting { get { return MEMBER_IDSETTING; } }
		public static string Property_IDAuthorizationObject { get { return MEMBER_IDAUTHORIZATIONOBJECT; } }
		public static string Property_Value { get { return MEMBER_VALUE; } }

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDSETTING = "IDSetting";
		internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
		internal const string MEMBER_VALUE = "Value";

		/// <summary>
		/// These four names are the same column names that RefreshMember reads and UpdateMember
		/// writes.
		/// </summary>
		internal override StringCollection DataMembers() {
			return new StringCollection { MEMBER_ID, MEMBER_IDSETTING, MEMBER_IDAUTHORIZATIONOBJECT, MEMBER_VALUE };
		}

		#endregion

		#region Constructor methods

		protected internal AuthorizationSettingValue( DataCollectionBase Parent, bool ReadOnly ) : base( Parent, ReadOnly )  
		{
		}


		#endregion

		#region Object info overrides

		public override Guid Identification() { 
			return m_ID; 
		}

		internal override void Identification( Guid ID ) {
			m_ID = ID;
		}

		internal override String IdentificationColumn() {
			return MEMBER_ID; 
		}

		internal override bool IsSsoMember() {
			return OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType() {
			return true;
		}

		/// <summary>
		/// The class keeps no name field, so the name is always empty.
		/// </summary>
		public override String IdentificationName() {
			return String.Empty;
		}

		public override String ObjectType() {
			return OBJECT_TYPE;
		}

		public static string ObjectName() {
			return CLASSNAME;
		}

		#endregion

		#region Generell methods
		/// <summary>
		/// No child collections are owned, so there is nothing to reload whether or not ID is set.
		/// </summary>
		protected override void RefreshCollections() {
			if ( ID == Guid.Empty ) {  
				 return; 
			}
		}

		protected override Boolean MakeNameUnique() {
			return false;  
		}
		#endregion // Generell methods

		#region Save and reload methods


		/// <summary>
		/// Only the three non-key fields are reset here; m_ID is not touched.
		/// </summary>
		protected internal override void Clear() {
			base.Clear();
			m_IDSetting = Guid.Empty;
			m_IDAuthorizationObject = Guid.Empty;
			m_Value = null;
		}


		internal override bool SupportLazyLoading() { 
			return false;
		}

		internal override void RefreshMember( DataRow dr ) {  
			 
			// Guid columns are read through their string form.
			m_ID = DWConvertion.ToGuid( dr[MEMBER_ID].ToString() );
			m_IDSetting = DWConvertion.ToGuid( dr[MEMBER_IDSETTING].ToString() );
			m_IDAuthorizationObject = DWConvertion.ToGuid( dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString() );
			// A database null becomes a null string, so Value can be null after a reload.
			if ( !(dr[MEMBER_VALUE] is DBNull) ) {
				m_Value = (String)dr[MEMBER_VALUE];
			} else {
				m_Value = null;
			}
		}

		protected override void UpdateMember( DataTable dt, ref object[] arr ) {  
			 
			// Positions are looked up by column name, so the table's column order does not matter.
			arr[dt.Columns.IndexOf( MEMBER_ID )] =  m_ID;
			arr[dt.Columns.IndexOf( MEMBER_IDSETTING )] =  m_IDSetting;
			arr[dt.Columns.IndexOf( MEMBER_IDAUTHORIZATIONOBJECT )] =  m_IDAuthorizationObject;
			arr[dt.Columns.IndexOf( MEMBER_VALUE )] =  m_Value;
			 
		}

		protected override void UpdateMemberFinished() {
		}


		protected override void LoadLazy( DataRow dr, bool refresh ) {
			if ( !IsValid ) { 
				return; 
			}
		}

		protected override void FreeUnchangedLazyProperties( bool recursive ) {
		}
				
		#endregion // Save and reload methods

		#region Update with childs

		/// <summary>
		/// Saves only this object, and only when it is valid and either checked out or new; false
		/// comes back only when Update reports failure without throwing.
		/// </summary>
		internal override Boolean UpdateWithChildCollections( Boolean recursive, Boolean throwException ) {
			if ( (IsValid) && (IsCheckedout || IsNew) ) {
				if ( !Update( throwException ) ) {                          
					return false; 
				}
			}
			return true;
		}

		#endregion // Update with childs

		#region Public properties

		public Guid ID {
			get { 
				return m_ID;
			}
		}

		public AuthorizationSettingValues Parent {
			get { 
				OnAccess();
				// The base parent reference is cast to the collection type that holds these
				// values.
				return (AuthorizationSettingValues)m_Parent;
			}
		}

		public AuthorizationSettingValueHistories History {
			get { 
				// A new history collection is built from the factory on every access.
				AuthorizationSettingValueHistories co = this.Root().Factory.CreateAuthorizationSettingValueHistories( this.Root(), this );
				return co;
			}
		}

		public Guid SettingID {
			get { 
				return m_IDSetting;
			}
			internal set { 
 
                m_IDSetting = value;
			}
		}

		public Setting Setting {
			get {
				OnAccess();
				if ( m_IDSetting != Guid.Empty ) {
                    // The root cache is checked first so an already loaded Setting is reused.
                    ITreeBase obj = this.Root().Cache.GetObject( m_IDSetting );
					if ( obj is Setting ) { 
						return (Setting)obj; 
					}
					// On a cache miss, a collection is loaded with a filter on the upper-cased
					// Guid text, e.g. a1b2… becomes 'A1B2…', and the matching item is returned.
					Settings col = this.Root().Factory.CreateSettings( null, this.IsReadOnly );
					col.Init( DataObjectBase.WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'" );
					return col[m_IDSetting];
				}
				// An empty link Guid cannot be resolved, so it throws instead of returning null.
				throw new EmptyMemberPropertyException( this.ObjectType(), this.Identification(), "Setting" );
			}
		    set {
				// The member is refreshed before the change only when the root allows setters to
				// do so.
				if ( this.Root().AllowSetterToRefreshMember ) OnAccess(); 

				if ( CanChange( true ) ) {  
					if (value != null) { 
						// Only objects from the same root can be linked; a foreign root throws
						// with both CosIDs.
						if (this.Root() == value.Root()) {
							m_IDSetting = value.Identification();
						}
						else {
							throw new InconsistentMemberPropertyException( InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID );
						}
					}
					else {
						// Null is rejected; the link cannot be cleared through this setter.
						throw new DWCoreEmptyArgumentException( "Setting" );
					}
					// Reached only after the Guid has been assigned, since both other branches
					// throw.
					SetChanged(); 
				}
		    }
		}

		public Guid AuthorizationObjectID {
			get { 
				return m_IDAuthorizationObject;
			}
			internal set { 
 
                m_IDAuthorizationObject = value;
			}
		}

		/// <summary>
		/// Resolves the same way as Setting: cache first, then a collection load filtered on the
		/// ID.
		/// </summary>
		public AuthorizationObject AuthorizationObject {
			get {
				OnAccess();
				if ( m_IDAuthorizationObject != Guid.Empty ) {
                    ITreeBase obj = this.Root().Cache.GetObject( m_IDAuthorizationObject );
					if ( obj is AuthorizationObject ) { 
						return (AuthorizationObject)obj; 
					}
					AuthorizationObjects col = this.Root().Factory.CreateAuthorizationObjects( null, this.IsReadOnly );
					col.Init( DataObjectBase.WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'" );
					return col[m_IDAuthorizationObject];
				}
				throw new EmptyMemberPropertyException( this.ObjectType(), this.Identification(), "AuthorizationObject" );
			}
		    set {
				if ( this.Root().AllowSetterToRefreshMember ) OnAccess(); 

				if ( CanChange( true ) ) {  
					if (value != null) { 
						if (this.Root() == value.Root()) {
							m_IDAuthorizationObject = value.Identification();
						}
						else {
							throw new InconsistentMemberPropertyException( InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID );
						}
					}
					else {
						throw new DWCoreEmptyArgumentException( "AuthorizationObject" );
					}
					SetChanged(); 
				}
		    }
		}
		/// <summary>
		/// Unlike the link setters, null is accepted and stored as is.
		/// </summary>
		public string Value {
			get {
				OnAccess();
				return m_Value; 
			}
			set {
				if ( this.Root().AllowSetterToRefreshMember ) { OnAccess(); }
				if ( CanChange( true ) ) { 
					m_Value = value;  
					SetChanged();
				}
			}
		}

		#endregion

	}
}
