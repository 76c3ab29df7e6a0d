#region

using System;
using System.Collections.Specialized;
using System.Data;
using System.Diagnostics;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.Database;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

#endregion

namespace AlnoLix.Tree
{
	/// <summary>An instance of a VisualFrameworkRoleSetting-object.</summary>
	public class VisualFrameworkRoleSetting : DataObjectBase
	{
		#region Constants

		internal const string CLASSNAME = "VisualFrameworkRoleSetting";
		/// <summary>
		/// The object type differs from the class name; the ServerAPI sees this value, not
		/// CLASSNAME.
		/// </summary>
		internal const string OBJECT_TYPE = "ProjectOrModelRoleSetting";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDROLE = "IDRole";
		internal const string MEMBER_IDSETTING = "IDSetting";
		internal const string MEMBER_VALUE = "Value";

		#endregion

		#region Members

		private ObjectId _id;
		private Guid m_ID;
		private Guid m_IDRole;
		private Guid m_IDSetting;
		private string m_Value;

		#endregion

		#region Properties

		/// <summary>Constant for the ID-property. Useful when constructing where-clauses</summary>
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}

		/// <summary>Constant for the IDRole-property. Useful when constructing where-clauses</summary>
		public static string Property_IDRole
		{
			get { return MEMBER_IDROLE; }
		}

		/// <summary>Constant for the IDSetting-property. Useful when constructing where-clauses</summary>
		public static string Property_IDSetting
		{
			get { return MEMBER_IDSETTING; }
		}

		/// <summary>Constant for the Value-property. Useful when constructing where-clauses</summary>
		public static string Property_Value
		{
			get { return MEMBER_VALUE; }
		}

		#endregion

		#region Internal

