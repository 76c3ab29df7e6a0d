/*
 * Holds one stored row that ties a reporting book folder, a reporting role and a setting to a
 * string value. RefreshMember fills the fields from a DataRow and UpdateMember writes them back
 * into a row array by column name, using the same five names that DataMembers lists. The
 * FolderReport, ReportingRole and Setting properties resolve their stored Guid first through the
 * root's cache and otherwise by loading a one-row collection filtered on that ID. Each setter may
 * call OnAccess, then changes the field and calls SetChanged only when CanChange(true) allows it.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/* MEMBER LIST
Member: ID, Type: System.Guid
Member: IDFolderReport, Type: System.Guid
Member: IDReportingRole, Type: System.Guid
Member: IDSetting, Type: System.Guid
Member: Value, Type: System.String
*/

	public class ReportingBookFolderRoleSetting : DataObjectBase
	{
		internal const string CLASSNAME = "ReportingBookFolderRoleSetting";
		/// <summary>
		/// The type name reported by ObjectType and ObjectName is this value, not CLASSNAME.
		/// </summary>
		internal const string OBJECT_TYPE = "ReportingObjectRoleSetting";
		internal const bool OBJECTGROUP_SSO = false;

		#region Member declaration

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDFOLDERREPORT = "IDFolderReport";
		internal const string MEMBER_IDREPORTINGROLE = "IDReportingRole";
		internal const string MEMBER_IDSETTING = "IDSetting";
		internal const string MEMBER_VALUE = "Value";

		private Guid m_ID;
		private Guid m_IDFolderReport;
		private Guid m_IDReportingRole;
		private Guid m_IDSetting;
		private string m_Value;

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
		/// The names follow the field order, and a new collection is built on each call.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection sc = new StringCollection();
			sc.Add(MEMBER_ID);
			sc.Add(MEMBER_IDFOLDERREPORT);
			sc.Add(MEMBER_IDREPORTINGROLE);
			sc.Add(MEMBER_IDSETTING);
			sc.Add(MEMBER_VALUE);
			return sc;

		}

		protected internal ReportingBookFolderRoleSetting(DataCollectionBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}


		#region Properties

		public Guid ID
		{
			get
			{
				return m_ID;
			}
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
			return OBJECTGROUP_SSO;
		}


		public ReportingBookFolderRoleSettings Parent
		{
			get
			{
				OnAccess();
				return (ReportingBookFolderRoleSettings)m_Parent;
			}
		}

		/// <summary>
		/// A new histories collection is created through the root's factory on every read, with
		/// this object passed as its parent; nothing is cached here.
		/// </summary>
		public ReportingBookFolderRoleSettingHistories History
		{
			get
			{

				ReportingBookFolderRoleSettingHistories renderObject = this.Root().Factory.CreateReportingBookFolderRoleSettingHistories(this.Root(), this);
				return renderObject;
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
				// OnAccess runs before the change check only when the root's
				// AllowSetterToRefreshMember flag is set; otherwise the setter goes straight to
				// CanChange.
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				// When CanChange(true) returns false, the new value is not stored and SetChanged
				// is not called.
				if (this.CanChange(true))
				{
					m_IDFolderReport = value;
					this.SetChanged();
				}
			}
		}

		public ReportingBookFolder FolderReport
		{
			get
			{
				OnAccess();
				// An empty Guid means no folder is linked, so this getter returns null, whereas
				// ReportingRole and Setting throw in the same case.
				if (m_IDFolderReport != Guid.Empty)
				{
					// A cache hit is used only if it is a ReportingBookFolder; a miss or an object
					// of another type falls through to a database load.
					ITreeBase obj = this.Root().Cache.GetObject(m_IDFolderReport);
					if (obj is ReportingBookFolder)
					{
						return (ReportingBookFolder)obj;
					}
					else
					{
						ReportingBookFolders obCol = this.Root().Factory.CreateReportingBookFolders(null, this.IsReadOnly);
						// The filter is WC_PREFIX followed by ID='<upper-case Guid text>', so at
						// most the one matching folder is loaded; the Guid indexer then picks it
						// out of the collection.
						obCol.Init(WC_PREFIX + "ID='" + m_IDFolderReport.ToString().ToUpper() + "'");
						return obCol[m_IDFolderReport];
					}
				}
				else
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Unlike the other getters, this one returns the field without calling OnAccess, so it
		/// gives whatever value is currently loaded.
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

		public ReportingRole ReportingRole
		{
			get
			{
				OnAccess();
				if (m_IDReportingRole != Guid.Empty)
				{
					ITreeBase obj = this.Root().Cache.GetObject(m_IDReportingRole);
					if (obj is ReportingRole)
					{
						return (ReportingRole)obj;
					}
					else
					{
						ReportingRoles obCol = this.Root().Factory.CreateReportingRoles(null, this.IsReadOnly);
						obCol.Init(WC_PREFIX + "ID='" + m_IDReportingRole.ToString().ToUpper() + "'");
						return obCol[m_IDReportingRole];
					}
				}
				else
				{
					// An unset role is an error here, reported with the object type, this object's
					// ID and the property name.
					throw (new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ReportingRole"));
				}
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if (this.CanChange(true))
				{
					if (value != null)
					{
						// The role must belong to the same root as this object; otherwise the
						// exception carries both roots' CosID values.
						if (this.Root() == value.Root())
						{
							m_IDReportingRole = value.Identification();
						}
						else
						{
							throw (new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID));
						}
					}
					else
					{
						// Null is rejected only after CanChange has allowed the change, so when
						// CanChange returns false a null value raises no error.
						throw (new DWCoreEmptyArgumentException("ReportingRole"));
					}
					// SetChanged is reached only after the Guid has been stored, because every
					// other path throws first.
					this.SetChanged();
				}
			}
		}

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

		/// <summary>
		/// Setting follows the same rules as ReportingRole: cache first, then a filtered load; it
		/// throws on an empty ID and rejects null or a value from another root.
		/// </summary>
		public Setting Setting
		{
			get
			{
				OnAccess();
				if (m_IDSetting != Guid.Empty)
				{
					ITreeBase obj = this.Root().Cache.GetObject(m_IDSetting);
					if (obj is Setting)
					{
						return (Setting)obj;
					}
					else
					{
						Settings obCol = this.Root().Factory.CreateSettings(null, this.IsReadOnly);
						obCol.Init(WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'");
						return obCol[m_IDSetting];
					}
				}
				else
				{
					throw (new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "Setting"));
				}
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if (this.CanChange(true))
				{
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							m_IDSetting = value.Identification();
						}
						else
						{
							throw (new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID));
						}
					}
					else
					{
						throw (new DWCoreEmptyArgumentException("Setting"));
					}
					this.SetChanged();
				}
			}
		}

		/// <summary>
		/// Null is accepted, and RefreshMember and UpdateMember carry it as is.
		/// </summary>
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
				{
					this.OnAccess();
				}
				if (this.CanChange(true))
				{
					m_Value = value;
					this.SetChanged();
				}
			}
		}

		#endregion

		#region Internal functions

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


		internal override bool MultipleParentType()
		{
			return true;
		}



		protected override void RefreshCollections()
		{
			if (this.ID != Guid.Empty)
			{
			}
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}


		/// <summary>
		/// Only the four data fields are reset here; m_ID is left as it is.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();

			m_IDFolderReport = Guid.Empty;
			m_IDReportingRole = Guid.Empty;
			m_IDSetting = Guid.Empty;
			m_Value = null;
		}

		/// <summary>
		/// Returning false means RefreshMember reads every column at once.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		internal override void RefreshMember(DataRow dr)
		{


			// The Guid columns are converted from their string text; Value is the only column
			// checked for DBNull, which maps to null.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDFolderReport = DWConvertion.ToGuid(dr[MEMBER_IDFOLDERREPORT].ToString());
			m_IDReportingRole = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGROLE].ToString());
			m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
			if (!(dr[MEMBER_VALUE] is System.DBNull))
			{
				m_Value = (string)dr[MEMBER_VALUE];
			}
			else
			{
				m_Value = null;
			}

		}

		/// <summary>
		/// Each slot is found by column name, so the table's column order does not matter, but all
		/// five columns must exist; IndexOf returns -1 for a missing column, and writing to index
		/// -1 throws.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDFOLDERREPORT)] = m_IDFolderReport;
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGROLE)] = m_IDReportingRole;
			arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
			arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
		}

		protected override void UpdateMemberFinished()
		{


		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid)
			{
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}


		/// <summary>
		/// A save happens only for a valid object that is checked out or new; any other state
		/// returns true without writing, and there are no child collections to walk, so recursive
		/// is not used.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
					{
						return false;
					}
				}
			}
			return true;
		}

		#endregion
	}
}
