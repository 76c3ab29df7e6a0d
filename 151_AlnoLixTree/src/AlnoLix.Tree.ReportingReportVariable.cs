using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Generated class for object ReportingReportVariable.
	/// Inherits a basic custom made class DataObjectBase.
	/// </summary>
	public class ReportingReportVariable : DataObjectBase
	{
		internal const string CLASSNAME = "ReportingReportVariable";
		// Object's data members
		internal const string OBJECT_TYPE = CLASSNAME;
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDREPORTINGREPORT = "IDReportingReport";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_PERSISTENCY = "Persistency";

		// Data member Variables
		private System.Guid m_ID;
		private System.Guid m_IDReportingReport;
		private string m_Name = string.Empty;
		private string m_Description;
		private int m_Persistency;
		private ReportingReportVariableVars m_ReportingReportVariableVars = null;

		// Data members (variables) names for outside
		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_IDReportingReport { get { return MEMBER_IDREPORTINGREPORT; } }
		public static string Property_Name { get { return MEMBER_NAME; } }
		public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
		public static string Property_Persistency { get { return MEMBER_PERSISTENCY; } }

		internal override StringCollection DataMembers()
		{
			return new StringCollection { 	MEMBER_ID, 
										MEMBER_IDREPORTINGREPORT, 
										MEMBER_NAME, 
										MEMBER_DESCRIPTION, 
										MEMBER_PERSISTENCY
									};
		}

			/// <summary>
			/// Constructs an instance of this Object
			/// </summary>
			/// <param name="Parent">Provides a link to parent</param>
			/// <param name="ReadOnly">Specifies whether the instance is opened as readonly</param>
			protected internal ReportingReportVariable(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}

		// Overriden, obligatory methods

		/// <summary>
		/// The indentifier of the instance 
		/// </summary>
		/// <returns> a Guid value</returns>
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
		/// An easy way to identify an instance with text, e.g. when asking for identification from
		/// end user in MessageBox
		/// </summary>
		/// <returns>Easily identifiable string. For example "Customer: Example Inc."</returns>
		public override string IdentificationName()
		{
			OnAccess(); // This check is performed whenever a get-property method is called
			return m_Name;
		}

		/// <summary>
		/// Returns an identifier of the specific object type
		/// </summary>
		/// <returns>Object's type as string</returns>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// Returns an identifier of the specific object type
		/// </summary>
		/// <returns>Object's type as string</returns>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// A chance to refresh possible child collections
		/// </summary>
		protected override void RefreshCollections()
		{
			// A variable with no ID has nothing stored to reload, so child collections are left
			// alone.
			if (ID == Guid.Empty) return;

			if (m_ReportingReportVariableVars != null) m_ReportingReportVariableVars.ForceRefresh();
		}

		/// <summary>
		/// Name uniqueness is not enforced for this object type.
		/// </summary>
		/// <returns>Always true.</returns>
		protected override bool MakeNameUnique()
		{
			return true;
		}

		/// <summary>
		/// Clears the instance to empty state according to the Parent settings, e.g. Parent = Employees - > all members with default values and instance Relation object members to null.
		/// Note that no members should not contain for example null because empty Employee should still contain 
		/// IDOrganization info.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDReportingReport = Guid.Empty;
			m_Name = string.Empty;
			m_Description = null;
			m_Persistency = 0;
			m_ReportingReportVariableVars = null;
		}

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		internal override void RefreshMember(DataRow dr)
		{
			// This should be a simple operation only filling member values
			// from a datarow collection

			// Id of object
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDReportingReport = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGREPORT].ToString());
			// Name is cast directly, so a DBNull value here throws InvalidCastException;
			// Description alone is null-tolerant.
			m_Name = (string)dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;
			m_Persistency = Convert.ToInt32(dr[MEMBER_PERSISTENCY]);
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Columns are located by name, so the order of assignments does not matter, but each
			// name must exist in the table or IndexOf returns -1.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGREPORT)] = m_IDReportingReport;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_PERSISTENCY)] = m_Persistency;
		}

		/// <summary>
		/// Implements possible additional actions to be made after update (save) operation
		/// </summary>
		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			// Reading IsValid is done only for its side effect of filling lazy members; the value
			// is discarded.
			bool ok = IsValid;  // Causes the lazy properties to take their missing values
		}
	
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (recursive && m_ReportingReportVariableVars != null)
				m_ReportingReportVariableVars.UnloadLazyProperties(true);
		}


		// Internal helper functions

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				// Save the object itself
				if (IsCheckedout || IsNew)
					if (! Update(throwException)) return false;	// Object data didn't save properly

				if (recursive
					&& m_ReportingReportVariableVars != null 
						&& ! m_ReportingReportVariableVars.UpdateChilds(recursive, throwException))
					return false;
			}
			return true;
		}


		// Cross link properties

		/// <summary>
		/// Identifying field (GUID) of the instance
		/// </summary>
		public Guid ID
		{
			get
			{
				return m_ID;   // No OnAccess()
			}
		}

		public ReportingReportVariables Parent { get { OnAccess(); return (ReportingReportVariables)m_Parent; } }

		public ReportingReportVariableHistories History
		{
			get
			{
				// A new history collection is built on every access, so each read queries the data
				// again.
				ReportingReportVariableHistories myCol = Root().Factory.CreateReportingReportVariableHistories(this.Root(), this);
				return myCol;
			}
		}

		/// <summary>
		/// 'IDReportingReport' database field
		/// IDReportingReport member
		/// </summary>
		public Guid IDReportingReport
		{
			get
			{
				OnAccess();
				return m_IDReportingReport;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess(); // Access before change
				if (CanChange(true))
				{
					m_IDReportingReport = value;
					SetChanged();
				}
			}
		}
		public ReportingReport ReportingReport
		{
			get
			{
				// An empty reference means no report, so null is returned without a lookup. The
				// cache is tried first, and only on a miss is a one-row collection loaded by ID.
				if (m_IDReportingReport != Guid.Empty)
				{
					ITreeBase item = Root().Cache.GetObject(m_IDReportingReport);
					if (item is ReportingReport)
					{
						return (ReportingReport)item ;
					}
					else
					{
					ReportingReports col = Root().Factory.CreateReportingReports(null, this.IsReadOnly);
						col.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDReportingReport.ToString().ToUpper() + "'");
						return col[m_IDReportingReport];
					}
				}
				return null;
			}
		}
		
		/// <summary>
		/// 'Name' database field
		/// Unique object name
		/// </summary>
		public string Name
		{
			get
			{
				OnAccess();
				return m_Name;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess(); // Access before change
				if (CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// 'Description' database field
		/// Objects description
		/// </summary>
		public string Description
		{
			get
			{
				OnAccess();
				return m_Description;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess(); // Access before change
				if (CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// 'Persistency' database field
		/// remove user settings persistency days
		/// </summary>
		public int Persistency
		{
			get
			{
				OnAccess();
				return m_Persistency;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess(); // Access before change
				if (CanChange(true))
				{
					m_Persistency = value;
					SetChanged();
				}
			}
		}



		public ReportingReportVariableVars ReportingReportVariableVars
		{
			get
			{
				// Created once and then reused; it stays null while the variable has no ID. New
				// objects skip the initial load because nothing is stored for them yet.
				if (m_ReportingReportVariableVars == null && Identification() != Guid.Empty)
				{
					m_ReportingReportVariableVars = Root().Factory.CreateReportingReportVariableVars(this, this.IsReadOnly);
					m_ReportingReportVariableVars.Init(WC_PREFIX + "IDReportingReportVariable='" + this.Identification().ToString().ToUpper() + "'",
						!this.IsNew);
				}
				return m_ReportingReportVariableVars;
			}
		}
		public string GetInheritedValueContent()
		{
			return Root().Data.GetReportVariable(Identification().ToString().ToUpper());
		}
		public ReportingReportVariableVars SelectReportingReportVariableVars(SelectionFilters filters)
		{
			string filter = string.Empty;
			// A null or empty filter returns the shared cached child collection; any other filter
			// builds a fresh, writable collection that is not cached.
			if (filters != null)
			{
				filter = filters.ToString();
			}
			if (filter.Length == 0)
			{
				return ReportingReportVariableVars;
			}
			else
			{
				ReportingReportVariableVars myCol = Root().Factory.CreateReportingReportVariableVars(null, false);
				string wherestr = WC_PREFIX + "IDReportingReportVariable='" + this.Identification().ToString().ToUpper() + "'";
				myCol.Init(wherestr + " AND (" + filter + ")");
				return myCol;
			}
		}
		/// <returns>Return null if CurrentUser value not found</returns>
		public ReportingReportVariableVar CurrentUserValue()
		{
			// Returns the first row whose role-or-authorization ID equals the current user's ID;
			// null if the variable has no ID or no such row exists.
			if (Identification() != Guid.Empty)
			{
				ReportingReportVariableVars myCol = Root().Factory.CreateReportingReportVariableVars(null, this.IsReadOnly);
				string filter = WC_PREFIX + "IDReportingReportVariable = '"
					+ Identification().ToString().ToUpper()
					+ "' AND (" + WC_PREFIX + "IDRoleOrAuthorization = '"
					+ this.Root().User().ID.ToString().ToUpper() + "')";
				myCol.Init(filter);
				if (myCol.Count > 0)
				{
					ReportingReportVariableVar obj = myCol[0];
					return obj;
				}
			}
			return null;
		}
		/// <returns>Return null if variable not found</returns>
		public ReportingReportVariableVar CurrentGlobalValue()
		{
			if (Identification() != Guid.Empty)
			{
				ReportingReportVariableVars myCol = Root().Factory.CreateReportingReportVariableVars(null, this.IsReadOnly);
				string filter = WC_PREFIX + "IDReportingReportVariable = '"
					+ Identification().ToString().ToUpper()
					+ "' AND (" + WC_PREFIX + "IDRoleOrAuthorization = '"
					+ Guid.Empty.ToString().ToUpper()
					+ "' or " + WC_PREFIX + "IDRoleOrAuthorization is null)";
				myCol.Init(filter);
				if (myCol.Count > 0)
				{
					ReportingReportVariableVar obj = myCol[0];
					return obj;
				}
			}
			return null;
		}
		/// <returns>Return null if preferred role variable not found</returns>
		public ReportingReportVariableVar CurrentReportingPreferredRoleValue()
		{
			// Every link from report to parent folder to reporting must be present; any missing
			// step yields null instead of an exception.
			if (Identification() != Guid.Empty && ReportingReport != null && ReportingReport.ReportingParentFolder != null)
			{
				Reporting reporting = ReportingReport.ReportingParentFolder.Reporting;
				if (reporting != null)
				{
					ReportingRole prefRole = reporting.GetPreferredRole(this.Root().User());
					if (prefRole != null)
					{
						ReportingReportVariableVars myCol = Root().Factory.CreateReportingReportVariableVars(null, this.IsReadOnly);
						string filter = WC_PREFIX + "IDReportingReportVariable = '"
							+ Identification().ToString().ToUpper()
							+ "' AND (" + WC_PREFIX + "IDRoleOrAuthorization = '"
							+ prefRole.ID.ToString().ToUpper() + "')";
						myCol.Init(filter);
						if (myCol.Count > 0)
						{
							ReportingReportVariableVar obj = myCol[0];
							return obj;
						}
					}
				}
			}

			return null;
		}
        
		/// <summary>
		/// Resolution order is user value, then the preferred role's value, then the global
		/// default, and the first non-null wins. For example, with no user row but a role row, the
		/// role row is returned and the global row is never queried.
		/// </summary>
		public ReportingReportVariableVar GetInheritedValue()
		{
			ReportingReportVariableVar variableVar = this.CurrentUserValue();
			if (variableVar == null)
			{
				variableVar = this.CurrentReportingPreferredRoleValue();
                if (variableVar == null)
					    variableVar = this.CurrentGlobalValue();
			}
			return variableVar;
		}
	}
}
