/*
 * Defines three persisted data objects built on DataObjectBase and two history collections.
 * SsoManualGroupPropertyValue and SsoCustomGroupPropertyValue share one layout. RefreshMember
 * reads their ID columns straight from a DataRow, while their string, XML and binary value columns
 * are filled later by LoadLazy and tracked by per-field loaded and changed flags. Before a save,
 * UpdateMember loads any value columns not yet held, then copies every field into the row array by
 * column position. UpdateMemberFinished then clears the changed flags, so
 * FreeUnchangedLazyProperties can drop those values again. ReportingType is not lazy, and
 * GetEnumID maps an EReportingType value to a Guid taken from an attribute on its enum field.
 */
using System;
using System.Security.Cryptography;
using System.Security.Principal;

namespace AlnoLix.Tree
{
    /// <summary>
    /// A stored property value owned by an SsoManualGroup. Its identity and link columns are read
    /// with the row, while its three value columns are fetched only when first needed or when a
    /// save requires them.
    /// </summary>
    public class SsoManualGroupPropertyValue : DataObjectBase
    {
        #region Constants

        internal const string CLASSNAME = "SsoManualGroupPropertyValue";
        /// <summary>
        /// The same object type string is used by SsoCustomGroupPropertyValue, so ObjectType() and
        /// ObjectName() alone cannot tell the two classes apart; CLASSNAME can.
        /// </summary>
        internal const string OBJECT_TYPE = "SsoPropertyValue";
        /// <summary>
        /// Returned as is by IsSsoMember.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = true;

        /// <summary>
        /// These column names serve both as DataRow indexers in RefreshMember and LoadLazy and as
        /// DataTable column lookups in UpdateMember, so each must match the table exactly.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDSSOPROPERTYDEFINITION = "IDSsoPropertyDefinition";
        internal const string MEMBER_IDCOMBAUTHOBJ = "IDCombAuthObj";
        internal const string MEMBER_STRINGVALUE = "StringValue";
        internal const string MEMBER_XMLVALUE = "XmlValue";
        internal const string MEMBER_BINARYVALUE = "BinaryValue";
        #endregion

        #region Variables

        /// <summary>
        /// Holds the ObjectId built by Oid on first use. It is built from m_ID at that moment, and
        /// Identification(Guid) does not clear it.
        /// </summary>
        private ZalneZa.Common.ObjectId _id;
        #region Class Member

        /// <summary>
        /// Primary key, set either from the row in RefreshMember or through Identification(Guid).
        /// </summary>
        private Guid m_ID;
        /// <summary>
        /// Guid.Empty means no definition is linked; the SsoPropertyDefinition getter throws in
        /// that case.
        /// </summary>
        private Guid m_IDSsoPropertyDefinition;
        /// <summary>
        /// Key of the owning group; Guid.Empty makes CombAuthObj return null.
        /// </summary>
        private Guid m_IDCombAuthObj;
        /// <summary>
        /// Each value field has two flags. The _Lazy_ flag is true while the field holds a loaded
        /// or assigned value, and the _Changed_ flag is true only after a setter call that has not
        /// yet been saved or reloaded.
        /// </summary>
        private string m_StringValue;
        private bool m_Lazy_StringValue;
        private bool m_Changed_StringValue;
        /// <summary>
        /// Same flag scheme as the string value, applied to the XML column.
        /// </summary>
        private string m_XmlValue;
        private bool m_Lazy_XmlValue;
        private bool m_Changed_XmlValue;
        /// <summary>
        /// Same flag scheme, applied to the binary column.
        /// </summary>
        private byte[] m_BinaryValue;
        private bool m_Lazy_BinaryValue;
        private bool m_Changed_BinaryValue;

        #endregion

        #endregion

        #region Properties

        /// <summary>
        /// The static Property_ accessors let callers name columns without using the internal
        /// constants; each one returns its MEMBER_ constant unchanged.
        /// </summary>
        public static string Property_ID
        {
            get
            {
                return SsoManualGroupPropertyValue.MEMBER_ID;
            }
        }

        public static string Property_IDSsoPropertyDefinition
        {
            get
            {
                return SsoManualGroupPropertyValue.MEMBER_IDSSOPROPERTYDEFINITION;
            }
        }

        public static string Property_IDCombAuthObj
        {
            get
            {
                return SsoManualGroupPropertyValue.MEMBER_IDCOMBAUTHOBJ;
            }
        }

        public static string Property_StringValue
        {
            get
            {
                return SsoManualGroupPropertyValue.MEMBER_STRINGVALUE;
            }
        }

        public static string Property_XmlValue
        {
            get
            {
                return SsoManualGroupPropertyValue.MEMBER_XMLVALUE;
            }
        }

        public static string Property_BinaryValue
        {
            get
            {
                return SsoManualGroupPropertyValue.MEMBER_BINARYVALUE;
            }
        }

        #endregion

        #region Overrideable functions

        /// <summary>
        /// Includes the three lazily loaded columns as well as the three always-read ID columns.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            return new System.Collections.Specialized.StringCollection { SsoManualGroupPropertyValue.MEMBER_ID, SsoManualGroupPropertyValue.MEMBER_IDSSOPROPERTYDEFINITION, SsoManualGroupPropertyValue.MEMBER_IDCOMBAUTHOBJ, SsoManualGroupPropertyValue.MEMBER_STRINGVALUE, SsoManualGroupPropertyValue.MEMBER_XMLVALUE, SsoManualGroupPropertyValue.MEMBER_BINARYVALUE };
        }

