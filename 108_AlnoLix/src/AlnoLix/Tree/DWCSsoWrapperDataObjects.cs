namespace AlnoLix.Tree
{
    using ZalneZa.Common;
    using ZalneZa.Common.Application;
    using ZalneZa.Repository.Sso;
    using AlnoLix;
    using AlnoLix.ServerAPI;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.Tools;
    using AlnoLix.Tools.SSO;
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Data;
    using System.ServiceModel;
    using System.ServiceModel.Description;

// SsoCustomUserPropertyValue: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
    public class SsoCustomUserPropertyValue : DataObjectBase
    {
        private ObjectId _id;
        internal new const string CLASSNAME = "SsoCustomUserPropertyValue";
        private byte[] m_BinaryValue;
        private bool m_Changed_BinaryValue;
        private string m_StringValue;
        private bool m_Changed_StringValue;
        private string m_XmlValue;
        private bool m_Changed_XmlValue;
        private bool m_Lazy_StringValue;
        private bool m_Lazy_XmlValue;
        internal const string MEMBER_BINARYVALUE = "BinaryValue";
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDCOMBAUTHOBJ = "IDCombAuthObj";
        private System.Guid m_ID;
        private System.Guid m_IDCombAuthObj;
        internal const string MEMBER_IDSSOPROPERTYDEFINITION = "IDSsoPropertyDefinition";
        internal const string MEMBER_STRINGVALUE = "StringValue";
        internal const string MEMBER_XMLVALUE = "XmlValue";
        internal const string OBJECT_TYPE = "SsoPropertyValue";
        private System.Guid m_IDSsoPropertyDefinition;
        internal const bool OBJECTGROUP_SSO = true;

        protected internal SsoCustomUserPropertyValue(DataCollectionBase<SsoCustomUserPropertyValue> Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// Property values have no display name, so an empty string is returned.
        /// </summary>
        public override string IdentificationName()
        {
            return "";
        }

        internal override StringCollection DataMembers()
        {
            return new StringCollection { "ID", "IDSsoPropertyDefinition", "IDCombAuthObj", "StringValue", "XmlValue", "BinaryValue" };
        }

        protected internal override void Clear()
        {
            base.Clear();
            this.m_IDSsoPropertyDefinition = System.Guid.Empty;
            this.m_IDCombAuthObj = System.Guid.Empty;
            this.m_StringValue = null;
            this.m_XmlValue = null;
            this.m_BinaryValue = null;
        }

        public static string ObjectName()
        {
            return "SsoPropertyValue";
        }

        public override System.Guid Identification()
        {
            return this.m_ID;
        }

        internal override void Identification(System.Guid ID)
        {
            this.m_ID = ID;
        }

        internal override string IdentificationColumn()
        {
            return "ID";
        }

        internal override bool IsSsoMember()
        {
            return true;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        public override string ObjectType()
        {
            return "SsoPropertyValue";
        }

        internal override bool SupportLazyLoading()
        {
            return true;
        }

        public ZalneZa.Common.ObjectId Oid
        {
            get
            {
                // The ObjectId is created on first use and then kept. If the ID changes later, it
                // is not updated.
                return this._id ?? (this._id = new ZalneZa.Common.ObjectId(this.ID));
            }
        }

        public static string Property_BinaryValue
        {
            get
            {
                return "BinaryValue";
            }
        }

        public static string Property_ID
        {
            get
            {
                return "ID";
            }
        }

        public static string Property_IDCombAuthObj
        {
            get
            {
                return "IDCombAuthObj";
            }
        }

        public static string Property_IDSsoPropertyDefinition
        {
            get
            {
                return "IDSsoPropertyDefinition";
            }
        }

        public static string Property_StringValue
        {
            get
            {
                return "StringValue";
            }
        }

        public static string Property_XmlValue
        {
            get
            {
                return "XmlValue";
            }
        }

        /// <summary>
        /// An unchanged lazy value is dropped and its flag reset, so the next read loads it again.
        /// A changed value is kept, because it has not been saved yet and freeing it would lose the
        /// edit.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            if (this.m_Lazy_StringValue && !this.m_Changed_StringValue)
            {
                this.m_Lazy_StringValue = false;
                this.m_StringValue = null;
            }
            if (this.m_Lazy_XmlValue && !this.m_Changed_XmlValue)
            {
                this.m_Lazy_XmlValue = false;
                this.m_XmlValue = null;
            }
            if (this.m_Lazy_BinaryValue && !this.m_Changed_BinaryValue)
            {
                this.m_Lazy_BinaryValue = false;
                this.m_BinaryValue = null;
            }
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        protected override void RefreshCollections()
        {
        }

        /// <summary>
        /// The object is saved only when it is valid and either checked out or new. A value has no
        /// child collections, so `recursive` is ignored. Returns false only when Update fails.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if ((this.IsValid && (this.IsCheckedout || this.IsNew)) && !this.Update(throwException))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each lazy column is read only when it has not been loaded yet, or when refresh is true.
        /// A DBNull column becomes null. Loading marks the value as loaded and unchanged, so a
        /// later free or refresh may replace it.
        /// </summary>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (this.IsValid)
            {
                // With refresh false, an already loaded value is left alone. This keeps local
                // edits that have not been saved.
                if (!this.m_Lazy_StringValue || (this.m_Lazy_StringValue && (refresh != false)))
                {
                    if (!(dr["StringValue"] is DBNull))
                    {
                        this.m_StringValue = (string)dr["StringValue"];
                    }
                    else
                    {
                        this.m_StringValue = null;
                    }
                    this.m_Lazy_StringValue = true;
                    this.m_Changed_StringValue = false;
                }
                if (!this.m_Lazy_XmlValue || (this.m_Lazy_XmlValue && (refresh != false)))
                {
                    if (!(dr["XmlValue"] is DBNull))
                    {
                        this.m_XmlValue = (string)dr["XmlValue"];
                    }
                    else
                    {
                        this.m_XmlValue = null;
                    }
                    this.m_Lazy_XmlValue = true;
                    this.m_Changed_XmlValue = false;
                }
                if (!this.m_Lazy_BinaryValue || (this.m_Lazy_BinaryValue && (refresh != false)))
                {
                    if (!(dr["BinaryValue"] is DBNull))
                    {
                        this.m_BinaryValue = (byte[]) dr["BinaryValue"];
                    }
                    else
                    {
                        this.m_BinaryValue = null;
                    }
                    this.m_Lazy_BinaryValue = true;
                    this.m_Changed_BinaryValue = false;
                }
            }
        }

        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr["ID"].ToString());
            this.m_IDSsoPropertyDefinition = DWConvertion.ToGuid(dr["IDSsoPropertyDefinition"].ToString());
            this.m_IDCombAuthObj = DWConvertion.ToGuid(dr["IDCombAuthObj"].ToString());
        }

        /// <summary>
        /// Before the row is filled, lazy columns that were never read are loaded first. Without
        /// that the three value columns would be written back as null and overwrite the stored
        /// text, XML and binary values.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            if (!this.LazyLoaded())
            {
                base.LoadLazyProperties(true);
            }
            arr[dt.Columns.IndexOf("ID")] = this.m_ID;
            arr[dt.Columns.IndexOf("IDSsoPropertyDefinition")] = this.m_IDSsoPropertyDefinition;
            arr[dt.Columns.IndexOf("IDCombAuthObj")] = this.m_IDCombAuthObj;
            arr[dt.Columns.IndexOf("StringValue")] = this.m_StringValue;
            arr[dt.Columns.IndexOf("XmlValue")] = this.m_XmlValue;
            arr[dt.Columns.IndexOf("BinaryValue")] = this.m_BinaryValue;
        }

        /// <summary>
        /// Runs after the row has been written. Clearing the change flags lets
        /// FreeUnchangedLazyProperties release the values again.
        /// </summary>
        protected override void UpdateMemberFinished()
        {
            this.m_Changed_StringValue = false;
            this.m_Changed_XmlValue = false;
            this.m_Changed_BinaryValue = false;
        }

        public SsoCustomUserPropertyValueHistories History
        {
            get
            {
                return this.Root().Factory.CreateSsoCustomUserPropertyValueHistories(this.Root(), this);
            }
        }

        public System.Guid ID
        {
            get
            {
                return this.m_ID;
            }
        }

        public System.Guid SsoPropertyDefinitionID
        {
            get
            {
                return this.m_IDSsoPropertyDefinition;
            }
            internal set
            {
                this.m_IDSsoPropertyDefinition = value;
            }
        }

        public System.Guid IDCombAuthObj
        {
            get
            {
                this.OnAccess();
                return this.m_IDCombAuthObj;
            }
            // Changing the owner also moves this value into the new owner's value collection. This
            // only happens when the owner can be found and that collection is not already the
            // parent, so setting the same owner again does not re-parent.
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    this.m_IDCombAuthObj = value;
                    // CombAuthObj is read after the field is assigned, so it resolves the new
                    // owner and not the old one.
                    if ((this.CombAuthObj != null) && !this.Parent.Equals(this.CombAuthObj.SsoCustomUserPropertyValues))
                    {
                        ApplicationContext.Log.Debug(base.GetType(), 0x65, "SsoCustomUserPropertyValue {0} is changing Parent to {1}", new object[] { this.Identification(), this.CombAuthObj.Identification() });
                        this.Parent = this.CombAuthObj.SsoCustomUserPropertyValues;
                    }
                    this.SetChanged();
                }
            }
        }

        public byte[] BinaryValue
        {
            get
            {
                this.OnAccess();
                // A loaded flag set by the setter or by LoadLazy stops any reload. Without it a
                // freshly assigned value would be overwritten from the database.
                if (!this.m_Lazy_BinaryValue && !this.LazyLoaded())
                {
                    this.LoadLazyProperties(true);
                }
                return this.m_BinaryValue;
            }
            // Setting a lazy value marks it as both loaded and changed. Because of that,
            // UpdateMember will not reload it and FreeUnchangedLazyProperties will not drop it
            // before the save.
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    this.m_BinaryValue = value;
                    this.m_Lazy_BinaryValue = true;
                    this.m_Changed_BinaryValue = true;
                    this.SetChanged();
                }
            }
        }

        public string StringValue
        {
            get
            {
                this.OnAccess();
                if (!this.m_Lazy_StringValue && !this.LazyLoaded())
                {
                    this.LoadLazyProperties(true);
                }
                return this.m_StringValue;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    this.m_StringValue = value;
                    this.m_Lazy_StringValue = true;
                    this.m_Changed_StringValue = true;
                    this.SetChanged();
                }
            }
        }

        /// <summary>
        /// The cache is tried first. On a miss, a collection filtered by the upper-case ID is
        /// queried. An empty ID returns null here, while SsoPropertyDefinition throws in the same
        /// case.
        /// </summary>
        public SsoCustomUser CombAuthObj
        {
            get
            {
                if (this.m_IDCombAuthObj != System.Guid.Empty)
                {
                    ITreeBase obj2 = this.Root().Cache.GetObject(this.m_IDCombAuthObj);
                    if (obj2 is SsoCustomUser)
                    {
                        return (SsoCustomUser)obj2;
                    }
                    SsoCustomUsers users = this.Root().Factory.CreateSsoCustomUsers(null, this.IsReadOnly);
                    // The GUID is upper-cased to build the where clause. The collection indexer
                    // then looks up the same GUID value.
                    users.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDCombAuthObj.ToString().ToUpper() + "'");
                    return (SsoCustomUser)users[this.m_IDCombAuthObj];
                }
                return null;
            }
        }

        /// <summary>
        /// The definition is required. An empty ID throws on read, and assigning null or a
        /// definition from another root throws. The ID is stored only when both roots match.
        /// </summary>
        public SsoPropertyDefinition SsoPropertyDefinition
        {
            get
            {
                this.OnAccess();
                if (this.m_IDSsoPropertyDefinition != System.Guid.Empty)
                {
                    ITreeBase obj2 = this.Root().Cache.GetObject(this.m_IDSsoPropertyDefinition);
                    if (obj2 is SsoPropertyDefinition)
                    {
                        return (SsoPropertyDefinition)obj2;
                    }
                    SsoPropertyDefinitions definitions = this.Root().Factory.CreateSsoPropertyDefinitions(null, this.IsReadOnly);
                    definitions.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDSsoPropertyDefinition.ToString().ToUpper() + "'");
                    return (SsoPropertyDefinition)definitions[this.m_IDSsoPropertyDefinition];
                }
                // Reached only when no definition ID has been set.
                throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "SsoPropertyDefinition");
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            this.m_IDSsoPropertyDefinition = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("SsoPropertyDefinition");
                    }
                    this.SetChanged();
                }
            }
        }

        public string XmlValue
        {
            get
            {
                this.OnAccess();
                if (!this.m_Lazy_XmlValue && !this.LazyLoaded())
                {
                    this.LoadLazyProperties(true);
                }
                return this.m_XmlValue;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    this.m_XmlValue = value;
                    this.m_Lazy_XmlValue = true;
                    this.m_Changed_XmlValue = true;
                    this.SetChanged();
                }
            }
        }
        private bool m_Lazy_BinaryValue;
    }
