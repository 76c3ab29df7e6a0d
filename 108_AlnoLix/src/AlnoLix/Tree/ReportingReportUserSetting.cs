/*
 * Represents one user setting row that links a folder report, an optional authorization user and a
 * setting to a string value. RefreshMember fills the private fields from a DataRow, and
 * UpdateMember writes them back into an object array positioned by the DataTable's column names,
 * turning an empty authorization user into DBNull. Related objects are resolved on demand from the
 * root's cache, falling back to a collection initialised with a WHERE clause on the ID. Public
 * setters go through CanChange and SetChanged, and changing IDFolderReport can move the object
 * into the new report's collection.
 */
namespace AlnoLix.Tree
{
	using System;
	using System.Data;
	using System.Collections.Specialized;
	using AlnoLix.Tools;
	using ZalneZa.Common.Application;
	using ZalneZa.Common;

	public class ReportingReportUserSetting : DataObjectBase
	{
		internal new const string CLASSNAME = "ReportingReportUserSetting";
		internal const string OBJECT_TYPE = "ReportingObjectUserSetting";
		internal const bool OBJECTGROUP_SSO = false;

		/// <summary>
		/// Column names shared by DataMembers, RefreshMember, UpdateMember and the static Property_
		/// accessors; changing one changes the column used by all of them.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDFOLDERREPORT = "IDFolderReport";
		internal const string MEMBER_IDAUTHORIZATIONUSER = "IDAuthorizationUser";
		internal const string MEMBER_IDSETTING = "IDSetting";
		internal const string MEMBER_VALUE = "Value";

		private Guid m_ID;
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}

		private Guid m_IDFolderReport;
		public static string Property_IDFolderReport
		{
			get { return MEMBER_IDFOLDERREPORT; }
		}

		private Guid m_IDAuthorizationUser;
		public static string Property_IDAuthorizationUser
		{
			get { return MEMBER_IDAUTHORIZATIONUSER; }
		}

		private Guid m_IDSetting;
		public static string Property_IDSetting
		{
			get { return MEMBER_IDSETTING; }
		}

		private string m_Value;
		public static string Property_Value
		{
			get { return MEMBER_VALUE; }
		}


