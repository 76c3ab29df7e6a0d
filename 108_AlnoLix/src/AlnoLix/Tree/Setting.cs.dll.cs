/*
 * Represents one setting row of twelve columns as an object: a parent setting id, three required
 * reference ids, an optional XML type id, name, description, version bounds, and two text columns,
 * DefaultValue and XMLDefinition, that load lazily. Reference ids are turned into objects first
 * through the root cache and otherwise by a factory collection filtered on the id, while the enum
 * properties map the same ids to enum members through EnumMetaIdentificationAttribute.
 * RefreshMember copies a DataRow into the fields, and UpdateMember writes them back into a value
 * array after forcing the lazy columns in. LoadLazy, UpdateMemberFinished and
 * FreeUnchangedLazyProperties share per-column loaded and changed flags. Child settings are
 * reached through a collection filtered on IDParentSetting.
 */
namespace AlnoLix.Tree {
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Collections.Specialized;
using ES=AlnoLix.Exceptions.SerializationException;
using EI=AlnoLix.Exceptions.InconsistentMetaDataException;
using EC=AlnoLix.Exceptions.ConstraintViolationException;
using ET=AlnoLix.Exceptions.TooManyRowsException;
using EN=AlnoLix.Exceptions.NumberRangeException;
using EF=AlnoLix.Lib.DWCoreException;
using EMP=AlnoLix.Exceptions.EmptyMemberPropertyException;
using EIMP=AlnoLix.Exceptions.InconsistentMemberPropertyException;
using EDE=AlnoLix.Exceptions.DuplicateException;
using EOCC=AlnoLix.Exceptions.OptimisticConcurrencyCheckException;


public partial class Setting:DataObjectBase {
	internal  const string CLASSNAME="Setting";
	internal  const string OBJECT_TYPE="Setting";
	internal  const bool OBJECTGROUP_SSO=false;

	internal const string MEMBER_ID="ID";
	internal const string MEMBER_IDPARENTSETTING="IDParentSetting";
	internal const string MEMBER_IDSETTINGTYPE="IDSettingType";
	internal const string MEMBER_IDSETTINGDATATYPE="IDSettingDataType";
	internal const string MEMBER_IDSETTINGAUTHENTICATIONLEVEL="IDSettingAuthenticationLevel";
	internal const string MEMBER_NAME="Name";
	internal const string MEMBER_DESCRIPTION="Description";
	internal const string MEMBER_DEFAULTVALUE="DefaultValue";
	internal const string MEMBER_FROMVERSION="FromVersion";
	internal const string MEMBER_TOVERSION="ToVersion";
	internal const string MEMBER_XMLDEFINITION="XMLDefinition";
	internal const string MEMBER_IDXMLDEFINITION="IDXMLDefinition";

	/// <summary>
	/// Built from m_ID on the first read of Oid and then kept.
	/// </summary>
	private global::ZalneZa.Common.ObjectId _id;

	// Data MemberList
	private Guid m_ID;
	/// <summary>
	/// Guid.Empty stands for no parent; RefreshMember stores it for a DBNull column, and
	/// UpdateMember writes DBNull back for it.
	/// </summary>
	private Guid m_IDParentSetting;
	private Guid m_IDSettingType;
	private Guid m_IDSettingDataType;
	private Guid m_IDSettingAuthenticationLevel;
	private string m_Description;
	private string m_DefaultValue;
	/// <summary>
	/// Set once DefaultValue has been loaded from a row or assigned. While it is false, the getter
	/// asks for a lazy load.
	/// </summary>
	private bool m_Lazy_DefaultValue;
	/// <summary>
	/// Set by the DefaultValue setter and cleared by LoadLazy and UpdateMemberFinished. While it is
	/// true, FreeUnchangedLazyProperties keeps the value.
	/// </summary>
	private bool m_Changed_DefaultValue;
	private string m_FromVersion;
	private string m_ToVersion;
	private string m_XMLDefinition;
	/// <summary>
	/// Same role as m_Lazy_DefaultValue, for XMLDefinition.
	/// </summary>
	private bool m_Lazy_XMLDefinition;
	/// <summary>
	/// Same role as m_Changed_DefaultValue, for XMLDefinition.
	/// </summary>
	private bool m_Changed_XMLDefinition;
	private Guid m_IDXMLDefinition;
	//Child Object pointer
	private Settings m_Settings;

