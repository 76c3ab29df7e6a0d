/*
 * Represents one reporting POV as a persisted data object: RefreshMember reads the columns named
 * by the MEMBER_ constants from a DataRow, UpdateMember writes them back by column position, and
 * DataMembers lists the same six names. The linked shared string and folder are looked up in the
 * root cache and, on a miss, loaded through a collection filtered by ID. Public setters follow one
 * pattern: optional OnAccess, then CanChange(true), then SetChanged. Its child
 * ReportingPOVSettings collection is built lazily, and is refreshed, unloaded and saved together
 * with the object once it exists.
 */
using System;


using System.Data;
using System.Collections.Specialized;

using ZalneZa.Common;
using ZalneZa.Common.Application;

using AlnoLix;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;


namespace AlnoLix.Tree
{
    public class ReportingPOV : DataObjectBase
    {

        /// <summary>
        /// OBJECT_TYPE is what ObjectType and ObjectName report. The MEMBER_ names are the data
        /// column names used by RefreshMember, UpdateMember and the ID filter strings.
        /// </summary>
        internal const string CLASSNAME = "ReportingPOV";
        internal const string OBJECT_TYPE = "ReportingPOV";
        /// <summary>
        /// False here, matching IsSsoMember returning false.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_IDPROJECTSHAREDSTRING = "IDProjectSharedString";
        internal const string MEMBER_IDREPORTINGFOLDER = "IDReportingFolder";
        internal const string MEMBER_CHILDORDER = "ChildOrder";

        

        /// <summary>
        /// Built lazily from m_ID by the Oid getter and kept afterwards.
        /// </summary>
        private ObjectId _id;
        private Guid m_ID;
        private string m_Name;
        private string m_Description;
        private Guid m_IDProjectSharedString;
        private Guid m_IDReportingFolder;
        private double m_ChildOrder;
        /// <summary>
        /// Stays null until the ReportingPOVSettings getter first builds it for a non-empty ID.
        /// </summary>
        private ReportingPOVSettings m_ReportingPOVSettings;


        // Konstruktor
        protected internal ReportingPOV(DataCollectionBase<ReportingPOV> Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// These static accessors expose the column names so callers outside the assembly can name
        /// members without the internal constants.
        /// </summary>
        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }

        public static string Property_Name
        {
            get { return MEMBER_NAME; }
        }

        public static string Property_Description
        {
            get { return MEMBER_DESCRIPTION; }
        }

        public static string Property_IDProjectSharedString
        {
            get { return MEMBER_IDPROJECTSHAREDSTRING; }
        }

        public static string Property_IDReportingFolder
        {
            get { return MEMBER_IDREPORTINGFOLDER; }
        }

        public static string Property_ChildOrder
        {
            get { return MEMBER_CHILDORDER; }
        }

   

        /// <summary>
        /// This must name the same columns that RefreshMember reads and UpdateMember writes, so a
        /// new column has to be added in all three places.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection() { MEMBER_ID, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_IDPROJECTSHAREDSTRING, MEMBER_IDREPORTINGFOLDER, MEMBER_CHILDORDER };
        }



        public override Guid Identification()
        {
            return m_ID;
        }

