/*
 * Holds one rule group record in memory: its key, the key of its model, a name, an optional
 * description, an optional ordinal and an optional parent group key. RefreshMember copies a
 * DataRow into the fields, and UpdateMember writes them back into a value array ordered by the
 * table's columns. Property getters call OnAccess before reading. Setters assign only when
 * CanChange(true) allows it, and then call SetChanged. Child groups and rules are built on first
 * access through the root's factory, filtered by this group's ID. Those cached collections are
 * then reused by the refresh, unload and recursive update methods.
 */
using System;


namespace AlnoLix.Tree
{
	/// <summary>
	/// A TORVODEX DataWarehouse ModelRuleGroup business object
	/// </summary>
	public class ModelRuleGroup : DataObjectBase
	{
		#region Generation specific instance variables

		internal const string CLASSNAME = "ModelRuleGroup";
		internal const string OBJECT_TYPE = "ModelRuleGroup";
		internal const bool OBJECTGROUP_SSO = false;
		/// <summary>
		/// These column names index DataRow and DataTable columns and are also returned by the
		/// static Property_ getters. DataMembers lists the same six names.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDMODEL = "IDModel";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_ORDINAL = "Ordinal";
		internal const string MEMBER_IDPARENTRULEGROUP = "IDParentRuleGroup";

		/// <summary>
		/// Guid.Empty stands for an unset key, and Identification returns this field. While it
		/// stays empty, both child collection getters return null instead of building a collection.
		/// </summary>
		private System.Guid m_ID = Guid.Empty;
		private System.Guid m_IDModel = Guid.Empty;
		/// <summary>
		/// Null means there is no description. RefreshMember sets it back to null whenever the
		/// column holds DBNull.
		/// </summary>
		private string m_Description = null;
		/// <summary>
		/// Starts flagged as null. Clear and RefreshMember reset it with SetNull, and UpdateMember
		/// writes DBNull while Null is set.
		/// </summary>
		private IntValue m_Ordinal = new IntValue(IntValue.DefaultValue, false);
		/// <summary>
		/// Guid.Empty means there is no parent group. UpdateMember writes it as DBNull, and
		/// RefreshMember reads DBNull back as Guid.Empty, so a top-level group keeps an empty key
		/// after a round trip.
		/// </summary>
		private System.Guid m_IDParentRuleGroup = Guid.Empty;

        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }

        public static string Property_IDModel
        {
            get { return MEMBER_IDMODEL; }
        }

        public static string Property_Name
        {
            get { return MEMBER_NAME; }
        }

        public static string Property_Description
        {
            get { return MEMBER_DESCRIPTION; }
        }

        public static string Property_Ordinal
        {
            get { return MEMBER_ORDINAL; }
        }

        public static string Property_IDParentRuleGroup
        {
            get { return MEMBER_IDPARENTRULEGROUP; }
        }