	// Constructor


	protected internal Setting(DataCollectionBase<Setting> Parent,bool ReadOnly):base(Parent, ReadOnly) {
	}



	/// <summary>
	/// Passes the culture's Name, for example "de-DE", to the string overload.
	/// </summary>
	public String NameByCulture(System.Globalization.CultureInfo culture) {
		return NameByCulture(culture.Name);
	}
	public String NameByCulture(String culture) {
		// Reading XMLDefinition can trigger a lazy load. When SettingXML finds no name for the
		// culture and returns null, the plain Name column is used instead.
		return SettingXML.Name(XMLDefinition, culture) ?? Name;
	}

	public String DescriptionByCulture(System.Globalization.CultureInfo culture) {
		return DescriptionByCulture(culture.Name);
	}
	public String DescriptionByCulture(String culture) {
		// Falls back to the Description column when the XML definition has no text for the
		// culture.
		return SettingXML.Description(XMLDefinition, culture) ?? Description;
	}

	public System.Collections.Generic.List<Tuple<String, String>> ValuesByCulture(System.Globalization.CultureInfo culture) {
		return ValuesByCulture(culture.Name);
	}
	public System.Collections.Generic.List<Tuple<String, String>> ValuesByCulture(String culture) {
		var values = SettingXML.Values(XMLDefinition, culture);
		// Each pair from SettingXML becomes a Tuple of (Key, Value), keeping its order. When
		// SettingXML returns null, the result is also null rather than an empty list.
		return (values != null) ? values.Select(p => new Tuple<String, String>(p.Key, p.Value)).ToList() : null;
	}

#region DefineColumn
	/// <summary>
	/// These static accessors return the column-name constants, so callers can name columns without
	/// using the internal constants.
	/// </summary>
	public static string Property_ID {
			 get {return MEMBER_ID;}}
	public static string Property_IDParentSetting {
			 get {return MEMBER_IDPARENTSETTING;}}
	public static string Property_IDSettingType {
			 get {return MEMBER_IDSETTINGTYPE;}}
	public static string Property_IDSettingDataType {
			 get {return MEMBER_IDSETTINGDATATYPE;}}
	public static string Property_IDSettingAuthenticationLevel {
			 get {return MEMBER_IDSETTINGAUTHENTICATIONLEVEL;}}
	public static string Property_Name {
			 get {return MEMBER_NAME;}}
	public static string Property_Description {
			 get {return MEMBER_DESCRIPTION;}}
	public static string Property_DefaultValue {
			 get {return MEMBER_DEFAULTVALUE;}}
	public static string Property_FromVersion {
			 get {return MEMBER_FROMVERSION;}}
	public static string Property_ToVersion {
			 get {return MEMBER_TOVERSION;}}
	public static string Property_XMLDefinition {
			 get {return MEMBER_XMLDEFINITION;}}
	public static string Property_IDXMLDefinition {
			 get {return MEMBER_IDXMLDEFINITION;}}

	#endregion DefineColumn
	private string m_Name = "";


	public Guid ID {
			get {return m_ID;}}

	public ZalneZa.Common.ObjectId Oid {
		get { 
			// The null-coalescing assignment creates the ObjectId once and returns the same
			// instance on later reads.
			return _id ?? (_id = new ZalneZa.Common.ObjectId(m_ID)); }}


	// CreateHistory
	public SettingHistories History {
		 get {
			// Asks the factory for a new history collection on every read. The result is not
			// cached, so repeated reads build repeated collections.
			SettingHistories TempSettingHistories=this.Root().Factory.CreateSettingHistories(this.Root(),this);
			return TempSettingHistories;
		}
	}


	// Data Members
	
	public Guid IDParentSetting {
		get {
			OnAccess();
			return m_IDParentSetting;}
		set {
			// A refresh before writing happens only when the root's AllowSetterToRefreshMember
			// flag is set. The value is stored and marked changed only when CanChange(true)
			// returns true.
			if (this.Root().AllowSetterToRefreshMember)
				OnAccess();
			if (CanChange(true)) {
				m_IDParentSetting=value;
					SetChanged();}}}
	
