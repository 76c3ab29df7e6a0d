/*
 * Represents one user property definition as a COM-visible data object holding an ID, a Name, an
 * optional Description, and the IDs of its definition set and data type. RefreshMember fills the
 * fields from a DataRow. UpdateMember loads lazy properties and then writes the fields back into a
 * row array by column name. Getters call OnAccess, and setters store a value and call SetChanged
 * only when CanChange(true) returns true. The data type can be read or set as an enum, matched
 * through EnumMetaIdentificationAttribute IDs on the enum fields, or as an SsoPropertyDataType
 * object fetched through Root.Factory.
 */
namespace FendeZo
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using QuateTo.Tools;
    using AlnoLix.Replication;
    using AlnoLix.Resource;
    using AlnoLix.ServerAPI;
    using AlnoLix.ServerConnect;
    using AlnoLix.ServerLibrary;
    using AlnoLix.Tools;

    [Guid("5ada194e-fccc-443c-9b93-f45a4cfbd5c4"), ClassInterface(ClassInterfaceType.AutoDual), Description("User properties definition"), ComVisible(true)]
    public class SsoPropertyDefinition : DataObjectBase
    {
        private string m_Description;
        /// <summary>
        /// Primary key. Clear leaves it untouched, so the object keeps its identity after a reset.
        /// </summary>
        private Guid m_ID;
        /// <summary>
        /// Guid.Empty means no data type is set, and the SsoPropertyDataType getter throws in that
        /// case.
        /// </summary>
        private Guid m_IDSsoPropertyDataType;
        private Guid m_IDSsoPropertyDefinitionSet;
        /// <summary>
        /// Starts as an empty string while m_Description starts as null, which matches the values
        /// Clear restores.
        /// </summary>
        private string m_Name = string.Empty;
        /// <summary>
        /// Column names used for this object's row. RefreshMember and UpdateMember repeat these
        /// same strings as literals.
        /// </summary>
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDSSOPROPERTYDATATYPE = "IDSsoPropertyDataType";
        internal const string MEMBER_IDSSOPROPERTYDEFINITIONSET = "IDSsoPropertyDefinitionSet";
        internal const string MEMBER_NAME = "Name";
        internal const bool OBJECTGROUP_SSO = true;
        internal const string OBJECT_TYPE = "SsoPropertyDefinition";

        protected internal SsoPropertyDefinition(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        [ComVisible(false)]
        public override Guid Identification()
        {
            return this.m_ID;
        }

        /// <summary>
        /// Internal setter overload. Unlike the property setters, it skips CanChange and
        /// SetChanged.
        /// </summary>
        internal override void Identification(Guid ID)
        {
            this.m_ID = ID;
        }

        internal override string IdentificationColumn()
        {
            return "ID";
        }

        [ComVisible(false)]
        public override string IdentificationName()
        {
            this.OnAccess();
            return this.m_Name;
        }

        internal override bool IsSsoMember()
        {
            return true;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        [ComVisible(false)]
        public static string ObjectName()
        {
            return "SsoPropertyDefinition";
        }

        [ComVisible(false)]
        public override string ObjectType()
        {
            return "SsoPropertyDefinition";
        }

        /// <summary>
        /// Resets every field except m_ID: Name becomes empty, Description becomes null, and both
        /// reference IDs become Guid.Empty.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            this.m_Name = string.Empty;
            this.m_Description = null;
            this.m_IDSsoPropertyDefinitionSet = Guid.Empty;
            this.m_IDSsoPropertyDataType = Guid.Empty;
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        protected override void RefreshCollections()
        {
        }

        internal override void RefreshMember(DataRow dr)
        {
            // ID columns are read as text and parsed with DWConvertion.ToGuid.
            this.m_ID = DWConvertion.ToGuid(dr["ID"].ToString());
            this.m_Name = (string) dr["Name"];
            // Description may be DBNull and is then stored as null. Name is cast directly, so the
            // row must hold a string there.
            if (!(dr["Description"] is DBNull))
            {
                this.m_Description = (string) dr["Description"];
            }
            else
            {
                this.m_Description = null;
            }
            this.m_IDSsoPropertyDefinitionSet = DWConvertion.ToGuid(dr["IDSsoPropertyDefinitionSet"].ToString());
            this.m_IDSsoPropertyDataType = DWConvertion.ToGuid(dr["IDSsoPropertyDataType"].ToString());
        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // When LazyLoaded() is false, LoadLazyProperties(true) runs before any field is copied
            // into the array.
            if (!this.LazyLoaded())
            {
                base.LoadLazyProperties(true);
            }
            // Each value goes to the slot of its named column, so the column order in dt does not
            // matter. Description may be written as null here.
            arr[dt.Columns.IndexOf("ID")] = this.m_ID;
            arr[dt.Columns.IndexOf("Name")] = this.m_Name;
            arr[dt.Columns.IndexOf("Description")] = this.m_Description;
            arr[dt.Columns.IndexOf("IDSsoPropertyDefinitionSet")] = this.m_IDSsoPropertyDefinitionSet;
            arr[dt.Columns.IndexOf("IDSsoPropertyDataType")] = this.m_IDSsoPropertyDataType;
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            bool isValid = this.IsValid;
        }

        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // Writes this object only when it is valid and either checked out or new. In every
            // other case it reports success without updating.
            if (this.IsValid && (this.IsCheckedout || this.IsNew))
            {
                return this.Update(throwException);
            }
            return true;
        }

        [DispId(0xc350), Description("read-only ID of the data object")]
        public string ID
        {
            get
            {
                // Formatted with Guid.ToString(), so the text is lower-case hex with dashes.
                return this.m_ID.ToString();
            }
        }

        [Description("Returns the parent object."), DispId(0xc351)]
        public SsoPropertyDefinitions Parent
        {
            get
            {
                this.OnAccess();
                return (SsoPropertyDefinitions) this.m_Parent;
            }
        }

        [DispId(0xc352), Description("return the SsoPropertyDefinitionHistories collection")]
        public SsoPropertyDefinitionHistories History
        {
            get
            {
                try
                {
                    // Builds and loads a fresh history collection on each read, so two reads
                    // return separate collections.
                    SsoPropertyDefinitionHistories histories = new SsoPropertyDefinitionHistories(this.Root);
                    histories.Init(this);
                    return histories;
                }
                catch (Exception exception)
                {
                    // Load errors reach COM callers wrapped in COMTreeException.
                    throw new COMTreeException(exception);
                }
            }
        }

        [Description("Unique name within the property definition set"), DispId(110)]
        public string Name
        {
            get
            {
                this.OnAccess();
                return this.m_Name;
            }
            set
            {
                if (this.CanChange(true))
                {
                    this.m_Name = value;
                    this.SetChanged();
                }
            }
        }

        [Description("Description of the user property definition"), DispId(120)]
        public string Description
        {
            get
            {
                this.OnAccess();
                return this.m_Description;
            }
            set
            {
                if (this.CanChange(true))
                {
                    this.m_Description = value;
                    this.SetChanged();
                }
            }
        }

        [Description("Referenced ID of the user property definition set"), DispId(130)]
        internal Guid IDSsoPropertyDefinitionSet
        {
            get
            {
                this.OnAccess();
                return this.m_IDSsoPropertyDefinitionSet;
            }
            set
            {
                if (this.CanChange(true))
                {
                    this.m_IDSsoPropertyDefinitionSet = value;
                    this.SetChanged();
                }
            }
        }

        [DispId(0x8d), Description("Get set the type by using a predefined enumeration. If new type object is not defined as an enum, .Unknown will be return.")]
        public FendeZo.ESsoPropertyDataType SsoPropertyDataTypeEnum
        {
            get
            {
                // Searches the enum's public static fields, which are its named members, for an
                // EnumMetaIdentificationAttribute whose ID equals the stored Guid as upper-case
                // text. The comparison is case-sensitive, so an attribute ID containing lower-case
                // letters never matches, and the getter falls back to Unknown.
                Type type = typeof(FendeZo.ESsoPropertyDataType);
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public))
                {
                    foreach (object attribute in field.GetCustomAttributes(false))
                    {
                        if (attribute.GetType() == typeof(EnumMetaIdentificationAttribute) && this.m_IDSsoPropertyDataType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute) attribute).ID)
                        {
                            // GetValue(null) reads the value of the static enum member.
                            return (FendeZo.ESsoPropertyDataType) field.GetValue(null);
                        }
                    }
                }
                return FendeZo.ESsoPropertyDataType.Unknown;
            }
            set
            {
                Type type = value.GetType();
                // If the value has no named field, for example a numeric value outside the enum,
                // nothing changes. Like the other setters, this one calls CanChange first.
                FieldInfo field = type.GetField(value.ToString(), BindingFlags.Static | BindingFlags.Public);
                if (field != null && this.CanChange(true))
                {
                    foreach (Attribute attribute in field.GetCustomAttributes(false))
                    {
                        if (attribute.GetType() == typeof(EnumMetaIdentificationAttribute))
                        {
                            // new Guid parses the attribute's ID text, so an ID that is not a
                            // valid Guid string throws a FormatException.
                            this.m_IDSsoPropertyDataType = new Guid(((EnumMetaIdentificationAttribute) attribute).ID);
                            this.SetChanged();
                        }
                    }
                }
            }
        }

        [DispId(0x8c), Description("")]
        public FendeZo.SsoPropertyDataType SsoPropertyDataType
        {
            get
            {
                try
                {
                    // An empty Guid means no data type has been set. That case throws
                    // EmptyMemberPropertyException, which the catch below wraps in
                    // COMTreeException.
                    if (this.m_IDSsoPropertyDataType != Guid.Empty)
                    {
                        // Builds a collection with no parent, narrows it with a where clause on
                        // the upper-cased ID, and then looks the Guid up with ItemByGuid.
                        SsoPropertyDataTypes types = this.Root.Factory.CreateSsoPropertyDataTypes(null, this.IsReadOnly);
                        types.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDSsoPropertyDataType.ToString().ToUpper() + "'");
                        return types.ItemByGuid(this.m_IDSsoPropertyDataType);
                    }
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "SsoPropertyDataType");
                }
                catch (Exception exception)
                {
                    throw new COMTreeException(exception);
                }
            }
            set
            {
                try
                {
                    if (this.CanChange(true))
                    {
                        if (value == null)
                        {
                            throw new DWCoreEmptyArgumentException("SsoPropertyDataType");
                        }
                        // The data type must belong to the same Root. Otherwise the exception
                        // reports both CosID values.
                        if (this.Root != value.Root)
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root.CosID, value.Root.CosID);
                        }
                        // Only the Guid is stored. The getter looks the object up again on each
                        // read.
                        this.m_IDSsoPropertyDataType = value.Identification();
                        this.SetChanged();
                    }
                }
                catch (Exception exception)
                {
                    // Every error here, including the null check, reaches callers as a
                    // COMTreeException.
                    throw new COMTreeException(exception);
                }
            }
        }
    }
}
