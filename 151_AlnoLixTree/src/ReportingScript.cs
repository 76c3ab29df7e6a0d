/*
 * Holds one record of a reporting script: the Guids of its owning Reporting, script language and
 * script event, a Name, an optional Description and the Script text. RefreshMember fills every
 * column except Script from a DataRow, and LoadLazy fills Script on demand. UpdateMember forces
 * that lazy load before copying all seven values into a row array. Setters pass through CanChange
 * and SetChanged from the base class. The Script setter also sets its own lazy and changed flags
 * so FreeUnchangedLazyProperties keeps an edited text. Related objects are looked up by Guid in
 * the root cache first, then loaded through a collection filtered on that ID.
 */
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ReportingScript : DataObjectBase
    {
        internal new const string CLASSNAME = "ReportingScript";
        internal new const string OBJECT_TYPE = "ReportingScript";
        internal new const bool OBJECTGROUP_SSO = false;

        #region Members

        /// <summary>
        /// Column names shared by RefreshMember, LoadLazy, UpdateMember and DataMembers; a rename
        /// here changes which DataRow and DataTable columns are read and written.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDREPORTING = "IDReporting";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_IDREPORTINGSCRIPTLANGUAGE = "IDReportingScriptLanguage";
        internal const string MEMBER_IDREPORTINGSCRIPTEVENT = "IDReportingScriptEvent";
        internal const string MEMBER_SCRIPT = "Script";


        private System.Guid m_ID;
        private System.Guid m_IDReporting;
        
        /// <summary>
        /// Name starts and clears to an empty string, while Description and Script use null for an
        /// absent value.
        /// </summary>
        private string m_Name = string.Empty;
        
        private string m_Description;
        private System.Guid m_IDReportingScriptLanguage;
        private System.Guid m_IDReportingScriptEvent;
        private string m_Script;


	/// <summary>
	/// Builds a new collection on each call and includes the lazily loaded Script column alongside
	/// the six eager ones.
	/// </summary>
	internal override System.Collections.Specialized.StringCollection DataMembers()
	{
		return new System.Collections.Specialized.StringCollection() { MEMBER_ID, MEMBER_IDREPORTING, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_IDREPORTINGSCRIPTLANGUAGE, MEMBER_IDREPORTINGSCRIPTEVENT, MEMBER_SCRIPT};
	}


        /// <summary>
        /// m_Lazy_Script is true once m_Script holds a loaded or assigned value; m_Changed_Script
        /// is true only after the setter assigns it and until UpdateMemberFinished runs.
        /// </summary>
        private bool m_Lazy_Script = false;
        private bool m_Changed_Script = false;

        #endregion

        #region Properties

        /// <summary>
        /// These static names expose the column constants, so callers can name a member without
        /// hard-coding the string.
        /// </summary>
        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }

        public static string Property_IDReporting
        {
            get { return MEMBER_IDREPORTING; }
        }

        public static string Property_Name
        {
            get { return MEMBER_NAME; }
        }

        public static string Property_Description
        {
            get { return MEMBER_DESCRIPTION; }
        }

        public static string Property_IDReportingScriptLanguage
        {
            get { return MEMBER_IDREPORTINGSCRIPTLANGUAGE; }
        }

        public static string Property_IDReportingScriptEvent
        {
            get { return MEMBER_IDREPORTINGSCRIPTEVENT; }
        }

        public static string Property_Script
        {
            get { return MEMBER_SCRIPT; }
        }


        #endregion

        #region Constructors / Init / Clear
        protected internal ReportingScript(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {

        }

        #endregion Constructors / Init / Clear

        #region Public Overriden Methods

        /// <summary>
        /// Returns the raw field without calling OnAccess, unlike the member getters further down.
        /// </summary>
        public override System.Guid Identification()
        {
            return m_ID;
        }

        internal override void Identification(System.Guid ID)
        {
            m_ID = ID;
        }

        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }

        internal override bool IsSsoMember()
        {
            return false;
        }


        internal override bool MultipleParentType()
        {
            return true;
        }

        /// <summary>
        /// Calls OnAccess before reading m_Name, the same pattern the member getters use.
        /// </summary>
        public override string IdentificationName()
        {
            OnAccess();
            return m_Name;
        }

        /// <summary>
        /// Returns the same literal as OBJECT_TYPE and ObjectName.
        /// </summary>
        public override string ObjectType()
        {
            return "ReportingScript";
        }

        public static string ObjectName()
        {
            return "ReportingScript";
        }

        protected override void RefreshCollections()
        {
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// Resets every member except m_ID; the lazy flags of Script are reset too.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            
            m_IDReporting = System.Guid.Empty;
            m_Name = string.Empty;
            m_Description = null;
            m_IDReportingScriptLanguage = System.Guid.Empty;
            m_IDReportingScriptEvent = System.Guid.Empty;
            m_Script = null;
            m_Lazy_Script = false;
            m_Changed_Script = false;
        }

        internal override bool SupportLazyLoading()
        {
            return true;
        }
        /// <summary>
        /// Reads only the eager columns; Script is left to LoadLazy. The Guid columns go through
        /// ToString and DWConvertion.ToGuid. Name is cast straight to string, so a DBNull Name
        /// fails the cast.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDReporting = DWConvertion.ToGuid(dr[MEMBER_IDREPORTING].ToString());
            m_Name = (string)dr[MEMBER_NAME];
            // "as DBNull == null" is true when the value is anything other than DBNull, so a
            // database null becomes a C# null Description.
            if (dr[MEMBER_DESCRIPTION] as System.DBNull == null)
            {
                m_Description = (string)dr[MEMBER_DESCRIPTION];
            }
            else
            {
                m_Description = null;
            }
            m_IDReportingScriptLanguage = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGSCRIPTLANGUAGE].ToString());
            m_IDReportingScriptEvent = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGSCRIPTEVENT].ToString());
        }

        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            // Loads the lazy Script first so m_Script holds the stored text rather than an
            // unloaded null before it is copied. Each value is then placed at its column's index
            // by name, so the array must match dt's column layout, and a missing column gives
            // IndexOf -1.
            if (!LazyLoaded()) LoadLazyProperties(true);
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            
            arr[dt.Columns.IndexOf(MEMBER_IDREPORTING)] = m_IDReporting;
            
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            
            
            arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGSCRIPTLANGUAGE)] = m_IDReportingScriptLanguage;
            
            
            arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGSCRIPTEVENT)] = m_IDReportingScriptEvent;
            arr[dt.Columns.IndexOf(MEMBER_SCRIPT)] = m_Script;
            
        }

        protected override void UpdateMemberFinished()
        {
            // Once written, Script counts as unchanged again, so FreeUnchangedLazyProperties may
            // discard it afterwards.
            m_Changed_Script = false;
        }

        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            if (IsValid)
            {
                // The condition reduces to "not yet loaded, or refresh requested". With
                // m_Lazy_Script true and refresh false the current text is kept. With refresh true
                // it is reloaded and the changed flag is cleared, dropping any unsaved edit.
                if (!m_Lazy_Script || (m_Lazy_Script && refresh != false))
                {
                    if (dr[MEMBER_SCRIPT] as System.DBNull == null)
                    {
                        m_Script = (string)dr[MEMBER_SCRIPT];
                    }
                    else
                    {
                        m_Script = null;
                    }
                    m_Lazy_Script = true;
                    m_Changed_Script = false;
                }
            }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            // Only a loaded and unedited Script is released, so a value assigned through the
            // setter survives until it has been written.
            if (m_Lazy_Script && !m_Changed_Script)
            {
                m_Lazy_Script = false;
                m_Script = null;
            }
        }
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // There are no child collections to walk. The record is saved only when valid and
            // either checked out or new. The method returns false only when Update reports
            // failure; when nothing needs saving it returns true.
            if (IsValid && (IsCheckedout || IsNew))
            {
                if (!Update(throwException)) return false;
            }
            return true;
        }

        #endregion
        #region Public  Methods
        #endregion
        #region ObjectProperties
        ///<summary>
        ///Returns Identifier of the Entity object
        ///</summary>
        public System.Guid ID
        {
            get { return m_ID; }
        }

        public new ReportingScripts Parent
        {
            // The cast assumes the base parent is a ReportingScripts collection; any other parent
            // type makes the cast throw.
            get { OnAccess(); return (ReportingScripts)m_Parent; }
        }

        public new ReportingScriptHistories History
        {
            get
            {
                // Each read asks the factory for a new histories collection; nothing is cached on
                // this object.
                ReportingScriptHistories col = Root().Factory.CreateReportingScriptHistories(this.Root(), this);
                return col;
            }
        }

        // Member
        public System.Guid IDReporting
        {
            get { OnAccess(); return m_IDReporting; }
            set
            {
                // OnAccess runs only when the root allows setters to refresh. The value is stored
                // and marked changed only when CanChange(true) returns true.
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_IDReporting = value;
                    SetChanged();
                }
            }
        }

        ///<summary>
        ///Returns the Reporting object this script belongs to, or null if none is set.
        ///</summary>
        public Reporting Reporting
        {
            get
            {
                // An empty IDReporting yields null here, whereas the language and event getters
                // throw for an empty ID. This getter also does not call OnAccess.
                if (m_IDReporting != System.Guid.Empty)
                {
                    // cache
                    ITreeBase o = Root().Cache.GetObject(m_IDReporting);
                    if (o as Reporting != null)
                    {
                        return (Reporting)o;
                    }
                    else
                    {
                        // load
                        Reportings col = Root().Factory.CreateReportings(null, IsReadOnly);
                        // Builds a where clause matching a single ID in upper-case form, then
                        // indexes the loaded collection by the same Guid.
                        col.Init(WC_PREFIX + "ID='" + m_IDReporting.ToString().ToUpper() + "'");
                        return col[m_IDReporting];
                    }
                }
                else
                    return null;
            }
        }

        ///<summary>
        ///Get or set the object's Name, in the current culture.
        ///</summary>
        public string Name
        {
            get { OnAccess(); return m_Name; }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_Name = value;
                    SetChanged();
                }
            }
        }

        ///<summary>
        /// Get or set the optional textual description of an object.
        /// This description might have different values depending on the current culture.
        ///</summary>
        public string Description
        {
            get { OnAccess(); return m_Description; }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_Description = value;
                    SetChanged();
                }
            }
        }



        // Member
        public EReportingScriptLanguage ReportingScriptLanguageEnum
        {
            get
            {
                OnAccess();
                System.Type enumType = typeof(EReportingScriptLanguage);
                // Scans every public static field of the enum for an
                // EnumMetaIdentificationAttribute whose ID equals the stored Guid in upper case.
                // Only the left side is upper-cased, so an attribute ID written in lower case
                // never matches. With no match the result is Unknown.
                foreach (System.Reflection.FieldInfo oFieldInfo in enumType.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
                {
                    object[] attributes = oFieldInfo.GetCustomAttributes(false);
                    for (int i = 0; i < attributes.Length; i++)
                    {
                        if (attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute) && m_IDReportingScriptLanguage.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)attributes[i]).ID)
                        {
                            // The argument passed to GetValue is ignored because the field is
                            // static.
                            return (EReportingScriptLanguage)oFieldInfo.GetValue(oFieldInfo);
                        }
                    }
                }
                return EReportingScriptLanguage.Unknown;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                System.Type currentTypeValue = value.GetType();
                // GetField looks up the member by its name. A numeric value with no named member
                // yields null, and nothing changes. This setter does not consult CanChange.
                System.Reflection.FieldInfo oFieldInfo = currentTypeValue.GetField(value.ToString(), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
                if (oFieldInfo != null)
                {
                    object[] attributes = oFieldInfo.GetCustomAttributes(false);
                    for (int i = 0; i < attributes.Length; i++)
                    {
                        if (attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                        {
                            // The attribute's ID string is parsed with new Guid, which throws if
                            // it is not a valid Guid format. A member without the attribute leaves
                            // the stored Guid and the changed state untouched.
                            m_IDReportingScriptLanguage = new Guid(((EnumMetaIdentificationAttribute)attributes[i]).ID);
                            SetChanged();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// ReportingScriptLanguage native identificator
        /// </summary>
        public System.Guid ReportingScriptLanguageID
        {
            // Raw access to the stored Guid: the getter skips OnAccess, and the internal setter
            // skips CanChange and SetChanged.
            get { return m_IDReportingScriptLanguage; }
            internal set { m_IDReportingScriptLanguage = value; }
        }

        /// <summary>
        /// Get the ReportingScriptLanguage object.
        /// <para>If object is null, and EmptyMemberPropertyException is thrown</para>
        /// <para>object supports lazy loading</para>
        /// </summary>
        public ReportingScriptLanguage ReportingScriptLanguage
        {
            get
            {
                OnAccess();
                // An empty Guid throws EmptyMemberPropertyException. Otherwise the object comes
                // from the root cache, or from a collection loaded and filtered on this ID.
                if (m_IDReportingScriptLanguage != System.Guid.Empty)
                {
                    // cache
                    ITreeBase o = Root().Cache.GetObject(m_IDReportingScriptLanguage);
                    if (o as ReportingScriptLanguage != null)
                    {
                        return (ReportingScriptLanguage)o;
                    }
                    else
                    {
                        // load
                        ReportingScriptLanguages col = Root().Factory.CreateReportingScriptLanguages(null, IsReadOnly);
                        col.Init(WC_PREFIX + "ID='" + m_IDReportingScriptLanguage.ToString().ToUpper() + "'");
                        return col[m_IDReportingScriptLanguage];
                    }
                }
                else
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingScriptLanguage");
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    // A null value throws before any change. A value from a different Root throws
                    // InconsistentMemberPropertyException, and only its Identification is stored,
                    // never the object itself.
                    if (value == null)
                        throw new DWCoreEmptyArgumentException("ReportingScriptLanguage");

                    if (this.Root() == value.Root())
                        m_IDReportingScriptLanguage = value.Identification();
                    else
                        throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                    SetChanged();
                }
            }
        }
        // Member
        public EReportingScriptEvent ReportingScriptEventEnum
        {
            get
            {
                OnAccess();
                // Same Guid-to-enum mapping as ReportingScriptLanguageEnum, applied to
                // EReportingScriptEvent and m_IDReportingScriptEvent.
                System.Type enumType = typeof(EReportingScriptEvent);
                foreach (System.Reflection.FieldInfo oFieldInfo in enumType.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
                {
                    object[] attributes = oFieldInfo.GetCustomAttributes(false);
                    for (int i = 0; i < attributes.Length; i++)
                    {
                        if (attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute) && m_IDReportingScriptEvent.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)attributes[i]).ID)
                        {
                            return (EReportingScriptEvent)oFieldInfo.GetValue(oFieldInfo);
                        }
                    }
                }
                return EReportingScriptEvent.Unknown;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                System.Type currentTypeValue = value.GetType();
                // Mirrors the language enum setter: only a named member that carries the attribute
                // changes the stored Guid and calls SetChanged.
                System.Reflection.FieldInfo oFieldInfo = currentTypeValue.GetField(value.ToString(), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
                if (oFieldInfo != null)
                {
                    object[] attributes = oFieldInfo.GetCustomAttributes(false);
                    for (int i = 0; i < attributes.Length; i++)
                    {
                        if (attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                        {
                            m_IDReportingScriptEvent = new Guid(((EnumMetaIdentificationAttribute)attributes[i]).ID);
                            SetChanged();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// ReportingScriptEvent native identificator
        /// </summary>
        public System.Guid ReportingScriptEventID
        {
            get { return m_IDReportingScriptEvent; }
            internal set { m_IDReportingScriptEvent = value; }
        }

        /// <summary>
        /// Get the ReportingScriptEvent object.
        /// <para>If object is null, and EmptyMemberPropertyException is thrown</para>
        /// <para>object supports lazy loading</para>
        /// </summary>
        public ReportingScriptEvent ReportingScriptEvent
        {
            get
            {
                OnAccess();
                // Same cache-then-load resolution as ReportingScriptLanguage; an empty event Guid
                // throws rather than returning null.
                if (m_IDReportingScriptEvent != System.Guid.Empty)
                {
                    // cache
                    ITreeBase o = Root().Cache.GetObject(m_IDReportingScriptEvent);
                    if (o as ReportingScriptEvent != null)
                    {
                        return (ReportingScriptEvent)o;
                    }
                    else
                    {
                        // load
                        ReportingScriptEvents col = Root().Factory.CreateReportingScriptEvents(null, IsReadOnly);
                        col.Init(WC_PREFIX + "ID='" + m_IDReportingScriptEvent.ToString().ToUpper() + "'");
                        return col[m_IDReportingScriptEvent];
                    }
                }
                else
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingScriptEvent");
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    if (value == null)
                        throw new DWCoreEmptyArgumentException("ReportingScriptEvent");

                    // Accepts only an event from the same Root, storing its Identification;
                    // otherwise the Root mismatch exception is thrown.
                    if (this.Root() == value.Root())
                        m_IDReportingScriptEvent = value.Identification();
                    else
                        throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                    SetChanged();
                }
            }
        }
        // Member
        public string Script
        {
            get
            {
                OnAccess();
                // Loads lazily only when Script has not been loaded or assigned and the object as
                // a whole is not yet lazy-loaded. An assigned value is never overwritten by a
                // read.
                if (!m_Lazy_Script && !LazyLoaded())
                {
                    LoadLazyProperties(true);
                }
                return m_Script;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_Script = value;
                    // Marking the value as loaded stops the getter from replacing it with the
                    // stored text. Marking it changed keeps FreeUnchangedLazyProperties from
                    // discarding it before UpdateMember writes it.
                    m_Lazy_Script = true;
                    m_Changed_Script = true;
                    SetChanged();
                }
            }
        }
        #endregion
    }
}
