/*
 * Represents one stored link between a task report, identified by a Guid, and a list view,
 * identified by an int, with a start name and an optional stop name. RefreshMember copies a
 * DataRow's five columns into the fields, and UpdateMember writes the fields back into a row array
 * by column position. Property getters call OnAccess before returning a field. Setters change a
 * field only when CanChange allows it and then mark the object changed through SetChanged. The
 * related task report is resolved from the root's cache first and otherwise loaded by a filtered
 * query.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.ServerAPI;
using AlnoLix.Tools;
using AlnoLix.Resource;
using AlnoLix.Replication;
using System.Data.SqlClient;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Class for the object ReportingTaskListview
	/// </summary>
    public class ReportingTaskListview : DataObjectBase
    {
    #region CONSTANTS
		
		/// <summary>
		/// The MEMBER_ constants are the column names read in RefreshMember and written in
		/// UpdateMember.
		/// </summary>
		internal const string CLASSNAME = "ReportingTaskListview";
		internal const string OBJECT_TYPE = "ReportingTaskListview";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDREPORTINGTASKREPORT = "IDReportingTaskReport";
		internal const string MEMBER_IDLISTVIEW = "IDListview";
		internal const string MEMBER_STARTUNIQUEMEMBERNAME = "StartUniqueMemberName";
		internal const string MEMBER_STOPUNIQUEMEMBERNAME = "StopUniqueMemberName";
	#endregion

    #region PROPERTY NAME CONSTANTS

		public static string Property_ID
        {
			get
			{
				return MEMBER_ID;
			}
		}
		public static string Property_IDReportingTaskReport
        {
			get
			{
				return MEMBER_IDREPORTINGTASKREPORT;
			}
		}
		public static string Property_IDListview
        {
			get
			{
				return MEMBER_IDLISTVIEW;
			}
		}
		public static string Property_StartUniqueMemberName
        {
			get
			{
				return MEMBER_STARTUNIQUEMEMBERNAME;
			}
		}
		public static string Property_StopUniqueMemberName
        {
			get
			{
				return MEMBER_STOPUNIQUEMEMBERNAME;
			}
		}
    #endregion

        internal override StringCollection DataMembers()
        {
			// Lists the same five columns that RefreshMember and UpdateMember handle.
			return new StringCollection()
			{
				MEMBER_ID,
				MEMBER_IDREPORTINGTASKREPORT,
				MEMBER_IDLISTVIEW,
				MEMBER_STARTUNIQUEMEMBERNAME,
				MEMBER_STOPUNIQUEMEMBERNAME
			};
        }

		private Guid m_ID;
		private Guid m_IDReportingTaskReport;
		private int m_IDListview;
		/// <summary>
		/// Starts as null, while the start name below starts as an empty string; Clear restores the
		/// same two defaults.
		/// </summary>
		private string m_StopUniqueMemberName;

		private string m_StartUniqueMemberName = string.Empty;


        #region STANDARD CONSTRUCTORS
		
		protected internal ReportingTaskListview(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		#endregion

		#region IDENTIFICATION
		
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
			return MEMBER_ID;
		}
		
		internal override bool IsSsoMember()
        {
			return OBJECTGROUP_SSO;
		}
		
		/// <summary>
		/// Returns true, so instances may sit under more than one parent type.
		/// </summary>
		internal override bool MultipleParentType()
        {
			return true;
		}
		
		/// <summary>
		/// This object has no display name, so an empty string is returned.
		/// </summary>
		public override string IdentificationName()
        {
			return string.Empty;
		}
		
		public override string ObjectType()
        {
			return OBJECT_TYPE;
		}
		
		public static string ObjectName()
        {
			return OBJECT_TYPE;
		}
		
		protected override void RefreshCollections()
        {
			// With no child collections, the body only returns, whether or not an ID is set.
			if (ID == Guid.Empty)
				return;
		}
		
		protected override bool MakeNameUnique()
        {
			return false;
		}
		
		#endregion

		/// <summary> 
		/// Cleaning all the member Objects and returning Default 
		/// </summary>
		protected internal override void  Clear()
		{
			// m_ID is not reset here; only the four data fields go back to their defaults.
			base.Clear();
			this.m_IDReportingTaskReport = Guid.Empty;
			this.m_IDListview = 0;
			this.m_StartUniqueMemberName = string.Empty;
			this.m_StopUniqueMemberName = null;
		}
		
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		
		#region SELECTS
		
		#region MEMBER
		internal override void RefreshMember(DataRow dr)
        {
			// The Guid columns are converted through their string form.
			this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			this.m_IDReportingTaskReport = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGTASKREPORT].ToString());
			// A DBNull list view ID makes Convert.ToInt32 throw, so the column must hold a value.
			this.m_IDListview = Convert.ToInt32(dr[MEMBER_IDLISTVIEW]);
			
			// A direct cast, so a DBNull start name throws; only the stop name is allowed to be
			// DBNull, which becomes null in the field.
			this.m_StartUniqueMemberName = (string)dr[MEMBER_STARTUNIQUEMEMBERNAME];
			if (!(dr[MEMBER_STOPUNIQUEMEMBERNAME] is DBNull))
            {
				this.m_StopUniqueMemberName = (string)dr[MEMBER_STOPUNIQUEMEMBERNAME];
			}
			else
            {
				this.m_StopUniqueMemberName = null;
			}
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
			// Each value goes to the array position of its column; every one of the five columns
			// must be in the table, because IndexOf returns -1 for a missing name.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGTASKREPORT)] = this.m_IDReportingTaskReport;
			arr[dt.Columns.IndexOf(MEMBER_IDLISTVIEW)] = this.m_IDListview;
			arr[dt.Columns.IndexOf(MEMBER_STARTUNIQUEMEMBERNAME)] = this.m_StartUniqueMemberName;
			arr[dt.Columns.IndexOf(MEMBER_STOPUNIQUEMEMBERNAME)] = this.m_StopUniqueMemberName;
		}

		protected override void UpdateMemberFinished()
        {
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			// Lazy loading is reported as unsupported above, so there is nothing to load beyond
			// the validity check.
			if (!IsValid)
				return;


		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		
		/// <summary>
		/// No child collections exist, so recursive has no effect and only this object is written.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
			if (IsValid)
            {
				// Only checked-out or new objects are written; an unchanged or invalid object
				// returns true without a write.
				if (IsCheckedout || IsNew)
                {
					// False is returned only when Update fails, which can happen only when
					// throwException is false.
					if (!Update(throwException))
                    {
						return false;
					}
				}
			}

			
			return true;
		}
		
		#endregion

		#endregion

        #region REFLECTION
		
		/// <summary> 
		/// Identification of this Object in the database 
		/// </summary> 
		public Guid ID { get { return this.m_ID; }}

		
		
		public ReportingTaskListviews Parent
		{ 
			get
			{
				// OnAccess runs before the stored parent is cast to the list view collection type.
				OnAccess();
				return (ReportingTaskListviews)m_Parent;
			}
		}
		
		public ReportingTaskListviewHistories History
        {
			get
            {
				// Each read builds a new history collection through the factory, passing this
				// object as its parent.
				ReportingTaskListviewHistories History = this.Root().Factory.CreateReportingTaskListviewHistories(this.Root(), this);
				return History;
			}
		}
		

		/// <summary> 
		/// Declaração da Propriedade de External Management - IDREPORTINGTASKREPORT 
		/// </summary> 
		public Guid IDReportingTaskReport
		{ 
			get
			{
				OnAccess();
				return this.m_IDReportingTaskReport;
			}
			set
			{
				// OnAccess is called from the setter only when the root allows setters to refresh
				// the member.
				if (this.Root().AllowSetterToRefreshMember)
                {
					OnAccess();
				}
				// CanChange(true) gates the write; when it returns false the value is dropped and
				// the object is not marked changed.
				if (CanChange(true))
                {
					this.m_IDReportingTaskReport = value;
					SetChanged();
				}
			}
		}

		public ReportingTaskReport ReportingTaskReport
        {
			get
            {
				// Reads the field directly without OnAccess; an empty Guid gives null with no
				// lookup.
				if (this.m_IDReportingTaskReport != Guid.Empty)
                {
					ITreeBase obj = this.Root().Cache.GetObject(this.m_IDReportingTaskReport);
					// A cache hit of the right type is returned without a query.
					if (obj is ReportingTaskReport)
						return (ReportingTaskReport) obj;

					ReportingTaskReports objs = this.Root().Factory.CreateReportingTaskReports(null, IsReadOnly);
					// Loads a new collection filtered by ID with the upper-cased Guid, then
					// returns the entry indexed by that Guid.
					objs.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDReportingTaskReport.ToString().ToUpper() + "'");
					return objs[this.m_IDReportingTaskReport];
				}
				return null;
			}
		}

		

		/// <summary> 
		/// Declaração da Propriedade de External Management - IDLISTVIEW 
		/// </summary> 
		public int IDListview
		{ 
			get
			{
				OnAccess();
				return this.m_IDListview;
			}
			set
			{
				// Follows the same rule as IDReportingTaskReport: OnAccess only when the root
				// allows it, and the write only when CanChange permits.
				if (this.Root().AllowSetterToRefreshMember)
                {
					OnAccess();
				}
				if (CanChange(true))
                {
					this.m_IDListview = value;
					SetChanged();
				}
			}
		}

		/// <summary> 
		/// Declaração da Propriedade de External Management - STARTUNIQUEMEMBERNAME 
		/// </summary> 
		public string StartUniqueMemberName
		{ 
			get
			{
				OnAccess();
				return this.m_StartUniqueMemberName;
			}
			set
			{
				// Same guard as the other setters, so a blocked change leaves the previous name in
				// place.
				if (this.Root().AllowSetterToRefreshMember)
                {
					OnAccess();
				}
				if (CanChange(true))
                {
					this.m_StartUniqueMemberName = value;
					SetChanged();
				}
			}
		}

		/// <summary> 
		/// Declaração da Propriedade de External Management - STOPUNIQUEMEMBERNAME 
		/// </summary> 
		public string StopUniqueMemberName
		{ 
			get
			{
				OnAccess();
				return this.m_StopUniqueMemberName;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
                {
					OnAccess();
				}
				// Null may be assigned; UpdateMember then writes null into the stop name column.
				if (CanChange(true))
                {
					this.m_StopUniqueMemberName = value;
					SetChanged();
				}
			}
		}

		#endregion
    }
}