	public ESettingType SettingTypeEnum {
		get {
			OnAccess();
			Type EnumType = typeof(ESettingType);
			// Scans every public static field of the enum, which means every enum member, for an
			// EnumMetaIdentificationAttribute whose ID matches the stored id.
			System.Reflection.FieldInfo[] EnumFields = EnumType.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
			foreach(System.Reflection.FieldInfo EnumField in EnumFields) {
				object[] attributes = EnumField.GetCustomAttributes(false);
				for (int myIndex=0;myIndex<attributes.Length ;myIndex++) {
					if (attributes[myIndex].GetType()==typeof(EnumMetaIdentificationAttribute)) {
						// The match is an exact string comparison against the stored Guid's
						// default hyphenated form in upper case. An attribute ID written in lower
						// case or in another Guid format never matches.
						if (m_IDSettingType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)attributes[myIndex]).ID) {
							// For a static field, FieldInfo.GetValue ignores the instance
							// argument, so passing the field itself still returns the enum member.
							return (ESettingType)EnumField.GetValue(EnumField);
						}
					}
				}
			}
			// Reached when no enum member carries a matching id, including when the stored id is
			// Guid.Empty and no attribute holds that value.
			return ESettingType.Unknown;}
		set {
			// Unlike the Guid and object setters, this setter does not call CanChange before
			// changing the id.
			if(this.Root().AllowSetterToRefreshMember) OnAccess();
			Type EnumType = value.GetType();
			// Finds the enum member by its name. A value that is not a single named member, such
			// as a cast integer, gives no field, and the id is left unchanged.
			System.Reflection.FieldInfo PublicField = EnumType.GetField( value.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
			if(PublicField!=null) {
				object[] attributes = PublicField.GetCustomAttributes(false);
				for (int myIndex=0;myIndex<attributes.Length ;myIndex++) {
					if (attributes[myIndex].GetType()==typeof(EnumMetaIdentificationAttribute)) {
						// new Guid(string) throws FormatException when the attribute's ID is not a
						// parsable Guid. SetChanged runs once for each matching attribute.
						m_IDSettingType = new Guid(((EnumMetaIdentificationAttribute)attributes[myIndex]).ID);
					SetChanged();
					}
				}
			}
		}
	}

	public Guid SettingTypeID {
		get {
			// Returns the raw id without calling OnAccess. The internal setter below likewise
			// skips CanChange and SetChanged.
			return m_IDSettingType; }
		internal set {
			m_IDSettingType=value;
		}
	}

	public SettingType SettingType {
		get {
			OnAccess();
			// An empty id throws EmptyMemberPropertyException, so this reference is required,
			// unlike IDXMLDefinition, which returns null.
			if(m_IDSettingType!=Guid.Empty) {
				var _member = this.Root().Cache.GetObject(m_IDSettingType) as SettingType;
				if(_member!=null)
					return _member;
				// On a cache miss, a new collection is created with no parent. It is initialised
				// with a filter of the form WC_PREFIX + "ID='<upper-case id>'" and then indexed by
				// the id.
				SettingTypes mySettingTypes=this.Root().Factory.CreateSettingTypes(null, IsReadOnly);
				mySettingTypes.Init(WC_PREFIX + "ID='" + m_IDSettingType.ToString().ToUpper() + "'");
				return (SettingType)mySettingTypes[m_IDSettingType];
			}
			else
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SettingType");}
		set {
			if (this.Root().AllowSetterToRefreshMember)
				OnAccess();
			if (CanChange(true)) {
				if(value!=null) {
					// Only an object from the same root may be linked. A foreign root throws with
					// both roots' CosID values, and a null value throws
					// DWCoreEmptyArgumentException.
					if(this.Root()==value.Root())
						m_IDSettingType=value.Identification();
					else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
				}
				else
					throw new AlnoLix.Tools.DWCoreEmptyArgumentException("SettingType");
			// Reached only when the id was stored, since both other branches throw before this
			// point.
			SetChanged();
			}
		}
	}
	
	public ESettingDataType SettingDataTypeEnum {
		get {
			OnAccess();
			Type EnumType = typeof(ESettingDataType);
			System.Reflection.FieldInfo[] EnumFields = EnumType.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
			foreach(System.Reflection.FieldInfo EnumField in EnumFields) {
				object[] attributes = EnumField.GetCustomAttributes(false);
				for (int myIndex=0;myIndex<attributes.Length ;myIndex++) {
					if (attributes[myIndex].GetType()==typeof(EnumMetaIdentificationAttribute)) {
						// Same upper-case string match as SettingTypeEnum, applied to the
						// data-type id.
						if (m_IDSettingDataType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)attributes[myIndex]).ID) {
							return (ESettingDataType)EnumField.GetValue(EnumField);
						}
					}
				}
			}
			return ESettingDataType.Unknown;}
		set {
			if(this.Root().AllowSetterToRefreshMember) OnAccess();
			Type EnumType = value.GetType();
			System.Reflection.FieldInfo PublicField = EnumType.GetField( value.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
			if(PublicField!=null) {
				object[] attributes = PublicField.GetCustomAttributes(false);
				for (int myIndex=0;myIndex<attributes.Length ;myIndex++) {
					if (attributes[myIndex].GetType()==typeof(EnumMetaIdentificationAttribute)) {
						// Same parsing and per-attribute SetChanged behaviour as the
						// SettingTypeEnum setter.
						m_IDSettingDataType = new Guid(((EnumMetaIdentificationAttribute)attributes[myIndex]).ID);
					SetChanged();
					}
				}
			}
		}
	}

