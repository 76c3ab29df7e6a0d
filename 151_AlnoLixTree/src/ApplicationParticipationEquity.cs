/*
 * Holds one equity line of an application participation as a data-bound object, mapping thirteen
 * named columns between a DataRow and private fields and exposing them as properties to the
 * DataObjectBase machinery. RefreshMember fills the fields from a row, UpdateMember writes them
 * back into an object array placed by column index, and Clear resets them. Getters call OnAccess
 * before reading a field. Setters assign and call SetChanged only when CanChange(true) allows it.
 * PartChange turns IDPartChange into an object, looking in the root cache first and otherwise
 * loading a filtered collection.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using AlnoLix.Tools;

namespace AlnoLix.Tree {
	public class ApplicationParticipationEquity : DataObjectBase {

		internal const string CLASSNAME = "ApplicationParticipationEquity";
		internal const string OBJECT_TYPE = "ApplicationParticipationEquity";
		internal const bool OBJECTGROUP_SSO = false;
		/// <summary>
		/// Column names shared by DataMembers, RefreshMember, UpdateMember and the static Property_
		/// getters, so renaming one changes the column name in all of them at once.
		/// </summary>
		internal const string MEMBER_ID  = "ID";
		internal const string MEMBER_IDPARTCHANGE  = "IDPartChange";
		internal const string MEMBER_EQUITYNUMBER  = "EquityNumber";
		internal const string MEMBER_ACCOUNT  = "Account";
		internal const string MEMBER_VALUE  = "Value";
		internal const string MEMBER_DETAIL  = "Detail";
		internal const string MEMBER_SEGMENT1  = "Segment1";
		internal const string MEMBER_PARTNERSEGMENT1  = "PartnerSegment1";
		internal const string MEMBER_SEGMENT2  = "Segment2";
		internal const string MEMBER_PARTNERSEGMENT2  = "PartnerSegment2";
		internal const string MEMBER_SEGMENT3  = "Segment3";
		internal const string MEMBER_PARTNERSEGMENT3  = "PartnerSegment3";
		internal const string MEMBER_AMORTLEVEL  = "AmortLevel";

		/// <summary>
		/// Created on first read of Properties. UpdateProperties skips it while it is still null.
		/// </summary>
		private Properties m_Properties;

		/// <summary>
		/// Has no public setter; it changes only through Identification(Guid) or RefreshMember.
		/// </summary>
		private Guid m_ID = Guid.Empty;
		private Guid m_IDPartChange = Guid.Empty;
		private int m_EquityNumber = 0;
		private string m_Account = string.Empty;
		private double m_Value = 0;
		/// <summary>
		/// The optional text fields from here down hold null when their column is DBNull, and
		/// UpdateMember writes that null back unchanged.
		/// </summary>
		private string m_Detail;
		private string m_Segment1;
		private string m_PartnerSegment1;
		private string m_Segment2;
		private string m_PartnerSegment2;
		private string m_Segment3;
		private string m_PartnerSegment3;
		private string m_AmortLevel;

		public static string Property_ID {
			get { return MEMBER_ID; }
		}
		public static string Property_IDPartChange {
			get { return MEMBER_IDPARTCHANGE; }
		}
		public static string Property_EquityNumber {
			get { return MEMBER_EQUITYNUMBER; }
		}
		public static string Property_Account {
			get { return MEMBER_ACCOUNT; }
		}
		public static string Property_Value {
			get { return MEMBER_VALUE; }
		}
		public static string Property_Detail {
			get { return MEMBER_DETAIL; }
		}
		public static string Property_Segment1 {
			get { return MEMBER_SEGMENT1; }
		}
		public static string Property_PartnerSegment1 {
			get { return MEMBER_PARTNERSEGMENT1; }
		}
		public static string Property_Segment2 {
			get { return MEMBER_SEGMENT2; }
		}
		public static string Property_PartnerSegment2 {
			get { return MEMBER_PARTNERSEGMENT2; }
		}
		public static string Property_Segment3 {
			get { return MEMBER_SEGMENT3; }
		}
		public static string Property_PartnerSegment3 {
			get { return MEMBER_PARTNERSEGMENT3; }
		}
		public static string Property_AmortLevel {
			get { return MEMBER_AMORTLEVEL; }
		}
		/// <summary>
		/// Builds a new collection on each call, listing the same thirteen names in declaration
		/// order.
		/// </summary>
		internal override StringCollection DataMembers() {
			return new StringCollection{
MEMBER_ID, MEMBER_IDPARTCHANGE, MEMBER_EQUITYNUMBER, MEMBER_ACCOUNT, MEMBER_VALUE, MEMBER_DETAIL, MEMBER_SEGMENT1, MEMBER_PARTNERSEGMENT1, MEMBER_SEGMENT2, MEMBER_PARTNERSEGMENT2, MEMBER_SEGMENT3, MEMBER_PARTNERSEGMENT3, MEMBER_AMORTLEVEL
}; 		}
		protected internal ApplicationParticipationEquity(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}
		public override Guid Identification() {
			return m_ID;
		}
		internal override void Identification(Guid ID) {
			m_ID = ID;
		}
		internal override string IdentificationColumn() {
			return MEMBER_ID;
		}
		internal override bool IsSsoMember() {
			return OBJECTGROUP_SSO;
		}
		/// <summary>
		/// Returns a fixed true. Parent is still cast to ApplicationParticipationEquitys when it is
		/// read.
		/// </summary>
		internal override bool MultipleParentType() {
			return true;
		}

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
			return CLASSNAME;
		}

		protected override void UpdateProperties()
		{
			if(m_Properties != null) m_Properties.Update();
		}
		protected override void RefreshCollections()
		{
			if (ID == Guid.Empty) return;
		}
		protected override bool MakeNameUnique() { return false; }

		///<summary>
		///Vai setar o objeto para seu estado inicial, sem nenhuma propriedade alimentada
		///</summary>
		protected internal override void Clear()
		{
			// Calls the base reset first, then clears the local fields. Account goes back to an
			// empty string, as in its initializer, while the optional text fields go back to null.
			base.Clear();
			this.m_IDPartChange = Guid.Empty;
			this.m_EquityNumber = 0;
			this.m_Account = string.Empty;
			this.m_Detail = null;
			this.m_Segment1 = null;
			this.m_PartnerSegment1 = null;
			this.m_Segment2 = null;
			this.m_PartnerSegment2 = null;
			this.m_Segment3 = null;
			this.m_PartnerSegment3 = null;
			this.m_AmortLevel = null;
		}

		internal override bool SupportLazyLoading() { return false; }
		internal override void RefreshMember(DataRow dr)
		{
				// The ID columns are turned into text and then parsed with DWConvertion.ToGuid.
				// EquityNumber, Account and Value are read with no DBNull check, so
				// Convert.ToInt32 or the string cast throws if any of those columns is null.
				m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
				m_IDPartChange = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDPARTCHANGE].ToString());
				m_EquityNumber = Convert.ToInt32(dr[MEMBER_EQUITYNUMBER]);
				m_Account = (string)dr[MEMBER_ACCOUNT];
				m_Value = Convert.ToDouble(dr[MEMBER_VALUE]);
			// Each optional column follows the same pattern: DBNull gives null, and any other
			// value is cast straight to string.
			if (!(dr[MEMBER_DETAIL] is System.DBNull)) {
				m_Detail = (string)dr[MEMBER_DETAIL];
			}
			else
			{
				m_Detail = null;
			}
			if (!(dr[MEMBER_SEGMENT1] is System.DBNull)) {
				m_Segment1 = (string)dr[MEMBER_SEGMENT1];
			}
			else
			{
				m_Segment1 = null;
			}
			if (!(dr[MEMBER_PARTNERSEGMENT1] is System.DBNull)) {
				m_PartnerSegment1 = (string)dr[MEMBER_PARTNERSEGMENT1];
			}
			else
			{
				m_PartnerSegment1 = null;
			}
			if (!(dr[MEMBER_SEGMENT2] is System.DBNull)) {
				m_Segment2 = (string)dr[MEMBER_SEGMENT2];
			}
			else
			{
				m_Segment2 = null;
			}
			if (!(dr[MEMBER_PARTNERSEGMENT2] is System.DBNull)) {
				m_PartnerSegment2 = (string)dr[MEMBER_PARTNERSEGMENT2];
			}
			else
			{
				m_PartnerSegment2 = null;
			}
			if (!(dr[MEMBER_SEGMENT3] is System.DBNull)) {
				m_Segment3 = (string)dr[MEMBER_SEGMENT3];
			}
			else
			{
				m_Segment3 = null;
			}
			if (!(dr[MEMBER_PARTNERSEGMENT3] is System.DBNull)) {
				m_PartnerSegment3 = (string)dr[MEMBER_PARTNERSEGMENT3];
			}
			else
			{
				m_PartnerSegment3 = null;
			}
			if (!(dr[MEMBER_AMORTLEVEL] is System.DBNull)) {
				m_AmortLevel = (string)dr[MEMBER_AMORTLEVEL];
			}
			else
			{
				m_AmortLevel = null;
			}
		}
		/// <summary>
		/// Each slot is found by dt.Columns.IndexOf, so the table's column order doesn't have to
		/// match DataMembers. A column missing from dt gives index -1, and the assignment throws
		/// IndexOutOfRangeException.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr) {
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPARTCHANGE)] = m_IDPartChange;
			arr[dt.Columns.IndexOf(MEMBER_EQUITYNUMBER)] = m_EquityNumber;
			arr[dt.Columns.IndexOf(MEMBER_ACCOUNT)] = m_Account;
			arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
			arr[dt.Columns.IndexOf(MEMBER_DETAIL)] = m_Detail;
			arr[dt.Columns.IndexOf(MEMBER_SEGMENT1)] = m_Segment1;
			arr[dt.Columns.IndexOf(MEMBER_PARTNERSEGMENT1)] = m_PartnerSegment1;
			arr[dt.Columns.IndexOf(MEMBER_SEGMENT2)] = m_Segment2;
			arr[dt.Columns.IndexOf(MEMBER_PARTNERSEGMENT2)] = m_PartnerSegment2;
			arr[dt.Columns.IndexOf(MEMBER_SEGMENT3)] = m_Segment3;
			arr[dt.Columns.IndexOf(MEMBER_PARTNERSEGMENT3)] = m_PartnerSegment3;
			arr[dt.Columns.IndexOf(MEMBER_AMORTLEVEL)] = m_AmortLevel;
		}
		protected override void UpdateMemberFinished() {
		}
		protected override void LoadLazy(DataRow dr, bool refresh){
			if (!this.IsValid && !refresh) return;
		}
		protected override void FreeUnchangedLazyProperties(bool recursive){
		}
		/// <summary>
		/// Saves only an object that is valid and either checked out or new, and returns false only
		/// when Update fails. Invalid or unchanged objects return true without writing anything,
		/// and no child collections are visited.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException){
			if (IsValid) {
				if ((IsCheckedout) | (IsNew)) {
					if (!Update(throwException)) {
						return false;
					}
				}
			}
			return true;
		}

		#region Public Properties
		public Guid ID {
			get {
				return m_ID;
			}
		}
		/// <summary>
		/// OnAccess runs before the cast. A parent of any other collection type makes the cast
		/// throw InvalidCastException.
		/// </summary>
		public ApplicationParticipationEquitys Parent {
			get {
				OnAccess();
				return (ApplicationParticipationEquitys)m_Parent;
			}
		}
		public AlnoLix.Tree.ApplicationParticipationEquityHistories History {
			get {
				// Calls the factory on every access and doesn't store the result, so each read can
				// give a separate history collection.
				AlnoLix.Tree.ApplicationParticipationEquityHistories obj = Root().Factory.CreateApplicationParticipationEquityHistories(Root(), this);
				return obj;
			}
		}
		public Properties Properties {
			get {
				// Init(this) binds the new Properties to this object once. Later reads return the
				// same instance.
				if (m_Properties == null) {
					m_Properties = new Properties(Root());
					m_Properties.Init(this);
				}
				return m_Properties;
			}
		}
		public Guid IDPartChange {
			get {
				
				OnAccess();
				
				return m_IDPartChange;
			}
			set {
					// The setter reloads the current state through OnAccess only when the root
					// allows it. After that, CanChange(true) decides whether the value is stored
					// and the object marked changed. When it returns false, the assignment is
					// skipped without any error raised here.
					if (Root().AllowSetterToRefreshMember) {
						OnAccess();
					}

				if (CanChange(true)) {
					m_IDPartChange = value;
						SetChanged();
				}
			}
		}
		public AlnoLix.Tree.ApplicationParticipationChange PartChange {
			get {
				// An empty IDPartChange gives null at once, with no lookup.
				if (m_IDPartChange != Guid.Empty) {
					ITreeBase item = Root().Cache.GetObject(m_IDPartChange);
					// A cached object under the same Guid counts only if it is an
					// ApplicationParticipationChange. Anything else falls through to a database
					// load.
					if (item is ApplicationParticipationChange) {
						return (ApplicationParticipationChange) item;
					}
					// The fallback collection has a null parent and takes this object's read-only
					// flag. Its filter is WC_PREFIX plus ID='<Guid in upper case>', and the result
					// is looked up by the same Guid.
					ApplicationParticipationChanges filho = Root().Factory.CreateApplicationParticipationChanges(null, IsReadOnly);
					filho.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDPartChange.ToString().ToUpper() + "'");
					return filho[m_IDPartChange];
				}
				else
				{
					return null;
				}
			}
		}
		/// <summary>
		/// Same getter and setter pattern as IDPartChange. A value set while CanChange(true) is
		/// false is lost, and the field keeps its last loaded number.
		/// </summary>
		public int EquityNumber {
			get {
				
				OnAccess();
				
				return m_EquityNumber;
			}
			set {
					if (Root().AllowSetterToRefreshMember) {
						OnAccess();
					}

				if (CanChange(true)) {
					m_EquityNumber = value;
						SetChanged();
				}
			}
		}
		public string Account {
			get {
				
				OnAccess();
				
				return m_Account;
			}
			set {
					if (Root().AllowSetterToRefreshMember) {
						OnAccess();
					}

				if (CanChange(true)) {
					m_Account = value;
						SetChanged();
				}
			}
		}
		public double Value {
			get {
				
				OnAccess();
				
				return m_Value;
			}
			set {
					if (Root().AllowSetterToRefreshMember) {
						OnAccess();
					}

				if (CanChange(true)) {
					m_Value = value;
						SetChanged();
				}
			}
		}
		/// <summary>
		/// Null is accepted here and kept as null. It is written back as null, just as a DBNull
		/// column is loaded.
		/// </summary>
		public string Detail {
			get {
				
				OnAccess();
				
				return m_Detail;
			}
			set {
					if (Root().AllowSetterToRefreshMember) {
						OnAccess();
					}

				if (CanChange(true)) {
					m_Detail = value;
						SetChanged();
				}
			}
		}
		public string Segment1 {
			get {
				
				OnAccess();
				
				return m_Segment1;
			}
			set {
					if (Root().AllowSetterToRefreshMember) {
						OnAccess();
					}

				if (CanChange(true)) {
					m_Segment1 = value;
						SetChanged();
				}
			}
		}
		public string PartnerSegment1 {
			get {
				
				OnAccess();
				
				return m_PartnerSegment1;
			}
			set {
					if (Root().AllowSetterToRefreshMember) {
						OnAccess();
					}

				if (CanChange(true)) {
					m_PartnerSegment1 = value;
						SetChanged();
				}
			}
		}
		public string Segment2 {
			get {
				
				OnAccess();
				
				return m_Segment2;
			}
			set {
					if (Root().AllowSetterToRefreshMember) {
						OnAccess();
					}

				if (CanChange(true)) {
					m_Segment2 = value;
						SetChanged();
				}
			}
		}
		public string PartnerSegment2 {
			get {
				
				OnAccess();
				
				return m_PartnerSegment2;
			}
			set {
					if (Root().AllowSetterToRefreshMember) {
						OnAccess();
					}

				if (CanChange(true)) {
					m_PartnerSegment2 = value;
						SetChanged();
				}
			}
		}
		public string Segment3 {
			get {
				
				OnAccess();
				
				return m_Segment3;
			}
			set {
					if (Root().AllowSetterToRefreshMember) {
						OnAccess();
					}

				if (CanChange(true)) {
					m_Segment3 = value;
						SetChanged();
				}
			}
		}
		public string PartnerSegment3 {
			get {
				
				OnAccess();
				
				return m_PartnerSegment3;
			}
			set {
					if (Root().AllowSetterToRefreshMember) {
						OnAccess();
					}

				if (CanChange(true)) {
					m_PartnerSegment3 = value;
						SetChanged();
				}
			}
		}
		/// <summary>
		/// The last mapped column. It follows the same OnAccess, CanChange and SetChanged order as
		/// every other setter, so a new column added here also needs entries in DataMembers,
		/// RefreshMember, UpdateMember and Clear.
		/// </summary>
		public string AmortLevel {
			get {
				
				OnAccess();
				
				return m_AmortLevel;
			}
			set {
					if (Root().AllowSetterToRefreshMember) {
						OnAccess();
					}

				if (CanChange(true)) {
					m_AmortLevel = value;
						SetChanged();
				}
			}
		}
		#endregion
	}
}
