/*
 * Maps one row of a reporting-script table onto an object that holds a name, a description, a
 * script body and three GUID links: to a reporting, a script language and a script event. Every
 * column except Script is copied in by RefreshMember. Script is lazy: LoadLazy reads it on demand,
 * FreeUnchangedLazyProperties drops it again if it was not edited, and two flags record whether it
 * is loaded and whether it was changed. UpdateMember makes sure the lazy data is loaded before it
 * writes every field into a row array by column name. The language and event links can be read and
 * set either as objects, through the root's cache or a filtered collection, or as enum values
 * matched by an attribute on each enum field.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Specialized;

using ZalneZa.Common.Application;
using ZalneZa.Common;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Represents ReportingScript object.     
    /// </summary>
    public class ReportingScript : DataObjectBase
    {

        #region [ Class Const ]
        internal const string CLASSNAME = "ReportingScript";
        /// <summary>
        /// ObjectType and ObjectName return this constant.
        /// </summary>
        internal const string OBJECT_TYPE = "ReportingScript";
        internal const bool OBJECTGROUP_SSO = false;

        /// <summary>
        /// These column names are shared by DataMembers, RefreshMember, UpdateMember and LoadLazy;
        /// MEMBER_SCRIPT is read only in LoadLazy.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDREPORTING = "IDReporting";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_IDREPORTINGSCRIPTLANGUAGE = "IDReportingScriptLanguage";
        internal const string MEMBER_IDREPORTINGSCRIPTEVENT = "IDReportingScriptEvent";
        internal const string MEMBER_SCRIPT = "Script";
        #endregion [ Class Const ]

        #region [ Member variables ]
        /// <summary>
        /// Backing field for Oid; it stays null until Oid is first read.
        /// </summary>
        private ObjectId _id;
        private System.Guid m_ID;
        private System.Guid m_IDReporting;
        private string m_Description;
        private System.Guid m_IDReportingScriptLanguage;
        private System.Guid m_IDReportingScriptEvent;
        /// <summary>
        /// Holds the script body only while m_Lazy_Script is true; otherwise it is null and has not
        /// been read yet.
        /// </summary>
        private string m_Script;
        #endregion [ Member variables ] 

        #region [ Member variables: LazyLoading ]
        /// <summary>
        /// True once Script holds a value from LoadLazy or from the setter; cleared by
        /// FreeUnchangedLazyProperties and Clear.
        /// </summary>
        private bool m_Lazy_Script = false;
        /// <summary>
        /// True only after the Script setter runs; it stops FreeUnchangedLazyProperties from
        /// discarding an unsaved edit and is reset by UpdateMemberFinished and LoadLazy.
        /// </summary>
        private bool m_Changed_Script = false;
        #endregion

        #region [ Short Properties declarations ]
        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDReporting { get { return MEMBER_IDREPORTING; } }
        public static string Property_Name { get { return MEMBER_NAME; } }
        public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
        public static string Property_IDReportingScriptLanguage { get { return MEMBER_IDREPORTINGSCRIPTLANGUAGE; } }
        public static string Property_IDReportingScriptEvent { get { return MEMBER_IDREPORTINGSCRIPTEVENT; } }
        public static string Property_Script { get { return MEMBER_SCRIPT; } }

        /// <summary>
        /// Builds a new collection on every call; it includes Script even though RefreshMember does
        /// not read that column.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection { 
										MEMBER_ID,
										MEMBER_IDREPORTING,
										MEMBER_NAME,
										MEMBER_DESCRIPTION,
										MEMBER_IDREPORTINGSCRIPTLANGUAGE,
										MEMBER_IDREPORTINGSCRIPTEVENT,
										MEMBER_SCRIPT,
 
             };
        }
        #endregion

        #region [ Constructor ]
        protected internal ReportingScript(DataCollectionBase<ReportingScript> Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }
        #endregion

        #region Public base class method
        public override System.Guid Identification()
        {
            return this.m_ID;
        }
        internal override void Identification(Guid ID)
        {
            this.m_ID = ID;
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
        /// Starts as an empty string, and Clear resets it to an empty string rather than null.
        /// </summary>
        private string m_Name = "";
        /// <summary>
        /// Unlike most getters on this type, this override calls OnAccess before it returns the
        /// name.
        /// </summary>
        public override string IdentificationName()
        {
            OnAccess();
            return this.m_Name;
        }
        public override string ObjectType()
        {
            return ReportingScript.OBJECT_TYPE;
        }
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }
        /// <summary>
        /// There are no child collections, so both the empty-ID case and the normal case do
        /// nothing.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (this.ID == Guid.Empty)
                return;
        }
        protected override bool MakeNameUnique()
        {
            return false;
        }
        /// <summary>
        /// Resets both lazy flags along with the fields, so after Clear the next Script read loads
        /// the column again. m_ID and the cached Oid are left untouched.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            this.m_IDReporting = Guid.Empty;
            this.m_Name = "";
            this.m_Description = null;
            this.m_IDReportingScriptLanguage = Guid.Empty;
            this.m_IDReportingScriptEvent = Guid.Empty;
            this.m_Script = null;
            this.m_Lazy_Script = false;
            this.m_Changed_Script = false;
        }
        #endregion Public base class method

        #region Internal base class method
        /// <summary>
        /// Returning true tells the base class that Script has to be fetched through LoadLazy.
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            return true;
        }

        #endregion Internal base class method

        #region Protected abstract and virtual class method
        /// <summary>
        /// Reads every column except Script. Name is cast directly, unlike Description, so the
        /// column must not be DBNull here; the GUID columns are converted from their string form.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            this.m_IDReporting = DWConvertion.ToGuid(dr[MEMBER_IDREPORTING].ToString());
            this.m_Name = (string)dr[MEMBER_NAME];
            if (dr[MEMBER_DESCRIPTION] != System.DBNull.Value)
            {
                this.m_Description = (string)dr[MEMBER_DESCRIPTION];
            }
            else
            {
                this.m_Description = null;
            }
            this.m_IDReportingScriptLanguage = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGSCRIPTLANGUAGE].ToString());
            this.m_IDReportingScriptEvent = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGSCRIPTEVENT].ToString());
        }
        /// <summary>
        /// The lazy columns are loaded first, when the base class reports that they are not, so the
        /// Script column gets the stored value instead of the null left by
        /// FreeUnchangedLazyProperties. A missing column gives IndexOf -1, and the assignment
        /// throws IndexOutOfRangeException.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            if (!LazyLoaded())
            {
                LoadLazyProperties(true);
            }
            arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDREPORTING)] = this.m_IDReporting;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = this.m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = this.m_Description;
            arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGSCRIPTLANGUAGE)] = this.m_IDReportingScriptLanguage;
            arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGSCRIPTEVENT)] = this.m_IDReportingScriptEvent;
            arr[dt.Columns.IndexOf(MEMBER_SCRIPT)] = this.m_Script;
        }
        /// <summary>
        /// Runs after a save, so a saved script counts as unchanged and can be freed again.
        /// </summary>
        protected override void UpdateMemberFinished()
        {
            this.m_Changed_Script = false;
        }
        /// <summary>
        /// An invalid object loads nothing. Script is read when it is not loaded yet, or when
        /// refresh is true; in the second case a pending edit from the setter is overwritten and
        /// its changed flag cleared. When it is loaded and refresh is false, the method returns
        /// without reading.
        /// </summary>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (!this.IsValid)
            {
                return;
            }
            // Equivalent to !m_Lazy_Script || refresh.
            if ((!m_Lazy_Script || (m_Lazy_Script && refresh == true)))
            {

                if (dr[MEMBER_SCRIPT] != System.DBNull.Value)
                {
                    this.m_Script = (string)dr[MEMBER_SCRIPT];
                }
                else
                {
                    this.m_Script = null;
                }

                m_Lazy_Script = true;
                m_Changed_Script = false;
            }
        }
            

        /// <summary>
        /// Drops the script only when it was loaded and not edited, so memory is released without
        /// losing an unsaved change; the next Script read loads it again.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            if (m_Lazy_Script && !m_Changed_Script)
            {
                this.m_Script = null;
                m_Lazy_Script = false;
            }
        }

        /// <summary>
        /// An invalid object counts as success. Only a checked-out or new object is saved, and a
        /// false result from Update is passed up unchanged.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (!this.IsValid)
                return true;
            if (this.IsCheckedout || this.IsNew)
            {
                if (!this.Update(throwException))
                    return false;
            }
            return true;
        }

        #endregion Protected abstract and virtual class method

        #region [ Public Properties ]
        /// <summary>
        /// Gets ID which represents the unique identifier of this object in the given model.
        /// </summary>
        public System.Guid ID
        {
            get
            {
                return this.m_ID;
            }
        }

        /// <summary>
        /// Gets ObjectId which represents the uniqueObject identifier.
        /// </summary>
        public ZalneZa.Common.ObjectId Oid
        {
            get 
            { 
                // The ObjectId is built once, from m_ID as it is at first read, and the same
                // instance is returned afterwards.
                return _id ?? (_id = new ObjectId(m_ID)); 
            }
        }

        /// <summary>
        /// Gets ReportingScriptHistories which contain all ReportingScriptHistory objects related to this instance.
        /// </summary>
        public ReportingScriptHistories History
        {
            get
            {
                // A new history collection is created on every read and is not cached.
                ReportingScriptHistories rst = this.Root().Factory.CreateReportingScriptHistories(this.Root(), this);
                return rst;
            }
        }
        /// <summary> Sets or gets IDReporting of the object.</summary>
        public System.Guid IDReporting
        {
            get
            {
                OnAccess();
                return this.m_IDReporting;
            }
            set
            {
                // OnAccess runs in a setter only when the root's AllowSetterToRefreshMember flag
                // is set; if CanChange returns false, the setter does nothing and throws nothing.
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    this.m_IDReporting = value;
                    // Reporting is evaluated after the new ID is stored, so it resolves the new
                    // reporting. When that reporting's ReportingScripts collection is not the
                    // current Parent, the object moves into it. An empty ID gives a null
                    // Reporting, so Parent stays as it was.
                    if ((Reporting != null) && !this.Parent.Equals(this.Reporting.ReportingScripts))
                    {
                        ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 101, "ReportingScript {0} is changing Parent to {1}", Identification(), this.Reporting.Identification());
                        this.Parent = this.Reporting.ReportingScripts;
                    }
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Gets Reporting object that related to this instance.
        /// </summary>
        public Reporting Reporting
        {
            get
            {
                // An empty ID yields null. Otherwise a cached Reporting is returned, or a
                // parentless collection filtered on the upper-case ID is initialised and indexed
                // by the GUID.
                if (this.m_IDReporting != Guid.Empty)
                {
                    ITreeBase rt = this.Root().Cache.GetObject(this.m_IDReporting);
                    if (rt is Reporting)
                    {
                        return (Reporting)rt;
                    }
                    else
                    {
                        Reportings oclFather = this.Root().Factory.CreateReportings(null, this.IsReadOnly);
                        oclFather.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDReporting.ToString().ToUpper() + "'");
                        return oclFather[this.m_IDReporting];
                    }
                }
                return null;
            }
        }
        /// <summary> Sets or gets Name of the object.</summary>
        public string Name
        {
            get
            {
                OnAccess();
                return this.m_Name;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    this.m_Name = value;
                    // SetChanged is called even when the new name equals the old one.
                    SetChanged();
                }
            }
        }
        /// <summary> Sets or gets Description of the object.</summary>
        public string Description
        {
            get
            {
                OnAccess();
                return this.m_Description;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    this.m_Description = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Converts the stored language GUID to an enum member by checking each public static
        /// field's EnumMetaIdentificationAttribute, and returns Unknown when nothing matches.
        /// </summary>
        public EReportingScriptLanguage ReportingScriptLanguageEnum
        {
            get
            {
                OnAccess();
                Type tp = typeof(EReportingScriptLanguage);
                System.Reflection.FieldInfo[] fis = tp.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                foreach (System.Reflection.FieldInfo fi in fis)
                {
                    object[] arrAttrs = fi.GetCustomAttributes(false);
                    for (int i = 0; i < arrAttrs.Length; i++)
                    {
                        if (arrAttrs[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                        {
                            // Guid.ToString gives lower-case hex, so it is upper-cased before an
                            // exact, case-sensitive comparison; an attribute ID in lower case
                            // would never match.
                            if (this.m_IDReportingScriptLanguage.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)arrAttrs[i]).ID)
                            {
                                return (EReportingScriptLanguage)fi.GetValue(fi);
                            }
                        }
                    }
                }
                return EReportingScriptLanguage.Unknown;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
                Type enType = value.GetType();
                // A value with no matching field name, such as an undefined number cast to the
                // enum, makes GetField return null and leaves the stored GUID unchanged.
                System.Reflection.FieldInfo fi = enType.GetField(value.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                if (fi != null)
                {
                    object[] arrAttrs = fi.GetCustomAttributes(false);
                    for (int i = 0; i < arrAttrs.Length; i++)
                    {
                        if (arrAttrs[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                        {
                            // Unlike the object-typed setter, this path does not call CanChange.
                            // new Guid throws FormatException if the attribute ID is not a valid
                            // GUID string.
                            this.m_IDReportingScriptLanguage = new System.Guid(((EnumMetaIdentificationAttribute)arrAttrs[i]).ID);
                            SetChanged();
                        }
                    }
                }
            }
        }


        public System.Guid ReportingScriptLanguageID
        {
            get { return m_IDReportingScriptLanguage; }
            // The internal setter writes the field directly, without CanChange or SetChanged.
            internal set { m_IDReportingScriptLanguage = value; }
        }

        public ReportingScriptLanguage ReportingScriptLanguage
        {
            get
            {
                OnAccess();
                // An empty ID throws EmptyMemberPropertyException. Otherwise a cached object of
                // the right type is returned, or a filtered collection is loaded and indexed by
                // the GUID.
                if (this.m_IDReportingScriptLanguage != Guid.Empty)
                {
                    ITreeBase ot = this.Root().Cache.GetObject(this.m_IDReportingScriptLanguage);
                    if (ot is ReportingScriptLanguage)
                    {
                        return (ReportingScriptLanguage)ot;
                    }
                    else
                    {
                        ReportingScriptLanguages rcls = this.Root().Factory.CreateReportingScriptLanguages(null, this.IsReadOnly);
                        rcls.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDReportingScriptLanguage.ToString().ToUpper() + "'");
                        return rcls[this.m_IDReportingScriptLanguage];
                    }
                }
                throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "ReportingScriptLanguage");
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    // The null check sits inside the CanChange block, so assigning null throws
                    // only when a change is allowed. The two roots must be the same instance,
                    // compared with ==.
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            this.m_IDReportingScriptLanguage = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("ReportingScriptLanguage");
                    }
                    SetChanged();
                }
            }
        }


        /// <summary>
        /// Works the same way as ReportingScriptLanguageEnum: the event GUID is upper-cased and
        /// compared with each field's EnumMetaIdentificationAttribute ID, and Unknown is returned
        /// when none matches.
        /// </summary>
        public EReportingScriptEvent ReportingScriptEventEnum
        {
            get
            {
                OnAccess();
                Type tp = typeof(EReportingScriptEvent);
                System.Reflection.FieldInfo[] fis = tp.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                foreach (System.Reflection.FieldInfo fi in fis)
                {
                    object[] arrAttrs = fi.GetCustomAttributes(false);
                    for (int i = 0; i < arrAttrs.Length; i++)
                    {
                        if (arrAttrs[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                        {
                            if (this.m_IDReportingScriptEvent.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)arrAttrs[i]).ID)
                            {
                                return (EReportingScriptEvent)fi.GetValue(fi);
                            }
                        }
                    }
                }
                return EReportingScriptEvent.Unknown;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
                Type enType = value.GetType();
                // A value with no matching field name leaves the stored event GUID unchanged, and
                // this setter does not call CanChange.
                System.Reflection.FieldInfo fi = enType.GetField(value.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                if (fi != null)
                {
                    object[] arrAttrs = fi.GetCustomAttributes(false);
                    for (int i = 0; i < arrAttrs.Length; i++)
                    {
                        if (arrAttrs[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                        {
                            this.m_IDReportingScriptEvent = new System.Guid(((EnumMetaIdentificationAttribute)arrAttrs[i]).ID);
                            SetChanged();
                        }
                    }
                }
            }
        }


        public System.Guid ReportingScriptEventID
        {
            get { return m_IDReportingScriptEvent; }
            // The internal setter writes the field directly, without CanChange or SetChanged.
            internal set { m_IDReportingScriptEvent = value; }
        }

        public ReportingScriptEvent ReportingScriptEvent
        {
            get
            {
                OnAccess();
                // An empty ID throws EmptyMemberPropertyException. Otherwise a cached object of
                // the right type is returned, or a filtered collection is loaded and indexed by
                // the GUID.
                if (this.m_IDReportingScriptEvent != Guid.Empty)
                {
                    ITreeBase ot = this.Root().Cache.GetObject(this.m_IDReportingScriptEvent);
                    if (ot is ReportingScriptEvent)
                    {
                        return (ReportingScriptEvent)ot;
                    }
                    else
                    {
                        ReportingScriptEvents rcls = this.Root().Factory.CreateReportingScriptEvents(null, this.IsReadOnly);
                        rcls.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDReportingScriptEvent.ToString().ToUpper() + "'");
                        return rcls[this.m_IDReportingScriptEvent];
                    }
                }
                throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "ReportingScriptEvent");
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    // Assigning null throws only when CanChange allows the change; an object from
                    // a different root throws InconsistentMemberPropertyException with both CosID
                    // values.
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            this.m_IDReportingScriptEvent = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("ReportingScriptEvent");
                    }
                    SetChanged();
                }
            }
        }
 
        /// <summary> Sets or gets Script of the object.</summary>
        public string Script
        {
            get
            {
                OnAccess();
                // The script is loaded only when neither the field flag nor the base class reports
                // it as loaded, so repeated reads do not query again.
                if (!m_Lazy_Script && !LazyLoaded())
                {
                    LoadLazyProperties(true);
                }
                return this.m_Script;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    this.m_Script = value;
                    // Marking the field as loaded and changed keeps LoadLazy without refresh from
                    // overwriting the edit and FreeUnchangedLazyProperties from discarding it
                    // before the next save.
                    this.m_Lazy_Script = true;
                    this.m_Changed_Script = true;
                    SetChanged();
                }
            }
        }
        #endregion [ Public Properties ]



        #region [ Attributes ]
        #endregion [ Attributes ]

        #region [ Counters ]
        #endregion

        #region [ Members declaration procedures ]

        #region [ Remove member procedures ]
        #endregion [ Remove member procedures ]

        #endregion [ Members declaration procedures ]

    }
}
