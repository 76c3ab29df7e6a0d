/*
 * Represents a named report variable under a ReportingReport, with a description, an integer
 * persistency and its per-scope values in a ReportingReportVariableVars child collection. Fields
 * move between DataRow and object array through RefreshMember and UpdateMember; the child
 * collection is created on first access and is then refreshed, unloaded and saved together with
 * this object. GetInheritedValue finds the value that applies to the current user by trying a user
 * entry, then an entry for the reporting's preferred role, then a global entry, each fetched with
 * its own query.
 */
namespace AlnoLix.Tree
{
	using System;
	using System.Data;
	using System.Collections.Specialized;
	using AlnoLix.Tools;
	using ZalneZa.Common.Application;
	using ZalneZa.Common;

	public class ReportingReportVariable : DataObjectBase
	{
		internal new const string CLASSNAME = "ReportingReportVariable";
		internal const string OBJECT_TYPE = "ReportingReportVariable";
		internal const bool OBJECTGROUP_SSO = false;

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDREPORTINGREPORT = "IDReportingReport";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_PERSISTENCY = "Persistency";

		private Guid m_ID;
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}

		private Guid m_IDReportingReport;
		public static string Property_IDReportingReport
		{
			get { return MEMBER_IDREPORTINGREPORT; }
		}

		/// <summary>
		/// Starts as an empty string and Clear resets it to one; RefreshMember casts the column
		/// directly, so a DBNull Name throws InvalidCastException.
		/// </summary>
		private string m_Name = "";
		public static string Property_Name
		{
			get { return MEMBER_NAME; }
		}

		private string m_Description;
		public static string Property_Description
		{
			get { return MEMBER_DESCRIPTION; }
		}

		private int m_Persistency;
		public static string Property_Persistency
		{
			get { return MEMBER_PERSISTENCY; }
		}


		internal override StringCollection DataMembers()
		{
			return new StringCollection() {MEMBER_ID, MEMBER_IDREPORTINGREPORT, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_PERSISTENCY};
		}

