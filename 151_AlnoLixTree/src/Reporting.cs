using System;
using System.Collections;
using System.Collections.Specialized;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using System.Data;
using System.Collections.Generic;
using AlnoLix.ServerAPI.Database;
using System.Text;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Summary description for Reporting.
    ///
    /// Das Reporting-Objekt (ursprünglich: Report-Katalog) speichert die Einstellungen für eine Reportingverbindung
    /// </summary>
	public class Reporting: DataObjectBase	{

		////////////////////////////////////////////////////////////////
		// names && prefixes

		//internal tree classname for ITreeFactory
		internal const string	CLASSNAME			= "Reporting";
		internal const string	OBJECT_TYPE			= "Reporting";
		internal const bool		OBJECTGROUP_SSO		= false;

		// Member Names

		internal const string MEMBER_ID= "ID";
		internal const string MEMBER_IDPROJECT= "IDProject";
		internal const string MEMBER_NAME= "Name";
		internal const string MEMBER_DESCRIPTION= "Description";
		internal const string MEMBER_SETTINGXML= "SettingXML";
		internal const string MEMBER_IDXMLDEFINITION= "IDXMLDefinition";
		internal const string MEMBER_TYPE= "Type";
		internal const string MEMBER_UPGRADEVERSION= "UpgradeVersion";

		////////////////////////////////////////////////////////////////
		// members

		private Properties m_Properties			= null;
		private System.Guid m_ID = System.Guid.Empty;
		private System.Guid m_IDProject = System.Guid.Empty;
		private string m_Name = string.Empty;
		private string m_Description = null;
		private string m_SettingXML = null;
		private bool m_Lazy_SettingXML = false;
		private bool m_Changed_SettingXML = false;
		private System.Guid m_IDXMLDefinition = System.Guid.Empty;
		private System.Guid m_Type = System.Guid.Empty;
		private int m_UpgradeVersion = 0;

		////////////////////////////////////////////////////////////////
		// members childs

		private ReportingPOVAreaBackgrounds m_ReportingPOVAreaBackgrounds = null;
		private ReportingPOVLayouts m_ReportingPOVLayouts = null;
		private ReportingScripts m_ReportingScripts = null;
		private ReportingBookFolders m_ReportingBookFolders = null;
		private ReportingFolders m_ReportingFolders = null;
		private ReportingSchedules m_ReportingSchedules = null;
		private ReportingJoinedUsers m_ReportingJoinedUsers = null;
		private ReportingAliass m_ReportingAliass = null;
		private ReportingUserPermissions m_ReportingUserPermissions = null;
		private ReportingRoles m_ReportingRoles = null;
		private ReportingPreferredRoles m_ReportingPreferredRoles = null;
		private ReportingUserSettings m_ReportingUserSettings = null;


		////////////////////////////////////////////////////////////////
		// Public properties

		/// <summary>
		/// Returns the constant 'ID' (static) of the Reporting represented
		/// by this object. Useful when building filters for collections in cases
		/// where this object is not currently available.
		/// </summary>
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}

		/// <summary>
		/// Returns the constant 'IDProject' (static) of the Reporting represented
		/// by this object. Useful when building filters for collections in cases
		/// where this object is not currently available.
		/// </summary>
		public static string Property_IDProject
		{
			get { return MEMBER_IDPROJECT; }
		}

		/// <summary>
		/// Returns the constant 'Name' (static) of the Reporting represented
		/// by this object. Useful when building filters for collections in cases
		/// where this object is not currently available.
		/// </summary>
		public static string Property_Name
		{
			get { return MEMBER_NAME; }
		}

		/// <summary>
		/// Returns the constant 'Description' (static) of the Reporting represented
		/// by this object. Useful when building filters for collections in cases
		/// where this object is not currently available.
		/// </summary>
		public static string Property_Description
		{
			get { return MEMBER_DESCRIPTION; }
		}

		/// <summary>
		/// Returns the constant 'SettingXML' (static) of the Reporting represented
		/// by this object. Useful when building filters for collections in cases
		/// where this object is not currently available.
		/// </summary>
		public static string Property_SettingXML
		{
			get { return MEMBER_SETTINGXML; }
		}

		/// <summary>
		/// Returns the constant 'IDXMLDefinition' (static) of the Reporting represented
		/// by this object. Useful when building filters for collections in cases
		/// where this object is not currently available.
		/// </summary>
		public static string Property_IDXMLDefinition
		{
			get { return MEMBER_IDXMLDEFINITION; }
		}

		/// <summary>
		/// Returns the constant 'Type' (static) of the Reporting represented
		/// by this object. Useful when building filters for collections in cases
		/// where this object is not currently available.
		/// </summary>
		public static string Property_Type
		{
			get { return MEMBER_TYPE; }
		}

		/// <summary>
		/// Returns the constant 'UpgradeVersion' (static) of the Reporting represented
		/// by this object. Useful when building filters for collections in cases
		/// where this object is not currently available.
		/// </summary>
		public static string Property_UpgradeVersion
		{
			get { return MEMBER_UPGRADEVERSION; }
		}

        internal override StringCollection DataMembers()
        {
            return new StringCollection() {MEMBER_ID,
			MEMBER_IDPROJECT,
			MEMBER_NAME,
			MEMBER_DESCRIPTION,
			MEMBER_SETTINGXML,
			MEMBER_IDXMLDEFINITION,
			MEMBER_TYPE,
			MEMBER_UPGRADEVERSION};
        }

		////////////////////////////////////////////////////////////////
		// constructors

		/// <summary>
		/// Constructs a new <c>Reporting</c>.
		/// To create a new object that is not yet in the database you
		/// should use the 'Add' method defined in the
		/// <see cref="Reportings"/> class.
		/// </summary>
		/// <param name="Parent">the parent <c>Reportings</c></param>
		/// <param name="ReadOnly">specifies if the object should be handled as ReadOnly. ReadOnly Items can optimize performance</param>
		protected internal Reporting(DataCollectionBase Parent, bool ReadOnly)
			: base (Parent, ReadOnly)
			{}

		public override System.Guid Identification()
		{
			return m_ID;
		}

		internal override void Identification(System.Guid ID)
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
			// obligatory Datafield
			OnAccess();
			return m_Name;
		}

		public override string ObjectType()
		{
			return CLASSNAME;
		}

		public static string ObjectName()
		{
			return CLASSNAME;
		}

		protected override void UpdateProperties()
		{
			if (m_Properties != null)
			{
				m_Properties.Update();
			}
		}

		protected override void RefreshCollections()
		{
			// A catalog that has no ID yet cannot have loaded child collections, because every
			// child getter needs a non-empty ID.
			if (ID == System.Guid.Empty) return;

			if ( m_ReportingPOVAreaBackgrounds != null )
				m_ReportingPOVAreaBackgrounds.ForceRefresh();
			if ( m_ReportingPOVLayouts != null )
				m_ReportingPOVLayouts.ForceRefresh();
			if ( m_ReportingScripts != null )
				m_ReportingScripts.ForceRefresh();
			if ( m_ReportingBookFolders != null )
				m_ReportingBookFolders.ForceRefresh();
			if ( m_ReportingFolders != null )
				m_ReportingFolders.ForceRefresh();
			if ( m_ReportingSchedules != null )
				m_ReportingSchedules.ForceRefresh();
			if ( m_ReportingJoinedUsers != null )
				m_ReportingJoinedUsers.ForceRefresh();
			if ( m_ReportingAliass != null )
				m_ReportingAliass.ForceRefresh();
			if ( m_ReportingUserPermissions != null )
				m_ReportingUserPermissions.ForceRefresh();
			if ( m_ReportingRoles != null )
				m_ReportingRoles.ForceRefresh();
			if ( m_ReportingPreferredRoles != null )
				m_ReportingPreferredRoles.ForceRefresh();
			if ( m_ReportingUserSettings != null )
				m_ReportingUserSettings.ForceRefresh();

		}

		////////////////////////////////////////////////////////////////
		// overriden methods

		protected override bool MakeNameUnique()
		{
			return true;
		}

		protected internal override void Clear()
		{
			base.Clear();

			m_IDProject = System.Guid.Empty;
			m_Name = string.Empty;
			m_Description = null;
			m_SettingXML = null;
			m_IDXMLDefinition = System.Guid.Empty;
			m_Type = System.Guid.Empty;
			m_UpgradeVersion = 0;
			m_ReportingPOVAreaBackgrounds = null;
			m_ReportingPOVLayouts = null;
			m_ReportingScripts = null;
			m_ReportingBookFolders = null;
			m_ReportingFolders = null;
			m_ReportingSchedules = null;
			m_ReportingJoinedUsers = null;
			m_ReportingAliass = null;
			m_ReportingUserPermissions = null;
			m_ReportingRoles = null;
			m_ReportingPreferredRoles = null;
			m_ReportingUserSettings = null;

		}

		internal override bool SupportLazyLoading()
		{
			return true;
		}

		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
			m_Name = (string)dr[MEMBER_NAME];
			if (dr[MEMBER_DESCRIPTION] is System.DBNull == false)
                m_Description = (string) dr[MEMBER_DESCRIPTION];
            else
                m_Description = null;
			if (dr[MEMBER_IDXMLDEFINITION] is System.DBNull == false)
                m_IDXMLDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLDEFINITION].ToString());
            else
                m_IDXMLDefinition = System.Guid.Empty;
			m_Type = DWConvertion.ToGuid(dr[MEMBER_TYPE].ToString());
            m_UpgradeVersion = Convert.ToInt32(dr[MEMBER_UPGRADEVERSION]);
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// SettingXML is loaded only on demand, so it is pulled in here before the row is
			// written. Without this, a catalog whose XML was never read would write null into the
			// SettingXML column and overwrite the stored content.
			if (!LazyLoaded()) LoadLazyProperties(true);

			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = m_IDProject;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_SETTINGXML)] = m_SettingXML;
			// An empty Guid is stored as DBNull so that RefreshMember, which maps DBNull back to
			// Guid.Empty, reads the same value again after a round trip.
			if (m_IDXMLDefinition == System.Guid.Empty)
	            arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = System.DBNull.Value;
			else
 			    arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = m_IDXMLDefinition;
			arr[dt.Columns.IndexOf(MEMBER_TYPE)] = m_Type;
			arr[dt.Columns.IndexOf(MEMBER_UPGRADEVERSION)] = m_UpgradeVersion;
		}

		protected override void UpdateMemberFinished()
		{
			// reset lazy loading state
			m_Changed_SettingXML = false;
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid == false) return;

			// only do it, if it has not been initialized so far
			if ((m_Lazy_SettingXML == false) || (m_Lazy_SettingXML && (refresh != false)))
			{
				if (dr[MEMBER_SETTINGXML] is System.DBNull == false)
					m_SettingXML= (string) dr[MEMBER_SETTINGXML];
				else
					m_SettingXML= null;
				// set initialized state to true
				m_Lazy_SettingXML = true;
				m_Changed_SettingXML = false;
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// Only an XML value that was loaded and not changed is dropped. An edited value that
			// has not been saved is kept, so unloading never throws away pending changes.
			if ( m_Lazy_SettingXML && (false == m_Changed_SettingXML) )
			{
				m_Lazy_SettingXML = false;
				m_SettingXML = null;
			}
			if (recursive)
			{
				if ( m_ReportingPOVAreaBackgrounds != null )
					m_ReportingPOVAreaBackgrounds.UnloadLazyProperties(recursive);
				if ( m_ReportingPOVLayouts != null )
					m_ReportingPOVLayouts.UnloadLazyProperties(recursive);
				if ( m_ReportingScripts != null )
					m_ReportingScripts.UnloadLazyProperties(recursive);
				if ( m_ReportingBookFolders != null )
					m_ReportingBookFolders.UnloadLazyProperties(recursive);
				if ( m_ReportingFolders != null )
					m_ReportingFolders.UnloadLazyProperties(recursive);
				if ( m_ReportingSchedules != null )
					m_ReportingSchedules.UnloadLazyProperties(recursive);
				if ( m_ReportingJoinedUsers != null )
					m_ReportingJoinedUsers.UnloadLazyProperties(recursive);
				if ( m_ReportingAliass != null )
					m_ReportingAliass.UnloadLazyProperties(recursive);
				if ( m_ReportingUserPermissions != null )
					m_ReportingUserPermissions.UnloadLazyProperties(recursive);
				if ( m_ReportingRoles != null )
					m_ReportingRoles.UnloadLazyProperties(recursive);
				if ( m_ReportingPreferredRoles != null )
					m_ReportingPreferredRoles.UnloadLazyProperties(recursive);
				if ( m_ReportingUserSettings != null )
					m_ReportingUserSettings.UnloadLazyProperties(recursive);
			}
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				// The catalog row is written before any child collection, so children that point
				// to it by IDReporting or IDProjectOrModel refer to a row that already exists.
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException)) return false;
				}
				// Roles are saved even when recursive is false, unlike every other child
				// collection. They are also saved before preferred roles, user settings and
				// user permissions.
				if (m_ReportingRoles != null)
				{
					if (!m_ReportingRoles.UpdateChilds(recursive, throwException)) return false;
				}
				if (recursive && m_ReportingPreferredRoles != null)
				{
					if (!m_ReportingPreferredRoles.UpdateChilds(recursive, throwException)) return false;
				}
				if (recursive && m_ReportingUserSettings != null)
				{
					if (!m_ReportingUserSettings.UpdateChilds(recursive, throwException)) return false;
				}
				if (recursive && m_ReportingUserPermissions != null)
				{
					if (!m_ReportingUserPermissions.UpdateChilds(recursive, throwException)) return false;
				}
				if (recursive && m_ReportingPOVLayouts != null)
				{
					if (!m_ReportingPOVLayouts.UpdateChilds(recursive, throwException)) return false;
				}
				if (recursive && m_ReportingPOVAreaBackgrounds != null)
				{
					if (!m_ReportingPOVAreaBackgrounds.UpdateChilds(recursive, throwException)) return false;
				}
				if (recursive && m_ReportingFolders != null)
				{
					if (!m_ReportingFolders.UpdateChilds(recursive, throwException)) return false;
				}
				if (recursive && m_ReportingBookFolders != null)
				{
					if (!m_ReportingBookFolders.UpdateChilds(recursive, throwException)) return false;
				}
				if (recursive && m_ReportingSchedules != null)
				{
					if (!m_ReportingSchedules.UpdateChilds(recursive, throwException)) return false;
				}
				if (recursive && m_ReportingJoinedUsers != null)
				{
					if (!m_ReportingJoinedUsers.UpdateChilds(recursive, throwException)) return false;
				}
				if (recursive && m_ReportingScripts != null)
				{
					if (!m_ReportingScripts.UpdateChilds(recursive, throwException)) return false;
				}
				if (recursive && m_ReportingAliass != null)
				{
					if (!m_ReportingAliass.UpdateChilds(recursive, throwException)) return false;
				}
			}
			return true;
		}
		////////////////////////////////////////////////////////////////
		// Public methods

		///<summary>The unique id of this Reporting</summary>
		public System.Guid ID { get { return m_ID;} }

        ///<summary>The parent collection of this Reporting</summary>
		public AlnoLix.Tree.Reportings Parent
		{
			get {
					OnAccess();
					return (AlnoLix.Tree.Reportings)m_Parent;
			}
		}

		///<summary>Collection of all history items of this item</summary>
		public ReportingHistories History
		{
            get { return Root().Factory.CreateReportingHistories(Root(), this); }
        }

		/// <summary>
		/// Access to common properties.
		/// </summary>
		public Properties Properties
		{
			get {
					if (m_Properties == null) {
						m_Properties = new Properties(Root());
						m_Properties.Init(this);
					}
					return m_Properties;
			}
		}

		///<summary>The reference to the parent Project.</summary>
		public System.Guid IDProject
		{
			get {
					OnAccess();
					return m_IDProject;
			}
			set {
					// When AllowSetterToRefreshMember is set, the stored row is loaded before the
					// change, so a later refresh does not overwrite the new value.
					if (Root().AllowSetterToRefreshMember) OnAccess();

					if (CanChange(true))
					{
						m_IDProject = value;
						SetChanged();
					}
			}
		}

        public Project Project
        {
            get
            {
                Project o = null;
                if (m_IDProject != System.Guid.Empty)
                {
                    AlnoLix.Tree.ITreeBase obj = Root().Cache.GetObject(m_IDProject);
                    if ((obj is AlnoLix.Tree.Project))
                    {
                        o = (AlnoLix.Tree.Project)obj;
                    }
                    else
                    {
                        Projects phcol = Root().Factory.CreateProjects(null, IsReadOnly);
                        // The Guid is written in upper case, as in all filters in this class, so
                        // it matches the stored text form.
                        phcol.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDProject.ToString().ToUpper() + "'");
                        o = phcol[m_IDProject];
                    }
                }
                return o;
            }
        }

		///<summary>The name of the report catalog used for display purposes.</summary>
		public string Name
		{
			get {
					OnAccess();
					return m_Name;
			}
			set {
					if (Root().AllowSetterToRefreshMember) OnAccess();

					if (CanChange(true))
					{
						m_Name = value;
						SetChanged();
					}
			}
		}

		///<summary>Individual description text</summary>
		public string Description
		{
			get {
					OnAccess();
					return m_Description;
			}
			set {
					if (Root().AllowSetterToRefreshMember) OnAccess();

					if (CanChange(true))
					{
						m_Description = value;
						SetChanged();
					}
			}
		}

		///<summary>XML content of the Reporting</summary>
		public string SettingXML
		{
			get {
					OnAccess();
					// The XML is loaded lazily on first read. LazyLoaded() is checked as well, so
					// no second load is started when the base class already reports the lazy
					// properties as loaded.
					if ((m_Lazy_SettingXML == false) && (LazyLoaded() == false))
						LoadLazyProperties(true);

					return m_SettingXML;
			}
			set {
					if (Root().AllowSetterToRefreshMember) OnAccess();

					if (CanChange(true))
					{
						m_SettingXML = value;
						// set lazy loading values
						m_Lazy_SettingXML = true;
						m_Changed_SettingXML = true;
						SetChanged();
					}
			}
		}

		///<summary>Reference to the XML data definition written to <c>SettingXML</c>.</summary>
		public System.Guid XMLDefinitionID
		{
			get { return m_IDXMLDefinition;	}
			internal set{ m_IDXMLDefinition = value;}
		}

		///<summary>Reference to the XML data definition written to <c>SettingXML</c>.</summary>
		public AlnoLix.Tree.XMLType XMLDefinition
		{
			get {
					OnAccess();
					if (m_IDXMLDefinition != System.Guid.Empty)
					{
						AlnoLix.Tree.ITreeBase obj = Root().Cache.GetObject(m_IDXMLDefinition);
						if (obj is AlnoLix.Tree.XMLType)
						{
							return (AlnoLix.Tree.XMLType)obj;
						}
						else
						{
							XMLTypes col = Root().Factory.CreateXMLTypes(null, IsReadOnly);
							col.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDXMLDefinition.ToString().ToUpper() + "'");
							return col[m_IDXMLDefinition];
						}

					}
					return null;
			}
			set {
					if (Root().AllowSetterToRefreshMember) OnAccess();

					if (CanChange(true))
					{
						// check root:
						if (value != null)
						{
							// A definition that belongs to another tree root cannot be referenced
							// by id from this root, so it is quietly stored as an empty reference.
							// The Type setter throws in the same situation instead.
							if (Root() == value.Root())
								m_IDXMLDefinition = value.Identification();
							else
								m_IDXMLDefinition = System.Guid.Empty;
						}
						else
							m_IDXMLDefinition = System.Guid.Empty;
						SetChanged();
					}
			}
		}

		///<summary>Convenience Property: Enumeration of the values of <c>Type.</c></summary>
		public EReportingType TypeEnum
		{
			get {
					OnAccess();

					Type enumType = typeof(EReportingType);
					foreach (System.Reflection.FieldInfo @field in enumType.GetFields
								   (System.Reflection.BindingFlags.Static
								   | System.Reflection.BindingFlags.Public))
					{
						object[] customattrs = @field.GetCustomAttributes(false);
						for (int j=0; j<customattrs.Length; j++)
						{
							if (customattrs[j].GetType() == typeof(EnumMetaIdentificationAttribute))
							{
								// The enum value is matched by comparing the upper-case Guid text
								// with the attribute ID, so the attribute IDs must be written in
								// upper case to match. When nothing matches, Unknown is returned.
								if (m_Type.ToString().ToUpper() == (((EnumMetaIdentificationAttribute) customattrs[j]).ID))
								{
									return (EReportingType) @field.GetValue(@field);
								}
							}
						}
					}
					return EReportingType.Unknown;
			}
			set {
					if (Root().AllowSetterToRefreshMember) OnAccess();

					Type enumType = value.GetType();
					System.Reflection.FieldInfo @field = enumType.GetField(value.ToString(), System.Reflection.BindingFlags.Static
								   | System.Reflection.BindingFlags.Public);
					if (@field != null)
					{
						foreach (object attr2 in @field.GetCustomAttributes(false))
						{
                            if (attr2.GetType() == typeof(EnumMetaIdentificationAttribute))
                            {
                                // Enum values without an EnumMetaIdentificationAttribute leave
                                // m_Type unchanged and do not mark the object as changed. This
                                // setter does not call CanChange, unlike the other setters.
                                m_Type = new System.Guid(((EnumMetaIdentificationAttribute)attr2).ID);
                                SetChanged();
                            }
						}
					}
			}
		}

		/// <summary>
		/// Reference to Type.
		/// </summary>
        public System.Guid TypeID
		{
			get { return m_Type;	}
			internal set 	{m_Type = value;}
		}

		///<summary>Reference to the xml report catalog type</summary>
        public AlnoLix.Tree.ReportingType Type
        {
            get
            {
                OnAccess();
                if (m_Type != System.Guid.Empty)
                {
                    AlnoLix.Tree.ITreeBase obj = Root().Cache.GetObject(m_Type);
                    if ((obj is AlnoLix.Tree.ReportingType))
                    {
                        return (AlnoLix.Tree.ReportingType)obj;
                    }
                    else
                    {
                        ReportingTypes col = Root().Factory.CreateReportingTypes(null, IsReadOnly);
                        col.Init(WC_PREFIX + MEMBER_ID + "='" + m_Type.ToString().ToUpper() + "'");
                        return col[m_Type];
                    }

                }
                // Type is mandatory, unlike XMLDefinition, so an empty reference raises an
                // exception here instead of returning null.
                throw new AlnoLix.Tree.EmptyMemberPropertyException(ObjectType(), ID, MEMBER_TYPE);
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();

                if (CanChange(true))
                {
                    // check root:
                    if (value != null)
                    {
                        if (Root() == value.Root())
                            m_Type = value.Identification();
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                        throw new AlnoLix.Tools.DWCoreEmptyArgumentException(MEMBER_TYPE);
                    SetChanged();
                }
            }
        }

		///<summary>The xml report catalog version which was used to create this report catalog (saved as numeric value)</summary>
		public int UpgradeVersion
		{
			get {
					OnAccess();
					return m_UpgradeVersion;
			}
			set {
					if (Root().AllowSetterToRefreshMember) OnAccess();

					if (CanChange(true))
					{
						m_UpgradeVersion = value;
						SetChanged();
					}
			}
		}


		//
		// Child Collections
		//

        ///<summary>Collection of the point of view area backgrounds assigned to this Reporting.</summary>
        public ReportingPOVAreaBackgrounds ReportingPOVAreaBackgrounds
        {
            get
            {
                if (m_ReportingPOVAreaBackgrounds == null && ID != System.Guid.Empty)
                {
                    m_ReportingPOVAreaBackgrounds = Root().Factory.CreateReportingPOVAreaBackgrounds(this, IsReadOnly);
                    m_ReportingPOVAreaBackgrounds.Init(WC_PREFIX + "IDReporting='" + ID.ToString().ToUpper() + "'", !IsNew);
                }
                return m_ReportingPOVAreaBackgrounds;
            }
        }

		///<summary>Collection of the point of view percent sums assigned to this Reporting.</summary>
		public ReportingPOVLayouts ReportingPOVLayouts
		{
			get {
					if (m_ReportingPOVLayouts == null && ID != System.Guid.Empty) {
						m_ReportingPOVLayouts = Root().Factory.CreateReportingPOVLayouts(this, IsReadOnly);
						m_ReportingPOVLayouts.Init(WC_PREFIX + "IDReporting='" + ID.ToString().ToUpper() + "'", !IsNew);
					}
					return m_ReportingPOVLayouts;
			}

		}

		///<summary>Collection of Scripts assigned to the Reporting Catalog</summary>
		public ReportingScripts ReportingScripts
		{
			get {
					if (m_ReportingScripts == null && ID != System.Guid.Empty) {
						m_ReportingScripts = Root().Factory.CreateReportingScripts(this, IsReadOnly);
						m_ReportingScripts.Init(WC_PREFIX + "IDReporting='" + ID.ToString().ToUpper() + "'", !IsNew);
					}
					return m_ReportingScripts;
			}

		}

		///<summary>Collection of book folders, which are assigned to this Reporting Catalog item...</summary>
		public ReportingBookFolders ReportingBookFolders
		{
			get {
					if (m_ReportingBookFolders == null && ID != System.Guid.Empty) {
						m_ReportingBookFolders = Root().Factory.CreateReportingBookFolders(this, IsReadOnly);
						// Only top-level book folders are loaded here. Nested folders are reached
						// through their parent folder.
						string filter = "(" + WC_PREFIX + "IDReporting='" + ID.ToString().ToUpper() + "')" + " and (@@IDReportingParentBookFolder is NULL)";
						m_ReportingBookFolders.Init(filter, !IsNew);
					}
					return m_ReportingBookFolders;
			}

		}

		///<summary>Reports, which are assigned to this Reporting Catalog item...</summary>
		public ReportingFolders ReportingFolders
		{
			get {
					if (m_ReportingFolders == null && ID != System.Guid.Empty) {
						m_ReportingFolders = Root().Factory.CreateReportingFolders(this, IsReadOnly);
						// Only top-level report folders are loaded here. Nested folders are
						// reached through their parent folder.
						string filter = "(" + WC_PREFIX + "IDReporting='" + ID.ToString().ToUpper() + "')"  + " and (@@IDReportingParentFolder is NULL)";
						m_ReportingFolders.Init(filter, !IsNew);
					}
					return m_ReportingFolders;
			}

		}

		///<summary>Schedules of this Reporting</summary>
		public ReportingSchedules ReportingSchedules
		{
			get {
					if (m_ReportingSchedules == null && ID != System.Guid.Empty) {
						m_ReportingSchedules = Root().Factory.CreateReportingSchedules(this, IsReadOnly);
						m_ReportingSchedules.Init(WC_PREFIX + "IDReporting='" + ID.ToString().ToUpper() + "'", !IsNew);
					}
					return m_ReportingSchedules;
			}

		}

		///<summary>A list of all reporting users that are assigned to this set of Personal Reports</summary>
		public ReportingJoinedUsers ReportingJoinedUsers
		{
			get {
					if (m_ReportingJoinedUsers == null && ID != System.Guid.Empty) {
						m_ReportingJoinedUsers = Root().Factory.CreateReportingJoinedUsers(this, IsReadOnly);
						m_ReportingJoinedUsers.Init(WC_PREFIX + "IDReporting='" + ID.ToString().ToUpper() + "'", !IsNew);
					}
					return m_ReportingJoinedUsers;
			}

		}

		///<summary>Alias names of the Model</summary>
		public ReportingAliass ReportingAliass
		{
			get {
					if (m_ReportingAliass == null && ID != System.Guid.Empty) {
						m_ReportingAliass = Root().Factory.CreateReportingAliass(this, IsReadOnly);
						m_ReportingAliass.Init(WC_PREFIX + "IDReporting='" + ID.ToString().ToUpper() + "'", !IsNew);
					}
					return m_ReportingAliass;
			}

		}

		///<summary>Determines user or group permissions of the report catalog</summary>
		public ReportingUserPermissions ReportingUserPermissions
		{
			get {
					if (m_ReportingUserPermissions == null && ID != System.Guid.Empty) {
						m_ReportingUserPermissions = Root().Factory.CreateReportingUserPermissions(this, IsReadOnly);
						// Permissions, roles, preferred roles and user settings are keyed by
						// IDProjectOrModel, not IDReporting, because these tables are shared with
						// projects and models.
						m_ReportingUserPermissions.Init(WC_PREFIX + "IDProjectOrModel='" + ID.ToString().ToUpper() + "'", !IsNew);
					}
					return m_ReportingUserPermissions;
			}

		}

		///<summary>Determines the client roles of the reporting</summary>
		public ReportingRoles ReportingRoles
		{
			get {
					if (m_ReportingRoles == null && ID != System.Guid.Empty) {
						m_ReportingRoles = Root().Factory.CreateReportingRoles(this, IsReadOnly);
						m_ReportingRoles.Init(WC_PREFIX + "IDProjectOrModel='" + ID.ToString().ToUpper() + "'", !IsNew);
					}
					return m_ReportingRoles;
			}

		}

		///<summary>Defines user/role relations, that are preferred at a login (Default Roles)</summary>
		public ReportingPreferredRoles ReportingPreferredRoles
		{
			get {
					if (m_ReportingPreferredRoles == null && ID != System.Guid.Empty) {
						m_ReportingPreferredRoles = Root().Factory.CreateReportingPreferredRoles(this, IsReadOnly);
						m_ReportingPreferredRoles.Init(WC_PREFIX + "IDProjectOrModel='" + ID.ToString().ToUpper() + "'", !IsNew);
					}
					return m_ReportingPreferredRoles;
			}

		}

		///<summary>Modelspecific user settings overriding basic user settings</summary>
		public ReportingUserSettings ReportingUserSettings
		{
			get {
					if (m_ReportingUserSettings == null && ID != System.Guid.Empty) {
						m_ReportingUserSettings = Root().Factory.CreateReportingUserSettings(this, IsReadOnly);
						m_ReportingUserSettings.Init(WC_PREFIX + "IDProjectOrModel='" + ID.ToString().ToUpper() + "'", !IsNew);
					}
					return m_ReportingUserSettings;
                    }
            }



		/// <summary>
		/// Calculates the effective permissions of a user group to access reports.
		/// </summary>
		/// <param name="UserOrGroup">the group or user</param>
		/// <param name="WhatIf">true: considers the user role; false: considers the user's persistent assigned roles</param>
		/// <returns>collection containing the user's effective Permissions (see notes)</returns>
		public Permissions GetEffectivePermissions(AuthorizationObject UserOrGroup, bool WhatIf)
		{
			if (UserOrGroup == null) return null;

			string filter = string.Empty;
			Permissions phcol = Root().Factory.CreatePermissions(this, true);
			DataTable dt = Root().Data.GetModelPermissions(ID.ToString().ToUpper(), PermissionTypeID.ReportCatalogPermission.ToString().ToUpper(), UserOrGroup.Identification().ToString().ToUpper(), WhatIf);
			try
			{
				StringBuilder tmp = new StringBuilder();
				foreach (DataRow dr in dt.Rows)
				{
					string s = WC_PREFIX + MEMBER_ID + "='" + dr[MEMBER_ID].ToString().ToUpper() + "'";
					if (tmp.Length > 0) tmp.Append(" or ");
					tmp.Append(s);
				}
				filter = tmp.ToString();
			}
			finally
			{
				if (dt != null)
					dt.Dispose();
			}
			// When no rows are found, "0=1" gives a filter that matches nothing, so an empty
			// collection is returned instead of an unfiltered one.
			if (filter.Length <= 0) filter = ("0=1");
			phcol.Init(filter);
			return phcol;
		}

		/// <summary>
		/// Calculates the effective permissions of a report catalog role to access reports.
		/// </summary>
		/// <param name="Role">the report catalog role</param>
		/// <param name="WhatIf">true: considers the report catalog role; false: considers the role's persistent assigned roles</param>
		/// <returns>collection containing the assigned role's effective permissions (see notes)</returns>
		public Permissions GetEffectivePermissions(ReportingRole Role, bool WhatIf)
		{
			if (Role == null)
				return null;
			// A role from another catalog yields null instead of an empty collection.
			if (Role.Reporting.Identification() != Identification())
				return null;
			string filter = string.Empty;
			Permissions phcol = Root().Factory.CreatePermissions(this, true);
			DataTable dt = Root().Data.GetModelRolePermissions(Role.Identification().ToString().ToUpper(), PermissionTypeID.ReportCatalogPermission.ToString().ToUpper(), WhatIf);
			try
			{
				StringBuilder tmp = new StringBuilder();
				foreach (DataRow dr in dt.Rows)
				{
					string s = WC_PREFIX + MEMBER_ID + "='" + dr[MEMBER_ID].ToString().ToUpper() + "'";
					if (tmp.Length > 0) tmp.Append(" or ");
					tmp.Append(s);
				}
				filter = tmp.ToString();
			}
			finally
			{
				if (dt != null)
					dt.Dispose();
			}
			if (filter.Length <= 0) filter = ("0=1");
			phcol.Init(filter);
			return phcol;
		}

		/// <summary>
		/// Gets the report roles assigned to the user or group.
		/// </summary>
		/// <param name="UserOrGroup">the user or group that owns the roles</param>
		/// <returns>collection containing the reportcatalog roles</returns>
		public ReportingRoles GetEffectiveRoles(AuthorizationObject UserOrGroup)
		{
			if (UserOrGroup == null)
				return null;
			string filter = string.Empty;
			// The row order from GetModelRoles is recorded by position, so the collection can be
			// ordered the same way after loading. The "in" filter itself does not keep that order.
			SortedList<int, System.Guid> indexOrder = new SortedList<int, System.Guid>();
			ReportingRoles phcol = Root().Factory.CreateReportingRoles(this, true);
			DataTable dt = Root().Data.GetModelRoles(ID.ToString().ToUpper(), UserOrGroup.Identification().ToString().ToUpper());
			try
			{
				StringBuilder tmp = new StringBuilder();
				int i = 0;
				foreach (DataRow dr in dt.Rows)
				{
					System.Guid id = new Guid(dr[MEMBER_ID].ToString());
					// SortedList.Add throws on a duplicate key, but i rises by one for each row,
					// so keys never repeat. Duplicate role ids in the rows are still kept as
					// separate entries.
					indexOrder.Add(i, id);
					string s = "'" + id.ToString().ToUpper() + "'";
					if (tmp.Length > 0) tmp.Append(",");
					tmp.Append(s);
					i++;
				}
				filter = tmp.ToString();
				if (filter.Length>0)
			        filter = WC_PREFIX + MEMBER_ID + " in (" + filter + ")";
			}
			finally
			{
				if (dt != null)
					dt.Dispose();
			}
			if (filter.Length <= 0) filter = ("0=1");
			phcol.Init(filter);
			phcol.SetIndexOrder(indexOrder);
			return phcol;
		}

		/// <summary>
		/// Gets the user specific permissions for this report catalog.
		/// </summary>
		/// <param name="User">the user owner of the permissions</param>
		/// <returns>collection of user permissions for the specified report catalog</returns>
		public ReportingUserPermissions GetUserPermissions(AuthorizationObject User)
		{
			if (User == null)
				return null;
			ReportingUserPermissions phcol = Root().Factory.CreateReportingUserPermissions(this, IsReadOnly);
			string filter = "(" + WC_PREFIX + "IDProjectOrModel='" + ID.ToString().ToUpper() + "') and (" + WC_PREFIX + "IDAuthorizationObject='" + User.Identification().ToString().ToUpper() + "')";
			phcol.Init(filter);
			return phcol;
		}

		/// <summary>
		/// Gets the specific value of a setting defined by the report catalog.
		/// </summary>
		/// <param name="Source">the setting definition</param>
		/// <returns>the inherited setting value as string data type</returns>
		public string GetInheritedSetting(Setting Source)
		{
			if (Source == null)	return null;
			return Root().Data.GetModelSetting(ID.ToString().ToUpper(), Source.Identification().ToString().ToUpper());
		}

		/// <summary>
		/// Checks whether the report catalog contains the specific permission.
		/// </summary>
		/// <param name="Source">the permission</param>
		/// <returns>true: report catalog contains a user permission pointing to the permission; false: otherwise</returns>
		public bool GetInheritedPermission(Permission Source)
		{
			if (Source == null)	return false;
			return Root().Data.HasModelPermission(ID.ToString().ToUpper(), Source.Identification().ToString().ToUpper());
		}

		/// <summary>
		/// Checks whether the report catalog contains the specific permission.
		/// </summary>
		/// <param name="PermissionID">the id of the permission</param>
		/// <returns>true: report catalog contains a user permission pointing to the permission; false: otherwise</returns>
		public bool GetInheritedPermission(System.Guid PermissionID)
		{
			return Root().Data.HasModelPermission(ID.ToString().ToUpper(), PermissionID.ToString().ToUpper());
		}
		/// <summary>
		/// Returns the value of a setting for a data source.
		/// Setting values are used for input/output configuration.
		/// </summary>
		/// <param name="Source">the project data source containing the setting</param>
		/// <returns>the inherited setting value or null, if none exists</returns>
		public ProjectDataSourceSetting GetInheritedDataSourceSetting(ProjectDataSource Source)
		{
			if (Source == null)	return null;

			ProjectDataSourceSetting sourceSetting = null;

			// content and xml:
			string idCheck =  Root().Data.GetProjectDataSourceSetting(ID.ToString().ToUpper(), Source.Identification().ToString().ToUpper());
			// The data layer returns the setting id as text; new Guid throws if that text is null
			// or not a valid Guid, so this method relies on GetProjectDataSourceSetting always
			// returning a parseable id, with an all-zero id meaning that no setting is assigned.
			System.Guid id = new Guid(idCheck);
			if (System.Guid.Empty != id)
			{
				AlnoLix.Tree.ITreeBase reference = Root().Cache.GetObject(id);
				if (reference is ProjectDataSourceSetting)
				{
					return (ProjectDataSourceSetting)reference;
				}
				else
				{
					ProjectDataSourceSettings col = Root().Factory.CreateProjectDataSourceSettings(this, IsReadOnly);
					col.Init(WC_PREFIX + MEMBER_ID + "='" + id.ToString().ToUpper() + "'");
					// A setting is returned only when the id filter matches exactly one row; zero
					// or several matches leave the result null.
					if (col.Count == 1)
						sourceSetting = col[0];
				}
			}
			return sourceSetting;
		}

        /// <summary>
        /// Returns the preferred report catalog role of the user or group that logs in
        /// </summary>
        /// <returns>the Preferred Role or null, if not existing</returns>
		public ReportingRole GetPreferredRole(AuthorizationObject user)
		{
			ReportingRole role = null;
			if (null != user)
			{
				ReportingPreferredRoles reportingPreferredRoles = Root().Factory.CreateReportingPreferredRoles(this, IsReadOnly);
				string filter = WC_PREFIX + "IDProjectOrModel = '" + ID.ToString().ToUpper() + "' AND (" + WC_PREFIX + "IDAuthorizationObject" +
								" = '" + user.ID.ToString().ToUpper() + "')";
				reportingPreferredRoles.Init(filter);
				// When several preferred roles match, the first row loaded is used.
				if (reportingPreferredRoles.Count > 0)
					role = reportingPreferredRoles[0].ReportingRole;
			}

			return role;
		}


        public bool ReportsAvailable()
        {
            bool anyReportsFound = false;

			// The #NOLOCKHINT# placeholder is left in the SQL text for Execute to handle. The
			// catalog ID is matched against coFolder.IDModel.
			string formatedSQL = string.Format("select count(coReport.StampStatus) from coReport #NOLOCKHINT#, coFolder #NOLOCKHINT# where " +
				"(coReport.IDFolder=coFolder.IDFolder) and (coFolder.IDModel='{0}')", ID.ToString().ToUpper());
			DataTable dt = ((IDWCoreSQL)Root().Data).Execute(formatedSQL);
			try
			{
				if (null != dt && 0 < dt.Rows.Count)
				{
					// A count of zero, or an empty result, means that no reports are found.
					int count = Convert.ToInt32(dt.Rows[0][0]);
					if (0 < count)
						anyReportsFound = true;
				}
			}
			finally
			{
				if (null != dt) dt.Dispose();
			}

			return anyReportsFound;
        }

		/// <summary>
        /// After Checkout, Checkin etc. we might need initializations.
		/// </summary>
        protected override void Checkedin(EObjectStatus status, bool throwException, bool recursive)
		{
			// Extra initialization runs only when the object has just been checked out. Other
			// status changes need none.
			if (status==EObjectStatus.Checkedout)
			{
				// Besonderheiten:
				ReportCatalogInit init = new ReportCatalogInit();
				init.Initialize(this, throwException);
			}
        }

		#region public methods to select desired tree objects ...
		/// <summary>
		/// Selects the report folder associated with this report catalog by report folder id.
		/// </summary>
		/// <param name="folderId">the report folder id</param>
		/// <returns>found report folder or null, if not found</returns>
		public AlnoLix.Tree.ReportingFolder SelectFolder(System.Guid folderId)
		{
			AlnoLix.Tree.ITreeBase obj = this.Root().Cache.GetObject(folderId);
			if (obj is AlnoLix.Tree.ReportingFolder)
			{
				AlnoLix.Tree.ReportingFolder selected = obj as AlnoLix.Tree.ReportingFolder;
				// A cached folder from another catalog is not returned; the database query below
				// then runs with the catalog filter instead.
				if (selected.Reporting.ID == this.ID)
					return selected;
			}
			ReportingFolders folders = Root().Factory.CreateReportingFolders(this, IsReadOnly);
			string filter = (WC_PREFIX + MEMBER_ID + "='" + folderId.ToString().ToUpper() + "'" + ReportingFilter("IDReporting"));
			folders.Init(filter);
			if (folders.Count > 0)
				return folders[0];
			return null;
		}

		/// <summary>
		/// Selects the report folder associated with this report catalog by report folder name.
		/// </summary>
		/// <param name="folderName">the report folder name</param>
		/// <returns>found report folder or null, if not found</returns>
		public ReportingFolder SelectFolder(string folderName)
		{
			if (!string.IsNullOrEmpty(folderName))
			{
				ReportingFolders folders = Root().Factory.CreateReportingFolders(this, IsReadOnly);
				// Single quotes are doubled so that a name containing an apostrophe still forms a
				// valid filter literal.
				string filter = (WC_PREFIX + MEMBER_NAME + "='" + folderName.Replace("'", "''") + "'" + ReportingFilter("IDReporting"));
				folders.Init(filter);

				if (folders.Count>0)
					return folders[0];
			}
			return null;
		}

		/// <summary>
		/// Selects the report associated with this report catalog by report id.
		/// </summary>
		/// <param name="reportId">the report id</param>
		/// <returns>found report or null, if not found</returns>
		public ReportingReport SelectReport(System.Guid reportId)
		{
			AlnoLix.Tree.ITreeBase obj = this.Root().Cache.GetObject(reportId);
			if (obj is AlnoLix.Tree.ReportingReport)
			{
				AlnoLix.Tree.ReportingReport selected = obj as AlnoLix.Tree.ReportingReport;
				// A cached report without a parent folder cannot be assigned to a catalog, so the
				// lookup falls back to the database.
				if ((selected.ReportingParentFolder != null) && (selected.ReportingParentFolder.Reporting.ID == this.ID))
					return selected;
			}
			ReportingReports reports = Root().Factory.CreateReportingReports(this, IsReadOnly);
			// Reports and books are filtered by UCParentID, not IDReporting, through the
			// parameterless ReportingFilter.
			string filter = WC_PREFIX + MEMBER_ID + "='" + reportId.ToString().ToUpper() + "'" + ReportingFilter();
			reports.Init(filter);
			if (reports.Count > 0)
				return reports[0];
			return null;
		}

		/// <summary>
		/// Selects the report associated with this report catalog by report name.
		/// </summary>
		/// <param name="reportName">the report name</param>
		/// <returns>found report or null, if not found</returns>
		public ReportingReport SelectReport(string reportName)
		{
			if (!string.IsNullOrEmpty(reportName))
			{
				ReportingReports reports = Root().Factory.CreateReportingReports(this, IsReadOnly);
				string filter = WC_PREFIX + MEMBER_NAME + "='" + reportName.Replace("'", "''") + "'" + ReportingFilter();
				reports.Init(filter);

				if (reports.Count>0)
					return reports[0];
			}
			return null;
		}

		/// <summary>
		/// Selects the report book folder associated with this report catalog by report book folder id.
		/// </summary>
		/// <param name="bookFolderId">the report book folder id</param>
		/// <returns>found report book folder or null, if not found</returns>
		public ReportingBookFolder SelectBookFolder(System.Guid bookFolderId)
		{
			AlnoLix.Tree.ITreeBase obj = this.Root().Cache.GetObject(bookFolderId);
			if (obj is AlnoLix.Tree.ReportingBookFolder)
			{
				AlnoLix.Tree.ReportingBookFolder selected = obj as AlnoLix.Tree.ReportingBookFolder;
				if (selected.Reporting.ID == this.ID)
					return selected;
			}
			ReportingBookFolders bookFolders = Root().Factory.CreateReportingBookFolders(this, IsReadOnly);
			string filter = WC_PREFIX + MEMBER_ID + "='" + bookFolderId.ToString().ToUpper() + "'" + ReportingFilter("IDReporting");
			bookFolders.Init(filter);
			if (bookFolders.Count > 0)
				return bookFolders[0];
			return null;
		}

		/// <summary>
		/// Selects the report book folder associated with this report catalog by report book folder name.
		/// </summary>
		/// <param name="folderName">the report book folder name</param>
		/// <returns>found report book folder or null, if not found</returns>
		public ReportingBookFolder SelectBookFolder(string folderName)
		{
			if (!string.IsNullOrEmpty(folderName))
			{
				ReportingBookFolders bookFolders = Root().Factory.CreateReportingBookFolders(this, IsReadOnly);
				string filter = WC_PREFIX + MEMBER_NAME + "='" + folderName.Replace("'", "''") + "'" + ReportingFilter("IDReporting");
				bookFolders.Init(filter);

				if (bookFolders.Count>0)
					return bookFolders[0];
			}
			return null;
		}

		/// <summary>
		/// Selects the report book associated with this report catalog by report book id.
		/// </summary>
		/// <param name="bookId">the report book id</param>
		/// <returns>found report book or null, if not found</returns>
		public ReportingBook SelectBook(System.Guid bookId)
		{
			AlnoLix.Tree.ITreeBase obj = this.Root().Cache.GetObject(bookId);
			if (obj is AlnoLix.Tree.ReportingBook)
			{
				AlnoLix.Tree.ReportingBook selected = obj as AlnoLix.Tree.ReportingBook;
				if ((selected.ReportingParentBookFolder != null) && (selected.ReportingParentBookFolder.Reporting.ID == this.ID))
					return selected;
			}
			ReportingBooks books = Root().Factory.CreateReportingBooks(this, IsReadOnly);
			string filter = WC_PREFIX + MEMBER_ID + "='" + bookId.ToString().ToUpper() + "'" + ReportingFilter();
			books.Init(filter);
			if (books.Count > 0)
				return books[0];
			return null;
		}

		/// <summary>
		/// Selects the report book associated with this report catalog by report book name.
		/// </summary>
		/// <param name="bookName">the report book name</param>
		/// <returns>found report book or null, if not found</returns>
		public ReportingBook SelectBook(string bookName)
		{
			if (!string.IsNullOrEmpty(bookName))
			{
				ReportingBooks books = Root().Factory.CreateReportingBooks(this, IsReadOnly);
				string filter = WC_PREFIX + MEMBER_NAME + "='" + bookName.Replace("'", "''") + "'" + ReportingFilter();
				books.Init(filter);

				if (books.Count>0)
					return books[0];
			}
			return null;
		}

		/// <summary>
		/// Selects the report schedule associated with this report catalog by report schedule id.
		/// </summary>
		/// <param name="scheduleId">the report schedule id</param>
		/// <returns>found report schedule or null, if not found</returns>
		public AlnoLix.Tree.ReportingSchedule SelectSchedule(System.Guid scheduleId)
		{
			AlnoLix.Tree.ITreeBase obj = this.Root().Cache.GetObject(scheduleId);
			if (obj is AlnoLix.Tree.ReportingSchedule)
			{
				AlnoLix.Tree.ReportingSchedule selected = obj as AlnoLix.Tree.ReportingSchedule;
				if ((selected.Reporting != null) && (selected.Reporting.ID == this.ID))
					return selected;
			}
			ReportingSchedules schedules = Root().Factory.CreateReportingSchedules(this, IsReadOnly);
			string filter = (WC_PREFIX + MEMBER_ID + "='" + scheduleId.ToString().ToUpper() + "'" + ReportingFilter("IDReporting"));
			schedules.Init(filter);
			if (schedules.Count > 0)
				return schedules[scheduleId];
			return null;
		}

        /// <summary>
        /// DeleteScheduleActivities.
        /// This method deletes all ScheduleActivities for all ReportingSchedules of the Reporting
        /// </summary>
        public void DeleteScheduleActivities()
        {
            Root().Data.DropScheduleActivities(ID.ToString().ToUpper());
        }

		#endregion

		/// <summary>
		/// Builds a filter string to only select objects of this report catalog.
		/// </summary>
		/// <returns>report catalog filter as string</returns>
		private string ReportingFilter()
		{
			// Each returned fragment starts with " AND " so that it can be appended directly after
			// an existing condition.
			return string.Format(" AND UCParentID='{0}'", ID.ToString().ToUpper());
		}

		/// <summary>
		/// Builds a filter string to only select objects of this report catalog.
		/// </summary>
		/// <returns>report catalog filter as string</returns>
		private string ReportingFilter(string memberName)
		{
			return string.Format(" AND {0}{1}='{2}'", WC_PREFIX, memberName, ID.ToString().ToUpper());
		}

	}
}
