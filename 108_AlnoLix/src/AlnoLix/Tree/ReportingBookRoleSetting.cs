/*
 * Maps one role setting row of a reporting book to an editable object. RefreshMember copies the
 * ID, IDFolderReport, IDReportingRole, IDSetting and Value columns into fields, and UpdateMember
 * writes them back into a row array by column name. Public setters call OnAccess when the root
 * allows it, check CanChange and mark the object changed. Reference properties resolve their IDs
 * first through the root cache and then through a freshly initialised factory collection filtered
 * by ID. Saving goes through UpdateWithChildCollections, which has no child collections to update
 * here.
 */
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Log;
using AlnoLix.Tools;
using System;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace AlnoLix.Tree
{
    public class ReportingBookRoleSetting : DataObjectBase
    {
        internal const string CLASSNAME = "ReportingBookRoleSetting";
        internal const string OBJECT_TYPE = "ReportingObjectRoleSetting";
        internal const bool OBJECTGROUP_SSO = false;

        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDFOLDERREPORT = "IDFolderReport";
        internal const string MEMBER_IDREPORTINGROLE = "IDReportingRole";
        internal const string MEMBER_IDSETTING = "IDSetting";
        internal const string MEMBER_VALUE = "Value";

        #region Properties (static)

        /// <summary>
        /// The static Property_ accessors expose the column names, so callers can refer to members
        /// without using the internal constants.
        /// </summary>
        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }

        public static string Property_IDFolderReport
        {
            get { return MEMBER_IDFOLDERREPORT; }
        }

        public static string Property_IDReportingRole
        {
            get { return MEMBER_IDREPORTINGROLE; }
        }

        public static string Property_IDSetting
        {
            get { return MEMBER_IDSETTING; }
        }

        public static string Property_Value
        {
            get { return MEMBER_VALUE; }
        }
        #endregion

        /// <summary>
        /// Returns a new collection on each call that lists all five column names in the order ID,
        /// IDFolderReport, IDReportingRole, IDSetting, Value.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            StringCollection members = new StringCollection();

            members.Add(MEMBER_ID);
            members.Add(MEMBER_IDFOLDERREPORT);
            members.Add(MEMBER_IDREPORTINGROLE);
            members.Add(MEMBER_IDSETTING);
            members.Add(MEMBER_VALUE);

            return members;
        }

        #region Constructors

        protected internal ReportingBookRoleSetting(
            DataCollectionBase<ReportingBookRoleSetting> Parent,
            bool ReadOnly)
            : base(Parent, ReadOnly) { }

        #endregion

        #region DataObjectBase overrides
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
        /// Returns an empty string because this object has no name of its own, which matches
        /// MakeNameUnique returning false.
        /// </summary>
        public override string IdentificationName()
        {
            return "";
        }
        
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

         public static string ObjectName()
        {
            return OBJECT_TYPE;
        }
       

        //Refreshing collections is not a responsibility of the object
        protected override void RefreshCollections()
        {
        }

        //Object has no unique name
        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// After the base reset, the three foreign keys go back to Guid.Empty and Value goes to
        /// null; m_ID is not touched by this method.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();

            // members

            m_IDFolderReport = Guid.Empty;
            m_IDReportingRole = Guid.Empty;
            m_IDSetting = Guid.Empty;
            m_Value = null;
        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // members

            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            // Each Guid column goes through ToString before DWConvertion.ToGuid. Value is the only
            // nullable column and maps DBNull to null.
            m_IDFolderReport = DWConvertion.ToGuid(dr[MEMBER_IDFOLDERREPORT].ToString());
            m_IDReportingRole = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGROLE].ToString());
            m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
            if (!(dr[MEMBER_VALUE] is System.DBNull))
                m_Value = (string)dr[MEMBER_VALUE];
            else
                m_Value = null;
        }

        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            // members

            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            // Each slot is located with Columns.IndexOf, so the array follows the table's column
            // order rather than the order of these lines. A column missing from dt gives index -1,
            // and the assignment throws IndexOutOfRangeException.
            arr[dt.Columns.IndexOf(MEMBER_IDFOLDERREPORT)] = m_IDFolderReport;
            arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGROLE)] = m_IDReportingRole;
            arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
            arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
        }

        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            bool isValid = IsValid;
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        /// <summary>
        /// Saves this object only when it is valid and either checked out or new. It returns false
        /// only when Update fails; an invalid object, or one that is neither checked out nor new,
        /// returns true without saving.
        /// </summary>
        internal override bool UpdateWithChildCollections
            (bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                    if (!Update(throwException))
                        return false;

            }

            return true;

        }
        #endregion

        #region Properties and field constructs (no business logic allowed)

        #region Members

        /// <summary>
        /// ID reads m_ID directly without OnAccess, so reading it never triggers a refresh.
        /// </summary>
        public Guid ID
        {
            get 
            { 
                return m_ID; 
            }
        }
        
        public ObjectId Oid 
        {
            // The ObjectId is created from m_ID on first access and then reused, so it keeps the
            // value m_ID had at that moment.
            get { return _id ?? (_id = new ObjectId(m_ID)); }
        }
        

        ObjectId _id; Guid m_ID; 
      

        public ReportingBookRoleSettingHistories History
        {
            get
            {
                // A new history collection is created on every read, with this object as its
                // owner.
                ReportingBookRoleSettingHistories histories = this.Root().Factory.CreateReportingBookRoleSettingHistories(this.Root(), this);
                // Doesn't load from database: no init call
                return histories;
            }
        }
        

        public Guid IDFolderReport
        {
            get
            {
                OnAccess();
                return m_IDFolderReport;
            }
            set
            {
                // OnAccess runs before the assignment only when the root's
                // AllowSetterToRefreshMember is set. CanChange then decides whether the value is
                // stored at all; a false result drops the assignment without an error.
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange())
                {
                    m_IDFolderReport = value;
					// The field is assigned first because FolderReport resolves from
					// m_IDFolderReport. If the new book exists and this object's Parent is not
					// that book's ReportingBookRoleSettings, the move is logged and the object is
					// re-parented into that collection. Example: changing the ID from book A to
					// book B sets Parent to B's collection.
					if (FolderReport != null && !Parent.Equals(FolderReport.ReportingBookRoleSettings))
					{   
                        ApplicationContext.Log.Debug(this.GetType(), 101, "ReportingBookRoleSetting {0} is changing Parent to {1}", Identification(), FolderReport.Identification());
						Parent = FolderReport.ReportingBookRoleSettings;
					}
                    SetChanged();
                }
            }
        }
        Guid m_IDFolderReport;

        ///<summary>
		/// This property gets the parent object, or null if no parent is set.
		///</summary>
        public ReportingBook FolderReport 
        { 
		    get 
		    { 
                // An empty ID returns null. Otherwise the root cache is tried first; on a miss, a
                // parentless ReportingBooks collection is initialised with a filter on the
                // upper-case ID string and indexed by the ID.
                if (m_IDFolderReport != Guid.Empty)
                {
                    ITreeBase objectRead = this.Root().Cache.GetObject(m_IDFolderReport);
                    if (objectRead is ReportingBook) 
                     	return (ReportingBook)objectRead;

                    ReportingBooks factoryRead = this.Root().Factory.CreateReportingBooks(null, IsReadOnly);
                    factoryRead.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDFolderReport.ToString().ToUpper() + "'");
                    return factoryRead[m_IDFolderReport];
               }
               return null;
		    }
        }
        
        /// <summary>
        /// The internal setter writes the field directly and skips OnAccess, CanChange and
        /// SetChanged, so assigning ReportingRoleID does not mark the object changed.
        /// </summary>
        public Guid ReportingRoleID
        {
            get
            {
                return m_IDReportingRole;
            }
            internal set
            {
                m_IDReportingRole = value;
            }
        }
        Guid m_IDReportingRole;

        public ReportingRole ReportingRole
        {
            get
            {
                OnAccess();
                // Unlike FolderReport, an empty role ID throws EmptyMemberPropertyException
                // instead of returning null. A non-empty ID resolves through the cache first, then
                // through a ReportingRoles collection filtered by the upper-case ID.
                if (m_IDReportingRole != Guid.Empty)
                {
                    ITreeBase objectRead = this.Root().Cache.GetObject(m_IDReportingRole);

                    if (objectRead is ReportingRole) 
                     	return (ReportingRole)objectRead;

                    var factoryRead = this.Root().Factory.CreateReportingRoles(null, IsReadOnly);
                    factoryRead.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDReportingRole.ToString().ToUpper() + "'");
                    return ((DataCollectionBase<ReportingRole>)factoryRead)[m_IDReportingRole];
                }
                else
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingRole");
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange())
                {
                    // A null value throws before anything is stored, and a role from another root
                    // throws InconsistentMemberPropertyException naming both CosID values. Only
                    // the role's Identification is kept, not the object itself.
                    if (value == null)
                        throw new DWCoreEmptyArgumentException("ReportingRole");

                    if (this.Root() != value.Root())
                        throw new InconsistentMemberPropertyException(
                            InconsistentMemberPropertyException.Property.Root, ObjectType(),
                            this.Root().CosID, value.Root().CosID);

                    m_IDReportingRole = value.Identification();
                    SetChanged();
                }
            }
        }
        
        /// <summary>
        /// Like ReportingRoleID, the internal setter changes m_IDSetting without CanChange or
        /// SetChanged.
        /// </summary>
        public Guid SettingID
        {
            get
            {
                return m_IDSetting;
            }
            internal set
            {
                m_IDSetting = value;
            }
        }
        Guid m_IDSetting;

        public Setting Setting
        {
            get
            {
                OnAccess();
                // An empty setting ID throws EmptyMemberPropertyException. Otherwise the Setting
                // is taken from the root cache or loaded through a Settings collection filtered by
                // the upper-case ID.
                if (m_IDSetting != Guid.Empty)
                {
                    ITreeBase objectRead = this.Root().Cache.GetObject(m_IDSetting);

                    if (objectRead is Setting) 
                     	return (Setting)objectRead;

                    Settings factoryRead = this.Root().Factory.CreateSettings(null, IsReadOnly);
                    factoryRead.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'");
                    return factoryRead[m_IDSetting];
                }
                else
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Setting");
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange())
                {
                    // Applies the same checks as the ReportingRole setter: null throws
                    // DWCoreEmptyArgumentException, a different root throws, and only the ID is
                    // stored.
                    if (value == null)
                        throw new DWCoreEmptyArgumentException("Setting");

                    if (this.Root() != value.Root())
                        throw new InconsistentMemberPropertyException(
                            InconsistentMemberPropertyException.Property.Root, ObjectType(),
                            this.Root().CosID, value.Root().CosID);

                    m_IDSetting = value.Identification();
                    SetChanged();
                }
            }
        }
        
        public string Value
        {
            get
            {
                OnAccess();
                return m_Value;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();

                // Value accepts null; UpdateMember writes null back as it is, and RefreshMember
                // turns DBNull into null.
                if (CanChange())
                {
                    m_Value = value;
                    SetChanged();
                }
            }
        }
        string m_Value; 
      
        #endregion

        // reference to children collection members
        #region Child collections
        #endregion

        #region Parent members
        #endregion
        #endregion
    }

}