	public Guid SettingDataTypeID {
		get {
			return m_IDSettingDataType; }
		internal set {
			m_IDSettingDataType=value;
		}
	}

	public SettingDataType SettingDataType {
		get {
			OnAccess();
			// Required reference: an empty id throws. Otherwise it is resolved from the cache
			// first, then from a filtered factory collection.
			if(m_IDSettingDataType!=Guid.Empty) {
				var _member = this.Root().Cache.GetObject(m_IDSettingDataType) as SettingDataType;
				if(_member!=null)
					return _member;
				SettingDataTypes mySettingDataTypes=this.Root().Factory.CreateSettingDataTypes(null, IsReadOnly);
				mySettingDataTypes.Init(WC_PREFIX + "ID='" + m_IDSettingDataType.ToString().ToUpper() + "'");
				return (SettingDataType)mySettingDataTypes[m_IDSettingDataType];
			}
			else
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SettingDataType");}
		set {
			if (this.Root().AllowSetterToRefreshMember)
				OnAccess();
			if (CanChange(true)) {
				if(value!=null) {
					// Same rules as the SettingType setter: the value must be non-null and belong
					// to the same root.
					if(this.Root()==value.Root())
						m_IDSettingDataType=value.Identification();
					else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
				}
				else
					throw new AlnoLix.Tools.DWCoreEmptyArgumentException("SettingDataType");
			SetChanged();
			}
		}
	}
	
	public ESettingAuthenticationLevel SettingAuthenticationLevelEnum {
		get {
			OnAccess();
			Type EnumType = typeof(ESettingAuthenticationLevel);
			System.Reflection.FieldInfo[] EnumFields = EnumType.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
			foreach(System.Reflection.FieldInfo EnumField in EnumFields) {
				object[] attributes = EnumField.GetCustomAttributes(false);
				for (int myIndex=0;myIndex<attributes.Length ;myIndex++) {
					if (attributes[myIndex].GetType()==typeof(EnumMetaIdentificationAttribute)) {
						// Same upper-case string match as SettingTypeEnum, applied to the
						// authentication-level id.
						if (m_IDSettingAuthenticationLevel.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)attributes[myIndex]).ID) {
							return (ESettingAuthenticationLevel)EnumField.GetValue(EnumField);
						}
					}
				}
			}
			return ESettingAuthenticationLevel.Unknown;}
		set {
			if(this.Root().AllowSetterToRefreshMember) OnAccess();
			Type EnumType = value.GetType();
			System.Reflection.FieldInfo PublicField = EnumType.GetField( value.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
			if(PublicField!=null) {
				object[] attributes = PublicField.GetCustomAttributes(false);
				for (int myIndex=0;myIndex<attributes.Length ;myIndex++) {
					if (attributes[myIndex].GetType()==typeof(EnumMetaIdentificationAttribute)) {
						// Same parsing and per-attribute SetChanged behaviour as the
						// SettingTypeEnum setter.
						m_IDSettingAuthenticationLevel = new Guid(((EnumMetaIdentificationAttribute)attributes[myIndex]).ID);
					SetChanged();
					}
				}
			}
		}
	}