		/// <summary>
		/// Builds a new collection on every call, so a caller may change the returned list without
		/// affecting later calls.
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			return new System.Collections.Specialized.StringCollection()
			{
				MEMBER_ID,
				MEMBER_IDMODEL,
				MEMBER_NAME,
				MEMBER_DESCRIPTION,
				MEMBER_ORDINAL,
				MEMBER_IDPARENTRULEGROUP
				};
		}

        #endregion  //Generation specific instance variables

        #region Protected constructors

		private string m_Name = String.Empty;
        /// <summary>
        /// Cached child collections. The ModelRuleGroups and ModelRules getters create them, and
        /// Clear sets them back to null.
        /// </summary>
        private ModelRuleGroups m_ModelRuleGroups;
        private ModelRules m_ModelRules;

		protected internal ModelRuleGroup(DataCollectionBase Parent, bool ReadOnly): base(Parent, ReadOnly) {}

		#region Generation specific code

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
			// Calls OnAccess before returning the name, the same way the Name getter does.
			OnAccess();
			return this.m_Name;
		}

        #endregion  //Generation specific code
		#endregion  //Protected constructors

        #region Public properties (no members)

        public  System.Guid  ID {
			get { return this.m_ID; }
		}


		#region Generation specific code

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
			// An object without an ID returns here. Otherwise only child collections that already
			// exist are refreshed; nothing new is created.
			if (ID == Guid.Empty) return;
				if (m_ModelRuleGroups != null) m_ModelRuleGroups.ForceRefresh();
				if (m_ModelRules != null) m_ModelRules.ForceRefresh();
		}

		protected override bool MakeNameUnique()
		{
			return OBJECTGROUP_SSO;
		}

		protected internal override void Clear()
		{
			// Resets the member fields other than the ID. The child collections are dropped rather
			// than emptied, so the next getter call builds and initialises them again.
			base.Clear();
			m_IDModel = Guid.Empty;
			m_Name = String.Empty;
			m_Description = null;
			m_Ordinal.SetNull();
			m_IDParentRuleGroup = Guid.Empty;
			m_ModelRuleGroups = null;
			m_ModelRules = null;
		}

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// Overwrites every field from the row. Name is cast straight to string, so a DBNull name
		/// column throws InvalidCastException. Description, Ordinal and the parent key are checked
		/// for DBNull; for example, a DBNull Ordinal becomes SetNull rather than 0.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDModel = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDMODEL].ToString());
			m_Name = (string)dr[MEMBER_NAME];
			if(!(dr[MEMBER_DESCRIPTION] is System.DBNull))
			{
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			}
			else
			{
				m_Description = null;
			}
			if(!(dr[MEMBER_ORDINAL] is System.DBNull))
			{
				// Convert.ToInt32 accepts any convertible column type, so a decimal 3 in the row
				// becomes the int 3.
				m_Ordinal.Value = Convert.ToInt32(dr[MEMBER_ORDINAL]);
			}
			else
			{
				m_Ordinal.SetNull();
			}
			if(!(dr[MEMBER_IDPARENTRULEGROUP] is System.DBNull))
			{
				m_IDParentRuleGroup  = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDPARENTRULEGROUP].ToString());
			}
			else
			{
				m_IDParentRuleGroup = Guid.Empty;
			}
		}

		/// <summary>
		/// Finds each column's position by name, so the array follows the table's column order and
		/// not the DataMembers order. IndexOf returns -1 for a missing column, which makes that
		/// assignment throw.
		/// </summary>
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDMODEL)] = m_IDModel;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			if(m_Ordinal.Null)
			{
				arr[dt.Columns.IndexOf(MEMBER_ORDINAL)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_ORDINAL)] = m_Ordinal.Value;
			}
			// Writes an empty parent key as DBNull, the reverse of the mapping in RefreshMember.
			if(m_IDParentRuleGroup == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDPARENTRULEGROUP)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDPARENTRULEGROUP)] = m_IDParentRuleGroup;
			}
		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
		{
            if (!IsValid) return;
        }


		/// <summary>
		/// Forwards the unload only when recursive is true, and only to child collections that
		/// already exist. The group's own fields stay loaded.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (recursive)
			{
                if (m_ModelRuleGroups != null) m_ModelRuleGroups.UnloadLazyProperties(recursive);
                if (m_ModelRules != null) m_ModelRules.UnloadLazyProperties(recursive);
			}
		}


		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
            // An invalid object is skipped and reports true. Otherwise the object itself is saved
            // first if it is checked out or new, then its rules, then its subgroups. The first
            // failure returns false and skips the remaining steps. With recursive false, only the
            // object itself is saved.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException)) return false;
                }
                if (recursive && m_ModelRules != null && !m_ModelRules.UpdateChilds(recursive, throwException)) return false;
                if (recursive && m_ModelRuleGroups != null && !m_ModelRuleGroups.UpdateChilds(recursive, throwException)) return false;
            }
            return true;
		}

        #endregion  //Generation specific code
        #endregion  //Public properties (no members)

        #region Relations - Parent

        // add a read-only property that returns the parent collection if set
        /// <summary>
        /// The ModelRuleGroups Members Collection
        /// </summary>
        public ModelRuleGroups  Parent
        {
            get {
                OnAccess();
                // A null parent is returned as null. A parent of another collection type makes
                // this cast throw InvalidCastException.
                return (ModelRuleGroups )this.m_Parent;
                 }
        }

        #endregion

        #region Relations - Histories
	
		/// <summary>
		/// View this object's History object.
		/// </summary>
		public ModelRuleGroupHistories  History
		{
			get
			{
				// Builds a new history collection on every read; nothing is cached.
				ModelRuleGroupHistories  output = (ModelRuleGroupHistories) this.Root().Factory.CreateModelRuleGroupHistories(this.Root(), this);
				return output;
			}

		}
		#endregion

        #region Public Properties (members)

        [System.ComponentModel.Category("Modelset, Model"), System.ComponentModel.Description("Mandatory")]
		public System.Guid  IDModel {
			get 
			{ 
				OnAccess();
                return this.m_IDModel; 
			}
			set {
                // OnAccess runs only when the root's AllowSetterToRefreshMember is set. That
                // happens before the CanChange check, and every setter in this class follows the
                // same pattern.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    // read access event, make sure we are loaded
                    OnAccess();
                }

                // The field changes and SetChanged runs only when CanChange(true) returns true.
                // Otherwise the setter leaves the field as it was.
                if (CanChange(true)) {
				    m_IDModel = value;
				    SetChanged();
				}
			}
		}
	
		/// <summary>
		/// Returns Model under current collection (database) <see cref="Model"/> if found
		/// </summary>
        [System.ComponentModel.Category("Modelset, Model"), System.ComponentModel.Description("Mandatory")]
        [DataModelAttribute(typeof(Model))]
		public Model  Model {
			get {
				// An empty IDModel returns null. Otherwise the root cache is tried first. On a
				// miss, a Models collection is filtered by the key in upper case and indexed by
				// that key.
				if (m_IDModel != Guid.Empty)
				{
					// get current member that identification is ID
					ITreeBase  member = (ITreeBase) this.Root().Cache.GetObject(m_IDModel);
					if (member is Model)
					{
						return (Model)member;
					}

                    Models m_collection = this.Root().Factory.CreateModels(null, IsReadOnly);
                    m_collection.Init(WC_PREFIX + "ID='" + m_IDModel.ToString().ToUpper() + "'");
                    return m_collection[m_IDModel];
				}
				else
				{
					return null;
				}
			}
		}

        [System.ComponentModel.Category("Mandatory"), System.ComponentModel.Description("Mandatory")]
		public string  Name {
			get 
			{ 
			    OnAccess();
			    return this.m_Name;
			}
			set 
			{
                if (this.Root().AllowSetterToRefreshMember)
                {
                    // read access event, make sure we are loaded
                    OnAccess();
                }

				if (CanChange(true)) 
				{
					
					m_Name = value;
					SetChanged();
				}
			}
		}

        [System.ComponentModel.Category("Optional"), System.ComponentModel.Description("Optional")]
		public string  Description {
			get 
			{ 
			    OnAccess();
			    return this.m_Description;
			}
			set 
			{
                if (this.Root().AllowSetterToRefreshMember)
                {
                    // read access event, make sure we are loaded
                    OnAccess();
                }

				if (CanChange(true)) 
				{
					
					m_Description = value;
					SetChanged();
				}
			}
		}

        [System.ComponentModel.Category("Optional"), System.ComponentModel.Description("Optional")]
		public IntValue  Ordinal {
			get 
			{ 
			    OnAccess();
			    return this.m_Ordinal;
			}
			set 
			{
                if (this.Root().AllowSetterToRefreshMember)
                {
                    // read access event, make sure we are loaded
                    OnAccess();
                }

				if (CanChange(true)) 
				{
					
					m_Ordinal = value;
					SetChanged();
				}
			}
		}			

        [System.ComponentModel.Category("Modelset, Model"), System.ComponentModel.Description("Mandatory")]
		public System.Guid  IDParentRuleGroup {
			get 
			{ 
				OnAccess();
                return this.m_IDParentRuleGroup; 
			}
			set {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    // read access event, make sure we are loaded
                    OnAccess();
                }

                if (CanChange(true)) {
				    m_IDParentRuleGroup = value;
				    SetChanged();
				}
			}
		}

        #endregion  //Public Properties (members)
        #region Public collections

		/// <summary>
		/// Returns linked <see cref="ModelRuleGroup"/> under current collection (database)
		/// </summary>
		public ModelRuleGroups  ModelRuleGroups
		{
			get 
			{
				// Created once, and only after the group has an ID. The filter selects groups
				// whose IDParentRuleGroup equals this ID. The second Init argument is true only
				// when the object is not new.
				if (m_ModelRuleGroups == null && this.Identification() != Guid.Empty)
				{
					m_ModelRuleGroups = this.Root().Factory.CreateModelRuleGroups(this, IsReadOnly);
					m_ModelRuleGroups.Init(WC_PREFIX + "IDParentRuleGroup='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ModelRuleGroups;
			}
		}

		/// <summary>
		/// Returns linked <see cref="ModelRule"/> under current collection (database)
		/// </summary>
		public ModelRules  ModelRules
		{
			get 
			{
				// Follows the same pattern as ModelRuleGroups, but filters rules on
				// IDModelRuleGroup equal to this group's ID.
				if (m_ModelRules == null && this.Identification() != Guid.Empty)
				{
					m_ModelRules = this.Root().Factory.CreateModelRules(this, IsReadOnly);
					m_ModelRules.Init(WC_PREFIX + "IDModelRuleGroup='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ModelRules;
			}
		}

	#endregion //Public collections

	}
}
