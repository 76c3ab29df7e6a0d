namespace AlnoLix.Tree
{

    using System;
    using System.Data;
    using AlnoLix.Tools;

    /// <summary>
    /// Access class represents one <see cref="ReportingTaskPOV"/> in <see cref="ReportingTaskPOVs"/> collection.
    /// </summary>
    public class ReportingTaskPOV : DataObjectBase
    {
        #region Constants
        /// <summary>
        /// Used by clsStandardGeneric to find the object.
        /// </summary>
        internal const string CLASSNAME = "ReportingTaskPOV";
        /// <summary>
        /// Used to set and get the Type for this object when object is added to Changelog - table. 
        /// </summary>
        internal const string OBJECT_TYPE = "ReportingTaskPOV";

        /// <summary>
        /// Indicates is the object in SSO object group - object that supports to give rights to the object. 
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;
        /// <summary>
        /// The name for ID property for GenericProperties object.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        /// <summary>
        /// The name for IDReportingTaskReport property for GenericProperties object.
        /// </summary>
        internal const string MEMBER_IDREPORTINGTASKREPORT = "IDReportingTaskReport";
        /// <summary>
        /// The name for IDReportingPov property for GenericProperties object.
        /// </summary>
        internal const string MEMBER_IDREPORTINGPOV = "IDReportingPov";
        /// <summary>
        /// The name for StartUniqueMemberName property for GenericProperties object.
        /// </summary>
        internal const string MEMBER_STARTUNIQUEMEMBERNAME = "StartUniqueMemberName";
        /// <summary>
        /// The name for StopUniqueMemberName property for GenericProperties object.
        /// </summary>
        internal const string MEMBER_STOPUNIQUEMEMBERNAME = "StopUniqueMemberName";
        #endregion

        #region Properties

        /// <summary>
        /// The name for ID property for GenericProperties object.
        /// </summary>
        public static string Property_ID
        {
            get
            {
                return MEMBER_ID;
            }
        }
        /// <summary>
        /// The name for IDReportingTaskReport property for GenericProperties object.
        /// </summary>
        public static string Property_IDReportingTaskReport
        {
            get
            {
                return MEMBER_IDREPORTINGTASKREPORT;
            }
        }
        /// <summary>
        /// The name for IDReportingPov property for GenericProperties object.
        /// </summary>
        public static string Property_IDReportingPov
        {
            get
            {
                return MEMBER_IDREPORTINGPOV;
            }
        }
        /// <summary>
        /// The name for StartUniqueMemberName property for GenericProperties object.
        /// </summary>
        public static string Property_StartUniqueMemberName
        {
            get
            {
                return MEMBER_STARTUNIQUEMEMBERNAME;
            }
        }
        /// <summary>
        /// The name for StopUniqueMemberName property for GenericProperties object.
        /// </summary>
        public static string Property_StopUniqueMemberName
        {
            get
            {
                return MEMBER_STOPUNIQUEMEMBERNAME;
            }
        }
        #endregion

        #region Members

        private System.Guid m_ID;

        private System.Guid m_IDReportingTaskReport;

        private System.Guid m_IDReportingPov;

        private string m_StopUniqueMemberName;
        #endregion


        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            // Order and names here must match the columns UpdateMember and RefreshMember use,
            // since all three go by these constants.
            System.Collections.Specialized.StringCollection strProp = new System.Collections.Specialized.StringCollection { MEMBER_ID, MEMBER_IDREPORTINGTASKREPORT, MEMBER_IDREPORTINGPOV, MEMBER_STARTUNIQUEMEMBERNAME, MEMBER_STOPUNIQUEMEMBERNAME };
            return strProp;
        }
        /// <summary>
        /// Starts as an empty string, while the stop name starts as null; Clear keeps the same
        /// split.
        /// </summary>
        private string m_StartUniqueMemberName = string.Empty;

        #region Create...

        /// <summary>
        /// Constructor for the ReportingTaskPOV class.
        /// </summary>
        /// <param name="Parent">Parent of the ReportingTaskPOV object, owner that uses this object.</param>
        /// <param name="ReadOnly">Is the access read only</param>
        protected internal ReportingTaskPOV(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }


        #endregion

        #region Functions

        /// <summary>
        /// Identification for the ReportingTaskPOV.
        /// <para>About identifier: Identifier defines GenericProperties current ID. On loading ID definition is made according identifier(if not set,
        /// uses current set value) and existence in table where object is stored. On loading, identifier can be as current ID, but it's recommended that
        /// ID would be set only by library.</para> <para>Clearing of the definitions occurs by <see cref="DataObjectBase.Clear"/>.</para>
        /// </summary>
        /// <returns>current ID</returns>
        public override System.Guid Identification()
        {
            return this.m_ID;
        }

        /// <summary>
        /// Sets the primary key value
        /// </summary>
        /// <param name="ID">New primary key value</param>
        internal override void Identification(System.Guid ID)
        {
            this.m_ID = ID;
        }

        /// <summary>
        /// Returns name for object identification, usually primary key.
        /// </summary>
        /// <returns>column name for identification</returns>
        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }


        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        /// <summary>
        /// Indicates if this object can be fetched via one or multiple parent objects.
        /// </summary>
        internal override bool MultipleParentType()
        {
            // True lets this object be reached through more than one kind of parent.
            return true;
        }

        /// <summary>
        /// Returns the name used to identify the object.  Overrides DataObjectBase.IdentificationName, returns always string.Empty.
        /// </summary>
        /// <returns>Empty string</returns>
        public override string IdentificationName()
        {
            // No name identifies this object, so lookups by name do not apply and only the ID is
            // used.
            return string.Empty;
        }

        /// <summary>
        /// Get the type of the ReportingTaskPOV object.
        /// </summary>
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// Returns the name of the object type
        /// </summary>
        /// <remarks>This function is used internal in clsStandardGeneric -class</remarks>
        public static string ObjectName()
        {
            return CLASSNAME;
        }

        /// <summary>
        /// IdentificationName property is related collections, that should be refreshed on save actions. Currently does nothing.
        /// </summary>
        protected override void RefreshCollections()
        {
            // The computed flag is never used, so this override changes nothing.
            bool tempIsNew = this.ID == System.Guid.Empty;
        }



        /// <summary>
        /// Not relevant to this object.
        /// </summary>
        /// <returns>false</returns>
        protected override bool MakeNameUnique()
        {
            // Returning false means no name uniqueness step is run for this object on save.
            return false;
        }

        /// <summary>
        /// Clear object's members
        /// </summary>
        protected internal override void Clear()
        {
            // Base clearing runs first, then these members are reset; m_ID is not reset here.
            base.Clear();
            this.m_IDReportingTaskReport = System.Guid.Empty;
            this.m_IDReportingPov = System.Guid.Empty;
            this.m_StartUniqueMemberName = string.Empty;
            // Null, not an empty string, marks an unset stop member, matching DBNull in the table.
            this.m_StopUniqueMemberName = null;
        }

        /// <summary>
        /// Supports lazy loading, does not trigger load of GenericProperties class
        /// object when invalid object properties are refreshed. &lt;b&gt;Class does not support lazy
        /// loading&lt;/b&gt; in any case. Value is allways false.
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            // False means every property is loaded with the row and LoadLazy has nothing to fetch.
            return false;
        }

        internal override void RefreshMember(DataRow dr)
        {
            // Values go through ToString before conversion, so DBNull becomes an empty string for
            // DWConvertion.ToGuid to handle.
            this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());

            this.m_IDReportingTaskReport = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGTASKREPORT].ToString());

            this.m_IDReportingPov = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGPOV].ToString());

            // Direct cast, so a DBNull start name throws InvalidCastException; only the stop name
            // is allowed to be null.
            this.m_StartUniqueMemberName = ((string)(dr[MEMBER_STARTUNIQUEMEMBERNAME]));

            // DBNull is mapped to null so the field keeps one empty marker, matching Clear.
            if (!(dr[MEMBER_STOPUNIQUEMEMBERNAME] is System.DBNull))
            {
                this.m_StopUniqueMemberName = ((string)(dr[MEMBER_STOPUNIQUEMEMBERNAME]));
            }
            else
            {
                this.m_StopUniqueMemberName = null;
            }
        }

        /// <summary>
        /// Update ReportingTaskPOV object's members
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Each value is placed by the column's position in dt; a column missing from dt gives
            // IndexOf -1 and an out of range write.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGTASKREPORT)] = this.m_IDReportingTaskReport;
            arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGPOV)] = this.m_IDReportingPov;
            arr[dt.Columns.IndexOf(MEMBER_STARTUNIQUEMEMBERNAME)] = this.m_StartUniqueMemberName;
            // A null stop name is written as null into the array, not as DBNull.
            arr[dt.Columns.IndexOf(MEMBER_STOPUNIQUEMEMBERNAME)] = this.m_StopUniqueMemberName;
        }

        /// <summary>
        /// Called after the members have been updated. Does nothing for this object.
        /// </summary>
        protected override void UpdateMemberFinished()
        {
        }

        /// <summary>
        /// Load a lazy property.  Only checks the validity of the object.
        /// </summary>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            // Only reads IsValid, for whatever checking that getter does; no fields are loaded.
            bool tempIsValid = this.IsValid;
        }

        /// <summary>
        /// Free lazy properties.  Currently does nothing.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }
        /// <summary>
        /// This is used by <see cref="Root"/> object, when updating. Checks for current, deleted
        /// including child-collection objects if <paramref name="recursive"/> is true.
        /// </summary>
        internal override bool UpdateWithChildCollections(
            bool recursive,
            bool throwException)
        {
            // Invalid objects are skipped and still count as success.
            if (IsValid)
            {
                // Only checked out or new objects are written; unchanged ones return true without
                // a save.
                if (IsCheckedout
                    || IsNew)
                {
                    // A failed update returns false only when Update returns false rather than
                    // throwing, which depends on throwException.
                    if (!Update(throwException))
                        return false;

                }
            }
            return true;
        }






        #endregion
        #region Properties

        /// <summary>
        /// Gets the value for primary key for the object.
        /// </summary>
        public System.Guid ID
        {
            get
            {
                return this.m_ID;
            }
        }



        /// <summary>
        /// Returns the object that is parent of this object. 
        /// </summary>
        public ReportingTaskPOVs Parent
        {
            get
            {
                this.OnAccess();
                return ((ReportingTaskPOVs)(this.m_Parent));
            }
        }




        /// <summary>
        /// This collection contains all history records of ReportingTaskPOV. History saving must be on.
        /// </summary>
        /// <value>Read only property.</value>
        public ReportingTaskPOVHistories History
        {
            get
            {
                ReportingTaskPOVHistories tmp;
                // Each read builds a new history collection through the factory, so callers should
                // keep the result rather than reading it again.
                tmp = this.Root().Factory.CreateReportingTaskPOVHistories(this.Root(), this);
                return tmp;
            }
        }


        /// <summary>
        /// Gets or sets the IDReportingTaskReport value for the object. Value is indexed on SQL databases.
        /// </summary>
        public System.Guid IDReportingTaskReport
        {
            get
            {
                this.OnAccess();
                return this.m_IDReportingTaskReport;
            }
            set
            {
                // The root decides whether a setter first refreshes the object from storage, which
                // could otherwise replace pending values.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                // CanChange(true) gates the write, so for a read only object the value and changed
                // flag stay as they were.
                if (this.CanChange(true))
                {
                    this.m_IDReportingTaskReport = value;
                    this.SetChanged();
                }
            }
        }
        /// <summary>
        /// Gets the value from collection by the key defined by IDReportingTaskReport.
        /// </summary>
        /// <value>Returns ReportingTaskReport or nothing.</value>
        public ReportingTaskReport ReportingTaskReport
        {
            get
            {
                // An empty Guid means no report is linked and the getter returns null instead of
                // throwing.
                if (this.m_IDReportingTaskReport != System.Guid.Empty)
                {
                    // lookup can be value object or query to db
                    ITreeBase foundInCache = this.Root().Cache.GetObject(this.m_IDReportingTaskReport);
                    if (foundInCache is ReportingTaskReport)
                    {
                        // check type is object itself
                        return ((ReportingTaskReport)(foundInCache));
                    }
                    // not found create new access object by the key
                    ReportingTaskReports tmp = this.Root().Factory.CreateReportingTaskReports(null, this.IsReadOnly);
                    // Falls back to a query on the upper case ID when the cache holds no report
                    // object with this key.
                    tmp.Init(AlnoLix.Tree.DataObjectBase.WC_PREFIX + "ID='" + 
                                this.m_IDReportingTaskReport.ToString().ToUpper() + "'");
                    // The collection is indexed by the same Guid, so a row that no longer exists
                    // gives back whatever that indexer returns for a miss.
                    return tmp[this.m_IDReportingTaskReport];
                }
                return null;
            }
        }









        /// <summary>
        /// Gets or sets the ReportingPovID value for the object. Value is indexed on SQL databases. Note! No check on value set!
        /// </summary>
        public System.Guid ReportingPovID
        {
            get
            {
                return this.m_IDReportingPov;
            }
            // Internal setter writes the field directly, skipping CanChange and SetChanged, so the
            // change is not marked for saving.
            internal set
            {
                this.m_IDReportingPov = value;
            }
        }
        /// <summary>
        /// Gets or sets the ReportingPov value for the object. Value is indexed on SQL databases.
        /// </summary>
        /// <remarks>
        /// <para>DWCoreEmptyArgumentException means that value that is set is null.</para>
        /// <para>InconsistentMemberPropertyException means that value have different cache ID as the object you are
        /// setting the member.</para><para>Setting is not allowed for read only objects.</para>
        /// </remarks>
        /// <exception cref="AlnoLix.Tools.DWCoreEmptyArgumentException">Gets thrown when value is null.</exception>
        /// <exception cref="AlnoLix.Tree.InconsistentMemberPropertyException">Gets thrown if value is different cache ID as the member
        /// you are setting.</exception>
        public ReportingPOV ReportingPov
        {
            get
            {
                this.OnAccess();
                // Unlike ReportingTaskReport, an empty ID here throws EmptyMemberPropertyException
                // instead of returning null.
                if (this.m_IDReportingPov != System.Guid.Empty)
                {
                    // lookup can be value object or query to db
                    ITreeBase foundInCache = this.Root().Cache.GetObject(this.m_IDReportingPov);
                    if (foundInCache is ReportingPOV)
                    {
                        // check type is object itself
                        return ((ReportingPOV)(foundInCache));
                    }
                    // not found create new access object by the key
                    ReportingPOVs tmp = this.Root().Factory.CreateReportingPOVs(null, this.IsReadOnly);
                    tmp.Init(AlnoLix.Tree.DataObjectBase.WC_PREFIX + "ID='" + 
                                this.m_IDReportingPov.ToString().ToUpper() + "'");
                    return tmp[this.m_IDReportingPov];
                }

                throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ReportingPov");
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    // setter code :
                    if (value != null)
                    {
                        // Both objects must share one root, otherwise the ID could refer to data
                        // under a different root.
                        if (this.Root() == value.Root())
                        {
                            // Only the ID is kept, so the getter later resolves the object again
                            // through cache or query.
                            this.m_IDReportingPov = value.Identification();
                        }
                        else
                        {
                            throw new AlnoLix.Tree.InconsistentMemberPropertyException(AlnoLix.Tree.InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new AlnoLix.Tools.DWCoreEmptyArgumentException("ReportingPov");
                    }
                    // Reached only after a valid value was stored, since both failure branches
                    // throw first.
                    this.SetChanged();
                }
            }
        }



        /// <summary>
        /// Gets or sets the StartUniqueMemberName value for the object. Value is indexed on SQL databases.
        /// </summary>
        public string StartUniqueMemberName
        {
            get
            {
                this.OnAccess();
                return this.m_StartUniqueMemberName;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    // Any string is accepted, including null, even though RefreshMember expects a
                    // non-null value for this column.
                    this.m_StartUniqueMemberName = value;
                    this.SetChanged();
                }
            }
        }



        /// <summary>
        /// Gets or sets the StopUniqueMemberName value for the object. Value is indexed on SQL databases. Value is nullable.
        /// </summary>
        public string StopUniqueMemberName
        {
            get
            {
                this.OnAccess();
                return this.m_StopUniqueMemberName;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    // Null is allowed here and is stored as null, matching a DBNull column value.
                    this.m_StopUniqueMemberName = value;
                    this.SetChanged();
                }
            }
        }

        #endregion
    }
}