	public Guid SettingAuthenticationLevelID {
		get {
			return m_IDSettingAuthenticationLevel; }
		internal set {
			m_IDSettingAuthenticationLevel=value;
		}
	}

	public SettingAuthenticationLevel SettingAuthenticationLevel {
		get {
			OnAccess();
			// Required reference: an empty id throws. Otherwise it is resolved from the cache
			// first, then from a filtered factory collection.
			if(m_IDSettingAuthenticationLevel!=Guid.Empty) {
				var _member = this.Root().Cache.GetObject(m_IDSettingAuthenticationLevel) as SettingAuthenticationLevel;
				if(_member!=null)
					return _member;
				SettingAuthenticationLevels mySettingAuthenticationLevels=this.Root().Factory.CreateSettingAuthenticationLevels(null, IsReadOnly);
				mySettingAuthenticationLevels.Init(WC_PREFIX + "ID='" + m_IDSettingAuthenticationLevel.ToString().ToUpper() + "'");
				return (SettingAuthenticationLevel)mySettingAuthenticationLevels[m_IDSettingAuthenticationLevel];
			}
			else
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SettingAuthenticationLevel");}
		set {
			if (this.Root().AllowSetterToRefreshMember)
				OnAccess();
			if (CanChange(true)) {
				if(value!=null) {
					// Same rules as the SettingType setter: the value must be non-null and belong
					// to the same root.
					if(this.Root()==value.Root())
						m_IDSettingAuthenticationLevel=value.Identification();
					else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
				}
				else
					throw new AlnoLix.Tools.DWCoreEmptyArgumentException("SettingAuthenticationLevel");
			SetChanged();
			}
		}
	}
	
	public string Name {
		get {
			OnAccess();
			return m_Name;}
		set {
			if (this.Root().AllowSetterToRefreshMember)
				OnAccess();
			if (CanChange(true)) {
				m_Name=value;
					SetChanged();}}}
	
	public string Description {
		get {
			OnAccess();
			return m_Description;}
		set {
			if (this.Root().AllowSetterToRefreshMember)
				OnAccess();
			if (CanChange(true)) {
				m_Description=value;
					SetChanged();}}}
	
	public string DefaultValue {
		get {
			OnAccess();
			// The lazy load runs only when this column's own flag is false and LazyLoaded() also
			// reports false. A value set locally is returned without any load.
			if (!m_Lazy_DefaultValue && !LazyLoaded()) {
				LoadLazyProperties(true);
			}

			return m_DefaultValue;}
		set {
			if (this.Root().AllowSetterToRefreshMember)
				OnAccess();
			if (CanChange(true)) {
				m_DefaultValue=value;
				// Marking the column loaded and changed keeps a later LoadLazy without refresh, or
				// FreeUnchangedLazyProperties, from discarding the assigned value.
				m_Lazy_DefaultValue=true;
				m_Changed_DefaultValue=true;
					SetChanged();}}}
	
	public string FromVersion {
		get {
			OnAccess();
			return m_FromVersion;}
		set {
			if (this.Root().AllowSetterToRefreshMember)
				OnAccess();
			if (CanChange(true)) {
				m_FromVersion=value;
					SetChanged();}}}
	
	public string ToVersion {
		get {
			OnAccess();
			return m_ToVersion;}
		set {
			if (this.Root().AllowSetterToRefreshMember)
				OnAccess();
			if (CanChange(true)) {
				m_ToVersion=value;
					SetChanged();}}}
	
	public string XMLDefinition {
		get {
			OnAccess();
			// Same lazy-load check as DefaultValue, using this column's own flag.
			if (!m_Lazy_XMLDefinition && !LazyLoaded()) {
				LoadLazyProperties(true);
			}

			return m_XMLDefinition;}
		set {
			if (this.Root().AllowSetterToRefreshMember)
				OnAccess();
			if (CanChange(true)) {
				m_XMLDefinition=value;
				// Sets both flags so the assigned text survives until UpdateMemberFinished clears
				// the changed flag.
				m_Lazy_XMLDefinition=true;
				m_Changed_XMLDefinition=true;
					SetChanged();}}}

	public Guid IDXMLDefinitionID {
		get {
			return m_IDXMLDefinition; }
		internal set {
			m_IDXMLDefinition=value;
		}
	}

	public XMLType IDXMLDefinition {
		get {
			OnAccess();
			// Optional reference: an empty id gives null instead of an exception.
			if(m_IDXMLDefinition!=Guid.Empty) {
				var _member = this.Root().Cache.GetObject(m_IDXMLDefinition) as XMLType;
				if(_member!=null)
					return _member;
				XMLTypes myXMLTypes=this.Root().Factory.CreateXMLTypes(null, IsReadOnly);
				myXMLTypes.Init(WC_PREFIX + "ID='" + m_IDXMLDefinition.ToString().ToUpper() + "'");
				return myXMLTypes[m_IDXMLDefinition];
			}
			else
				return null;}
		set {
			if (this.Root().AllowSetterToRefreshMember)
				OnAccess();
			if (CanChange(true)) {
				if(value!=null) {
					// Unlike the required references, a null value or one from another root does
					// not throw. It clears the id to Guid.Empty, and SetChanged still runs.
					if(this.Root()==value.Root())
						m_IDXMLDefinition=value.Identification();
					else m_IDXMLDefinition=Guid.Empty;
				}
				else
					m_IDXMLDefinition=Guid.Empty;
			SetChanged();
			}
		}
	}

	
	//Child Object Properties
	
	public Settings Settings {
		 get {
			 // The collection is created only once, and only when this setting has a non-empty id.
			 // Before that, the property returns null.
			 if (m_Settings==null) {
				 if (Identification()!= Guid.Empty) {
					 m_Settings=this.Root().Factory.CreateSettings(this, IsReadOnly);
					 // Loads child settings whose IDParentSetting equals this id in upper-case
					 // form. The second argument is false for a new object.
					 m_Settings.Init(DataObjectBase.WC_PREFIX + "IDParentSetting='" + Identification().ToString().ToUpper() + "'", !IsNew);
				 }
			 }
			 return m_Settings;
		 }
	}


}
}
#pragma warning restore 1591


