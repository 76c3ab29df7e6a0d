/*
 * Represents one reporting POV layout record with a name, an optional description, a link to a
 * Reporting and a binary Stream, tied into the DataObjectBase load and save cycle. RefreshMember
 * fills the plain fields from a row, but Stream is lazy: LoadLazy fills it on demand, the setter
 * marks it changed, UpdateMember writes all five columns, UpdateMemberFinished clears the change
 * flag, and FreeUnchangedLazyProperties drops it again when unchanged. The dependent
 * ReportingPOVLayoutMedias collection is built on first access, filtered by this layout's ID, and
 * is refreshed, unloaded and saved together with the layout. The Reporting property resolves its
 * foreign key through the root cache before it queries.
 */
using System;
using System.Collections.Generic;
using AlnoLix.Tools;
using System.IO;

namespace AlnoLix.Tree
{
    public class ReportingPOVLayout : DataObjectBase
    {
        /// <summary>
        /// The MEMBER_ constants are the column names used to read and write rows, and the static
        /// Property_ accessors below return them.
        /// </summary>
        internal const string CLASSNAME = "ReportingPOVLayout";
        internal const string OBJECT_TYPE = "ReportingPOVLayout";
        internal const bool OBJECTGROUP_SSO = false;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_IDREPORTING = "IDReporting";
        internal const string MEMBER_STREAM = "Stream";


        Guid m_ID;
        string m_Description;
        Guid m_IDReporting;
        /// <summary>
        /// m_Lazy_Stream true means m_Stream holds a loaded or assigned value; m_Changed_Stream
        /// true means that value has not been saved yet.
        /// </summary>
        byte[] m_Stream;
        bool m_Lazy_Stream;
        bool m_Changed_Stream = false;


        /// <summary>
        /// Built on the first read of ReportingPOVLayoutMedias and reset to null by Clear, so the
        /// getter builds it again.
        /// </summary>
        ReportingPOVLayoutMedias m_ReportingPOVLayoutMedias;

        public static string Property_ID
        {
	        get { return ReportingPOVLayout.MEMBER_ID; }
        }

        public static string Property_Name
        {
	        get { return ReportingPOVLayout.MEMBER_NAME; }
        }

        public static string Property_Description
        {
	        get { return ReportingPOVLayout.MEMBER_DESCRIPTION; }
        }

        public static string Property_IDReporting
        {
	        get { return ReportingPOVLayout.MEMBER_IDREPORTING; }
        }

        public static string Property_Stream
        {
	        get { return ReportingPOVLayout.MEMBER_STREAM; }
        }