        /// <summary>
        /// Sets the ID that Identification(), Oid and the settings filter all use.
        /// </summary>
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
            return (bool)false;
        }


        internal override bool MultipleParentType()
        {
            return true;
        }

        /// <summary>
        /// Calls OnAccess before returning m_Name, the same way the Name getter does.
        /// </summary>
        public override string IdentificationName()
        {

            OnAccess();
            return m_Name;




        }

        public override string  ObjectType()
        {
            return OBJECT_TYPE;
        }

        public static string  ObjectName()
        {
            return OBJECT_TYPE;
        }





        /// <summary>
        /// Returns early for an empty ID. Otherwise it forces a refresh only on a settings
        /// collection that has already been built, so an unread collection stays uncreated.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (ID == Guid.Empty) return;
            if (m_ReportingPOVSettings != null) m_ReportingPOVSettings.ForceRefresh();
        }





        protected override bool MakeNameUnique()
        {
            return true;
        }




        /// <summary>
        /// Resets the name, description and link IDs and drops the settings collection so it is
        /// rebuilt on the next read. m_ID and m_ChildOrder are left as they are here.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_Name = null;
            m_Description = null;
            m_IDProjectSharedString = new Guid();
            m_IDReportingFolder = new Guid();
            m_ReportingPOVSettings = null;
        }



        internal override bool SupportLazyLoading()
        {
            return false;
        }





        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            if (!(dr[MEMBER_NAME] is System.DBNull)) m_Name = (string)dr[MEMBER_NAME]; else m_Name = null;
            if (!(dr[MEMBER_DESCRIPTION] is System.DBNull)) m_Description = (string)dr[MEMBER_DESCRIPTION]; else m_Description = null;
            m_IDProjectSharedString = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTSHAREDSTRING].ToString());
            m_IDReportingFolder = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGFOLDER].ToString());
            m_ChildOrder = Convert.ToDouble(dr[MEMBER_CHILDORDER]);
        }

        /// <summary>
        /// Each field goes into the row buffer at the index the DataTable gives for its column
        /// name. The array must match dt's column layout.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDSTRING)] = m_IDProjectSharedString;
            arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGFOLDER)] = m_IDReportingFolder;
            arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = m_ChildOrder;
        }


        protected override void UpdateMemberFinished()
        {

        }


        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (!IsValid)
            {
            }
        }


        /// <summary>
        /// Recurses only when asked to and only into a settings collection that already exists.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            if (recursive && m_ReportingPOVSettings != null) m_ReportingPOVSettings.UnloadLazyProperties(recursive);
        }






        /// <summary>
        /// Saves this object only when it is valid and either checked out or new, and returns false
        /// as soon as Update fails. When recursive, it then saves the settings collection if one
        /// has been built. An invalid object returns true without saving anything.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException)) return false;
                }
                if (recursive && m_ReportingPOVSettings != null && !m_ReportingPOVSettings.UpdateChilds(recursive, throwException)) return false;
            }
            return true;
        }




        // Members


        public Guid ID { get { return m_ID; } }

        public ObjectId Oid { get { return _id ?? (_id = new ObjectId(m_ID)); } }

        /// <summary>
        /// Each read asks the factory for a new history collection; nothing is cached.
        /// </summary>
        public ReportingPOVHistories History
        {
            get
            {
                ReportingPOVHistories hisc = Root().Factory.CreateReportingPOVHistories(this.Root(), this);
                return hisc;
            }
        }

        /// <summary>
        /// When AllowSetterToRefreshMember is set, members are loaded before the write so the
        /// change applies to current data. The value is stored and flagged only if CanChange(true)
        /// allows it.
        /// </summary>
        public string Name { get { OnAccess(); return m_Name; } set { if (Root().AllowSetterToRefreshMember) OnAccess(); if (CanChange(true)) { m_Name = value; SetChanged(); } } }

        public string Description { get { OnAccess(); return m_Description; } set { if (Root().AllowSetterToRefreshMember) OnAccess(); if (CanChange(true)) { m_Description = value; SetChanged(); } } }

        /// <summary>
        /// Unlike ProjectSharedString, this getter skips OnAccess, and the internal setter bypasses
        /// CanChange and SetChanged.
        /// </summary>
        public Guid ProjectSharedStringID { get { return m_IDProjectSharedString; } internal set { m_IDProjectSharedString = value; } }

        public ProjectSharedString ProjectSharedString
        {
            get
            {
                OnAccess();
                // An empty ID throws EmptyMemberPropertyException rather than returning null,
                // unlike ReportingFolder. Otherwise the root cache is tried first, and a cached
                // object of another type counts as a miss.
                if (m_IDProjectSharedString != Guid.Empty)
                {
                    ITreeBase comp = Root().Cache.GetObject(m_IDProjectSharedString);
                    if (comp is ProjectSharedString) return comp as ProjectSharedString;
                    ProjectSharedStrings comps = Root().Factory.CreateProjectSharedStrings(null, IsReadOnly);
                    // On a miss, a ProjectSharedStrings collection is loaded with the filter
                    // WC_PREFIX followed by ID='<upper-case Guid>' and indexed by the same ID.
                    comps.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDProjectSharedString.ToString().ToUpper() + "'");
                    return comps[m_IDProjectSharedString];

                }
                else throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ProjectSharedString");
            }
            // Accepts only an object from the same root and stores its Identification. A different
            // root throws InconsistentMemberPropertyException and null throws
            // DWCoreEmptyArgumentException; both throw before SetChanged, so nothing is flagged.
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDProjectSharedString = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else throw new DWCoreEmptyArgumentException("ProjectSharedString");
                    SetChanged();
                }
            }
        }

        public Guid IDReportingFolder
        {
            get { OnAccess(); return m_IDReportingFolder; } set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_IDReportingFolder = value;
                    // The new ID is resolved to a folder at once. If that folder's ReportingPOVs
                    // collection is not the current Parent, the object is moved into it, so
                    // setting the ID also re-parents the object. An empty ID yields a null folder,
                    // and no move happens.
                    if (ReportingFolder != null && !Parent.Equals(ReportingFolder.ReportingPOVs))
                    {
                        ApplicationContext.Log.Debug(GetType(), 101, "ReportingPOV {0} is changing Parent to {1}", Identification(), ReportingFolder.Identification());
                        Parent = ReportingFolder.ReportingPOVs;
                    }
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Unlike other getters, this one skips OnAccess and returns null for an empty ID;
        /// otherwise it uses the same cache-then-load lookup.
        /// </summary>
        public ReportingFolder ReportingFolder
        {
            get
            {

                if (m_IDReportingFolder != Guid.Empty)
                {
                    ITreeBase comp = Root().Cache.GetObject(m_IDReportingFolder);
                    if (comp is ReportingFolder) return comp as ReportingFolder;
                    ReportingFolders comps = Root().Factory.CreateReportingFolders(null, IsReadOnly);
                    comps.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDReportingFolder.ToString().ToUpper() + "'");
                    return comps[m_IDReportingFolder];

                }
                else return null;
            }
        }

        /// <summary>
        /// Follows the same guarded setter pattern as Name.
        /// </summary>
        public double ChildOrder { get { OnAccess(); return m_ChildOrder; } set { if (Root().AllowSetterToRefreshMember) OnAccess(); if (CanChange(true)) { m_ChildOrder = value; SetChanged(); } } }

        // Members
        public ReportingPOVSettings ReportingPOVSettings
        {
            get
            {
                // Built once, and only for a non-empty ID, filtered on IDReportingPOV equal to
                // this ID in upper case. The second Init argument is !IsNew, so a new object
                // passes false. While the ID is empty, this returns null.
                if (m_ReportingPOVSettings == null && Identification() != Guid.Empty)
                {
                    m_ReportingPOVSettings = Root().Factory.CreateReportingPOVSettings(this, IsReadOnly);
                    m_ReportingPOVSettings.Init(WC_PREFIX + ReportingPOVSetting.MEMBER_IDREPORTINGPOV + "='" + Identification().ToString().ToUpper() + "'", (!IsNew));
                }
                return m_ReportingPOVSettings;
            }
        }

    }
}
