using System;
using System.Data;
using System.Collections.Specialized;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Description of SsoManualUserPropertyValue.
	/// </summary>
	public class SsoManualUserPropertyValue : DataObjectBase
	{
		#region declaration
		internal const string CLASSNAME = "SsoManualUserPropertyValue";
		
		internal const string OBJECT_TYPE = "SsoPropertyValue";
		
		internal const bool OBJECTGROUP_SSO = true;
		
		internal const string MEMBER_ID = "ID";
		
		internal const string MEMBER_IDSSOPROPERTYDEFINITION = "IDSsoPropertyDefinition";
		
		internal const string MEMBER_IDCOMBAUTHOBJ = "IDCombAuthObj";
		
		internal const string MEMBER_STRINGVALUE = "StringValue";
		
		internal const string MEMBER_XMLVALUE = "XmlValue";
		
		internal const string MEMBER_BINARYVALUE = "BinaryValue";
		
		private Guid m_ID;
		
		private Guid m_IDSsoPropertyDefinition = Guid.Empty;
		
		private Guid m_IDCombAuthObj = Guid.Empty;
		
		private string m_StringValue;
		
		private bool m_Lazy_StringValue;
		
		private bool m_Changed_StringValue;
		
		private string m_XmlValue;
		
		private bool m_Lazy_XmlValue;
		
		private bool m_Changed_XmlValue;
		
		private byte[] m_BinaryValue;
		
		private bool m_Lazy_BinaryValue;
		
		private bool m_Changed_BinaryValue;
		
		/// <summary>
		/// The name of the DataObjectBase-Property (<see cref="DataObjectBase.Identification"/>) representing the value of the Field.Id.
		/// </summary>
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}
		
		/// <summary>
		/// The name of the DataObjectBase-Property (<see cref="DataObjectBase.Identification"/>) representing the value of the Field.IdSsoPropertyDefinition.
		/// </summary>
		public static string Property_IDSsoPropertyDefinition
		{
			get { return MEMBER_IDSSOPROPERTYDEFINITION; }
		}
		
		/// <summary>
		/// The name of the DataObjectBase-Property (<see cref="DataObjectBase.Identification"/>) representing the value of the Field.IdCombAuthObj.
		/// </summary>
		public static string Property_IDCombAuthObj
		{
			get { return MEMBER_IDCOMBAUTHOBJ; }
		}
		
		/// <summary>
		/// The name of the DataObjectBase-Property (<see cref="DataObjectBase.Identification"/>) representing the value of the Field.StringValue.
		/// </summary>
		public static string Property_StringValue
		{
			get { return MEMBER_STRINGVALUE; }
		}
		
		/// <summary>
		/// The name of the DataObjectBase-Property (<see cref="DataObjectBase.Identification"/>) representing the value of the Field.XmlValue.
		/// </summary>
		public static string Property_XmlValue
		{
			get { return MEMBER_XMLVALUE; }
		}
		
		/// <summary>
		/// The name of the DataObjectBase-Property (<see cref="DataObjectBase.Identification"/>) representing the value of the Field.BinaryValue.
		/// </summary>
		public static string Property_BinaryValue
		{
			get { return MEMBER_BINARYVALUE; }
		}
		#endregion
		#region generated code
		/// <summary>
		/// Returns all not inherited Datamembers of this <see cref="IDataObject"/> as a <see cref="StringCollection"/>.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			// These names must match the column names read in RefreshMember and LoadLazy and
			// written in UpdateMember.
			return new StringCollection() { MEMBER_ID
				, MEMBER_IDSSOPROPERTYDEFINITION
				, MEMBER_IDCOMBAUTHOBJ
				, MEMBER_STRINGVALUE
				, MEMBER_XMLVALUE
				, MEMBER_BINARYVALUE};
		}
		#endregion
		#region constructor
		
		/// <summary>
		/// Create a new instance of class <see cref="SsoManualUserPropertyValue"/> (strongly typed <see cref="IDataObject"/> datatype).
		/// The constructor cannot be invoked, instead use the <em>CreateInstance</em> method of
		/// the one of the following objects:
		/// <UL>
		/// <LI><see cref="TreeRoot.Factory"/> (recommended)</LI>
		/// <LI><see cref="SsoManualUserPropertyValues"/></LI>
		/// <LI><see cref="SsoManualUserPropertyValueHistory"/></LI>
		/// </UL>
		/// </summary>
		/// <param name="parent">The parent instance.</param>
		/// <param name="ReadOnly">True, if the instance should be immutable.</param>
		protected internal SsoManualUserPropertyValue(DataCollectionBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}
		#endregion
		#region internal parts
		#region base
		/// <summary>
		/// Identification of implementing <see cref="IDataObject"/> datatype instances.
		/// Inherited implementors must refer to their unique database identification.
		/// </summary>
		/// <returns>The <see cref="Guid"/> of this instance.</returns>
		public override Guid Identification()
		{
			return m_ID;
		}
		
		/// <summary>
		/// Sets the identification.
		/// </summary>
		/// <param name="ID"></param>
		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}
		
		/// <value>ID</value>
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
		
		/// <summary>
		/// The name of the property representing the <see cref="Name"/> for an instance
		/// of the current <see cref="IDataObject"/> datatype.
		/// </summary>
		/// <remarks>
		/// Inherited classes must let the property indicate the property returning an unique <see cref="System.String"/>
		/// instance (implementing the Name-property).
		/// </remarks>
		/// <returns>
		/// An empty <see cref="System.String"/>. 
		/// The method must be overridden by inherited classes to return the proper 
		/// <see cref="System.String"/>.
		/// </returns>
		public override string IdentificationName()
		{
			// This type has no name member, so it takes no part in name lookup. MakeNameUnique
			// returns false for the same reason.
			return String.Empty;
		}
		
		/// <summary>
		/// The <see cref="System.String"/> of the current <see cref="IDataObject"/> datatype.
		/// </summary>
		/// <returns><see cref="OBJECT_TYPE"/></returns>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}
		
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}
		#endregion
		#region collections
		protected override void RefreshCollections()
		{
		}
		#endregion
		#region unique name
		protected override bool MakeNameUnique()
		{
			return false;
		}
		#endregion
		#region clear
		/// <summary>
		/// m_ID and the changed flags are not reset here; the lazy flags are.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			// automatically implemented...
			m_IDSsoPropertyDefinition = Guid.Empty;
			m_IDCombAuthObj = Guid.Empty;
			m_StringValue = null;
			m_Lazy_StringValue = false;
			m_XmlValue = null;
			m_Lazy_XmlValue = false;
			m_BinaryValue = null;
			m_Lazy_BinaryValue = false;
		}
		#endregion
		#region init lazy
		internal override bool SupportLazyLoading()
		{
			return true;
		}
		
		/// <summary>
		/// Reads only the id columns. The string, XML and binary columns are left to LoadLazy, so
		/// large values are not read with every row.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = global::AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDSsoPropertyDefinition = global::AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDSSOPROPERTYDEFINITION].ToString());
			m_IDCombAuthObj = global::AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDCOMBAUTHOBJ].ToString());
		}
		
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Lazy values that have not been loaded yet are still null in their fields. Loading
			// them first stops the row below from writing null over the stored string, XML and
			// binary values.
			if(!LazyLoaded()) {
				LoadLazyProperties(true);
			}
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDSSOPROPERTYDEFINITION)] = m_IDSsoPropertyDefinition;
			arr[dt.Columns.IndexOf(MEMBER_IDCOMBAUTHOBJ)] = m_IDCombAuthObj;
			arr[dt.Columns.IndexOf(MEMBER_STRINGVALUE)] = m_StringValue;
			arr[dt.Columns.IndexOf(MEMBER_XMLVALUE)] = m_XmlValue;
			arr[dt.Columns.IndexOf(MEMBER_BINARYVALUE)] = m_BinaryValue;
		}
		
		/// <summary>
		/// Called after the row was written, so the stored data now matches the fields. Clearing
		/// the changed flags lets FreeUnchangedLazyProperties release these values again.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
			m_Changed_StringValue = false;
			m_Changed_XmlValue = false;
			m_Changed_BinaryValue = false;
		}
		
		/// <summary>
		/// Runs only on a valid instance. A value is read from the row when it has not been loaded
		/// yet, or whenever refresh is true, so a refresh also replaces an edited but unsaved
		/// value. DBNull becomes null, and each value read is marked loaded and unchanged.
		/// </summary>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if(IsValid) {
				if(!m_Lazy_StringValue || (m_Lazy_StringValue && refresh != false)) {
					if(!(dr[MEMBER_STRINGVALUE] is DBNull)) {
						m_StringValue = (string) dr[MEMBER_STRINGVALUE];
					} else {
						m_StringValue = null;
					}
					m_Lazy_StringValue = true;
					m_Changed_StringValue = false;
				}
				if(!m_Lazy_XmlValue || (m_Lazy_XmlValue && refresh != false)) {
					if(!(dr[MEMBER_XMLVALUE] is DBNull)) {
						m_XmlValue = (string) dr[MEMBER_XMLVALUE];
					} else {
						m_XmlValue = null;
					}
					m_Lazy_XmlValue = true;
					m_Changed_XmlValue = false;
				}
				if(!m_Lazy_BinaryValue || (m_Lazy_BinaryValue && refresh != false)) {
					if(!(dr[MEMBER_BINARYVALUE] is DBNull)) {
						m_BinaryValue = (byte[]) dr[MEMBER_BINARYVALUE];
					} else {
						m_BinaryValue = null;
					}
					m_Lazy_BinaryValue = true;
					m_Changed_BinaryValue = false;
				}
			}
		}
		
		/// <summary>
		/// Drops only values that are loaded and unedited, so edited values survive until they are
		/// written. A dropped value has its loaded flag cleared, so its getter can load it again on
		/// the next access.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if(m_Lazy_StringValue && !m_Changed_StringValue) {
				m_Lazy_StringValue = false;
				m_StringValue = null;
			}
			if(m_Lazy_XmlValue && !m_Changed_XmlValue) {
				m_Lazy_XmlValue = false;
				m_XmlValue = null;
			}
			if(m_Lazy_BinaryValue && !m_Changed_BinaryValue) {
				m_Lazy_BinaryValue = false;
				m_BinaryValue = null;
			}
		}
		#endregion
		#region update special
		/// <summary>
		/// Writes only a valid instance that is checked out or new. Every other case counts as
		/// success, and false comes only from a failed Update.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if(IsValid) { // check released objects...
				if(IsCheckedout || IsNew) {
					if(!(Update(throwException))) {
						return false;
					}
				}
			}
			return true;
		}
		#endregion
		#endregion
		#region public properties
		/// <summary>
		/// Identification as unique database-key. No 'setter'.
		/// </summary>
		public Guid ID
		{
			get {
				return m_ID; }
		}
		#endregion
		#region relations
		/// <summary>
		/// The current parent of the current <see cref="IDataObject"/> datatype instance.
		/// </summary>
		public SsoManualUserPropertyValues Parent
		{
			get { OnAccess(); return (SsoManualUserPropertyValues) m_Parent; }
		}
		public SsoManualUserPropertyValueHistories History
		{
			get {
				// Each access asks the factory for a history collection. The result is not kept in
				// a field.
				SsoManualUserPropertyValueHistories oh = Root().Factory.CreateSsoManualUserPropertyValueHistories(this.Root(), this);
				return oh;
			}
		}
		#endregion
		#region attributes
		public Guid SsoPropertyDefinitionID
		{
			get {
				return m_IDSsoPropertyDefinition;
			}
			internal set {
				m_IDSsoPropertyDefinition = value;
			}
		}
		
		public SsoPropertyDefinition SsoPropertyDefinition
		{
			get { OnAccess();
				// Looks in the root cache first. On a miss it loads a collection filtered on the
				// upper-case id string and returns that collection's entry. An empty id throws,
				// whereas CombAuthObj returns null.
				if(m_IDSsoPropertyDefinition != Guid.Empty) { ITreeBase _o = Root().Cache.GetObject(m_IDSsoPropertyDefinition); if(_o is SsoPropertyDefinition) { return (SsoPropertyDefinition) _o; }
					SsoPropertyDefinitions _oc = Root().Factory.CreateSsoPropertyDefinitions(null, IsReadOnly);
					_oc.Init(WC_PREFIX + "ID='" + m_IDSsoPropertyDefinition.ToString().ToUpper() + "'");
					return _oc[m_IDSsoPropertyDefinition];
				} else {
					throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "SsoPropertyDefinition");
				} }
			set {
				// Only the definition's id is stored. Null throws, and so does a definition from a
				// different root.
				if(Root().AllowSetterToRefreshMember) { this.OnAccess(); } if(CanChange(true)) { if(value != null) { if(this.Root() == value.Root()) {
							m_IDSsoPropertyDefinition = value.Identification();
						} else {
							throw new InconsistentMemberPropertyException(AlnoLix.Tree.InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						} } else {
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("SsoPropertyDefinition");
					} SetChanged(); }
			}
		}
		
		public Guid IDCombAuthObj
		{
			get { OnAccess();
				return m_IDCombAuthObj; }
			set { if(Root().AllowSetterToRefreshMember) { this.OnAccess(); } if(CanChange(true)) {
					m_IDCombAuthObj = value; SetChanged(); }
			}
		}
		
		public SsoManualUser CombAuthObj
		{
			// An empty id returns null. Unlike the other members, this getter does not call
			// OnAccess first.
			get { if(m_IDCombAuthObj != Guid.Empty) { ITreeBase _o = Root().Cache.GetObject(m_IDCombAuthObj); if(_o is SsoManualUser) { return (SsoManualUser) _o; }
					SsoManualUsers _oc = Root().Factory.CreateSsoManualUsers(null, IsReadOnly);
					_oc.Init(WC_PREFIX + "ID='" + m_IDCombAuthObj.ToString().ToUpper() + "'");
					return _oc[m_IDCombAuthObj];
				} return null; }
		}
		
		public string StringValue
		{
			get { OnAccess();
				// Loads only while the value is not yet loaded. A loaded value that is null is
				// returned as null and is not read again.
				if(!m_Lazy_StringValue  && !LazyLoaded()) { LoadLazyProperties(true); }
				return m_StringValue; }
			set { if(Root().AllowSetterToRefreshMember) { this.OnAccess(); } if(CanChange(true)) {
					m_StringValue = value;
					// Marking the value as loaded makes the getter return it without a lazy load,
					// and LoadLazy replaces it only on a refresh. The changed flag keeps it from
					// being freed before the update.
					m_Lazy_StringValue = true;
					m_Changed_StringValue = true;
					SetChanged(); }
			}
		}
		
		public string XmlValue
		{
			get { OnAccess();
				if(!m_Lazy_XmlValue  && !LazyLoaded()) { LoadLazyProperties(true); }
				return m_XmlValue; }
			set { if(Root().AllowSetterToRefreshMember) { this.OnAccess(); } if(CanChange(true)) {
					m_XmlValue = value;
					m_Lazy_XmlValue = true;
					m_Changed_XmlValue = true;
					SetChanged(); }
			}
		}
		
		public System.Byte[] BinaryValue
		{
			get { OnAccess();
				if(!m_Lazy_BinaryValue  && !LazyLoaded()) { LoadLazyProperties(true); }
				return m_BinaryValue; }
			set { if(Root().AllowSetterToRefreshMember) { this.OnAccess(); } if(CanChange(true)) {
					m_BinaryValue = value;
					m_Lazy_BinaryValue = true;
					m_Changed_BinaryValue = true;
					SetChanged(); }
			}
		}
		
		/// <summary>
		/// Streams the column through this instance's ID, not m_BinaryValue, so a value set through
		/// BinaryValue is not part of the stream until it is written.
		/// </summary>
		public System.IO.Stream GetBinaryValueAsBlobStream(AlnoLix.ServerAPI.Database.BlobAccess access)
		{
			string sTable = "oPropValue";
			string sBlobColumn = "BVal";
			string sIdentificationColumn = "IDPropValue";
			System.IO.Stream s = GetBlobStream(sTable, sBlobColumn, sIdentificationColumn, m_ID, access);
			return s;
		}
		#endregion attributes
	}
}
