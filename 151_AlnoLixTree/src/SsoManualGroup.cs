/*
 * Holds one manual group record as a tree data object. RefreshMember copies six columns from a
 * DataRow into fields, and UpdateMember writes them back into a row array, turning an empty parent
 * ID into DBNull. Public properties call OnAccess before reading, and setters store a value only
 * when CanChange allows it. Six child collections are built on first access, filtered by this
 * group's ID. UpdateWithChildCollections saves the group's own row first and then those child
 * collections in a fixed order, stopping at the first failure.
 */
using System;
using System.Collections.Specialized;
using System.Data;

using AlnoLix.Tools;
using AlnoLix.Tools.SSO;

namespace AlnoLix.Tree
{
	public class SsoManualGroup : DataObjectBase
	{

		internal const string CLASSNAME = "SsoManualGroup";
		internal const string OBJECT_TYPE = "SsoManualGroup";
		/// <summary>
		/// IsSsoMember returns this constant.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = true;

		/// <summary>
		/// These column names are shared by DataMembers, RefreshMember, UpdateMember, the Property_
		/// accessors and the sub-group filter, so renaming one changes every mapping at once.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_IDPARENTMANUALGROUP = "IDParentManualGroup";
		internal const string MEMBER_ACCOUNTDISABLED = "AccountDisabled";
		internal const string MEMBER_VALIDITY = "Validity";

		private Guid m_ID;
		private string m_Description;
		private Guid m_IDParentManualGroup;
		private bool m_AccountDisabled;
		private string m_Validity;

		/// <summary>
		/// Each collection stays null until its property getter first builds it, and Clear sets it
		/// back to null. RefreshCollections, FreeUnchangedLazyProperties and
		/// UpdateWithChildCollections skip any collection that is still null.
		/// </summary>
		private SsoManualGroups m_SsoManualGroups;
		private SsoManualUserManualGroups m_SsoManualUserManualGroups;
		private SsoCustomGroupManualGroups m_SsoCustomGroupManualGroups;
		private SsoCustomUserManualGroups m_SsoCustomUserManualGroups;
		private SsoManualGroupRoles m_SsoManualGroupRoles;
		private SsoManualGroupPropertyValues m_SsoManualGroupPropertyValues;

    #region Public properties for lambda expressions for defining sorting by property
    public static string Property_ID { get { return MEMBER_ID; } }
    public static string Property_Name { get { return MEMBER_NAME; } }
    public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
    public static string Property_IDParentManualGroup { get { return MEMBER_IDPARENTMANUALGROUP; } }
    public static string Property_AccountDisabled { get { return MEMBER_ACCOUNTDISABLED; } }
    public static string Property_Validity { get { return MEMBER_VALIDITY; } }
    #endregion

		/// <summary>
		/// Builds a new collection on each call, listing the same six columns that RefreshMember
		/// reads and UpdateMember writes.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection() { MEMBER_ID, MEMBER_NAME,	MEMBER_DESCRIPTION,	MEMBER_IDPARENTMANUALGROUP,	MEMBER_ACCOUNTDISABLED,	MEMBER_VALIDITY};
		}

		/// <summary>
		/// Starts empty rather than null, and Clear restores the empty string.
		/// </summary>
		private string m_Name = String.Empty;