namespace AlnoLix.Tree {
#pragma warning disable 1591
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Data;
using ES=AlnoLix.Exceptions.SerializationException;
using EI=AlnoLix.Exceptions.InconsistentMetaDataException;
using EC=AlnoLix.Exceptions.ConstraintViolationException;
using ET=AlnoLix.Exceptions.TooManyRowsException;
using EN=AlnoLix.Exceptions.NumberRangeException;
using EF=AlnoLix.Lib.DWCoreException;
using EMP=AlnoLix.Exceptions.EmptyMemberPropertyException;
using EIMP=AlnoLix.Exceptions.InconsistentMemberPropertyException;
using EDE=AlnoLix.Exceptions.DuplicateException;
using EOCC=AlnoLix.Exceptions.OptimisticConcurrencyCheckException;

public partial class Setting:DataObjectBase {

	#region MemberList
	internal override StringCollection DataMembers() {
			// Builds a new collection on each call, with the twelve column names in the same order
			// as the constants.
			StringCollection myStringCollection= new StringCollection {
				MEMBER_ID, MEMBER_IDPARENTSETTING, MEMBER_IDSETTINGTYPE, MEMBER_IDSETTINGDATATYPE, MEMBER_IDSETTINGAUTHENTICATIONLEVEL, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_DEFAULTVALUE, MEMBER_FROMVERSION, MEMBER_TOVERSION, MEMBER_XMLDEFINITION, MEMBER_IDXMLDEFINITION};
			return myStringCollection;
	}
	#endregion MemberList


	internal override bool IsSsoMember() {
		return OBJECTGROUP_SSO;
	}
	internal override bool MultipleParentType() {
		// Returns true for this type. The base class decides what that allows.
		return true; 
	}


	public override Guid Identification() {
		return m_ID;
	}
	internal override void Identification(Guid ID) {
		m_ID=ID;
	}
	internal override string IdentificationColumn() {
		return MEMBER_ID; 
	}
	public override string IdentificationName() {
		OnAccess();
		// Calls OnAccess before returning the name, unlike Identification(), which returns the id
		// directly.
		return m_Name; 
	}


	#region ObjectType and ObjectName
	public override string ObjectType() {
		return OBJECT_TYPE;
	}
	public static string ObjectName() {
		return "Setting";
	}
	#endregion ObjectType and ObjectName