        /// <summary>
        /// Both the owning collection and the read-only flag go straight to the base constructor;
        /// no field is set here.
        /// </summary>
        protected internal SsoManualGroupPropertyValue(DataCollectionBase<SsoManualGroupPropertyValue> Parent, bool ReadOnly) : base(Parent, ReadOnly) { }//ssoIn

        public override Guid Identification()
        {
            return m_ID;
        }

        /// <summary>
        /// Only replaces the key field; the cached Oid is left as it was.
        /// </summary>
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        /// <summary>
        /// Names the key column so that base code can find this object's row by m_ID.
        /// </summary>
        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }

        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        /// <summary>
        /// Returns true; the IDCombAuthObj setter may move this object into another group's
        /// collection.
        /// </summary>
        internal override bool MultipleParentType()
        {
            return true;
        }

        /// <summary>
        /// Returns an empty string because the class has no name field to show.
        /// </summary>
        public override string IdentificationName()
        {
            return "";
        }

        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        public new static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// Empty because this class keeps no child collections to reload.
        /// </summary>
        protected override void RefreshCollections()
        {
        }

        /// <summary>
        /// With no name field, there is nothing to make unique, so this always reports false.
        /// </summary>
        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Runs the base reset first, then empties the link and value fields. m_ID and the lazy and
        /// changed flags are not reset here.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();

            m_IDSsoPropertyDefinition = System.Guid.Empty;
            m_IDCombAuthObj = System.Guid.Empty;
            m_StringValue = null;
            m_XmlValue = null;
            m_BinaryValue = null;
        }

        /// <summary>
        /// Returning true makes the base class treat the three value columns as deferred, served
        /// through LoadLazy.
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            return true;
        }

        /// <summary>
        /// Reads only the three Guid columns, each converted through its string form. The value
        /// columns are left for LoadLazy, so a refresh does not touch an assigned value.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            m_ID = DWCore.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDSsoPropertyDefinition = DWCore.Tools.DWConvertion.ToGuid(dr[MEMBER_IDSSOPROPERTYDEFINITION].ToString());
            m_IDCombAuthObj = DWCore.Tools.DWConvertion.ToGuid(dr[MEMBER_IDCOMBAUTHOBJ].ToString());
        }

        /// <summary>
        /// Every column is written on each save. If the object is not yet lazy-loaded, the values
        /// are loaded first, so a field that was never fetched would not go to the database as null
        /// and overwrite the stored value.
        /// </summary>
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            //load the members as they MUST be stored/updated in the DB
            if (!LazyLoaded()) LoadLazyProperties();

            // Positions come from dt.Columns.IndexOf. A column missing from the table gives -1,
            // and the array assignment then throws.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID; //note: m_ID will always get the value
            arr[dt.Columns.IndexOf(MEMBER_IDSSOPROPERTYDEFINITION)] = m_IDSsoPropertyDefinition;
            arr[dt.Columns.IndexOf(MEMBER_IDCOMBAUTHOBJ)] = m_IDCombAuthObj;
            arr[dt.Columns.IndexOf(MEMBER_STRINGVALUE)] = m_StringValue;
            arr[dt.Columns.IndexOf(MEMBER_XMLVALUE)] = m_XmlValue;
            arr[dt.Columns.IndexOf(MEMBER_BINARYVALUE)] = m_BinaryValue;
        }

        /// <summary>
        /// Called after a successful write. Clearing only the changed flags keeps the values in
        /// memory, but it lets FreeUnchangedLazyProperties release them afterwards.
        /// </summary>
        protected override void UpdateMemberFinished()
        {
            //reset the changed/update info
            m_Changed_StringValue = false;
            // The same reset applies to the XML value.
            m_Changed_XmlValue = false;
            // The same reset applies to the binary value.
            m_Changed_BinaryValue = false;
        }

        /// <summary>
        /// Each block runs when its field is not yet held, or when refresh is true. It reads the
        /// column, maps DBNull to null, and marks the field loaded and unchanged. For example,
        /// after StringValue = "a", LoadLazy(dr, false) keeps "a", but LoadLazy(dr, true) replaces
        /// it with the row's value and clears its changed flag.
        /// </summary>
        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            // IsValid is checked again before each block, so an object that is not valid reads
            // none of the value columns.
            if (IsValid)
            {
                //load data and reset changed/update flag
                if (!m_Lazy_StringValue || (m_Lazy_StringValue && refresh != false))
                {
                    // DBNull is the row's marker for a database null; it is stored as a plain null
                    // reference.
                    if (!(dr[MEMBER_STRINGVALUE] is System.DBNull))//not null
                    {
                        // The cast needs the column to hold a string; any other type throws
                        // InvalidCastException.
                        m_StringValue = (string)dr[MEMBER_STRINGVALUE];
                    }
                    else //null
                    {
                        m_StringValue = null;
                    }
                    m_Lazy_StringValue = true;
                    m_Changed_StringValue = false;
                }
            }
            // The XML block follows the same rule as the string block, with its own flags.
            if (IsValid)
            {
                //load data and reset changed/update flag
                if (!m_Lazy_XmlValue || (m_Lazy_XmlValue && refresh != false))
                {
                    if (!(dr[MEMBER_XMLVALUE] is System.DBNull))//not null
                    {
                        // XML is kept as raw text; it is not parsed here.
                        m_XmlValue = (string)dr[MEMBER_XMLVALUE];
                    }
                    else //null
                    {
                        m_XmlValue = null;
                    }
                    m_Lazy_XmlValue = true;
                    m_Changed_XmlValue = false;
                }
            }
            // The binary block follows the same rule as the string block, with its own flags.
            if (IsValid)
            {
                //load data and reset changed/update flag
                if (!m_Lazy_BinaryValue || (m_Lazy_BinaryValue && refresh != false))
                {
                    if (!(dr[MEMBER_BINARYVALUE] is System.DBNull))//not null
                    {
                        // The cast keeps the row's own array reference; no copy is made here.
                        m_BinaryValue = (byte[])dr[MEMBER_BINARYVALUE];
                    }
                    else //null
                    {
                        m_BinaryValue = null;
                    }
                    m_Lazy_BinaryValue = true;
                    m_Changed_BinaryValue = false;
                }
            }
        }

        /// <summary>
        /// Releases each value that is loaded but not modified by resetting its loaded flag and
        /// nulling it, so the next getter call reloads it. Values set through a setter and not yet
        /// saved stay in memory.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            //free unchanged properties when not restored for locking
            if (m_Lazy_StringValue && !m_Changed_StringValue)
            {
                m_Lazy_StringValue = false;
                m_StringValue = null;
            }
            if (m_Lazy_XmlValue && !m_Changed_XmlValue)
            {
                m_Lazy_XmlValue = false;
                m_XmlValue = null;
            }
            if (m_Lazy_BinaryValue && !m_Changed_BinaryValue)
            {
                m_Lazy_BinaryValue = false;
                m_BinaryValue = null;
            }
        }

        /// <summary>
        /// Saves only a valid object that is checked out or new. The result is false only when
        /// Update fails; an object that needs no save still yields true.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                //new, non-deleted and non-releasable
                if (IsCheckedout || IsNew)
                {
                    //update object itself
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Unlike the other getters, this one returns the key without calling OnAccess first.
        /// </summary>
        public System.Guid ID
        {
            get
            {
                return m_ID;
            }
        }

        /// <summary>
        /// Built once from m_ID and cached in _id on the first call.
        /// </summary>
        public ZalneZa.Common.ObjectId Oid { get { return this._id ?? (this._id = new ZalneZa.Common.ObjectId(this.m_ID)); } }

        /// <summary>
        /// The factory builds a new history collection on every call; the result is not kept on
        /// this object.
        /// </summary>
        public AlnoLix.Tree.SsoManualGroupPropertyValueHistories History
        {
            get
            {
                //return collection of this object
                AlnoLix.Tree.SsoManualGroupPropertyValueHistories histories = this.Root().Factory.CreateSsoManualGroupPropertyValueHistories(this.Root(), this);//ssoBack
                return histories;
            }
        }

        /// <summary>
        /// The internal setter writes the field directly, without CanChange or SetChanged, so this
        /// change alone does not mark the object as modified.
        /// </summary>
        public System.Guid SsoPropertyDefinitionID
        {
            get
            {
                return m_IDSsoPropertyDefinition;
            }
            internal set
            {
                m_IDSsoPropertyDefinition = value;
            }
        }

        /// <summary>
        /// Looks in the root's cache first. On a miss it builds a collection filtered to this key
        /// and indexes it by Guid. An empty key throws EmptyMemberPropertyException instead of
        /// returning null.
        /// </summary>
        public SsoPropertyDefinition SsoPropertyDefinition
        {
            get
            {
                OnAccess();

                if (m_IDSsoPropertyDefinition != System.Guid.Empty)
                {
                    AlnoLix.Tree.ITreeBase val = this.Root().Cache.GetObject(m_IDSsoPropertyDefinition);

                    if (val is AlnoLix.Tree.SsoPropertyDefinition) //from cache
                    {
                        return (AlnoLix.Tree.SsoPropertyDefinition)val;
                    }
                    else
                    {
                        //retrieve
                        AlnoLix.Tree.SsoPropertyDefinitions col = this.Root().Factory.CreateSsoPropertyDefinitions(null, this.IsReadOnly);
                        // Guid.ToString gives the 36-character hyphenated form, and ToUpper
                        // capitalises its hex letters before the form is placed inside the quoted
                        // filter.
                        col.Init(WC_PREFIX + "ID='" + m_IDSsoPropertyDefinition.ToString().ToUpper() + "'");
                        return col[m_IDSsoPropertyDefinition];
                    }
                }
                else throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "SsoPropertyDefinition");
            }
            // Nothing happens when CanChange returns false. Otherwise a null value or a definition
            // from another root throws, and the field is marked changed only after both checks
            // pass.
            set
            {
                if (this.Root().AllowSetterToRefreshMember) OnAccess();

                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDSsoPropertyDefinition = value.Identification();
                        }
                        else
                        {
                            // Both roots' CosID values go into the exception so that the mismatch
                            // can be traced.
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new AlnoLix.Tools.DWCoreEmptyArgumentException("SsoPropertyDefinition");
                    }
                    this.SetChanged();//this only handles member changes, that means ONLY save is necessary
                }
            }
        }

        /// <summary>
        /// The getter goes through OnAccess; the setter may also move the object to a different
        /// parent collection.
        /// </summary>
        public System.Guid IDCombAuthObj
        {
            get
            {
                OnAccess();
                return m_IDCombAuthObj;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) OnAccess();

                if (CanChange(true))
                {
                    // The field is assigned before CombAuthObj is read, because that getter
                    // resolves the group from this field.
                    m_IDCombAuthObj = value;
                    //grouping CHANGES implicitly, so it must be considered when moving
                    if (CombAuthObj != null)
                    {
                        // The Parent is reassigned only when the group exists and its value
                        // collection is a different one. Setting Guid.Empty leaves Parent as it
                        // was, because CombAuthObj is then null.
                        if (!this.Parent.Equals(CombAuthObj.SsoManualGroupPropertyValues))
                        {
                            ZalneZa.Common.Application.ApplicationContext.Log.Debug(this.GetType(), 101, "SsoManualGroupPropertyValue {0} is changing Parent to {1}", new object[] { this.Identification(), CombAuthObj.Identification() });
                            this.Parent = CombAuthObj.SsoManualGroupPropertyValues;
                        }
                    }
                    this.SetChanged();//this only handles member changes, that means ONLY save is necessary
                }
            }
        }

        /// <summary>
        /// Unlike the other getters, this one does not call OnAccess. An empty key returns null;
        /// otherwise the group comes from the cache or from a filtered query.
        /// </summary>
        public SsoManualGroup CombAuthObj
        {
            get
            {
                if (m_IDCombAuthObj != System.Guid.Empty)
                {
                    AlnoLix.Tree.ITreeBase val = this.Root().Cache.GetObject(m_IDCombAuthObj);

                    if (val is AlnoLix.Tree.SsoManualGroup) //from cache
                    {
                        return (AlnoLix.Tree.SsoManualGroup)val;
                    }
                    else
                    {
                        //retrieve
                        AlnoLix.Tree.SsoManualGroups col = this.Root().Factory.CreateSsoManualGroups(null, this.IsReadOnly);
                        // The filter is built the same way as in SsoPropertyDefinition, but on the
                        // group key.
                        col.Init(WC_PREFIX + "ID='" + m_IDCombAuthObj.ToString().ToUpper() + "'");
                        return col[m_IDCombAuthObj];
                    }
                }
                else return null;
            }
        }

        /// <summary>
        /// Loads only when this field is not held and the object as a whole is not lazy-loaded. The
        /// setter marks the value both held and changed, so a later LoadLazy without refresh keeps
        /// it.
        /// </summary>
        public string StringValue
        {
            get
            {
                OnAccess();
                // Because both conditions must hold, an object reported as lazy-loaded returns the
                // field as it is, even if it is null.
                if (!m_Lazy_StringValue && !LazyLoaded()) LoadLazyProperties();

                return m_StringValue;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) OnAccess();

                if (CanChange(true))
                {
                    // Null is accepted and is later saved as the column value.
                    m_StringValue = value;
                    m_Lazy_StringValue = true;
                    m_Changed_StringValue = true;

                    this.SetChanged();//this only handles member changes, that means ONLY save is necessary
                }
            }
        }

        /// <summary>
        /// Follows the same load and change rules as StringValue, applied to the XML fields.
        /// </summary>
        public string XmlValue
        {
            get
            {
                OnAccess();
                if (!m_Lazy_XmlValue && !LazyLoaded()) LoadLazyProperties();

                return m_XmlValue;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) OnAccess();

                if (CanChange(true))
                {
                    m_XmlValue = value;
                    m_Lazy_XmlValue = true;
                    m_Changed_XmlValue = true;

                    this.SetChanged();//this only handles member changes, that means ONLY save is necessary
                }
            }
        }

        /// <summary>
        /// Returns the held array itself. Editing its bytes in place does not set
        /// m_Changed_BinaryValue; only assignment through the setter does.
        /// </summary>
        public byte[] BinaryValue
        {
            get
            {
                OnAccess();
                if (!m_Lazy_BinaryValue && !LazyLoaded()) LoadLazyProperties();

                return m_BinaryValue;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) OnAccess();

                if (CanChange(true))
                {
                    m_BinaryValue = value;
                    m_Lazy_BinaryValue = true;
                    m_Changed_BinaryValue = true;

                    this.SetChanged();//this only handles member changes, that means ONLY save is necessary
                }
            }
        }
    }

    /// <summary>
    /// History collection whose CreateHistory asks the root factory for an entry bound to this
    /// collection's Root and Parent, then casts the result to the element type.
    /// </summary>
    public class SsoCustomUserPropertyValueHistories : HistoryCollectionBase<SsoCustomUserPropertyValueHistory>
    {
        protected override SsoCustomUserPropertyValueHistory CreateHistory()//ssoBack
        {
            //create new Members Object
            return (SsoCustomUserPropertyValueHistory)this.Root.Factory.CreateSsoCustomUserPropertyValueHistory(this.Root, this.Parent);
        }
    }

    /// <summary>
    /// Same layout and load rules as SsoManualGroupPropertyValue, except that the owner is an
    /// SsoCustomGroup and a changed owner moves the object into that group's
    /// SsoCustomGroupPropertyValues.
    /// </summary>
    public class SsoCustomGroupPropertyValue : DataObjectBase
    {
        #region Constants

        internal const string CLASSNAME = "SsoCustomGroupPropertyValue";
        /// <summary>
        /// This matches the manual-group class's object type, so the type string is shared.
        /// </summary>
        internal const string OBJECT_TYPE = "SsoPropertyValue";
        internal const bool OBJECTGROUP_SSO = true;

        /// <summary>
        /// These column names must match the ones used by the manual-group class wherever both read
        /// the same table.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDSSOPROPERTYDEFINITION = "IDSsoPropertyDefinition";
        internal const string MEMBER_IDCOMBAUTHOBJ = "IDCombAuthObj";
        internal const string MEMBER_STRINGVALUE = "StringValue";
        internal const string MEMBER_XMLVALUE = "XmlValue";
        internal const string MEMBER_BINARYVALUE = "BinaryValue";
        #endregion

        #region Variables

        /// <summary>
        /// Filled the first time Oid is read; later key changes leave it as it is.
        /// </summary>
        private ZalneZa.Common.ObjectId _id;
        #region Class Member

        /// <summary>
        /// Set by RefreshMember or Identification(Guid).
        /// </summary>
        private Guid m_ID;
        private Guid m_IDSsoPropertyDefinition;
        /// <summary>
        /// Guid.Empty means no owning group, so CombAuthObj returns null.
        /// </summary>
        private Guid m_IDCombAuthObj;
        /// <summary>
        /// A value counts as held while its loaded flag is set, and as pending save while its
        /// changed flag is set.
        /// </summary>
        private string m_StringValue;
        private bool m_Lazy_StringValue;
        private bool m_Changed_StringValue;
        private string m_XmlValue;
        private bool m_Lazy_XmlValue;
        private bool m_Changed_XmlValue;
        private byte[] m_BinaryValue;
        private bool m_Lazy_BinaryValue;
        private bool m_Changed_BinaryValue;

        #endregion

        #endregion

        #region Properties

        public static string Property_ID
        {
            get
            {
                return SsoCustomGroupPropertyValue.MEMBER_ID;
            }
        }

        public static string Property_IDSsoPropertyDefinition
        {
            get
            {
                return SsoCustomGroupPropertyValue.MEMBER_IDSSOPROPERTYDEFINITION;
            }
        }

        public static string Property_IDCombAuthObj
        {
            get
            {
                return SsoCustomGroupPropertyValue.MEMBER_IDCOMBAUTHOBJ;
            }
        }

        public static string Property_StringValue
        {
            get
            {
                return SsoCustomGroupPropertyValue.MEMBER_STRINGVALUE;
            }
        }

        public static string Property_XmlValue
        {
            get
            {
                return SsoCustomGroupPropertyValue.MEMBER_XMLVALUE;
            }
        }

        public static string Property_BinaryValue
        {
            get
            {
                return SsoCustomGroupPropertyValue.MEMBER_BINARYVALUE;
            }
        }

        #endregion

        #region Overrideable functions

        /// <summary>
        /// Lists all six mapped columns, the deferred ones included.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            return new System.Collections.Specialized.StringCollection { SsoCustomGroupPropertyValue.MEMBER_ID, SsoCustomGroupPropertyValue.MEMBER_IDSSOPROPERTYDEFINITION, SsoCustomGroupPropertyValue.MEMBER_IDCOMBAUTHOBJ, SsoCustomGroupPropertyValue.MEMBER_STRINGVALUE, SsoCustomGroupPropertyValue.MEMBER_XMLVALUE, SsoCustomGroupPropertyValue.MEMBER_BINARYVALUE };
        }

        /// <summary>
        /// Hands the owning collection and the read-only flag to the base class.
        /// </summary>
        protected internal SsoCustomGroupPropertyValue(DataCollectionBase<SsoCustomGroupPropertyValue> Parent, bool ReadOnly) : base(Parent, ReadOnly) { }//ssoIn

        public override Guid Identification()
        {
            return m_ID;
        }

        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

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
        /// There is no name column, so the result is always empty.
        /// </summary>
        public override string IdentificationName()
        {
            return "";
        }

        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        public new static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// No child collections exist, so there is nothing to refresh.
        /// </summary>
        protected override void RefreshCollections()
        {
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Keeps m_ID and all flags, resetting only the link and value fields after the base reset.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();

            m_IDSsoPropertyDefinition = System.Guid.Empty;
            m_IDCombAuthObj = System.Guid.Empty;
            m_StringValue = null;
            m_XmlValue = null;
            m_BinaryValue = null;
        }

        internal override bool SupportLazyLoading()
        {
            return true;
        }

        /// <summary>
        /// Only the key and the two link Guids come from the row here; value columns wait for
        /// LoadLazy.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            m_ID = DWCore.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDSsoPropertyDefinition = DWCore.Tools.DWConvertion.ToGuid(dr[MEMBER_IDSSOPROPERTYDEFINITION].ToString());
            m_IDCombAuthObj = DWCore.Tools.DWConvertion.ToGuid(dr[MEMBER_IDCOMBAUTHOBJ].ToString());
        }

        /// <summary>
        /// Forces the deferred load before copying fields, so unfetched values are not saved as
        /// null.
        /// </summary>
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            //load the members as they MUST be stored/updated in the DB
            if (!LazyLoaded()) LoadLazyProperties();

            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID; //note: m_ID will always get the value
            arr[dt.Columns.IndexOf(MEMBER_IDSSOPROPERTYDEFINITION)] = m_IDSsoPropertyDefinition;
            arr[dt.Columns.IndexOf(MEMBER_IDCOMBAUTHOBJ)] = m_IDCombAuthObj;
            arr[dt.Columns.IndexOf(MEMBER_STRINGVALUE)] = m_StringValue;
            arr[dt.Columns.IndexOf(MEMBER_XMLVALUE)] = m_XmlValue;
            arr[dt.Columns.IndexOf(MEMBER_BINARYVALUE)] = m_BinaryValue;
        }

        /// <summary>
        /// Clearing the changed flags after a save lets these values be freed later.
        /// </summary>
        protected override void UpdateMemberFinished()
        {
            //reset the changed/update info
            m_Changed_StringValue = false;
            m_Changed_XmlValue = false;
            m_Changed_BinaryValue = false;
        }

        /// <summary>
        /// For each column, it loads when the field is not held or when refresh is requested.
        /// DBNull becomes null, and the field ends up loaded and unchanged.
        /// </summary>
        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            if (IsValid)
            {
                //load data and reset changed/update flag
                if (!m_Lazy_StringValue || (m_Lazy_StringValue && refresh != false))
                {
                    // A database null in the string column is stored as a null string.
                    if (!(dr[MEMBER_STRINGVALUE] is System.DBNull))//not null
                    {
                        m_StringValue = (string)dr[MEMBER_STRINGVALUE];
                    }
                    else //null
                    {
                        m_StringValue = null;
                    }
                    m_Lazy_StringValue = true;
                    m_Changed_StringValue = false;
                }
            }
            if (IsValid)
            {
                //load data and reset changed/update flag
                if (!m_Lazy_XmlValue || (m_Lazy_XmlValue && refresh != false))
                {
                    if (!(dr[MEMBER_XMLVALUE] is System.DBNull))//not null
                    {
                        m_XmlValue = (string)dr[MEMBER_XMLVALUE];
                    }
                    else //null
                    {
                        m_XmlValue = null;
                    }
                    m_Lazy_XmlValue = true;
                    m_Changed_XmlValue = false;
                }
            }
            if (IsValid)
            {
                //load data and reset changed/update flag
                if (!m_Lazy_BinaryValue || (m_Lazy_BinaryValue && refresh != false))
                {
                    if (!(dr[MEMBER_BINARYVALUE] is System.DBNull))//not null
                    {
                        // Stores the row's byte array reference directly.
                        m_BinaryValue = (byte[])dr[MEMBER_BINARYVALUE];
                    }
                    else //null
                    {
                        m_BinaryValue = null;
                    }
                    m_Lazy_BinaryValue = true;
                    m_Changed_BinaryValue = false;
                }
            }
        }

        /// <summary>
        /// Only unmodified loaded values are dropped; a pending assignment survives until the
        /// object is saved.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            //free unchanged properties when not restored for locking
            if (m_Lazy_StringValue && !m_Changed_StringValue)
            {
                m_Lazy_StringValue = false;
                m_StringValue = null;
            }
            if (m_Lazy_XmlValue && !m_Changed_XmlValue)
            {
                m_Lazy_XmlValue = false;
                m_XmlValue = null;
            }
            if (m_Lazy_BinaryValue && !m_Changed_BinaryValue)
            {
                m_Lazy_BinaryValue = false;
                m_BinaryValue = null;
            }
        }

        /// <summary>
        /// Writes only when the object is valid and checked out or new; it returns false only if
        /// Update does.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                //new, non-deleted and non-releasable
                if (IsCheckedout || IsNew)
                {
                    //update object itself
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion

        public System.Guid ID
        {
            get
            {
                return m_ID;
            }
        }

        public ZalneZa.Common.ObjectId Oid { get { return this._id ?? (this._id = new ZalneZa.Common.ObjectId(this.m_ID)); } }

        /// <summary>
        /// A new history collection comes from the factory on each read.
        /// </summary>
        public AlnoLix.Tree.SsoCustomGroupPropertyValueHistories History
        {
            get
            {
                //return collection of this object
                AlnoLix.Tree.SsoCustomGroupPropertyValueHistories histories = this.Root().Factory.CreateSsoCustomGroupPropertyValueHistories(this.Root(), this);//ssoBack
                return histories;
            }
        }

        /// <summary>
        /// Writing through the internal setter bypasses CanChange and SetChanged.
        /// </summary>
        public System.Guid SsoPropertyDefinitionID
        {
            get
            {
                return m_IDSsoPropertyDefinition;
            }
            internal set
            {
                m_IDSsoPropertyDefinition = value;
            }
        }

        /// <summary>
        /// An empty key throws, a cached object is returned directly, and otherwise a collection
        /// filtered by the uppercase key is queried.
        /// </summary>
        public SsoPropertyDefinition SsoPropertyDefinition
        {
            get
            {
                OnAccess();

                if (m_IDSsoPropertyDefinition != System.Guid.Empty)
                {
                    AlnoLix.Tree.ITreeBase val = this.Root().Cache.GetObject(m_IDSsoPropertyDefinition);

                    if (val is AlnoLix.Tree.SsoPropertyDefinition) //from cache
                    {
                        return (AlnoLix.Tree.SsoPropertyDefinition)val;
                    }
                    else
                    {
                        //retrieve
                        AlnoLix.Tree.SsoPropertyDefinitions col = this.Root().Factory.CreateSsoPropertyDefinitions(null, this.IsReadOnly);
                        col.Init(WC_PREFIX + "ID='" + m_IDSsoPropertyDefinition.ToString().ToUpper() + "'");
                        return col[m_IDSsoPropertyDefinition];
                    }
                }
                else throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "SsoPropertyDefinition");
            }
            // Null values and values from another root throw; a successful assignment ends with
            // SetChanged.
            set
            {
                if (this.Root().AllowSetterToRefreshMember) OnAccess();

                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDSsoPropertyDefinition = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new AlnoLix.Tools.DWCoreEmptyArgumentException("SsoPropertyDefinition");
                    }
                    this.SetChanged();//this only handles member changes, that means ONLY save is necessary
                }
            }
        }

        /// <summary>
        /// The setter stores the key first, then may move this object into the new group's value
        /// collection.
        /// </summary>
        public System.Guid IDCombAuthObj
        {
            get
            {
                OnAccess();
                return m_IDCombAuthObj;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) OnAccess();

                if (CanChange(true))
                {
                    // Must come before CombAuthObj is read, because that getter looks up this
                    // field.
                    m_IDCombAuthObj = value;
                    //grouping CHANGES implicitly, so it must be considered when moving
                    if (CombAuthObj != null)
                    {
                        // When the group's SsoCustomGroupPropertyValues is already the Parent, no
                        // move or log entry happens.
                        if (!this.Parent.Equals(CombAuthObj.SsoCustomGroupPropertyValues))
                        {
                            ZalneZa.Common.Application.ApplicationContext.Log.Debug(this.GetType(), 101, "SsoCustomGroupPropertyValue {0} is changing Parent to {1}", new object[] { this.Identification(), CombAuthObj.Identification() });
                            this.Parent = CombAuthObj.SsoCustomGroupPropertyValues;
                        }
                    }
                    this.SetChanged();//this only handles member changes, that means ONLY save is necessary
                }
            }
        }

        /// <summary>
        /// Returns null for an empty key; otherwise it tries the cache and then a query filtered by
        /// ID.
        /// </summary>
        public SsoCustomGroup CombAuthObj
        {
            get
            {
                if (m_IDCombAuthObj != System.Guid.Empty)
                {
                    AlnoLix.Tree.ITreeBase val = this.Root().Cache.GetObject(m_IDCombAuthObj);

                    if (val is AlnoLix.Tree.SsoCustomGroup) //from cache
                    {
                        return (AlnoLix.Tree.SsoCustomGroup)val;
                    }
                    else
                    {
                        //retrieve
                        AlnoLix.Tree.SsoCustomGroups col = this.Root().Factory.CreateSsoCustomGroups(null, this.IsReadOnly);
                        col.Init(WC_PREFIX + "ID='" + m_IDCombAuthObj.ToString().ToUpper() + "'");
                        return col[m_IDCombAuthObj];
                    }
                }
                else return null;
            }
        }

        /// <summary>
        /// The getter fetches deferred data only when the field is not held and the object is not
        /// lazy-loaded.
        /// </summary>
        public string StringValue
        {
            get
            {
                OnAccess();
                if (!m_Lazy_StringValue && !LazyLoaded()) LoadLazyProperties();

                return m_StringValue;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) OnAccess();

                if (CanChange(true))
                {
                    m_StringValue = value;
                    m_Lazy_StringValue = true;
                    m_Changed_StringValue = true;

                    this.SetChanged();//this only handles member changes, that means ONLY save is necessary
                }
            }
        }

        /// <summary>
        /// Follows the same load and change scheme, applied to XML text.
        /// </summary>
        public string XmlValue
        {
            get
            {
                OnAccess();
                if (!m_Lazy_XmlValue && !LazyLoaded()) LoadLazyProperties();

                return m_XmlValue;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) OnAccess();

                if (CanChange(true))
                {
                    m_XmlValue = value;
                    m_Lazy_XmlValue = true;
                    m_Changed_XmlValue = true;

                    this.SetChanged();//this only handles member changes, that means ONLY save is necessary
                }
            }
        }

        /// <summary>
        /// The getter hands back the array reference; in-place edits are not tracked as changes.
        /// </summary>
        public byte[] BinaryValue
        {
            get
            {
                OnAccess();
                if (!m_Lazy_BinaryValue && !LazyLoaded()) LoadLazyProperties();

                return m_BinaryValue;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) OnAccess();

                if (CanChange(true))
                {
                    m_BinaryValue = value;
                    m_Lazy_BinaryValue = true;
                    m_Changed_BinaryValue = true;

                    this.SetChanged();//this only handles member changes, that means ONLY save is necessary
                }
            }
        }
    }

    /// <summary>
    /// Produces history entries through the root factory, bound to this collection's Root and
    /// Parent.
    /// </summary>
    public class ReportingUserPermissionHistories : HistoryCollectionBase<ReportingUserPermissionHistory>
    {
        protected override ReportingUserPermissionHistory CreateHistory()//ssoBack
        {
            //create new Members Object
            return (ReportingUserPermissionHistory)this.Root.Factory.CreateReportingUserPermissionHistory(this.Root, this.Parent);
        }
    }

    /// <summary>
    /// A named reporting type. All five columns are read in RefreshMember, so no field is deferred.
    /// </summary>
    public class ReportingType : DataObjectBase
    {
        #region Constants

        internal const string CLASSNAME = "ReportingType";
        internal const string OBJECT_TYPE = "ReportingType";
        /// <summary>
        /// False here, unlike the property-value classes.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;

        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_ENUM = "Enum";
        internal const string MEMBER_ENABLEUNIQUENAME = "EnableUniqueName";
        #endregion

        #region Variables

        private ZalneZa.Common.ObjectId _id;
        #region Class Member

        /// <summary>
        /// Primary key, set by RefreshMember or Identification(Guid).
        /// </summary>
        private Guid m_ID;
        /// <summary>
        /// Имя
        /// </summary>
        private string m_Name = "";
        /// <summary>
        /// Описание
        /// </summary>
        private string m_Description;
        /// <summary>
        /// Перечислитель для бизнес логики
        /// </summary>
        private int m_Enum;
        /// <summary>
        /// Only stored and saved here; MakeNameUnique still returns false whatever this flag holds.
        /// </summary>
        private bool m_EnableUniqueName;

        #endregion

        #endregion

        #region Properties

        public static string Property_ID
        {
            get
            {
                return ReportingType.MEMBER_ID;
            }
        }

        public static string Property_Name
        {
            get
            {
                return ReportingType.MEMBER_NAME;
            }
        }

        public static string Property_Description
        {
            get
            {
                return ReportingType.MEMBER_DESCRIPTION;
            }
        }

        public static string Property_Enum
        {
            get
            {
                return ReportingType.MEMBER_ENUM;
            }
        }

        public static string Property_EnableUniqueName
        {
            get
            {
                return ReportingType.MEMBER_ENABLEUNIQUENAME;
            }
        }

        #endregion

        #region Overrideable functions

        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            // All five columns are listed, because every one is read and written directly.
            return new System.Collections.Specialized.StringCollection { ReportingType.MEMBER_ID, ReportingType.MEMBER_NAME, ReportingType.MEMBER_DESCRIPTION, ReportingType.MEMBER_ENUM, ReportingType.MEMBER_ENABLEUNIQUENAME };
        }

        /// <summary>
        /// Passes the owning collection and the read-only flag to the base class.
        /// </summary>
        protected internal ReportingType(DataCollectionBase<ReportingType> Parent, bool ReadOnly) : base(Parent, ReadOnly) { }//ssoIn

        public override Guid Identification()
        {
            return m_ID;
        }

        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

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
        /// Unlike the property-value classes, this returns the Name, after first calling OnAccess.
        /// </summary>
        public override string IdentificationName()
        {
            OnAccess();
            return m_Name;
        }

        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        public new static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        protected override void RefreshCollections()
        {
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Name goes back to "" rather than null, matching its initializer, and Enum goes back to
        /// 0.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_Name = "";
            m_Description = null;
            m_Enum = 0;
            m_EnableUniqueName = false;
        }

        /// <summary>
        /// False, so every column is read eagerly and LoadLazy has nothing to do.
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// Description is the only column checked for DBNull. A DBNull in Name or Enum makes its
        /// cast or Convert.ToInt32 throw. Convert.ToInt32 accepts any numeric column type, so a
        /// stored long 3 becomes 3.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            m_ID = DWCore.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_Name = (string)dr[MEMBER_NAME];
            if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
            {
                m_Description = (string)dr[MEMBER_DESCRIPTION];
            }
            else
            {
                m_Description = null;
            }
            m_Enum = System.Convert.ToInt32(dr[MEMBER_ENUM]);
            // The boolean column goes through DWConvertion.ToBoolean rather than a direct cast.
            m_EnableUniqueName = DWCore.Tools.DWConvertion.ToBoolean(dr[MEMBER_ENABLEUNIQUENAME]);
        }

        /// <summary>
        /// No lazy load step is needed before writing, because every field was filled by
        /// RefreshMember.
        /// </summary>
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID; //note: m_ID will always get the value
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            arr[dt.Columns.IndexOf(MEMBER_ENUM)] = m_Enum;
            arr[dt.Columns.IndexOf(MEMBER_ENABLEUNIQUENAME)] = m_EnableUniqueName;
        }

        /// <summary>
        /// Empty because this type keeps no changed flags to reset.
        /// </summary>
        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            //nothing to load for non lazy types
        }

        /// <summary>
        /// Nothing is deferred, so there is nothing to release.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        /// <summary>
        /// Saves only a valid object that is checked out or new, and returns false only when Update
        /// fails.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                //new, non-deleted and non-releasable
                if (IsCheckedout || IsNew)
                {
                    //update object itself
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion

        public System.Guid ID
        {
            get
            {
                return m_ID;
            }
        }

        public ZalneZa.Common.ObjectId Oid { get { return this._id ?? (this._id = new ZalneZa.Common.ObjectId(this.m_ID)); } }

        /// <summary>
        /// The setter accepts any string, null included; nothing here checks that the name is
        /// unique.
        /// </summary>
        public string Name
        {
            get
            {
                OnAccess();
                return m_Name;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) OnAccess();

                if (CanChange(true))
                {
                    m_Name = value;
                    this.SetChanged();//this only handles member changes, that means ONLY save is necessary
                }
            }
        }

        public string Description
        {
            get
            {
                OnAccess();
                return m_Description;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) OnAccess();

                if (CanChange(true))
                {
                    m_Description = value;
                    this.SetChanged();//this only handles member changes, that means ONLY save is necessary
                }
            }
        }

        /// <summary>
        /// The raw number is stored as read; nothing here checks it against EReportingType.
        /// </summary>
        public int Enum
        {
            get
            {
                OnAccess();
                return m_Enum;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) OnAccess();

                if (CanChange(true))
                {
                    m_Enum = value;
                    this.SetChanged();//this only handles member changes, that means ONLY save is necessary
                }
            }
        }

        public bool EnableUniqueName
        {
            get
            {
                OnAccess();
                return m_EnableUniqueName;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) OnAccess();

                if (CanChange(true))
                {
                    m_EnableUniqueName = value;
                    this.SetChanged();//this only handles member changes, that means ONLY save is necessary
                }
            }
        }

        /// <summary>
        /// Uses reflection to find the enum field named by enumKey.ToString() and returns the ID of
        /// its first attribute whose exact type is EnumMetaIdentificationAttribute. An undefined
        /// value such as (EReportingType)99 has the name "99", so no field is found and the result
        /// is Guid.Empty; a field without the attribute also gives Guid.Empty.
        /// </summary>
        public static System.Guid GetEnumID(EReportingType enumKey)
        {
            System.Guid retval = System.Guid.Empty;
            System.Type enType = enumKey.GetType();
            System.Reflection.FieldInfo fi = enType.GetField(enumKey.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            if (fi != null)
            {
                // Attributes of every type are returned, so the loop below has to filter them.
                object[] customAttribs = fi.GetCustomAttributes(false);
                for (int i = 0; i < customAttribs.Length; i++)
                {
                    // The exact type comparison means a subclass of the attribute is never
                    // matched.
                    if (customAttribs[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                    {
                        // The Guid constructor throws if the attribute's ID is not a valid Guid
                        // value.
                        retval = new Guid(((EnumMetaIdentificationAttribute)customAttribs[i]).ID);
                        break;
                    }
                }
            }
            return retval;
        }
    }
}