        /// <summary>
        /// Lists the same five columns that UpdateMember writes, including Stream, which
        /// RefreshMember does not read.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            return new System.Collections.Specialized.StringCollection { 
                MEMBER_ID, 
                MEMBER_NAME, 
                MEMBER_DESCRIPTION, 
                MEMBER_IDREPORTING, 
                MEMBER_STREAM, 
            };
        }

        /// <summary>
        /// Starts as an empty string rather than null, so Name and IdentificationName return ""
        /// before any load.
        /// </summary>
        string m_Name = string.Empty;

        protected internal ReportingPOVLayout(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        public override Guid Identification ()
        {
            return m_ID;
        }

        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        internal override string IdentificationColumn ()
        {
            return ReportingPOVLayout.MEMBER_ID;
        }

        internal override bool IsSsoMember()
        {
            return ReportingPOVLayout.OBJECTGROUP_SSO;
        }

        internal override bool MultipleParentType()
        {
            // foreign keys present? (multiple parent types)
            return true;
        }

        public override string IdentificationName ()
        {
            // OnAccess runs before the name is returned, whereas ID and Identification return m_ID
            // without calling it.
            OnAccess();
            return m_Name; 
        }

        public override string ObjectType ()
        {
            return ReportingPOVLayout.OBJECT_TYPE;
        }

        public static string ObjectName()
        {
            return ReportingPOVLayout.OBJECT_TYPE;
        }

        // refresh all collections that may change when you affect the object
        // refreshes the current collection
        protected override void RefreshCollections ()
        {
            // An empty ID means there is no stored record yet, so there is nothing to reload.
            if (ID == Guid.Empty) 
                return;

            // Only a collection that was already built is refreshed; one that was never built is
            // created by its getter when it is first read.
            if (m_ReportingPOVLayoutMedias != null) 
                m_ReportingPOVLayoutMedias.ForceRefresh(); // reload by key
        }

        // trigger in DataObjectBase for unique Name
        protected override bool MakeNameUnique ()
        {
            return false;
        }

        /// <summary>
        /// Resets the plain fields and drops the media collection; m_ID and the lazy Stream fields
        /// keep their values.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_Name = string.Empty;
            m_Description = null;
            m_IDReporting = Guid.Empty;
            m_ReportingPOVLayoutMedias = null;
        }

        internal override bool SupportLazyLoading()
        {
            return true;
        }

        // Refresh this object with values from the database
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // ID and IDReporting go through ToString before conversion, and a DBNull Description
            // becomes null. Stream is not read here; LoadLazy reads it.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_Name = (string)dr[MEMBER_NAME];
            if (dr[MEMBER_DESCRIPTION] is DBNull) 
                m_Description = null; 
            else
                m_Description = (string)dr[MEMBER_DESCRIPTION];
            m_IDReporting = DWConvertion.ToGuid(dr[MEMBER_IDREPORTING].ToString());
        }

        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            // Lazy values are loaded first because m_Stream is copied into the row as it stands,
            // and it is null whenever the stream is not held.
            if (!LazyLoaded()) 
                LoadLazyProperties(true);

            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            arr[dt.Columns.IndexOf(MEMBER_IDREPORTING)] = m_IDReporting;
            arr[dt.Columns.IndexOf(MEMBER_STREAM)] = m_Stream;
        }

        protected override void UpdateMemberFinished()
        {
            // After a save the stream no longer counts as changed, so FreeUnchangedLazyProperties
            // may unload it again.
            m_Changed_Stream = false;
        }

        // lazy load the object from the database, if lazy == true, check if you have to load,
        // pass refresh true if you want to force a refresh
        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            if (IsValid) 
            {
                // The test amounts to "not yet held, or refresh requested". With m_Lazy_Stream
                // true and refresh false, the held value is kept, even an unsaved assignment. With
                // refresh true, the row value replaces it and the change flag is cleared.
                if (!m_Lazy_Stream || (refresh && m_Lazy_Stream))
                {
                    // A DBNull column becomes a null array.
                    if (!(dr[MEMBER_STREAM] is DBNull)) 
                        m_Stream = (byte[])dr[MEMBER_STREAM];
                    else 
                        m_Stream = null;

                    m_Lazy_Stream = true;
                    m_Changed_Stream = false;
                }
            }
        }

        protected override void FreeUnchangedLazyProperties (bool recursive)
        {
            // lazy and not changed? unload it to save memory
            if (m_Lazy_Stream && !m_Changed_Stream) 
            {
                m_Lazy_Stream = false;
                m_Stream = null;
            }

            // Unloading reaches the media collection only when recursive is true and only if that
            // collection was built.
            if (recursive && m_ReportingPOVLayoutMedias != null) 
                m_ReportingPOVLayoutMedias.UnloadLazyProperties(true);
        }

        // update the "parent" and all collections THIS collection is responsible for
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid) 
            {
                // The object saves itself only when it is checked out or new; a failed save
                // returns false before any child is saved.
                if (IsCheckedout || IsNew) 
                {
                    if (!Update(throwException)) 
                        return false;  // update self
                }

                // Children are saved only in recursive mode, and only if the collection was built.
                if (recursive && m_ReportingPOVLayoutMedias != null) 
                {
                    if (!m_ReportingPOVLayoutMedias.UpdateChilds(recursive, throwException)) 
                        return false;
                }
            }
            // An invalid object skips all work and still returns true.
            return true;
        }

    





        // get as properties
        public Guid ID
        {
            get
            {
                return m_ID;
            }
        }
    
        public new ReportingPOVLayouts Parent
        {
            get
            {
                OnAccess();
                return (ReportingPOVLayouts)base.m_Parent;
            }
        }

        // strongly typed history for this object
        public ReportingPOVLayoutHistories History
        {
            get
            {
                // Each read creates a new history collection through the factory; nothing is kept
                // in a field.
                ReportingPOVLayoutHistories Col = this.Root().Factory.CreateReportingPOVLayoutHistories(this.Root(), this);
                return Col;
            }
        }


        public string Name
        {
            // get/set name
            get
            {
                OnAccess();
                return this.m_Name;
            }
            set
            {
                // Each setter runs OnAccess only when the root allows setters to refresh members.
                // It then assigns the value and calls SetChanged only if CanChange(true) passes;
                // otherwise the field is not assigned.
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange(true))
                {
                    m_Name = value;
                    this.SetChanged();
                }
            }
        }
    
        public string Description
        {
            // get/set Description
            get
            {
                OnAccess();
                return this.m_Description;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange(true))
                {
                    m_Description = value;
                    this.SetChanged();
                }
            }
        }
    
        public Guid IDReporting
        {
            // get/set IDReporting
            get
            {
                OnAccess();
                return this.m_IDReporting;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange(true))
                {
                    m_IDReporting = value;
                    this.SetChanged();
                }
            }
        }

        // foreign key object
        public Reporting Reporting
        {
            get
            {
                // An empty IDReporting returns null without any lookup.
                if (this.m_IDReporting != Guid.Empty) 
                {
                    // A Reporting already in the root cache under that ID is returned directly; an
                    // object of any other type found there is passed over.
                    ITreeBase AlreadyExisting = Root().Cache.GetObject(m_IDReporting);
                    if (AlreadyExisting is Reporting) 
                        return (Reporting)AlreadyExisting;

                    // Otherwise a Reportings collection is built with a filter on the ID, written
                    // in upper case after WC_PREFIX, and the entry for that key is returned.
                    Reportings Col = Root().Factory.CreateReportings(null, IsReadOnly);
                    Col.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDReporting.ToString().ToUpper() + "'");
                    return Col[m_IDReporting];
                }
                return null;
            }
        }
    
        public byte[] Stream
        {
            get
            {
                OnAccess();
                // lazy load the property if necessary
                if (!m_Lazy_Stream && !LazyLoaded())
                    LoadLazyProperties(true);
                
                return m_Stream;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange(true))
                {
                    m_Stream = value;
                    // Marking the stream as held and changed keeps a later LoadLazy without
                    // refresh, and FreeUnchangedLazyProperties, from replacing or dropping the new
                    // bytes.
                    m_Lazy_Stream = true;
                    m_Changed_Stream = true;
                    SetChanged();
                }
            }
        }

        public System.IO.Stream GetStreamAsBlobStream(AlnoLix.ServerAPI.Database.BlobAccess access)
        {
            // The table name and key column name are fixed here and differ from
            // IdentificationColumn; m_ID is passed as the key value.
            string sTableName = "coPOVLayout";
            string sBlobColumn = MEMBER_STREAM;
            string sIdentificationColumnName = "IDPOVLayout";

            System.IO.Stream objStreamPicture = base.GetBlobStream(sTableName, sBlobColumn, sIdentificationColumnName, m_ID, access);
            return objStreamPicture;
        }

        // List of 0..n dependent ReportingPOVLayoutMedias objects
        public ReportingPOVLayoutMedias ReportingPOVLayoutMedias
        {
            get
	        {
                // Built once, and only after the layout has an identification; for an empty ID the
                // getter returns null.
                if (m_ReportingPOVLayoutMedias == null && Identification() != Guid.Empty) 
                {
                    m_ReportingPOVLayoutMedias = Root().Factory.CreateReportingPOVLayoutMedias(this, IsReadOnly);

                    // The filter matches IDReportingPOVLayout to this layout's ID in upper case;
                    // the second argument is true for stored layouts and false for new ones.
                    m_ReportingPOVLayoutMedias.Init(DataObjectBase.WC_PREFIX + "IDReportingPOVLayout" + "='" + Identification().ToString().ToUpper() +
                        "'", !IsNew);
                }
        	    return m_ReportingPOVLayoutMedias;
	        }
        }
    }
}
