/*
 * Represents one COM-visible property value row that links a property definition to an
 * authentication object and carries a string, XML or binary payload. RefreshMember fills the three
 * key columns from a DataRow straight away. LoadLazy fills the payloads later, and each payload
 * has its own loaded flag. Setters run only when CanChange(true) allows it and then call
 * SetChanged. UpdateMember asks the base class to load lazy properties before copying all six
 * fields into the row array, and most public accessors rethrow failures as COMTreeException.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Runtime.InteropServices;
using AlnoLix.Tools;

namespace FendeZo
{
   [
     ClassInterface(ClassInterfaceType.AutoDual),
     Guid("a0e54e49-3c5e-4c19-a987-1d21f1d9b26f"),
     ComVisible(true),
     Description("A single user or group dependent property value ")
   ]
    public class SsoCustomGroupPropertyValue : DataObjectBase
    {
        /// <summary>
        /// Both ObjectType and the static ObjectName return this constant, so the type name can be
        /// read with or without an instance.
        /// </summary>
        internal const string OBJECT_TYPE = "SsoPropertyValue";
        // Using SsoObjGroup
        internal const bool OBJECTGROUP_SSO = true;

        // Table members
        internal const string MEMBER_ID = "ID";
        /// <summary>
        /// Each column name below is used to read the DataRow and also to find a slot in the update
        /// array, so it must match the table's column name exactly.
        /// </summary>
        internal const string MEMBER_IDSSOPROPERTYDEFINITION = "IDSsoPropertyDefinition";
        internal const string MEMBER_IDCOMBAUTHOBJ = "IDCombAuthObj";
        internal const string MEMBER_STRINGVALUE = "StringValue";
        internal const string MEMBER_XMLVALUE = "XmlValue";
        internal const string MEMBER_BINARYVALUE = "BinaryValue";

	    // member variables.
        private Guid m_ID;
        private Guid m_IDSsoPropertyDefinition;
        private Guid m_IDCombAuthObj;
        private string m_StringValue;
        /// <summary>
        /// Each lazy flag becomes true once its field is read from a row or assigned through its
        /// setter. Clear resets the flags to false, so the next access reads the payloads again.
        /// </summary>
        private bool m_Lazy_StringValue;
        private string m_XmlValue;
        private bool m_Lazy_XmlValue;
        private Byte[] m_BinaryValue;
        private bool m_Lazy_BinaryValue;

		// construction
        protected internal SsoCustomGroupPropertyValue(DataCollectionBase Parent, Boolean ReadOnly) :
            base(Parent, ReadOnly) { }

        // identification
        [ComVisible(false)]
        public override Guid Identification() { return m_ID; }
        /// <summary>
        /// Sets the key returned by Identification() and, as a string, by the ID property.
        /// </summary>
        internal override void Identification(Guid ID) { m_ID = ID; }
        internal override string IdentificationColumn() { return MEMBER_ID;  }
        internal override Boolean IsSsoMember() { return OBJECTGROUP_SSO; }
        internal override Boolean MultipleParentType()
        {
            return true;
        }


        // additional interface
        [ComVisible(false)]
        public override string IdentificationName() { return String.Empty; }
        [ComVisible(false)]
        public override string ObjectType() { return OBJECT_TYPE; }
        [ComVisible(false)]
        public static string ObjectName() { return OBJECT_TYPE; }

        protected override void RefreshCollections()
        {
            if (ID != Guid.Empty.ToString())
            {
                //NOTHING TO DO
            }
        }
    
        /// <summary>
        /// IdentificationName returns an empty string, so there is no name to make unique.
        /// </summary>
        protected override Boolean MakeNameUnique()
        {
            return false;
        }
        /// <summary>
        /// Resets the definition and authentication references, the payloads and their lazy flags,
        /// but leaves m_ID as it is.
        /// </summary>
        protected internal override void Clear()
        {
            // clear base members
            base.Clear();

            // clear members.
            m_IDSsoPropertyDefinition = Guid.Empty;
            m_IDCombAuthObj = Guid.Empty;
            m_StringValue = null;
            m_Lazy_StringValue = false;
            m_XmlValue = null;
            m_Lazy_XmlValue = false;
            m_BinaryValue = null;
            m_Lazy_BinaryValue = false;
        }

        //refresh non lazy values, readonly and foreign keys
		internal override void RefreshMember(DataRow dr)
        {
            // populate member variables
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            // Only the key columns are read here; the payload columns are left to LoadLazy.
            m_IDSsoPropertyDefinition = DWConvertion.ToGuid(dr[MEMBER_IDSSOPROPERTYDEFINITION].ToString());
            m_IDCombAuthObj = DWConvertion.ToGuid(dr[MEMBER_IDCOMBAUTHOBJ].ToString());

	    }

        //update members, refresh foreign keys for new objects
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // attention must add this line where lazy loading has to be checked
            if (!LazyLoaded())
                LoadLazyProperties(true);


            // member variables
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            // Each value is stored at the index of its column in dt, so the order of arr follows
            // the table and not these statements. If a column is missing, IndexOf returns -1 and
            // the array write throws.
            arr[dt.Columns.IndexOf(MEMBER_IDSSOPROPERTYDEFINITION)] = m_IDSsoPropertyDefinition;
            arr[dt.Columns.IndexOf(MEMBER_IDCOMBAUTHOBJ)] = m_IDCombAuthObj;
            arr[dt.Columns.IndexOf(MEMBER_STRINGVALUE)] = m_StringValue;
            arr[dt.Columns.IndexOf(MEMBER_XMLVALUE)] = m_XmlValue;
            arr[dt.Columns.IndexOf(MEMBER_BINARYVALUE)] = m_BinaryValue;

        }

        /// <summary>
        /// For each payload, the condition reduces to "not loaded yet, or refresh requested". For
        /// example, with refresh false and StringValue already set by its setter, the flag is true,
        /// so the assigned value is kept and not overwritten from the row.
        /// </summary>
        protected override void LoadLazy(DataRow dr, Boolean refresh)
        {	
            // When the object is not valid, nothing is loaded and all flags keep their values.
            if (IsValid)
            {
                // lazy load: string value
                if (!m_Lazy_StringValue || m_Lazy_StringValue && refresh == true)
                {	
                    if (!(dr[MEMBER_STRINGVALUE] is DBNull))
                    {
                        // A DBNull column maps to null. Any other value is cast directly, so a
                        // column that is not a string throws InvalidCastException.
                        m_StringValue = ((String)dr[MEMBER_STRINGVALUE]);
                    }
                    else
                    {
                        m_StringValue = null;
                    }
                    m_Lazy_StringValue = true;
                }
                // lazy load: xml value
                if (!m_Lazy_XmlValue || m_Lazy_XmlValue && refresh == true)
                {	
                    if (!(dr[MEMBER_XMLVALUE] is DBNull))
                    {
                        m_XmlValue = ((String)dr[MEMBER_XMLVALUE]);
                    }
                    else
                    {
                        m_XmlValue = null;
                    }
                    m_Lazy_XmlValue = true;
                }
                // lazy load: binary value
                if (!m_Lazy_BinaryValue || m_Lazy_BinaryValue && refresh == true)
                {	
                    if (!(dr[MEMBER_BINARYVALUE] is DBNull))
                    {
                        m_BinaryValue = ((Byte[])dr[MEMBER_BINARYVALUE]);
                    }
                    else
                    {
                        m_BinaryValue = null;
                    }
                    m_Lazy_BinaryValue = true;
                }
            }
        }

        /// <summary>
        /// There are no child collections, so recursive is ignored. A save is attempted only when
        /// the object is checked out or new. False is returned only when Update fails, and an
        /// invalid object returns true without saving.
        /// </summary>
        internal override Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException)
        {
            if (IsValid)
            {
                // update obj
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException)) return false;
                }
            }
            return true;
        }

        // array wrapper start

        // property: ID, Type: Guid
		[DispId(50000), Description("read-only ID of the data object")]
		public string ID { 
			// Returns the Guid in its default lowercase, hyphenated text form. RefreshCollections
			// compares this string with Guid.Empty.ToString().
			get { return m_ID.ToString(); }
		}		
        // Property: Parent, Type: SsoCustomGroupPropertyValues
		[DispId(50001), Description("Returns the parent object.")]
		public new SsoCustomGroupPropertyValues Parent { 
			get { 
                // OnAccess runs before the stored parent is cast to the concrete collection type.
                OnAccess();
                return (SsoCustomGroupPropertyValues)m_Parent;
			}
		}		

        // Property: History, Type: SsoCustomGroupPropertyValueHistories
        [DispId(50002), Description("return the SsoCustomGroupPropertyValueHistories collection")]
        public SsoCustomGroupPropertyValueHistories History
        {
            get
            {
                try
                {
                    // A new history collection is built and initialised from this object on every
                    // read; nothing is cached between calls.
                    SsoCustomGroupPropertyValueHistories SsoCustomGroupPropertyValueHistories = new SsoCustomGroupPropertyValueHistories(Root);
                    SsoCustomGroupPropertyValueHistories.Init(this);

                    return SsoCustomGroupPropertyValueHistories;
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
        }
        // Property: SsoPropertyDefinition, Type: SsoPropertyDefinition
        // Propert Category: ObjectRelationChilds
        // Foreign keys.
        [DispId(110), Description("Referenced ID of the user property definition")]
        public SsoPropertyDefinition SsoPropertyDefinition
        {
            get
            {
                try
                {
                    // An empty definition key throws EmptyMemberPropertyException. The catch below
                    // wraps that exception in COMTreeException, like any other failure.
                    if (m_IDSsoPropertyDefinition != Guid.Empty)
                    {
                        SsoPropertyDefinitions SsoPropertyDefinitions = Root.Factory.CreateSsoPropertyDefinitions(null, IsReadOnly);
                        // Builds a filter of WC_PREFIX followed by ID='<key in upper case>', loads
                        // a fresh collection with it, and then picks the item by Guid. Each read
                        // therefore queries again.
                        SsoPropertyDefinitions.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDSsoPropertyDefinition.ToString().ToUpper() + "'");
                        return SsoPropertyDefinitions.ItemByGuid(m_IDSsoPropertyDefinition);
                    }
                    else
                        throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "SsoPropertyDefinition");
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
            set
            {
                try
                {
                    // When CanChange returns false, the assignment is skipped without an error. A
                    // null value or a value from a different Root throws, and SetChanged is
                    // reached only after the key has been assigned.
                    if (CanChange(true))
                    {
                        if (value != null)
                        {
                            if (this.Root == value.Root)
                            {
                                m_IDSsoPropertyDefinition = value.Identification();
                            }
                            else
                            {
                                throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), Root.CosID, value.Root.CosID);
                            }
                        }
                        else
                            throw new DWCoreEmptyArgumentException("SsoPropertyDefinition");
                        SetChanged();
                    }
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
        }

        // property: IDCombAuthObj, Type: Guid
        // Propert Category: Member
        [DispId(120), Description("Referenced ID of Sso authentication object")]
        internal Guid IDCombAuthObj
        {
            // Being internal, this property is not exposed through the COM interface even though
            // it has a DispId. Unlike the public setters, its setter has no try/catch, so failures
            // are not wrapped.
            get { OnAccess(); return m_IDCombAuthObj; }
            set
            {
                if (CanChange(true))
                {
                    m_IDCombAuthObj = value;
                    SetChanged();
                }
            }
        }
        // property: StringValue, Type: string
        // Propert Category: Member
        [DispId(130), Description("String value if property definition is set to string data type, can be null")]
        public string StringValue
        {
            get
            {
                try
                {
                    OnAccess();
                    // Loading is triggered only when this field is not loaded and the object as a
                    // whole is not lazy-loaded. LoadLazyProperties(true) then reloads the lazy
                    // members.
                    if (!m_Lazy_StringValue && !this.LazyLoaded())
                        LoadLazyProperties(true);
                    return m_StringValue;
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
            // The setter has no try/catch, so an exception from CanChange reaches the caller
            // unwrapped.
            set
            {
                if (CanChange(true))
                {
                    m_StringValue = value;
                    // Setting the flag makes a later LoadLazy call without refresh keep this value
                    // instead of reading it from the row.
                    m_Lazy_StringValue = true;
                    SetChanged();
                }
            }
        }
        // property: XmlValue, Type: string
        // Propert Category: Member
        [DispId(140), Description("Xml if property definition is set to be of xml data type, can be null")]
        public string XmlValue
        {
            get
            {
                try
                {
                    OnAccess();
                    // The lazy-load rule is the same as for StringValue, but it checks the XML
                    // flag.
                    if (!m_Lazy_XmlValue && !this.LazyLoaded())
                        LoadLazyProperties(true);
                    return m_XmlValue;
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
            set
            {
                if (CanChange(true))
                {
                    m_XmlValue = value;
                    // Marking the XML value as loaded protects it from a non-refresh LoadLazy
                    // call.
                    m_Lazy_XmlValue = true;
                    SetChanged();
                }
            }
        }
        // property: BinaryValue, Type: Byte[]
        // Propert Category: Member
        [DispId(150), Description("Binary value, if property definition set to data type binary, can be null")]
        public Byte[] BinaryValue
        {
            get
            {
                try
                {
                    OnAccess();
                    // The lazy-load rule is the same as for StringValue. The returned array is the
                    // stored field itself, not a copy made here.
                    if (!m_Lazy_BinaryValue && !this.LazyLoaded())
                        LoadLazyProperties(true);
                    return m_BinaryValue;
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
            set
            {
                if (CanChange(true))
                {
                    m_BinaryValue = value;
                    // Marking the binary value as loaded protects it from a non-refresh LoadLazy
                    // call, and a null assignment is kept as null.
                    m_Lazy_BinaryValue = true;
                    SetChanged();
                }
            }
        }

        // array wrapper end
    }   //SsoCustomGroupPropertyValue
}   //FendeZo