		private ObjectId _id;
		protected internal ReportingReportVariable(DataCollectionBase<ReportingReportVariable> Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}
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
			return ReportingReportVariable.OBJECTGROUP_SSO;
		}
		internal override bool MultipleParentType()
		{
			return true;
		}
		/// <summary>
		/// Calls OnAccess before returning the name used as this object's identifying name.
		/// </summary>
		public override string IdentificationName()
		{
			OnAccess();
			return m_Name;
		}
		public override string ObjectType()
		{
			return ReportingReportVariable.OBJECT_TYPE;
		}
		public static string ObjectName()
		{
			return ReportingReportVariable.OBJECT_TYPE;
		}
		/// <summary>
		/// Only a child collection that has already been created is forced to refresh; an uncreated
		/// one is left for the ReportingReportVariableVars getter to build.
		/// </summary>
		protected override void RefreshCollections()
		{
			if (this.ID == Guid.Empty) return;
			if (m_ReportingReportVariableVars != null)
			{
				m_ReportingReportVariableVars.ForceRefresh();
			}

		}
		protected override bool MakeNameUnique()
		{
			return true;
		}
		/// <summary>
		/// Dropping the child collection reference makes the next ReportingReportVariableVars
		/// access build a new one from the database.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDReportingReport = Guid.Empty;
			m_Name = "";
			m_Description = null;
			m_Persistency = 0;
			m_ReportingReportVariableVars = null;
		}
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		/// <summary>
		/// ID, IDReportingReport, Name and Persistency have no DBNull check; Description maps
		/// DBNull to null, and Persistency goes through Convert.ToInt32, so any numeric column type
		/// is accepted.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDReportingReport = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGREPORT].ToString());
			m_Name = (string) dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
			{
				m_Description = (string) dr[MEMBER_DESCRIPTION];
			}
			else
			{
				m_Description = null;
			}
			m_Persistency = Convert.ToInt32(dr[MEMBER_PERSISTENCY]);
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Each value goes to the index of its column name in dt, so every MEMBER_ column must
			// exist in dt.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGREPORT)] = m_IDReportingReport;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_PERSISTENCY)] = m_Persistency;
		}
		protected override void UpdateMemberFinished()
		{
		}
		#region lazyloading
		protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
		{
			if (this.IsValid)
			{
			}
		}

		/// <summary>
		/// Child properties are unloaded only when recursive is true and the child collection has
		/// been created.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if ((recursive) && (m_ReportingReportVariableVars != null))
			{
				m_ReportingReportVariableVars.UnloadLazyProperties(recursive);
			}
		}
		#endregion
		#region Update
		/// <summary>
		/// Saves this object when it is valid and checked out or new, then, when recursive and the
		/// children are loaded, asks the child collection to save them; the first failure returns
		/// false. An uncreated child collection is not touched.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (this.IsValid)
			{
				if (this.IsCheckedout || this.IsNew)
				{
					if (!this.Update(throwException)) return false;
				}

				if ((recursive) && (m_ReportingReportVariableVars != null) && (!m_ReportingReportVariableVars.UpdateChilds(recursive, throwException))) return false;
			}

			return true;
		}
		#endregion
		#region public methods and properties
		public Guid ID
		{
			get { return m_ID; }
		}
		public ObjectId Oid
		{
			get { if (this._id == null) this._id = new ObjectId(m_ID); return this._id; }
		}

		public ReportingReportVariableHistories History
		{
			get
			{
				ReportingReportVariableHistories o = this.Root().Factory.CreateReportingReportVariableHistories(this.Root(), this);
				return o;
			}
		}

		public Guid IDReportingReport
		{
			get
			{
				this.OnAccess();
				return m_IDReportingReport;
			}

			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}

				if (this.CanChange(true))
				{
					this.m_IDReportingReport = value;
					// After storing the new ID, moves the object into the new report's
					// ReportingReportVariables collection when Parent is not already that
					// collection.
					if ((this.ReportingReport != null) && (!this.Parent.Equals(this.ReportingReport.ReportingReportVariables)))
					{
						ApplicationContext.Log.Debug(this.GetType(), 101, "ReportingReportVariable {0} is changing Parent to {1}", this.Identification(), this.ReportingReport.Identification());
						this.Parent = this.ReportingReport.ReportingReportVariables;
					}

					this.SetChanged();
				}

			}
		}

		public ReportingReport ReportingReport
		{
			get
			{
				// Looks in the root cache first, then queries a collection by the upper-cased ID;
				// an empty ID gives null.
				if (this.m_IDReportingReport != Guid.Empty)
				{
					ITreeBase o = (ITreeBase) this.Root().Cache.GetObject(this.m_IDReportingReport);
					if (o is ReportingReport) return (ReportingReport) o;
					ReportingReports members = this.Root().Factory.CreateReportingReports(null, this.IsReadOnly);
					members.Init(WC_PREFIX + "ID='" + this.m_IDReportingReport.ToString().ToUpper() + "'");
					return members[this.m_IDReportingReport];
				}

				return null;
			}
		}
		public string Name
		{
			get
			{
				this.OnAccess();
				return this.m_Name;
			}

			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}

				if (this.CanChange(true))
				{
					this.m_Name = value;
					this.SetChanged();
				}

			}
		}
		public string Description
		{
			get
			{
				this.OnAccess();
				return this.m_Description;
			}

			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}

				if (this.CanChange(true))
				{
					this.m_Description = value;
					this.SetChanged();
				}

			}
		}

		public int Persistency
		{
			get
			{
				this.OnAccess();
				return this.m_Persistency;
			}

			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}

				if (this.CanChange(true))
				{
					this.m_Persistency = value;
					this.SetChanged();
				}

			}
		}

		/// <summary>
		/// Child values of this variable; null until first read through the property below.
		/// </summary>
		private ReportingReportVariableVars m_ReportingReportVariableVars;
		public ReportingReportVariableVars ReportingReportVariableVars
		{
			get
			{
				// The collection is created only once the object has an ID, and Init receives
				// !IsNew, so a new variable's collection is initialised with false.
				if ((this.m_ReportingReportVariableVars == null) && (this.Identification() != Guid.Empty))
				{
					this.m_ReportingReportVariableVars = this.Root().Factory.CreateReportingReportVariableVars(this, IsReadOnly);
					this.m_ReportingReportVariableVars.Init(WC_PREFIX + "IDReportingReportVariable='" + Identification().ToString().ToUpper() + "'", !this.IsNew);
				}

				return this.m_ReportingReportVariableVars;
			}
		}


		#endregion
		/// <summary>
		/// Delegates to Root().Data.GetReportVariable with the upper-cased ID string; the value is
		/// produced there.
		/// </summary>
		public string GetInheritedValueContent()
		{
			return this.Root().Data.GetReportVariable(this.Identification().ToString().ToUpper());
		}


		/// <summary>
		/// With null filters or an empty filter string, returns the cached child collection;
		/// otherwise builds a new collection whose WHERE clause ANDs the variable ID with the
		/// filter text wrapped in parentheses.
		/// </summary>
		public ReportingReportVariableVars SelectReportingReportVariableVars(SelectionFilters filters)
		{
			string sqlSelectionFilters = "";
			if (filters != null)
			{                  
				sqlSelectionFilters = filters.ToString();
			}
                     
			if( sqlSelectionFilters.Length > 0)
			{
				// This filtered collection has no parent, is created with ReadOnly false whatever
				// IsReadOnly is, and is not stored in m_ReportingReportVariableVars.
				ReportingReportVariableVars members = this.Root().Factory.CreateReportingReportVariableVars(null, false);
				members.Init(WC_PREFIX + "IDReportingReportVariable='" + Identification().ToString().ToUpper() + "'" + " AND (" + sqlSelectionFilters + ")");
				return members;
			}
			else
			{
				return this.ReportingReportVariableVars;
			}
		}

		/// <summary>
		/// Returns the first var whose IDRoleOrAuthorization equals the current user's ID; null
		/// when this object has no ID or no row matches.
		/// </summary>
		public ReportingReportVariableVar CurrentUserValue()
		{
			if (this.Identification() != Guid.Empty)
			{
				ReportingReportVariableVars reportVars = this.Root().Factory.CreateReportingReportVariableVars(null, IsReadOnly);
				string expr = WC_PREFIX + "IDReportingReportVariable = '" + this.Identification().ToString().ToUpper() + "' AND (" + WC_PREFIX + "IDRoleOrAuthorization = '" + this.Root().User().ID.ToString().ToUpper() + "')";
				reportVars.Init(expr);
				if (reportVars.Count > 0)
				{
					ReportingReportVariableVar reportVar = reportVars[0];
					return reportVar;
				}
			}

			return null;
		}

		public ReportingReportVariableVar CurrentGlobalValue()
		{
			if (this.Identification() != Guid.Empty)
			{
				ReportingReportVariableVars reportVars = this.Root().Factory.CreateReportingReportVariableVars(null, IsReadOnly);
				// Global values are rows whose IDRoleOrAuthorization is Guid.Empty or NULL; both
				// forms are accepted by the OR.
				string expr = WC_PREFIX + "IDReportingReportVariable = '" + this.Identification().ToString().ToUpper()
								+ "' AND (" + WC_PREFIX + "IDRoleOrAuthorization = '" + Guid.Empty.ToString().ToUpper() + "'" +
								" or " + WC_PREFIX + "IDRoleOrAuthorization is null)";
				reportVars.Init(expr);
				if (reportVars.Count > 0)
				{
					ReportingReportVariableVar reportVar = reportVars[0];
					return reportVar;
				}
			}

			return null;
		}
		public ReportingReportVariableVar CurrentReportingPreferredRoleValue()
		{
			// Needs an ID, a report, its parent folder, a Reporting and a preferred role for the
			// current user; if any of them is missing the method returns null without querying.
			if ((this.Identification() != Guid.Empty) && (this.ReportingReport != null) && this.ReportingReport.ReportingParentFolder != null)
			{
				Reporting reporting = this.ReportingReport.ReportingParentFolder.Reporting;
				if (reporting != null)
				{
					ReportingRole preferReportRole = reporting.GetPreferredRole(this.Root().User());
					if (preferReportRole != null)
					{

						ReportingReportVariableVars reportVars = this.Root().Factory.CreateReportingReportVariableVars(null, IsReadOnly);
						string expr = WC_PREFIX + "IDReportingReportVariable = '" + this.Identification().ToString().ToUpper()
										+ "' AND (" + WC_PREFIX + "IDRoleOrAuthorization = '" + preferReportRole.ID.ToString().ToUpper() + "')";
						reportVars.Init(expr);
						if (reportVars.Count > 0)
						{
							ReportingReportVariableVar reportVar = reportVars[0];
							return reportVar;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Precedence is user value, then preferred role value, then global value, each tried only
		/// when the earlier one returned null. For example, with no user row but a role row, the
		/// role row is returned and the global query never runs.
		/// </summary>
		public ReportingReportVariableVar GetInheritedValue()
		{
			ReportingReportVariableVar retVar = CurrentUserValue();
			if (retVar == null)
			{
				retVar = CurrentReportingPreferredRoleValue();
			}
			if (retVar == null)
			{
				retVar = CurrentGlobalValue();
			}
			return retVar;
		}
    }

}
