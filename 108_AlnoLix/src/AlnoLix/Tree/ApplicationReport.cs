using System;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using System.Data.SqlClient;
using ZalneZa.Common.Exceptions;
using System.Collections.Specialized;
using System.Data;
using ZalneZa.Common.Logging;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Strongly-typed ApplicationReport object.
    /// </summary>
    /// <remarks>
    /// This class is generated.
    /// </remarks>
    public class ApplicationReport : DataObjectBase
    {
        #region Definition

        #region class properties
        // These properties provide strongly typed access to 
        // treeview fields via FieldNameProvider
        internal const string CLASSNAME = "ApplicationReport";
        internal const string OBJECT_TYPE = "ApplicationReport";

        internal const bool OBJECTGROUP_SSO = false;

        /// <summary>
        /// With this property you have access 
        /// to treeview field:
        ///    <u>ID</u>
        /// </summary>
        /// <remarks>Type: Guid, mandatory</remarks>
        internal const string MEMBER_ID = "ID";

        private ObjectId _id;

        private Guid m_ID;

        /// <summary>
        /// Static access method to get MEMBER_ID
        /// </summary>
        public static string Property_ID
        {
            get
            {
                return MEMBER_ID;
            }
        }

        /// <summary>
        /// With this property you have access 
        /// to treeview field:
        ///    <u>IDApplicationBookingStore</u>
        /// </summary>
        /// <remarks>Type: Guid</remarks>
        internal const string MEMBER_IDAPPLICATIONBOOKINGSTORE = "IDApplicationBookingStore";


        private Guid m_IDApplicationBookingStore;

        /// <summary>
        /// Static access method to get MEMBER_IDAPPLICATIONBOOKINGSTORE
        /// </summary>
        public static string Property_IDApplicationBookingStore
        {
            get
            {
                return MEMBER_IDAPPLICATIONBOOKINGSTORE;
            }
        }

        /// <summary>
        /// With this property you have access 
        /// to treeview field:
        ///    <u>Caption</u>
        /// </summary>
        /// <remarks>Type: string</remarks>
        internal const string MEMBER_CAPTION = "Caption";

        private string m_Caption;

        /// <summary>
        /// Static access method to get MEMBER_CAPTION
        /// </summary>
        public static string Property_Caption
        {
            get
            {
                return MEMBER_CAPTION;
            }
        }

        /// <summary>
        /// With this property you have access 
        /// to treeview field:
        ///    <u>Description</u>
        /// </summary>
        /// <remarks>Type: string</remarks>
        internal const string MEMBER_DESCRIPTION = "Description";

        private string m_Description;

        /// <summary>
        /// Static access method to get MEMBER_DESCRIPTION
        /// </summary>
        public static string Property_Description
        {
            get
            {
                return MEMBER_DESCRIPTION;
            }
        }

        /// <summary>
        /// With this property you have access 
        /// to treeview field:
        ///    <u>Year</u>
        /// </summary>
        /// <remarks>Type: string</remarks>
        internal const string MEMBER_YEAR = "Year";

        private string m_Year;

        /// <summary>
        /// Static access method to get MEMBER_YEAR
        /// </summary>
        public static string Property_Year
        {
            get
            {
                return MEMBER_YEAR;
            }
        }

        /// <summary>
        /// With this property you have access 
        /// to treeview field:
        ///    <u>Period</u>
        /// </summary>
        /// <remarks>Type: string</remarks>
        internal const string MEMBER_PERIOD = "Period";

        private string m_Period;

        /// <summary>
        /// Static access method to get MEMBER_PERIOD
        /// </summary>
        public static string Property_Period
        {
            get
            {
                return MEMBER_PERIOD;
            }
        }

        /// <summary>
        /// With this property you have access 
        /// to treeview field:
        ///    <u>Version</u>
        /// </summary>
        /// <remarks>Type: string</remarks>
        internal const string MEMBER_VERSION = "Version";

        private string m_Version;

        /// <summary>
        /// Static access method to get MEMBER_VERSION
        /// </summary>
        public static string Property_Version
        {
            get
            {
                return MEMBER_VERSION;
            }
        }

        /// <summary>
        /// With this property you have access 
        /// to treeview field:
        ///    <u>Entity</u>
        /// </summary>
        /// <remarks>Type: string</remarks>
        internal const string MEMBER_ENTITY = "Entity";

        private string m_Entity;

        /// <summary>
        /// Static access method to get MEMBER_ENTITY
        /// </summary>
        public static string Property_Entity
        {
            get
            {
                return MEMBER_ENTITY;
            }
        }

        /// <summary>
        /// With this property you have access 
        /// to treeview field:
        ///    <u>ReportType</u>
        /// </summary>
        /// <remarks>Type: int32</remarks>
        internal const string MEMBER_REPORTTYPE = "ReportType";


        private int m_ReportType;

        /// <summary>
        /// Static access method to get MEMBER_REPORTTYPE
        /// </summary>
        public static string Property_ReportType
        {
            get
            {
                return MEMBER_REPORTTYPE;
            }
        }

        /// <summary>
        /// With this property you have access 
        /// to treeview field:
        ///    <u>XMLReport</u>
        /// </summary>
        /// <remarks>Type: string</remarks>
        internal const string MEMBER_XMLREPORT = "XMLReport";

        private bool m_Lazy_XMLReport;

        private bool m_Changed_XMLReport;

        /// <summary>
        /// Static access method to get MEMBER_XMLREPORT
        /// </summary>
        public static string Property_XMLReport
        {
            get
            {
                return MEMBER_XMLREPORT;
            }
        }

        /// <summary>
        /// With this property you have access 
        /// to treeview field:
        ///    <u>IDXMLReportDefinition</u>
        /// </summary>
        /// <remarks>Type: Guid</remarks>
        internal const string MEMBER_IDXMLREPORTDEFINITION = "IDXMLReportDefinition";

        private Guid m_IDXMLReportDefinition;

        /// <summary>
        /// Static access method to get MEMBER_IDXMLREPORTDEFINITION
        /// </summary>
        public static string Property_IDXMLReportDefinition
        {
            get
            {
                return MEMBER_IDXMLREPORTDEFINITION;
            }
        }

        #endregion

        /// <summary>
        /// Returns a StringCollection
        /// which contains the names of the columns
        /// </summary>
        /// <returns></returns>
        internal override global::System.Collections.Specialized.StringCollection DataMembers()
        {
            // The order here lists the columns of the stored row; a new column needs an entry here
            // and matching handling in RefreshMember and UpdateMember.
            global::System.Collections.Specialized.StringCollection _stringCollection = new global::System.Collections.Specialized.StringCollection();
            _stringCollection.Add(MEMBER_ID);
            _stringCollection.Add(MEMBER_IDAPPLICATIONBOOKINGSTORE);
            _stringCollection.Add(MEMBER_CAPTION);
            _stringCollection.Add(MEMBER_DESCRIPTION);
            _stringCollection.Add(MEMBER_YEAR);
            _stringCollection.Add(MEMBER_PERIOD);
            _stringCollection.Add(MEMBER_VERSION);
            _stringCollection.Add(MEMBER_ENTITY);
            _stringCollection.Add(MEMBER_REPORTTYPE);
            _stringCollection.Add(MEMBER_XMLREPORT);
            _stringCollection.Add(MEMBER_IDXMLREPORTDEFINITION);
            return _stringCollection;
        }
        /// <summary>
        /// The field starts as an empty string, the same value Clear restores.
        /// </summary>
        private string m_XMLReport = "";

        protected internal ApplicationReport(DataCollectionBase<ApplicationReport> Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
         {
         }

        /// <summary>
        /// Returns the unique identification of this DataObject.
        /// </summary>
        /// <returns>A Guid which is the unique identification</returns>
        public override global::System.Guid Identification()
        {
            return m_ID;
        }

        /// <summary>
        /// Sets the identification.
        /// </summary>
        /// <param name="ID">The ID.</param>
        internal override void Identification(global::System.Guid ID)
        {
            m_ID = ID;
        }

        /// <summary>
        /// Returns the postfix of the unique identification (name of the column within the database).
        /// </summary>
        /// <returns>The column name of the key as a string</returns>
        internal override global::System.String IdentificationColumn()
        {
            return MEMBER_ID;
        }

        /// <summary>
        /// Is the object a member of an Single Sign On group.
        /// </summary>
        /// <returns>true, if in a Single Sign On group</returns>
        internal override global::System.Boolean IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        /// <summary>
        /// Does the object has more than one parent type.
        /// </summary>
        /// <returns>true, has more than one parent type</returns>
        internal override global::System.Boolean MultipleParentType()
        {
            // Reports may sit under more than one parent type, as the parent switch in the
            // IDApplicationBookingStore setter shows.
            return true;
        }

        /// <summary>
        /// Returns the name of this DataObject
        /// </summary>
        /// <returns></returns>
        public override global::System.String IdentificationName()
        {
            // This object has no display name of its own, so an empty string is returned.
            return "";
        }

        /// <summary>
        /// Returns the type of the object.
        /// </summary>
        /// <returns>string</returns>
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// Returns the name of the object.
        /// </summary>
        /// <returns>string</returns>
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// Refreshes the embedded collections of this treeview entry
        /// </summary>
        protected override void RefreshCollections()
        {
        }

        /// <summary>
        /// Returns true, if the object is a type ahead object.
        /// </summary>
        /// <returns>true if this object is a type ahead object</returns>
        protected override global::System.Boolean MakeNameUnique()
        {
            // Captions need not be unique among reports.
            return false;
        }

        /// <summary>
        /// Clears the members of this object.
        /// </summary>
        protected internal override void Clear()
        {
            // The base members are cleared first, then the fields of this class go back to their
            // defaults; m_ID is left as it is.
            base.Clear();
            m_IDApplicationBookingStore = Guid.Empty;
            m_Caption = null;
            m_Description = null;
            m_Year = null;
            m_Period = null;
            m_Version = null;
            m_Entity = null;
            m_ReportType = 0;
            // Clear does not reset the lazy flags, so after Clear the loaded state may no longer
            // fit the emptied value.
            m_XMLReport = "";
            m_IDXMLReportDefinition = Guid.Empty;
        }
        #endregion Definition

        #region Custom Menu

        #endregion Custom Menu

        #region Lazy Loading

        /// <summary>
        /// checks if the object supports lazy loading
        /// </summary>
        /// <returns>true if supports lazy loading, else false</returns>
        internal override bool SupportLazyLoading()
        {
            // Returning true makes the base class use LoadLazy and FreeUnchangedLazyProperties for
            // the XML content.
            return true;
        }

        #endregion Lazy Loading

        #region Refresh & Update

        /// <summary>
        /// Reload
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            // The key and booking store link are converted from their string form, so these
            // columns are expected to hold a value in every row.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDApplicationBookingStore = DWConvertion.ToGuid(dr[MEMBER_IDAPPLICATIONBOOKINGSTORE].ToString());
            if (!(dr[MEMBER_CAPTION] is DBNull))
            {
                this.m_Caption = (String)dr[MEMBER_CAPTION];
            }
            else
            {
                this.m_Caption = null;
            }
            if (!(dr[MEMBER_DESCRIPTION] is DBNull))
            {
                this.m_Description = (String)dr[MEMBER_DESCRIPTION];
            }
            else
            {
                this.m_Description = null;
            }
            if (!(dr[MEMBER_YEAR] is DBNull))
            {
                this.m_Year = (String)dr[MEMBER_YEAR];
            }
            else
            {
                this.m_Year = null;
            }
            if (!(dr[MEMBER_PERIOD] is DBNull))
            {
                this.m_Period = (String)dr[MEMBER_PERIOD];
            }
            else
            {
                this.m_Period = null;
            }
            if (!(dr[MEMBER_VERSION] is DBNull))
            {
                this.m_Version = (String)dr[MEMBER_VERSION];
            }
            else
            {
                this.m_Version = null;
            }
            if (!(dr[MEMBER_ENTITY] is DBNull))
            {
                this.m_Entity = (String)dr[MEMBER_ENTITY];
            }
            else
            {
                this.m_Entity = null;
            }
            // ReportType has no DBNull check, so a NULL in this column makes Convert.ToInt32
            // return 0 rather than fail.
            m_ReportType = Convert.ToInt32(dr[MEMBER_REPORTTYPE]);
            // A NULL definition link is read back as Guid.Empty, which the XMLReportDefinition
            // getter then turns into null.
            if (!(dr[MEMBER_IDXMLREPORTDEFINITION] is DBNull))
            {
                m_IDXMLReportDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLREPORTDEFINITION].ToString());
            }
            else
            {
                m_IDXMLReportDefinition = Guid.Empty;
            }
        }

        /// <summary>
        /// Update
        /// </summary>
        /// <param name="dt">Table to setup DataRow</param>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // XMLReport is lazy, so it is loaded before the row is built; otherwise an unloaded
            // object would write its empty field default over the stored XML content.
            if (!this.LazyLoaded())
            {
                this.LoadLazyProperties(true);
            }
            // Important: use member variables (like m_X) instead of properties (like X)
            //            so the object is not considered being changed
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDAPPLICATIONBOOKINGSTORE)] = m_IDApplicationBookingStore;
            arr[dt.Columns.IndexOf(MEMBER_CAPTION)] = m_Caption;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            arr[dt.Columns.IndexOf(MEMBER_YEAR)] = m_Year;
            arr[dt.Columns.IndexOf(MEMBER_PERIOD)] = m_Period;
            arr[dt.Columns.IndexOf(MEMBER_VERSION)] = m_Version;
            arr[dt.Columns.IndexOf(MEMBER_ENTITY)] = m_Entity;
            arr[dt.Columns.IndexOf(MEMBER_REPORTTYPE)] = m_ReportType;
            arr[dt.Columns.IndexOf(MEMBER_XMLREPORT)] = m_XMLReport;
            // Guid.Empty stands for no linked report definition and is written as a database NULL,
            // the reverse of the mapping in RefreshMember.
            if (m_IDXMLReportDefinition == Guid.Empty)
            {
                arr[dt.Columns.IndexOf(MEMBER_IDXMLREPORTDEFINITION)] = DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(MEMBER_IDXMLREPORTDEFINITION)] = m_IDXMLReportDefinition;
            }
        }

        /// <summary>
        /// Update the members of a datarow to save
        /// </summary>
        protected override void UpdateMemberFinished()
        {
            if (m_Changed_XMLReport) {
                m_Changed_XMLReport = false;
            }
        }

        /// <summary>
        /// Load the lazy properties of the specified row
        /// </summary>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (this.IsValid)
            {
                 // Loads when the value has not been fetched yet, or when a refresh is asked for,
                 // so a value already set through the setter is kept unless refresh is true.
                 if (!m_Lazy_XMLReport || (m_Lazy_XMLReport && refresh != false))
                 {
                      if (!(dr[MEMBER_XMLREPORT] is DBNull))
                      {
                           this.m_XMLReport = (String)dr[MEMBER_XMLREPORT];
                      }
                      else
                      {
                           // A database NULL becomes null here, while Clear and the field default
                           // use an empty string, so callers can meet both for an empty report.
                           this.m_XMLReport = null;
                      }
                      // Marks the value as loaded and unchanged, so a later free may drop it and
                      // the next getter reloads it.
                      m_Lazy_XMLReport = true;
                      m_Changed_XMLReport = false;
                 }
            }
        }

        /// <summary>
        /// Forces unchanged lazy loaded properties to get unavailable
        /// </summary>
        /// <param name="recursive">if this object should be clear recoursive.</param>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            // Only a loaded and unmodified value is dropped; a pending edit made through the
            // setter survives until it is written.
            if (m_Lazy_XMLReport && !m_Changed_XMLReport)
            {
                m_Lazy_XMLReport = false;
                m_XMLReport = null;
            }
        }

        /// <summary>
        /// Writes changed values to the database and forces update to child objects as well.
        /// </summary>
        /// <param name="recursive">if this object should be updated recoursive.</param>
        /// <remarks>The save is only done, if the checkout is ok and the save is a new object or the object is not new. For child
        /// object see the rules for checkout and change in DataObjectBase.Checkout() and DataObjectBase.CanChange() </remarks>
        internal override global::System.Boolean UpdateWithChildCollections(global::System.Boolean recursive, global::System.Boolean throwException)
        {
            // An invalid object, or one that is neither checked out nor new, is skipped and still
            // counts as success.
            if (this.IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                {
                    // False is returned only when Update itself reports a failure; this object has
                    // no child collections to save.
                    if (!Update(throwException)) {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion Refresh & Update

        #region Properties
        /// <summary>
        /// The ID.
        /// The field ID is mandatory.
        /// </summary>
        /// <remarks>Type: Guid</remarks>
        public global::System.Guid ID
        {
            get
            {
                return m_ID;
            }
        }

        public ObjectId Oid
        {
            get
            {
                // The ObjectId is built once from the current ID and cached; it does not follow a
                // later change of m_ID through Identification.
                return _id ?? (_id = new ObjectId(m_ID));
            }
        }

        public ApplicationReportHistories History
        {
            get
            {
                // Each read creates a new history collection through the factory, so callers
                // should keep the result rather than read the property repeatedly.
                ApplicationReportHistories c = Root().Factory.CreateApplicationReportHistories(Root(), this);
                return c;
            }
        }


        /// <summary>
        /// IDApplicationBookingStore.
        /// The fields type is Guid.
        /// </summary>
        public global::System.Guid IDApplicationBookingStore
        {
            get
            {
                OnAccess();
                return m_IDApplicationBookingStore;
            }
            set
            {
                // Setters refresh the object first only when the root allows it, so a write may
                // otherwise work on members that have not been reloaded.
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                // CanChange decides whether the object may be edited; when it refuses, the value
                // is dropped without notice and nothing is marked as changed.
                if (CanChange(true))
                {
                    m_IDApplicationBookingStore = value;
                    // Assigning a booking store whose report collection differs from the current
                    // parent moves this object into that collection, keeping the tree in line with
                    // the stored link.
                    if (this.ApplicationBookingStore != null && !this.Parent.Equals(this.ApplicationBookingStore.ApplicationReports))
                    {
                      ApplicationContext.Log.Debug(GetType(), 101, "ApplicationReport {0} is changing Parent to {1}", this.Identification(), this.ApplicationBookingStore.Identification());
                      this.Parent = this.ApplicationBookingStore.ApplicationReports;
                    }
                    SetChanged();
                }
            }
        }

        #region Relationship ApplicationReports_ApplicationBookingStore
        /// <summary>
        /// Returns the ApplicationBookingStore to which this Guid refers to.
        /// </summary>
        public ApplicationBookingStore ApplicationBookingStore
        {
            get
            {
                // Guid.Empty means no booking store is linked, so null is returned without a
                // lookup.
                if (m_IDApplicationBookingStore != Guid.Empty)
                {
                    // The root cache is tried first; only on a miss is a new collection created
                    // and filtered by the upper-cased ID.
                    ITreeBase nameObj = Root().Cache.GetObject(m_IDApplicationBookingStore);
                    if (nameObj is ApplicationBookingStore)
                        return (ApplicationBookingStore)nameObj;
                    ApplicationBookingStores c = Root().Factory.CreateApplicationBookingStores(null, IsReadOnly);
                    // The ID is upper-cased inside the filter string, so the lookup matches the
                    // stored key form.
                    c.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDApplicationBookingStore.ToString().ToUpper() + "'");
                    return c[m_IDApplicationBookingStore];
                }
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Caption.
        /// The fields type is string.
        /// </summary>
        public global::System.String Caption
        {
            get
            {
                OnAccess();
                return m_Caption;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_Caption = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Description.
        /// The fields type is string.
        /// </summary>
        public global::System.String Description
        {
            get
            {
                OnAccess();
                return m_Description;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_Description = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Year.
        /// The fields type is string.
        /// </summary>
        public global::System.String Year
        {
            get
            {
                OnAccess();
                return m_Year;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_Year = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Period.
        /// The fields type is string.
        /// </summary>
        public global::System.String Period
        {
            get
            {
                OnAccess();
                return m_Period;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_Period = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Version.
        /// The fields type is string.
        /// </summary>
        public global::System.String Version
        {
            get
            {
                OnAccess();
                return m_Version;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_Version = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Entity.
        /// The fields type is string.
        /// </summary>
        public global::System.String Entity
        {
            get
            {
                OnAccess();
                return m_Entity;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_Entity = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// ReportType.
        /// The fields type is int32.
        /// </summary>
        public global::System.Int32 ReportType
        {
            get
            {
                OnAccess();
                return m_ReportType;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_ReportType = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// XMLReport.
        /// The fields type is string.
        /// </summary>
        public global::System.String XMLReport
        {
            get
            {
                OnAccess();
                // The getter loads only when neither this field nor the object as a whole is
                // marked as lazily loaded.
                if (!m_Lazy_XMLReport && !this.LazyLoaded())
                {
                    LoadLazyProperties(true);
                }
                return m_XMLReport;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_XMLReport = value;
                    // Marking the field as loaded keeps a later LoadLazy without refresh from
                    // replacing the new value with the stored one.
                    m_Lazy_XMLReport = true;
                    // The changed flag protects the value from FreeUnchangedLazyProperties until
                    // UpdateMemberFinished clears it.
                    m_Changed_XMLReport = true;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// IDXMLReportDefinition.
        /// The fields type is Guid.
        /// </summary>
        public global::System.Guid XMLReportDefinitionID
        {
            // Unlike the other getters, this one does not call OnAccess and returns the member as
            // it stands.
            get
            {
                return m_IDXMLReportDefinition;
            }
            // This setter changes the link without CanChange or SetChanged, so the change is not
            // tracked as an edit.
            internal set
            {
                m_IDXMLReportDefinition = value;
            }
        }

        #region Relationship ApplicationReport_XMLReportDefinition
        /// <summary>
        /// Returns the XMLType to which this Guid refers to.
        /// </summary>
        public XMLType XMLReportDefinition
        {
            get
            {
                OnAccess();
                if (m_IDXMLReportDefinition != Guid.Empty)
                {
                    ITreeBase nameObj = Root().Cache.GetObject(m_IDXMLReportDefinition);
                    if (nameObj is XMLType)
                        return (XMLType)nameObj;
                    // The cache is checked first; a miss creates a filtered XMLTypes collection
                    // with the same read-only state as this object.
                    XMLTypes c = Root().Factory.CreateXMLTypes(null, IsReadOnly);
                    c.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDXMLReportDefinition.ToString().ToUpper() + "'");
                    return c[m_IDXMLReportDefinition];
                }
                return null;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // A definition from another root cannot be linked, so it clears the link
                        // just like a null value does.
                        if (this.Root() == value.Root())
                        {
                            m_IDXMLReportDefinition = value.Identification();
                        }
                        else
                            m_IDXMLReportDefinition = Guid.Empty;
                    }
                    else
                        m_IDXMLReportDefinition = Guid.Empty;
                    SetChanged();
                }
            }
        }
        #endregion
        #endregion Properties

        #region Save & Delete object
        #endregion Save & Delete object
    } // class end
} // namespace AlnoLix.Tree