		/// <summary>
		/// Lists the five persisted columns in the same order as the MEMBER_ constants.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection() {MEMBER_ID, MEMBER_IDFOLDERREPORT, MEMBER_IDAUTHORIZATIONUSER, MEMBER_IDSETTING, MEMBER_VALUE};
		}

		/// <summary>
		/// ObjectId built lazily from m_ID by the Oid getter and then reused.
		/// </summary>
		private ObjectId _id;
		protected internal ReportingReportUserSetting(DataCollectionBase<ReportingReportUserSetting> Parent, bool ReadOnly)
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
			return ReportingReportUserSetting.OBJECTGROUP_SSO;
		}
		internal override bool MultipleParentType()
		{
			return true;
		}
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
		/// <summary>
		/// There are no child collections to refresh, so nothing happens beyond the empty-ID check.
		/// </summary>
		protected override void RefreshCollections()
		{
			if (this.ID == Guid.Empty) return;
		}
		protected override bool MakeNameUnique()
		{
			return false;
		}
		/// <summary>
		/// After base.Clear, resets every field except m_ID to its empty value, so the ID is not
		/// reset here.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDFolderReport = Guid.Empty;
			m_IDAuthorizationUser = Guid.Empty;
			m_IDSetting = Guid.Empty;
			m_Value = null;
		}
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		internal override void RefreshMember(DataRow dr)
		{
			// ID, IDFolderReport and IDSetting are converted without a DBNull check, so those
			// columns are treated as required; IDAuthorizationUser and Value may be DBNull and
			// become Guid.Empty and null.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDFolderReport = DWConvertion.ToGuid(dr[MEMBER_IDFOLDERREPORT].ToString());
			if (!(dr[MEMBER_IDAUTHORIZATIONUSER] is System.DBNull))
			{
				m_IDAuthorizationUser = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONUSER].ToString());
			}
			else
			{
				m_IDAuthorizationUser = Guid.Empty;
			}
			m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
			if (!(dr[MEMBER_VALUE] is System.DBNull))
			{
				m_Value = (string) dr[MEMBER_VALUE];
			}
			else
			{
				m_Value = null;
			}
		}

		/// <summary>
		/// Each value is placed at the index of its column name, so arr must be sized to dt's
		/// columns and every MEMBER_ column must exist in dt, or IndexOf returns -1.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDFOLDERREPORT)] = m_IDFolderReport;
			// Guid.Empty stands for no user and is stored as DBNull, mirroring the DBNull check in
			// RefreshMember.
			if (m_IDAuthorizationUser == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONUSER)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONUSER)] = m_IDAuthorizationUser;
			}
			arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
			arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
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

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}
		#endregion
		#region Update
		/// <summary>
		/// Writes this object only when it is valid and either checked out or new; it returns false
		/// only when Update fails, and recursive has no effect because there are no child
		/// collections.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (this.IsValid)
			{
				if (this.IsCheckedout || this.IsNew)
				{
					if (!this.Update(throwException)) return false;
				}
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

		public ReportingReportUserSettingHistories History
		{
			get
			{
				// A new history collection is created on every access; no instance is cached.
				ReportingReportUserSettingHistories o = this.Root().Factory.CreateReportingReportUserSettingHistories(this.Root(), this);
				return o;
			}
		}

		public Guid IDFolderReport
		{
			get
			{
				this.OnAccess();
				return m_IDFolderReport;
			}

			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}

				if (this.CanChange(true))
				{
					this.m_IDFolderReport = value;
					// After storing the new ID, looks up FolderReport and, when the current Parent
					// is not that report's ReportingReportUserSettings collection, reassigns
					// Parent so the object belongs to its new owner.
					if ((this.FolderReport != null) && (!this.Parent.Equals(this.FolderReport.ReportingReportUserSettings)))
					{
						ApplicationContext.Log.Debug(this.GetType(), 101, "ReportingReportUserSetting {0} is changing Parent to {1}", this.Identification(), this.FolderReport.Identification());
						this.Parent = this.FolderReport.ReportingReportUserSettings;
					}

					this.SetChanged();
				}

			}
		}

		public ReportingReport FolderReport
		{
			get
			{
				// Lookup order is the root cache first, then a collection queried by the
				// upper-cased ID and indexed by the same Guid; an empty ID gives null.
				if (this.m_IDFolderReport != Guid.Empty)
				{
					ITreeBase o = (ITreeBase) this.Root().Cache.GetObject(this.m_IDFolderReport);
					if (o is ReportingReport) return (ReportingReport) o;
					ReportingReports members = this.Root().Factory.CreateReportingReports(null, this.IsReadOnly);
					members.Init(WC_PREFIX + "ID='" + this.m_IDFolderReport.ToString().ToUpper() + "'");
					return members[this.m_IDFolderReport];
				}

				return null;
			}
		}

		/// <summary>
		/// Raw accessors that skip OnAccess, CanChange and SetChanged, so setting through the
		/// internal setter does not mark the object changed.
		/// </summary>
		public Guid AuthorizationUserID
		{
			// get IDAuthorizationUser without initializing member
			get { return m_IDAuthorizationUser; }
			// set IDAuthorizationUser without any compare or ssorefresh
			internal set { m_IDAuthorizationUser = value; }
		}
		public AuthorizationObject AuthorizationUser
		{
			get
			{
				this.OnAccess();
				if (this.m_IDAuthorizationUser != Guid.Empty)
				{
					ITreeBase o = (ITreeBase) this.Root().Cache.GetObject(this.m_IDAuthorizationUser);
					if (o is AuthorizationObject) return (AuthorizationObject) o;
					AuthorizationObjects members = this.Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
					members.Init(WC_PREFIX + "ID='" + this.m_IDAuthorizationUser.ToString().ToUpper() + "'");
					return members[this.m_IDAuthorizationUser];
				}

				return null;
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
						// A user from a different root is not linked: the ID becomes Guid.Empty
						// without an exception, unlike the Setting setter.
						if (this.Root() == value.Root())
						{
							this.m_IDAuthorizationUser = value.Identification();
						}
						else
						{
							this.m_IDAuthorizationUser = Guid.Empty;
						}
					}
					else
					{
						this.m_IDAuthorizationUser = Guid.Empty;
					}
					this.SetChanged();
				}

			}
		}
		/// <summary>
		/// Like AuthorizationUserID, reads and writes the field directly without OnAccess or
		/// SetChanged.
		/// </summary>
		public Guid SettingID
		{
			get
			{
				return m_IDSetting;
			}
			// set IDSetting without any compare or ssorefresh
			internal set
			{
				m_IDSetting = value;
			}
		}

		public Setting Setting
		{
			get
			{
				this.OnAccess();
				if (this.m_IDSetting != Guid.Empty)
				{
					ITreeBase o = (ITreeBase) this.Root().Cache.GetObject(this.m_IDSetting);
					if (o is Setting) return (Setting) o;
					Settings members = this.Root().Factory.CreateSettings(null, this.IsReadOnly);
					members.Init(WC_PREFIX + "ID='" + this.m_IDSetting.ToString().ToUpper() + "'");
					return members[this.m_IDSetting];
				}

				// Unlike FolderReport and AuthorizationUser, an empty IDSetting throws
				// EmptyMemberPropertyException instead of returning null.
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Setting");
			}

			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}

				if (this.CanChange(true))
				{
					// Null and a setting from another root both throw, so this setter can never
					// clear m_IDSetting.
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							this.m_IDSetting = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("Setting");
					}
					this.SetChanged();
				}

			}
		}
		public string Value
		{
			get
			{
				this.OnAccess();
				return this.m_Value;
			}

			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}

				// Any string, including null, is accepted; UpdateMember writes it unchanged.
				if (this.CanChange(true))
				{
					this.m_Value = value;
					this.SetChanged();
				}

			}
		}


		#endregion
			}

}