	#region RefreshCollection
	protected override void RefreshCollections() {
		// A setting without an id has no child rows to reload. Only a child collection that has
		// already been created is refreshed.
		if (ID == Guid.Empty)
			return;
		if (m_Settings!=null)
			m_Settings.ForceRefresh();
	}
	#endregion

	protected override bool MakeNameUnique() {
		// Returns false, which tells the base class not to make Name unique for this type.
		return false;
	}

	#region Clear
		protected internal override void Clear() {
			base.Clear();
			m_IDParentSetting=Guid.Empty;
			m_IDSettingType=Guid.Empty;
			m_IDSettingDataType=Guid.Empty;
			m_IDSettingAuthenticationLevel=Guid.Empty;
			// Name goes back to "", matching its field initializer, while the other text fields
			// become null.
			m_Name="";
			m_Description=null;
			m_DefaultValue=null;
			m_FromVersion=null;
			m_ToVersion=null;
			m_XMLDefinition=null;
			m_IDXMLDefinition=Guid.Empty;




			// Dropping the child collection makes the next Settings read rebuild it from the
			// current id.
			m_Settings=null;
		}
	#endregion Clear


	internal override bool SupportLazyLoading() {
		return true;
	}

	#region RefreshMember
		internal override void RefreshMember(DataRow dr) {
			// ID, the three required reference ids and Name are read without a DBNull check. Name
			// is cast straight to string, so those columns must hold values.
			m_ID=AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			if(!(dr[MEMBER_IDPARENTSETTING] is DBNull)) {
				m_IDParentSetting=AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDPARENTSETTING].ToString());
			}
			else {
				m_IDParentSetting=Guid.Empty;
			}
			m_IDSettingType=AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDSETTINGTYPE].ToString());
			m_IDSettingDataType=AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDSETTINGDATATYPE].ToString());
			m_IDSettingAuthenticationLevel=AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDSETTINGAUTHENTICATIONLEVEL].ToString());
			m_Name=(string)dr[MEMBER_NAME];
			if(!(dr[MEMBER_DESCRIPTION] is DBNull)) {
				m_Description=(string)dr[MEMBER_DESCRIPTION];
			}
			else {
				m_Description=null;
			}
			// Not Need To Refresh LazyLoading Member: DefaultValue
			if(!(dr[MEMBER_FROMVERSION] is DBNull)) {
				m_FromVersion=(string)dr[MEMBER_FROMVERSION];
			}
			else {
				m_FromVersion=null;
			}
			if(!(dr[MEMBER_TOVERSION] is DBNull)) {
				m_ToVersion=(string)dr[MEMBER_TOVERSION];
			}
			else {
				m_ToVersion=null;
			}
			// Not Need To Refresh LazyLoading Member: XMLDefinition
			if(!(dr[MEMBER_IDXMLDEFINITION] is DBNull)) {
				// A DBNull id becomes Guid.Empty, which the IDXMLDefinition getter turns into
				// null.
				m_IDXMLDefinition=AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDXMLDEFINITION].ToString());
			}
			else {
				m_IDXMLDefinition=Guid.Empty;
			}
		}
	#endregion RefreshMember

	#region UpdateMember
	protected override void UpdateMember(DataTable dt, ref object[] arr) {
		// Lazy columns are loaded first, so an unread DefaultValue or XMLDefinition is not written
		// back as null over the stored value.
		if (!LazyLoaded()) {
			LoadLazyProperties(true);
		}

		// Each value is placed at the index of its column in dt. The array must already be sized
		// to dt's column count.
		arr[dt.Columns.IndexOf(MEMBER_ID)]=m_ID;
		if (m_IDParentSetting==Guid.Empty) {
		// Guid.Empty is written as DBNull, which mirrors RefreshMember's DBNull-to-Empty
		// conversion.
		arr[dt.Columns.IndexOf(MEMBER_IDPARENTSETTING)]=DBNull.Value;
		}
		else {
		arr[dt.Columns.IndexOf(MEMBER_IDPARENTSETTING)]=m_IDParentSetting;
		}

		arr[dt.Columns.IndexOf(MEMBER_IDSETTINGTYPE)]=m_IDSettingType;

		arr[dt.Columns.IndexOf(MEMBER_IDSETTINGDATATYPE)]=m_IDSettingDataType;

		arr[dt.Columns.IndexOf(MEMBER_IDSETTINGAUTHENTICATIONLEVEL)]=m_IDSettingAuthenticationLevel;

		arr[dt.Columns.IndexOf(MEMBER_NAME)]=m_Name;

		arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)]=m_Description;

		arr[dt.Columns.IndexOf(MEMBER_DEFAULTVALUE)]=m_DefaultValue;

		arr[dt.Columns.IndexOf(MEMBER_FROMVERSION)]=m_FromVersion;

		arr[dt.Columns.IndexOf(MEMBER_TOVERSION)]=m_ToVersion;

		arr[dt.Columns.IndexOf(MEMBER_XMLDEFINITION)]=m_XMLDefinition;
		// Same Empty-to-DBNull rule for the optional XML type id.
		if (m_IDXMLDefinition==Guid.Empty) {
		arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)]=DBNull.Value;
		}
		else {
		arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)]=m_IDXMLDefinition;
		}
	}
	#endregion UpdateMember

	#region UpdateMemberFinished
	protected override void UpdateMemberFinished() {
		// After a write, the lazy values count as unchanged, so FreeUnchangedLazyProperties may
		// release them again.
		m_Changed_DefaultValue=false;
		m_Changed_XMLDefinition=false;
	}
	#endregion UpdateMemberFinished



	#region LazyLoadMember
	protected override void LoadLazy(DataRow dr, bool refresh) {
		// An object that is not valid keeps its lazy fields untouched.
		if (!IsValid)
			return;

		
 				// The condition reduces to "not yet loaded, or refresh requested". For example,
 				// with the flag true and refresh false, a locally assigned value is kept; with
 				// refresh true, it is overwritten from the row.
 				if (!m_Lazy_DefaultValue || (m_Lazy_DefaultValue && refresh!= false)) {
					if(!(dr[MEMBER_DEFAULTVALUE] is DBNull)) {
						m_DefaultValue=(string)dr[MEMBER_DEFAULTVALUE];
					}
					else {
						m_DefaultValue=null;
					}
					m_Lazy_DefaultValue=true;
					// Reloading clears the changed flag, so any unsaved local edit to this column
					// is lost after a refresh.
					m_Changed_DefaultValue=false;
				}

		
 				// Same load rule as DefaultValue, applied to XMLDefinition.
 				if (!m_Lazy_XMLDefinition || (m_Lazy_XMLDefinition && refresh!= false)) {
					if(!(dr[MEMBER_XMLDEFINITION] is DBNull)) {
						m_XMLDefinition=(string)dr[MEMBER_XMLDEFINITION];
					}
					else {
						m_XMLDefinition=null;
					}
					m_Lazy_XMLDefinition=true;
					m_Changed_XMLDefinition=false;
				}

	}
	#endregion LazyLoadMember

	protected override void FreeUnchangedLazyProperties(bool recursive) {

		// Only loaded, unchanged values are released, and an edit still waiting to be written is
		// kept. The next getter call loads a released value again.
		if (m_Lazy_DefaultValue && !m_Changed_DefaultValue) {
			m_Lazy_DefaultValue=false;
			m_DefaultValue=null;
		}

		if (m_Lazy_XMLDefinition && !m_Changed_XMLDefinition) {
			m_Lazy_XMLDefinition=false;
			m_XMLDefinition=null;
		}

		// When recursive, the call is passed to the child collection, but only if that collection
		// has already been created.
		if (recursive) {
			if (m_Settings!=null) {
				 m_Settings.UnloadLazyProperties(true);
			}
		}
	}
	
	internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {
		// An object that is not valid skips all work and still reports success.
		if (IsValid) {
			// This object itself is written only when it is checked out or new. The first failed
			// update returns false before any child is touched.
			if (IsCheckedout || IsNew) {
				if (!Update(throwException))
					return false;
			}
			if (recursive) {
			if (m_Settings!=null) {
					 // Children are updated only when recursive is set and the collection exists.
					 // A child failure is passed up as false.
					 if (!m_Settings.UpdateChilds(recursive, throwException))
						return false;
				}
			}

		}
		return true;
	}
}
}
#pragma warning restore 1591