		/// <summary>
		/// These column names set both the read and write columns; UpdateMember needs each one
		/// present in the table.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection sList = new StringCollection();
			sList.Add(MEMBER_ID);
			sList.Add(MEMBER_IDROLE);
			sList.Add(MEMBER_IDSETTING);
			sList.Add(MEMBER_VALUE);
			return sList;
		}

		#endregion

		#region Constructors

		/// <summary>Constructor for collection, not to be used.</summary>
		protected internal VisualFrameworkRoleSetting(DataCollectionBase<VisualFrameworkRoleSetting> Parent,
		                                              bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		#endregion

		#region Implementation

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

		public override string IdentificationName()
		{
			// No display name; MakeNameUnique has nothing to dedupe.
			return "";
		}

		#endregion

		#region Public

		/// <summary>Returns the ServerAPI-type of the current instance.</summary>
		/// <returns>Returns the ServerAPI-type of the current instance.</returns>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		/// <summary>Get the objecttype.</summary>
		/// <returns>Object type.</returns>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		#endregion

		protected override void RefreshCollections()
		{
			if (ID.Equals(Guid.Empty))
				return;
		}

		/// <summary>Ensure unique name by modifing name if the name already exists in another instance.</summary>
		/// <returns>true if changed name</returns>
		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// ID is left for base.Clear; only the data fields are reset here.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDRole = Guid.Empty;
			m_IDSetting = Guid.Empty;
			m_Value = null;
		}

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		internal override void RefreshMember(DataRow dr)
		{
			// Each column goes through ToString before Guid conversion, so a DBNull becomes an
			// empty string before conversion.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
			m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
			// A DBNull Value is stored as null; on save null goes back into the row array.
			if (!(dr[MEMBER_VALUE] is DBNull))
				m_Value = ((string) (dr[MEMBER_VALUE]));
			else
				m_Value = null;
		}

		/// <summary>
		/// IndexOf gives -1 for a column missing from the table, so any member missing from
		/// DataMembers makes this assignment throw.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
			arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
			arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (!IsValid)
				return;
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		/// <summary>
		/// Only valid items that are checked out or new are written; anything else counts as
		/// success without a save.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
						return false;
				}
			}
			return true;
		}

		#region Properties

		/// <summary>Gets the unique ID</summary>
		/// <value>Guid</value>
		public Guid ID
		{
			get { return m_ID; }
		}

		/// <summary>Gets the unique Object-ID</summary>
		/// <value>ObjectID</value>
		public ObjectId Oid
		{
			// The ObjectId is built once and kept, so it keeps the ID from first access even if
			// Identification later changes.
			get { return _id ?? (_id = new ObjectId(m_ID)); }
		}

		/// <summary>Returns the historyobject related to this object.</summary>
		/// <value>VisualFrameworkRoleSettingHistories</value>
		public VisualFrameworkRoleSettingHistories History
		{
			get
			{
				// A new histories object is built on every read; keep the result rather than
				// reading the property twice.
				VisualFrameworkRoleSettingHistories hist =
					Root().Factory.CreateVisualFrameworkRoleSettingHistories(Root(), this);
				return hist;
			}
		}

		/// <summary>The ID that this instance just has as a member reference (not exists in DB?).</summary>
		/// <value>Guid</value>
		public Guid IDRole
		{
			get
			{
				OnAccess();
				return m_IDRole;
			}
			set
			{
				// CanChange decides whether the value is stored; when it refuses, the assignment
				// is dropped without an error.
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_IDRole = value;
					// Changing the role moves this setting into the new role's collection so it is
					// saved with that parent.
					if (Role != null)
						if (!Parent.Equals(Role.VisualFrameworkRoleSettings))
						{
							ApplicationContext.Log.Debug(GetType(), 101,
							                             "VisualFrameworkRoleSetting {0} is changing Parent to {1}",
							                             Identification(), Role.Identification());
							Parent = Role.VisualFrameworkRoleSettings;
						}
					SetChanged();
				}
			}
		}

		/// <summary>The Role-object that this instance just has a member reference to.</summary>
		/// <value>VisualFrameworkRole</value>
		public VisualFrameworkRole Role
		{
			get
			{
				// An empty role id gives null here, while Setting throws in the same case.
				if (!m_IDRole.Equals(Guid.Empty))
				{
					// The cache is checked first; otherwise a read of one row is made, and the
					// indexer's behaviour decides the result if the row is missing.
					ITreeBase o = Root().Cache.GetObject(m_IDRole);
					if (o is VisualFrameworkRole)
					{
						return (VisualFrameworkRole) o;
					}
					VisualFrameworkRoles objs = Root().Factory.CreateVisualFrameworkRoles(null, IsReadOnly);
					objs.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
					return objs[m_IDRole];
				}
				return null;
			}
		}

		/// <summary>The ID that this instance just has as a member reference (not exists in DB?).</summary>
		/// <value>Guid</value>
		public Guid SettingID
		{
			get { return m_IDSetting; }
			internal set { m_IDSetting = value; }
		}

		/// <summary>The Setting-object that this instance just has a member reference to.</summary>
		/// <value>Setting</value>
		public Setting Setting
		{
			get
			{
				// Unlike the Role getter, this one runs access hooks first and throws when the id
				// is empty.
				OnAccess();
				if (!m_IDSetting.Equals(Guid.Empty))
				{
					ITreeBase o = Root().Cache.GetObject(m_IDSetting);
					if (o is Setting)
					{
						return (Setting) o;
					}
					Settings objs = Root().Factory.CreateSettings(null, IsReadOnly);
					objs.Init(WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'");
					return objs[m_IDSetting];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Setting");
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						// The setting must come from the same root; a foreign one throws instead
						// of storing a stray id.
						if (Root() == value.Root())
							m_IDSetting = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
							                                              ObjectType(), Root().CosID,
							                                              value.Root().CosID);
					}
					else
					{
						throw new DWCoreEmptyArgumentException("Setting");
					}
					SetChanged();
				}
			}
		}

		/// <summary>The value of this setting for the role.</summary>
		/// <value>string</value>
		public string Value
		{
			get
			{
				OnAccess();
				return m_Value;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_Value = value;
					SetChanged();
				}
			}
		}

		#endregion
	}
}
