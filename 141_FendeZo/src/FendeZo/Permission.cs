using System;
using System.Data;
using System.Reflection;
using System.Linq;
using System.ComponentModel;
using AlnoLix.Tools;
using AlnoLix.ServerLibrary;
using System.Runtime.InteropServices;
//// INTERFACECOM , LAZY, INHERITED
namespace FendeZo
{
    /// <summary>
    /// Wraps the database object Permission.
    /// </summary>
    [ComVisible(true)]
    [Guid("b80a3d2d-6fd8-4b05-b268-c57e912ff25b")]
    [DescriptionAttribute("ObjectStore wide definition of a Permission")]
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    public class Permission : DataObjectBase
    {
        internal const string OBJECT_TYPE = "Permission";
        internal const bool OBJECTGROUP_SSO = false;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_TYPE = "Type";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_XMLDEFINITION = "XMLDefinition";
        internal const string MEMBER_IDXMLDEFINITION = "IDXMLDefinition";

        /// <summary>
        /// Internal Properties collection object.
        /// </summary>
        private Properties m_Properties;

        /// <summary>
        /// A unique object identification. This identification could be used
        /// to load the correct object from db or to store data.
        /// </summary>
        private Guid m_ID;

        /// <summary>
        /// Name of the member Type
        /// </summary>
        private Guid m_Type;

        /// <summary>
        /// Name of the member Description
        /// </summary>
        private string m_Description;

        /// <summary>
        /// Name of the member XMLDefinition
        /// </summary>
        private string m_XMLDefinition;
        /// <summary>
        /// True once XMLDefinition holds a loaded or assigned value, so a later lazy load does not
        /// overwrite it unless a refresh is asked for.
        /// </summary>
        private bool m_Lazy_XMLDefinition;

        /// <summary>
        /// Name of the member IDXMLDefinition
        /// </summary>
        private Guid m_IDXMLDefinition;

        /// <summary>
        /// Name of the member Name
        /// </summary>
        private string m_Name = String.Empty;


        /// <summary>
        /// Make the constructor protected to prevent creation on the public API.
        /// </summary>
        protected internal Permission (DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) { }

        #region Interface DataObjectBase
        /// <summary>
        /// This method returns the universaly unique object identifier.
        /// </summary>
        [ComVisible(false)]
        override public Guid Identification () { return m_ID; }

        /// <summary>
        /// This method set the object identification to the data source.
        /// </summary>
        internal override void Identification (Guid ID) { m_ID = ID; }

        internal override String IdentificationColumn () { return MEMBER_ID; }

        internal override bool IsSsoMember () { return false; }

        // This objec type define more parent types.
        internal override bool MultipleParentType () { return true; }

        /// <summary>
        /// This method returns a parameter string with the name and value
        /// of all defined primary keys properties. The format is:
        /// name=value;name=value,
        /// </summary>
        [ComVisible(false)]
        override public String IdentificationName () 
        {
            OnAccess();
            return m_Name; 
        }

        /// <summary>
        /// This method returns the object type name. This name is used to
        /// parametrize specialized methods and in error messages.
        /// </summary>
        [ComVisible(false)]
        override public string ObjectType () { return OBJECT_TYPE; }
        /// <summary>
        /// This method returns the object type name. This name is used to
        /// parametrize specialized methods and in error messages.
        /// </summary>
        [ComVisible(false)]
        static public string ObjectName () { return OBJECT_TYPE; }

        /// <summary>
        /// This method updates the current Properties collection.
        /// </summary>
        protected override void UpdateProperties ()
        {
            if (m_Properties != null)
                m_Properties.Update();
        }

        /// <summary>
        /// This method is called after a manual refresh call on the object level.
        /// You can use this method to force a refresh on all involved collection
        /// objects.
        /// </summary>
        override protected void RefreshCollections ()
        {
            if (ID == Guid.Empty.ToString())
                return;
        }

        /// <summary>
        /// Unlike Project, a permission name is not made unique automatically.
        /// </summary>
        protected override bool MakeNameUnique () { return false; }
        
        /// <summary>
        /// This method set all managed members and child collection objects into the clear state.
        /// </summary>
        protected internal override void Clear ()
        {
            base.Clear();
            m_Type = Guid.Empty;
            m_Name = String.Empty;
            m_Description = null;
            m_XMLDefinition = null;
            m_Lazy_XMLDefinition = false;
            m_IDXMLDefinition = Guid.Empty;
        }
        

        /// <summary>
        /// This method sets all managed members from a given DataRow.
        /// </summary>
        internal override void RefreshMember (DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            // Type is read without a DBNull check, so the column is expected always to hold a
            // value.
            m_Type = DWConvertion.ToGuid(dr[MEMBER_TYPE].ToString());
            m_Name = (String)dr[MEMBER_NAME];
            if (!(dr[MEMBER_DESCRIPTION] is DBNull)) 
                m_Description = (String)dr[MEMBER_DESCRIPTION];
            else
                m_Description = null;
            // A null IDXMLDefinition is kept as Guid.Empty, and UpdateMember turns Guid.Empty back
            // into DBNull, so null survives a round trip.
            if (!(dr[MEMBER_IDXMLDEFINITION] is DBNull))
                m_IDXMLDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLDEFINITION].ToString());
            else
                m_IDXMLDefinition = Guid.Empty;
        }

        /// <summary>
        /// This method copies all values of the member variables into the given datsrow.
        /// </summary>
        protected override void UpdateMember (DataTable dt, ref object[] arr)
        {
            // Loads XMLDefinition before writing so the stored XML is not replaced by null.
            if(!LazyLoaded()) LoadLazyProperties(true);
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_TYPE)] = m_Type;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            arr[dt.Columns.IndexOf(MEMBER_XMLDEFINITION)] = m_XMLDefinition;
            if (m_IDXMLDefinition == Guid.Empty)
                arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = DBNull.Value;
            else
                arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = m_IDXMLDefinition;
        }

        protected override void LoadLazy (DataRow dr, bool refresh)
        {
            if ( IsValid ) 
            {
                // Reads the column when it has not been loaded yet, or again whenever refresh is
                // true.
                if ( !m_Lazy_XMLDefinition || ( m_Lazy_XMLDefinition && refresh != false ) )
                {
                    // A DBNull in the XML column is kept as null instead of failing the string
                    // cast.
                    if (!(dr[MEMBER_XMLDEFINITION] is DBNull)) 
                        m_XMLDefinition = (String)dr[MEMBER_XMLDEFINITION];
                    else
                        m_XMLDefinition = null;
                    // Marked loaded even when the column was null, so a null definition is not
                    // read again.
                    m_Lazy_XMLDefinition = true;
                }
            }
        }

        #region property wrapper

        #region ID property wrapper


        #endregion 

        #region Parent property wrapper


        #endregion 

        #region History property wrapper


        #endregion 

        #region Properties property wrapper


        #endregion 

        #region Locked property wrapper


        #endregion 

        #region LockedBy property wrapper


        #endregion 

        #region LockedTime property wrapper


        #endregion 

        #region ConfigID property wrapper


        #endregion 

        #region ChangedBy property wrapper


        #endregion 

        #region ChangedTime property wrapper


        #endregion 

        #region CheckedOutBy property wrapper


        #endregion 

        #region CheckedOutTime property wrapper


        #endregion 

        #region TypeEnum property wrapper


        #endregion 

        #region Type property wrapper


        #endregion 

        #region Name property wrapper


        #endregion 

        #region Description property wrapper


        #endregion 

        #region XMLDefinition property wrapper


        #endregion 

        #region IDXMLDefinition property wrapper


        #endregion 

        #region InheritedSso property wrapper

        #endregion 

        #region InheritedProperties property wrapper

        #endregion 


        #endregion

        #endregion

        /// <summary>
        /// This method performs an update on all child objects.
        /// </summary>
        override internal bool UpdateWithChildCollections (bool recursive, bool throwException)
        {
            if ( IsValid )
            {
                if ( IsCheckedout || IsNew )
                {
                    if (!Update(throwException))
                        return false;
                }
            }
            // A permission has no child collections, so only its own row is written.
            return true;
        }
  

        /// <summary>
        /// Return the object identification as string.
        /// </summary>
        public string ID
        { 
            [DispId((int)MemberDispatch.Base.ID)]
            [Description("read-only ID of the data object")]
            get  
            {
                // no access allowed because no ssoAccess to the object data.
                return m_ID.ToString();
            }
        }

        /// <summary>
        /// Parent collection object
        /// </summary>
        public Permissions Parent
        { 
            [DispId((int)MemberDispatch.Base.Parent)]
            [Description("Returns the parent object.")]
            get
            {
                OnAccess();
                return (Permissions)m_Parent;
            }
        }

        /// <summary>
        /// Returns the PermissionHistories Collection
        /// </summary>
        public PermissionHistories History
        { 
            [Description("return the PermissionHistories collection")]
            [DispId((int)MemberDispatch.Base.History)]
            get
            {
                try { 
                    PermissionHistories o = new PermissionHistories( Root ); 
                    o.Init(this); 
                    return o;
                }
                catch(Exception e)
                {throw new COMTreeException(e);}
            } 
        }


        /// <summary>
        /// Returns the Properties Collection
        /// </summary>
        public Properties Properties
        {
            [Description("return the Properties collection")]
            [DispId((int)MemberDispatch.Base.Properties)]
            get
            {
                try 
                { 
                    if ( m_Properties == null ) 
                    { 
                        m_Properties = new Properties( Root ); 
                        m_Properties.Init( this ); 
                    } 
                    return m_Properties; 
                }
                catch(Exception e)
                {throw new COMTreeException(e);}
            }
        }

        /// <summary>
        /// This property defines the unique type object id of a system defined meta permission type
        /// object.
        /// 
        /// </summary>
        public EPermissionType TypeEnum
        { 
            [Description("Get set the type by using a predefined enumeration. If new type object is not defined as an enum, .Unknown will be return.")]
            [DispId((int)MemberDispatch.Permission.TypeEnum)]
            get
            {
                // Looks up the enum field whose EnumMetaIdentificationAttribute ID equals the
                // upper-cased type Guid; the attribute IDs must be upper-case for a match.
                Type typeType = typeof(EPermissionType);
                foreach (FieldInfo field in typeType.GetFields(BindingFlags.Static | BindingFlags.Public))
                    foreach (object attr in field.GetCustomAttributes(false))
                        if (attr.GetType() == typeof(EnumMetaIdentificationAttribute))
                            if (m_Type.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)attr).ID )
                                return (EPermissionType)field.GetValue(field);
                // A type Guid that no enum value carries, including Guid.Empty, gives Unknown.
                return EPermissionType.Unknown;
            }
            set
            {
                // The setter calls CanChange like the Type setter, and a value without
                // the attribute leaves m_Type unchanged with no change flag set.
                Type type = value.GetType();
                FieldInfo field = type.GetField(value.ToString(), BindingFlags.Static | BindingFlags.Public);
                if (CanChange(true) && field != null)
                    foreach (object attr in field.GetCustomAttributes(false))
                        if (attr.GetType() == typeof(EnumMetaIdentificationAttribute)) 
                        {
                            // The attribute ID must be a valid Guid string or the constructor
                            // throws.
                            m_Type = new Guid(((EnumMetaIdentificationAttribute)attr).ID);
                            SetChanged();
                        }
            }
        }

        /// <summary>
        /// This property references the permission type object of the permission.
        /// 
        /// </summary>
        public PermissionType Type
        { 
            [DispId((int)MemberDispatch.Permission.Type)]
            [Description("Referenced ID of Type for the permission")]
            get
            {
                try {
                    if ( m_Type != Guid.Empty )
                    {
                        // A new PermissionTypes collection filtered to this one ID is queried on
                        // every read.
                        PermissionTypes objs = Root.Factory.CreatePermissionTypes(null, IsReadOnly);
                        objs.Init( DataObjectBase.WC_PREFIX + "ID='"+m_Type.ToString().ToUpper()+"'");
                        return objs.ItemByGuid(m_Type);
                    }
                    else
                        throw new EmptyMemberPropertyException(ObjectType(), Identification(), MEMBER_TYPE);
			    }
                catch(Exception e)
                {throw new COMTreeException(e);}
            }
            set
            {
                try { if ( CanChange(true) )
                    {
                        if ( value != null ) {
                            // A referenced object from another object store is refused, since its
                            // Guid would point at nothing here.
                            if ( Root == value.Root )
                                m_Type = value.Identification();
                            else
                                throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root.CosID, value.Root.CosID);
                        }
                        else
                            throw new DWCoreEmptyArgumentException(MEMBER_TYPE);
                        SetChanged();
                    }
                }
                catch(Exception e)
                {throw new COMTreeException(e);}
            }
        }

        /// <summary>
        /// This property defines the unique data base name within a specific object store based on
        /// a common base object type.
        /// 
        /// </summary>
        public string Name
        { 
            [DispId((int)MemberDispatch.Permission.Name)]
            [Description("Unique Name of the permission")]
            get
            {
                OnAccess();
                return m_Name;
            }
            set
            {
                if ( CanChange(true) )
                {
                    m_Name = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// This property defines a non culture specific description of the permission.
        /// 
        /// </summary>
        public string Description
        { 
            [DispId((int)MemberDispatch.Permission.Description)]
            [Description("Description of a permission definition")]
            get
            {
                OnAccess();
                return m_Description;
            }
            set
            {
                if ( CanChange(true) )
                {
                    m_Description = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// This property defines the xml definition of the permission. The xml document defines the name by
        /// culture.
        /// 
        /// </summary>
        public string XMLDefinition
        { 
            [DispId((int)MemberDispatch.Permission.XMLDefinition)]
            [Description("XML document containing the language specific display names and the value range")]
            get
            {
                try {
                    OnAccess();
                    // Triggers the lazy load on first read unless the value was already loaded or
                    // assigned.
                    if (!m_Lazy_XMLDefinition && !LazyLoaded()) LoadLazyProperties(true);
                    return m_XMLDefinition;
                }
                catch(Exception e)
                {throw new COMTreeException(e);}
            }
            set
            {
                if ( CanChange(true) )
                {
                    m_XMLDefinition = value;
                    // Marks the value as loaded so a later lazy load does not overwrite the
                    // assignment.
                    m_Lazy_XMLDefinition = true;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// This property points to the referenced XML definition in the object store.
        /// 
        /// </summary>
        public XMLType IDXMLDefinition
        { 
            [DispId((int)MemberDispatch.Permission.IDXMLDefinition)]
            [Description("Referenced ID of the XML definition")]
            get
            {
                try {
                    // An empty reference throws, even though the column may be null in the
                    // database.
                    if ( m_IDXMLDefinition != Guid.Empty )
                    {
                        XMLTypes objs = Root.Factory.CreateXMLTypes(null, IsReadOnly);
                        objs.Init( DataObjectBase.WC_PREFIX + "ID='"+m_IDXMLDefinition.ToString().ToUpper()+"'");
                        return objs.ItemByGuid(m_IDXMLDefinition);
                    }
                    else
                        throw new EmptyMemberPropertyException(ObjectType(), Identification(), MEMBER_IDXMLDEFINITION);
			    }
                catch(Exception e)
                {throw new COMTreeException(e);}
            }
            set
            {
                try { if ( CanChange(true) )
                    {
                        if ( value != null ) {
                            if ( Root == value.Root )
                                m_IDXMLDefinition = value.Identification();
                            else
                                throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root.CosID, value.Root.CosID);
                        }
                        else
                            throw new DWCoreEmptyArgumentException(MEMBER_IDXMLDEFINITION);
                        SetChanged();
                    }
                }
                catch(Exception e)
                {throw new COMTreeException(e);}
            }
        }

        /// <summary>
        /// This method returns the culture specific name of the permission.
        /// The method takes a culture code as for example "de-DE". If the permission has
        /// no culture name it will return the internal name.
        /// 
        /// </summary>
        [DispId((int)MemberDispatch.Permission.NameByCulture)]
        [Description("Return the culture specific name of the object.")]
        public String NameByCulture(String Culture)
        {
            // Falls back to the internal name when the XML has no entry for the culture.
            String c = PermissionXML.Name(XMLDefinition, Culture);
            if (c == null)
                c = Name;
            return c;
        }

        /// <summary>
        /// This method returns the culture specific description of the permission.
        /// The method takes a culture code as for example "de-DE". If the permisison has
        /// no culture specific description it will return the internal description instead.
        /// 
        /// </summary>
        [DispId((int)MemberDispatch.Permission.DescriptionByCulture)]
        [Description("Return the culture specific description of the object.")]
        public String DescriptionByCulture(String Culture)
        {
            // Falls back to the internal description, which may itself be null.
            String c = PermissionXML.Description(XMLDefinition, Culture);
            if (c == null)
                c = Description;
            return c;
        }
    }
}