#endif

// SsoCustomGroup: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
    /// <summary>
    /// Group record with eager columns only; SupportLazyLoading returns false, so LoadLazy does
    /// nothing. Manual groups, roles and property values are child collections created on first
    /// access.
    /// </summary>
    public class SsoCustomGroup : DataObjectBase
    {
        private ObjectId _id;
        internal new const string CLASSNAME = "SsoCustomGroup";
        internal const string MEMBER_ACCOUNTDISABLED = "AccountDisabled";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDENTIFIER = "Identifier";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_ORIGINAL = "Original";
        internal const string MEMBER_SSOTYPE = "SSOType";
        internal const string MEMBER_VALIDITY = "Validity";
        private bool m_AccountDisabled;
        private string m_Description;
        private System.Guid m_ID;
        private string m_Identifier;
        private string m_Name;
        private string m_Original;
        private System.Guid m_SSOType;
        private SsoCustomGroupManualGroups m_SsoCustomGroupManualGroups;
        private SsoCustomGroupPropertyValues m_SsoCustomGroupPropertyValues;
        private SsoCustomGroupRoles m_SsoCustomGroupRoles;
        private string m_Validity;
        internal const string OBJECT_TYPE = "SsoCustomGroup";
        internal const bool OBJECTGROUP_SSO = true;

        /// <summary>
        /// Name and Identifier start as empty strings, not null. RefreshMember casts these columns
        /// directly, without a DBNull check.
        /// </summary>
        protected internal SsoCustomGroup(DataCollectionBase<SsoCustomGroup> Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
            this.m_Name = "";
            this.m_Identifier = "";
        }

        internal override StringCollection DataMembers()
        {
            return new StringCollection { "ID", "SSOType", "Name", "Description", "Original", "Identifier", "AccountDisabled", "Validity" };
        }

        /// <summary>
        /// Dropping the child collections here makes the next access create and load them again.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            this.m_SSOType = System.Guid.Empty;
            this.m_Name = "";
            this.m_Description = null;
            this.m_Original = null;
            this.m_Identifier = "";
            this.m_AccountDisabled = false;
            this.m_Validity = null;
            this.m_SsoCustomGroupManualGroups = null;
            this.m_SsoCustomGroupRoles = null;
            this.m_SsoCustomGroupPropertyValues = null;
        }

        public static string ObjectName()
        {
            return "SsoCustomGroup";
        }

        public override System.Guid Identification()
        {
            return this.m_ID;
        }

        internal override void Identification(System.Guid ID)
        {
            this.m_ID = ID;
        }

        public override string IdentificationName()
        {
            this.OnAccess();
            return this.m_Name;
        }

        internal override string IdentificationColumn()
        {
            return "ID";
        }

        internal override bool IsSsoMember()
        {
            return true;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        public override string ObjectType()
        {
            return "SsoCustomGroup";
        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        public ZalneZa.Common.ObjectId Oid
        {
            get
            {
                return this._id ?? (this._id = new ZalneZa.Common.ObjectId(this.ID));
            }
        }

        public static string Property_AccountDisabled
        {
            get
            {
                return "AccountDisabled";
            }
        }

        public static string Property_Description
        {
            get
            {
                return "Description";
            }
        }

        public static string Property_ID
        {
            get
            {
                return "ID";
            }
        }

        public static string Property_Identifier
        {
            get
            {
                return "Identifier";
            }
        }

        public static string Property_Name
        {
            get
            {
                return "Name";
            }
        }

        public static string Property_Original
        {
            get
            {
                return "Original";
            }
        }

        public static string Property_SSOType
        {
            get
            {
                return "SSOType";
            }
        }

        public static string Property_Validity
        {
            get
            {
                return "Validity";
            }
        }

        /// <summary>
        /// The group itself has no lazy columns. Only the children that are already loaded are
        /// asked to unload, and only when `recursive` is true.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            if (recursive)
            {
                if (this.m_SsoCustomGroupManualGroups != null)
                {
                    this.m_SsoCustomGroupManualGroups.UnloadLazyProperties(true);
                }
                if (this.m_SsoCustomGroupRoles != null)
                {
                    this.m_SsoCustomGroupRoles.UnloadLazyProperties(true);
                }
                if (this.m_SsoCustomGroupPropertyValues != null)
                {
                    this.m_SsoCustomGroupPropertyValues.UnloadLazyProperties(true);
                }
            }
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Only collections that were already created are refreshed. A group with an empty ID has
        /// no children to query.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (!(this.ID == System.Guid.Empty))
            {
                if (this.m_SsoCustomGroupManualGroups != null)
                {
                    this.m_SsoCustomGroupManualGroups.ForceRefresh();
                }
                if (this.m_SsoCustomGroupRoles != null)
                {
                    this.m_SsoCustomGroupRoles.ForceRefresh();
                }
                if (this.m_SsoCustomGroupPropertyValues != null)
                {
                    this.m_SsoCustomGroupPropertyValues.ForceRefresh();
                }
            }
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
        }

        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr["ID"].ToString());
            this.m_SSOType = DWConvertion.ToGuid(dr["SSOType"].ToString());
            // Name and Identifier are cast without a DBNull check, so a null column in the row
            // throws InvalidCastException.
            this.m_Name = (string)dr["Name"];
            if (!(dr["Description"] is DBNull))
            {
                this.m_Description = (string)dr["Description"];
            }
            else
            {
                this.m_Description = null;
            }
            if (!(dr["Original"] is DBNull))
            {
                this.m_Original = (string)dr["Original"];
            }
            else
            {
                this.m_Original = null;
            }
            this.m_Identifier = (string)dr["Identifier"];
            this.m_AccountDisabled = DWConvertion.ToBoolean(dr["AccountDisabled"]);
            if (!(dr["Validity"] is DBNull))
            {
                this.m_Validity = (string)dr["Validity"];
            }
            else
            {
                this.m_Validity = null;
            }
        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf("ID")] = this.m_ID;
            arr[dt.Columns.IndexOf("SSOType")] = this.m_SSOType;
            arr[dt.Columns.IndexOf("Name")] = this.m_Name;
            arr[dt.Columns.IndexOf("Description")] = this.m_Description;
            arr[dt.Columns.IndexOf("Original")] = this.m_Original;
            arr[dt.Columns.IndexOf("Identifier")] = this.m_Identifier;
            arr[dt.Columns.IndexOf("AccountDisabled")] = this.m_AccountDisabled;
            arr[dt.Columns.IndexOf("Validity")] = this.m_Validity;
        }

        protected override void UpdateMemberFinished()
        {
        }

        /// <summary>
        /// The group row is saved before its children. Property values and roles are always saved,
        /// but manual groups only when `recursive` is true. The first failure stops the whole save
        /// and returns false.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (this.IsValid)
            {
                if ((this.IsCheckedout || this.IsNew) && !this.Update(throwException))
                {
                    return false;
                }
                if ((this.m_SsoCustomGroupPropertyValues != null) && !this.m_SsoCustomGroupPropertyValues.UpdateChilds(recursive, throwException))
                {
                    return false;
                }
                if (recursive && ((this.m_SsoCustomGroupManualGroups != null) && !this.m_SsoCustomGroupManualGroups.UpdateChilds(recursive, throwException)))
                {
                    return false;
                }
                if ((this.m_SsoCustomGroupRoles != null) && !this.m_SsoCustomGroupRoles.UpdateChilds(recursive, throwException))
                {
                    return false;
                }
            }
            return true;
        }

        public System.Guid ID
        {
            get
            {
                return this.m_ID;
            }
        }

        public SsoCustomGroupHistories History
        {
            get
            {
                return this.Root().Factory.CreateSsoCustomGroupHistories(this.Root(), this);
            }
        }

        public System.Guid SSOType
        {
            get
            {
                this.OnAccess();
                return this.m_SSOType;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    this.m_SSOType = value;
                    this.SetChanged();
                }
            }
        }

        public string Description
        {
            get
            {
                this.OnAccess();
                return this.m_Description;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    this.m_Description = value;
                    this.SetChanged();
                }
            }
        }

        public string Original
        {
            get
            {
                this.OnAccess();
                return this.m_Original;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    this.m_Original = value;
                    this.SetChanged();
                }
            }
        }

        public bool AccountDisabled
        {
            get
            {
                this.OnAccess();
                return this.m_AccountDisabled;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    this.m_AccountDisabled = value;
                    this.SetChanged();
                }
            }
        }

        public string Validity
        {
            get
            {
                this.OnAccess();
                return this.m_Validity;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    this.m_Validity = value;
                    this.SetChanged();
                }
            }
        }

        public string Identifier
        {
            get
            {
                this.OnAccess();
                return this.m_Identifier;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    this.m_Identifier = value;
                    this.SetChanged();
                }
            }
        }

        public string Name
        {
            get
            {
                this.OnAccess();
                return this.m_Name;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    this.m_Name = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>
        /// The collection is created only once the group has a non-empty ID. Until then this
        /// returns null. Init is told whether to load from the database: a new group has no stored
        /// rows, so nothing is loaded for it.
        /// </summary>
        public SsoCustomGroupManualGroups SsoCustomGroupManualGroups
        {
            get
            {
                if ((this.m_SsoCustomGroupManualGroups == null) && (this.Identification() != System.Guid.Empty))
                {
                    this.m_SsoCustomGroupManualGroups = this.Root().Factory.CreateSsoCustomGroupManualGroups(this, this.IsReadOnly);
                    this.m_SsoCustomGroupManualGroups.Init(DataObjectBase.WC_PREFIX + "IDCustomGroup='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }
                return this.m_SsoCustomGroupManualGroups;
            }
        }

        public SsoCustomGroupPropertyValues SsoCustomGroupPropertyValues
        {
            get
            {
                if ((this.m_SsoCustomGroupPropertyValues == null) && (this.Identification() != System.Guid.Empty))
                {
                    this.m_SsoCustomGroupPropertyValues = this.Root().Factory.CreateSsoCustomGroupPropertyValues(this, this.IsReadOnly);
                    // Property values and roles are linked by IDCombAuthObj, while manual groups
                    // use IDCustomGroup.
                    this.m_SsoCustomGroupPropertyValues.Init(DataObjectBase.WC_PREFIX + "IDCombAuthObj='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }
                return this.m_SsoCustomGroupPropertyValues;
            }
        }

        public SsoCustomGroupRoles SsoCustomGroupRoles
        {
            get
            {
                if ((this.m_SsoCustomGroupRoles == null) && (this.Identification() != System.Guid.Empty))
                {
                    this.m_SsoCustomGroupRoles = this.Root().Factory.CreateSsoCustomGroupRoles(this, this.IsReadOnly);
                    this.m_SsoCustomGroupRoles.Init(DataObjectBase.WC_PREFIX + "IDCombAuthObj='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }
                return this.m_SsoCustomGroupRoles;
            }
        }

        /// <summary>
        /// Each read builds a new ValidityDate from the Validity string. Changing the returned
        /// object does nothing until it is assigned back. Assigning it serializes the value through
        /// the Validity setter, so the CanChange rules apply.
        /// </summary>
        public ValidityDate ValidityDate
        {
            get
            {
                ValidityDate date = new ValidityDate();
                date.Deserialize(this.Validity);
                return date;
            }
            set
            {
                ValidityDate date = value;
                this.Validity = date.Serialize();
            }
        }

        /// <summary>
        /// If the provider is not registered for this SSOType, an empty string is returned instead
        /// of throwing.
        /// </summary>
        public string GetProviderName()
        {
            ISsoProviderInformation provider = this.Root().SsoManagement.Providers[this.SSOType];
            if (provider == null)
            {
                return string.Empty;
            }
            return provider.Name;
        }
    }
#endif

    public class ReportingRegisterredRolePermissions : DataCollectionBase<ReportingRegisterredRolePermission>
    {
        protected internal ReportingRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// A permission is refreshed from the row only when the factory returned one that is
        /// neither valid nor checked out. Errors while reading StampStatus or initializing are
        /// swallowed, so the permission is returned even when its status was not set.
        /// </summary>
        protected internal override ReportingRegisterredRolePermission CreateMember(DataRow dr)
        {
            System.Guid idElement = new System.Guid(dr[IdentificationColumn()].ToString());
            ReportingRegisterredRolePermission permission = this.Root().Factory.CreateReportingRegisterredRolePermission(idElement, this, this.IsReadOnly);
            // If the factory returned null, the try block throws, the exception is caught, and the
            // method returns null.
            if ((permission != null) && (!permission.IsValid && !permission.IsCheckedout))
            {
                permission.Refresh(dr);
            }
            try
            {
                EObjectStatus eVal = (EObjectStatus) Convert.ToInt32(dr["StampStatus"]);
                permission.InitStatus(eVal, false);
                permission.PostInitialize();
                return permission;
            }
            catch (Exception)
            {
            }
            return permission;
        }

        public ReportingRegisterredRolePermission Add()
        {
            return this.Add(System.Guid.NewGuid());
        }

        /// <summary>
        /// Only a writable collection can add. The new item is marked Inserted. When the parent is
        /// a ReportingRolePermission, it is linked to that parent. Returns null if the factory
        /// creates nothing.
        /// </summary>
        public ReportingRegisterredRolePermission Add(System.Guid id)
        {
            this.OnAccess();
            ReportingRegisterredRolePermission permission = null;
            if (!this.IsReadOnly)
            {
                ReportingRegisterredRolePermission permission2 = this.Root().Factory.CreateReportingRegisterredRolePermission(id, this, this.IsReadOnly);
                if (permission2 != null)
                {
                    permission2.InitStatus(EObjectStatus.Inserted, true);
                    if (this.ParentObject is ReportingRolePermission)
                    {
                        permission2.ReportingRolePermission = (ReportingRolePermission) this.ParentObject;
                    }
                    permission2.PostInitialize();
                    this.AddMemberToCollection(permission2);
                    permission = permission2;
                }
                return permission;
            }
            throw new CollectionIsReadOnlyException(this.ObjectType());
        }

        /// <summary>
        /// Builds a read-only trash collection with the same where clause. Entries already in
        /// TrashCan are used first. The database is queried only when TrashCan holds none, and any
        /// rows found are cached back into TrashCan. Load errors are logged and not rethrown.
        /// Returns null instead of an empty collection.
        /// </summary>
        public ReportingRegisterredRolePermissions RummageTrashcan()
        {
            base.CheckTimeStamp();
            this.OnAccess();
            ReportingRegisterredRolePermissions permissions = new ReportingRegisterredRolePermissions(null, true);
            permissions.IsTrash = true;
            permissions.Root(this.Root());
            permissions.WhereClause = this.WhereClause;
            foreach (KeyValuePair<System.Guid, ReportingRegisterredRolePermission> entry in base.TrashCan)
            {
                // Null entries in TrashCan are skipped. Otherwise Identification() would throw a
                // NullReferenceException.
                if (entry.Value != null)
                {
                    permissions.InnerDictionary.Add(entry.Value.Identification(), entry.Value);
                }
            }
            if (permissions.Count == 0)
            {
                try
                {
                    permissions.Refresh(true);
                    foreach (ReportingRegisterredRolePermission permission2 in permissions)
                    {
                        base.TrashCan[permission2.Identification()] = permission2;
                    }
                }
                catch (Exception exception)
                {
                    ApplicationContext.Log.Error(base.GetType(), exception, null);
                }
            }
            // Null here means there was nothing to restore, either in memory or in the database.
            if (permissions.Count == 0)
            {
                return null;
            }
            return permissions;
        }

        internal override bool CheckoutEnabled()
        {
            return true;
        }

        internal override string IdentificationColumn()
        {
            return "ID";
        }

        internal override bool IsSsoMember()
        {
            return false;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        public override string ObjectType()
        {
            return "RegisterredModelRolePermission";
        }
    }
}