		protected internal SsoManualGroup(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly){	}
    public override Guid Identification() { return m_ID; }
		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}

    internal override string  IdentificationColumn() { return MEMBER_ID; }
    internal override bool IsSsoMember()
		{
				return OBJECTGROUP_SSO;
		}
    internal override bool MultipleParentType()
    {
        return true;
    }
    /// <summary>
    /// Unlike Identification, this goes through OnAccess before returning the name.
    /// </summary>
    public override string IdentificationName() { OnAccess(); return m_Name; }
    public override string ObjectType() { return OBJECT_TYPE; }
		public static string ObjectName() { return OBJECT_TYPE; }

    protected override void RefreshCollections()
    {
			// An object with an empty ID is skipped entirely. Otherwise only collections that have
			// already been built are refreshed; none are created here.
			if (ID == Guid.Empty) return;
      if (m_SsoManualGroups != null)
        m_SsoManualGroups.ForceRefresh();
      if (m_SsoManualUserManualGroups != null)
        m_SsoManualUserManualGroups.ForceRefresh();
      if (m_SsoCustomGroupManualGroups != null)
        m_SsoCustomGroupManualGroups.ForceRefresh();
      if (m_SsoCustomUserManualGroups != null)
        m_SsoCustomUserManualGroups.ForceRefresh();
      if (m_SsoManualGroupRoles != null)
        m_SsoManualGroupRoles.ForceRefresh();
      if (m_SsoManualGroupPropertyValues != null)
        m_SsoManualGroupPropertyValues.ForceRefresh();
    }

    protected override bool MakeNameUnique() { return false; }

    /// <summary>
    /// Resets each field to the value RefreshMember uses for a DBNull column. It also drops the
    /// child collections, so the next getter call builds them again with the current ID.
    /// </summary>
    protected internal override void Clear()
    {
      base.Clear();
      m_Name = String.Empty;

			m_Description = null;
			m_IDParentManualGroup = Guid.Empty;
			m_AccountDisabled = false;
			m_Validity = null;

      m_SsoManualGroups = null;
      m_SsoManualUserManualGroups = null;
      m_SsoCustomGroupManualGroups = null;
      m_SsoCustomUserManualGroups = null;
      m_SsoManualGroupRoles = null;
      m_SsoManualGroupPropertyValues = null;
    }
    /// <summary>
    /// Returns false. LoadLazy below has an empty body, so every value comes from RefreshMember.
    /// </summary>
    internal override bool SupportLazyLoading() { return false; }

		internal override void RefreshMember(DataRow dr)
		{
			// Name is cast straight to string with no DBNull check, so the row must hold a name.
			// Description and Validity become null on DBNull, and the parent ID becomes
			// Guid.Empty.
			m_ID = dr[MEMBER_ID].ToString().ToGuid();
			m_Name = (string)dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;
			if (!(dr[MEMBER_IDPARENTMANUALGROUP] is System.DBNull))
				m_IDParentManualGroup = dr[MEMBER_IDPARENTMANUALGROUP].ToString().ToGuid();
			else
				m_IDParentManualGroup = Guid.Empty;
			m_AccountDisabled = dr[MEMBER_ACCOUNTDISABLED].ToBoolean();
			if (!(dr[MEMBER_VALIDITY] is System.DBNull))
				m_Validity = (string)dr[MEMBER_VALIDITY];
			else
				m_Validity = null;
		}

		/// <summary>
		/// Each value is placed at the index of its column in dt, so arr must be laid out like dt's
		/// columns. A Guid.Empty parent is written as DBNull, the reverse of what RefreshMember
		/// does.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			if (m_IDParentManualGroup == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDPARENTMANUALGROUP)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDPARENTMANUALGROUP)] = m_IDParentManualGroup;
			arr[dt.Columns.IndexOf(MEMBER_ACCOUNTDISABLED)] = m_AccountDisabled;
			arr[dt.Columns.IndexOf(MEMBER_VALIDITY)] = m_Validity;
		}

    protected override void UpdateMemberFinished(){}

    /// <summary>
    /// The IsValid branch is empty, so this override does nothing.
    /// </summary>
    protected override void LoadLazy(DataRow dr, bool refresh)
    {
      if (IsValid)
      {
      }
  	}

    /// <summary>
    /// When recursive is false nothing happens. When it is true, the call passes to each child
    /// collection that has been built.
    /// </summary>
    protected override void FreeUnchangedLazyProperties(bool recursive)
    {
      if (recursive)
      {
        if (m_SsoManualGroups != null)
          m_SsoManualGroups.UnloadLazyProperties(true);
        if (m_SsoManualUserManualGroups != null)
          m_SsoManualUserManualGroups.UnloadLazyProperties(true);
        if (m_SsoCustomGroupManualGroups != null)
          m_SsoCustomGroupManualGroups.UnloadLazyProperties(true);
        if (m_SsoCustomUserManualGroups != null)
          m_SsoCustomUserManualGroups.UnloadLazyProperties(true);
        if (m_SsoManualGroupRoles != null)
          m_SsoManualGroupRoles.UnloadLazyProperties(true);
        if (m_SsoManualGroupPropertyValues != null)
          m_SsoManualGroupPropertyValues.UnloadLazyProperties(true);
      }

    }

		/// <summary>
		/// Returns true without saving when the object is not valid. The group's own row is saved
		/// only when it is checked out or new. Property values and roles are always saved once
		/// built; custom groups, custom users, manual users and sub-groups are saved only when
		/// recursive is true. The first false result ends the call with false.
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
				if (m_SsoManualGroupPropertyValues != null)
					if (!m_SsoManualGroupPropertyValues.UpdateChilds(recursive, throwException))
						return false;

				if (recursive)
					if (m_SsoCustomGroupManualGroups != null)
						if (!m_SsoCustomGroupManualGroups.UpdateChilds(recursive, throwException))
							return false;

				if (recursive)
					if (m_SsoCustomUserManualGroups != null)
						if (!m_SsoCustomUserManualGroups.UpdateChilds(recursive, throwException))
							return false;

				if (m_SsoManualGroupRoles != null)
					if (!m_SsoManualGroupRoles.UpdateChilds(recursive, throwException))
						return false;

				if (recursive)
					if (m_SsoManualUserManualGroups != null)
						if (!m_SsoManualUserManualGroups.UpdateChilds(recursive, throwException))
							return false;

				if (recursive)
					if (m_SsoManualGroups != null)
						if (!m_SsoManualGroups.UpdateChilds(recursive, throwException))
							return false;
      }
      return true;

    }

    public Guid ID { get { return m_ID; } }
    /// <summary>
    /// Hides the base Parent and casts the stored parent to SsoManualGroups.
    /// </summary>
    public new SsoManualGroups Parent { get { OnAccess(); return (SsoManualGroups)m_Parent; } }
    /// <summary>
    /// Asks the root factory for a new history collection on every get; the result is not cached.
    /// </summary>
    public new SsoManualGroupHistories History
    {
      get
      {
        SsoManualGroupHistories colChild = this.Root().Factory.CreateSsoManualGroupHistories(this.Root(), this);
        return colChild;
      }
    }
		/// <summary>
		/// Each setter calls OnAccess first only when the root's AllowSetterToRefreshMember is set.
		/// The value is stored, and SetChanged called, only when CanChange(true) returns true.
		/// </summary>
		public string Name	{
			get { OnAccess(); return m_Name; }
			set 
			{ 	if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{ m_Name = value; SetChanged(); }
			}
		}

		public string Description	{
			get { OnAccess(); return m_Description; }
			set 
			{ 	if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{ m_Description = value; SetChanged(); }
			}
		}

		public Guid IDParentManualGroup	{
			get { OnAccess(); return m_IDParentManualGroup; }
			set 
			{ 	if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{ m_IDParentManualGroup = value; SetChanged(); }
			}
		}

		public bool AccountDisabled	{
			get { OnAccess(); return m_AccountDisabled; }
			set 
			{ 	if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{ m_AccountDisabled = value; SetChanged(); }
			}
		}

		public string Validity	{
			get { OnAccess(); return m_Validity; }
			set 
			{ 	if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{ m_Validity = value; SetChanged(); }
			}
		}

    #region Properties связанных объектов
    /// <summary>
    /// All six child getters return null while the ID is empty. Otherwise the collection is created
    /// once through the root factory with this object's read-only flag. Init gets a filter on a key
    /// column equal to the ID in upper-case text, and a second argument of !IsNew. For sub-groups
    /// the key column is IDParentManualGroup, so this collection holds the groups whose parent is
    /// this one.
    /// </summary>
    public SsoManualGroups SsoManualGroups
    {
      get
      {
        if (m_SsoManualGroups == null)
          if (Identification() != Guid.Empty)
          {
            m_SsoManualGroups = this.Root().Factory.CreateSsoManualGroups(this, IsReadOnly);
            m_SsoManualGroups.Init(WC_PREFIX + MEMBER_IDPARENTMANUALGROUP + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
          }
        return m_SsoManualGroups;
      }
    }
    /// <summary>
    /// Manual users, custom groups and custom users filter on the IDManualGroup column.
    /// </summary>
    public SsoManualUserManualGroups SsoManualUserManualGroups
    {
      get
      {
        if (m_SsoManualUserManualGroups == null)
          if (Identification() != Guid.Empty)
          {
            m_SsoManualUserManualGroups = this.Root().Factory.CreateSsoManualUserManualGroups(this, IsReadOnly);
            m_SsoManualUserManualGroups.Init(WC_PREFIX + "IDManualGroup='" + Identification().ToString().ToUpper() + "'", !IsNew);
          }
        return m_SsoManualUserManualGroups;
      }
    }
    public SsoCustomGroupManualGroups SsoCustomGroupManualGroups
    {
      get
      {
        if (m_SsoCustomGroupManualGroups == null)
          if (Identification() != Guid.Empty)
          {
            m_SsoCustomGroupManualGroups = this.Root().Factory.CreateSsoCustomGroupManualGroups(this, IsReadOnly);
            m_SsoCustomGroupManualGroups.Init(WC_PREFIX + "IDManualGroup='" + Identification().ToString().ToUpper() + "'", !IsNew);
          }
        return m_SsoCustomGroupManualGroups;
      }
    }
    public SsoCustomUserManualGroups SsoCustomUserManualGroups
    {
      get
      {
        if (m_SsoCustomUserManualGroups == null)
          if (Identification() != Guid.Empty)
          {
            m_SsoCustomUserManualGroups = this.Root().Factory.CreateSsoCustomUserManualGroups(this, IsReadOnly);
            m_SsoCustomUserManualGroups.Init(WC_PREFIX + "IDManualGroup='" + Identification().ToString().ToUpper() + "'", !IsNew);
          }
        return m_SsoCustomUserManualGroups;
      }
    }
    /// <summary>
    /// Roles and property values filter on the IDCombAuthObj column instead.
    /// </summary>
    public SsoManualGroupRoles SsoManualGroupRoles
    {
      get
      {
        if (m_SsoManualGroupRoles == null)
          if (Identification() != Guid.Empty)
          {
            m_SsoManualGroupRoles = this.Root().Factory.CreateSsoManualGroupRoles(this, IsReadOnly);
            m_SsoManualGroupRoles.Init(WC_PREFIX + "IDCombAuthObj='" + Identification().ToString().ToUpper() + "'", !IsNew);
          }
        return m_SsoManualGroupRoles;
      }
    }
    public SsoManualGroupPropertyValues SsoManualGroupPropertyValues
    {
      get
      {
        if (m_SsoManualGroupPropertyValues == null)
          if (Identification() != Guid.Empty)
          {
            m_SsoManualGroupPropertyValues = this.Root().Factory.CreateSsoManualGroupPropertyValues(this, IsReadOnly);
            m_SsoManualGroupPropertyValues.Init(WC_PREFIX + "IDCombAuthObj='" + Identification().ToString().ToUpper() + "'", !IsNew);
          }
        return m_SsoManualGroupPropertyValues;
      }
    }
    #endregion

		/// <summary>
		/// The getter builds a new ValidityDate from the Validity string on every call, so editing
		/// the returned object changes nothing until it is assigned back. The setter serializes the
		/// value through the Validity property, so the same CanChange and SetChanged rules apply.
		/// </summary>
		public ValidityDate ValidityDate
		{
			get
			{
				ValidityDate vd = new ValidityDate();
				vd.Deserialize(Validity);
				return vd;
			}
			set
			{
				ValidityDate vd = value;
				Validity = vd.Serialize();
			}
		}

		#region custom code
		#endregion

	}
}
