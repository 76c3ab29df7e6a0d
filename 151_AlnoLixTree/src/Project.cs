/*
 * Maps one project row with the columns ID, Name, Description and UpgradeVersion onto an object in
 * the tree, and hangs twenty-two child collections off it. RefreshMember fills the fields from a
 * DataRow and UpdateMember writes them back. Each child collection is built by the root's Factory
 * on first access and filtered by this project's ID. RefreshCollections,
 * FreeUnchangedLazyProperties, Clear and UpdateWithChildCollections then work only on the
 * collections already created. Further methods build filter strings from data-layer result tables
 * to return permissions and roles, export or import the project through Replication, and replace a
 * Visual Framework when the stored subsystem version is older.
 */
using QuateTo.Tools;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tree.VFPump;
using AlnoLix.LogAPI;
using AlnoLix.Resource;
using System;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Text;

namespace AlnoLix.Tree
{

	public class Project : DataObjectBase
	{
		#region static/Consts

		/// <summary>
		/// Type and column names shared by the static Property_ accessors, DataMembers,
		/// RefreshMember, UpdateMember and the filter strings built below; renaming one changes the
		/// column looked up in every DataRow.
		/// </summary>
		internal const string CLASSNAME = "Project";

		internal const string OBJECT_TYPE = "Project";

		/// <summary>
		/// Returned by IsSsoMember, so projects report that they are not part of that object group.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;

		internal const string MEMBER_ID = "ID";

		internal const string MEMBER_NAME = "Name";

		internal const string MEMBER_DESCRIPTION = "Description";

		internal const string MEMBER_UPGRADEVERSION = "UpgradeVersion";


		/// <summary>
		/// Gets the ID property column of this data object.
		/// </summary>
		public static string Property_ID
		{
			get
			{
				return MEMBER_ID;
			}
		}

		/// <summary>
		/// Gets the Name property column of this data object.
		/// </summary>
		public static string Property_Name
		{
			get
			{
				return MEMBER_NAME;
			}
		}

		/// <summary>
		/// Gets the Description property column of this data object.
		/// </summary>
		public static string Property_Description
		{
			get
			{
				return MEMBER_DESCRIPTION;
			}
		}

		/// <summary>
		/// Gets the UpgradeVersion property column of this data object.
		/// </summary>
		public static string Property_UpgradeVersion
		{
			get
			{
				return MEMBER_UPGRADEVERSION;
			}
		}

		#endregion

		/// <summary>
		/// Gets the column list of this data object.
		/// </summary>
		/// <returns> StringCollection containing column identifiers.</returns>
		internal override StringCollection DataMembers()
		{
			// The four column names returned here are the same four that RefreshMember reads and
			// UpdateMember writes, so a new stored column must be added in all three places.
			StringCollection ret = new StringCollection();
			ret.Add(Project.MEMBER_ID);
			ret.Add(Project.MEMBER_NAME);
			ret.Add(Project.MEMBER_DESCRIPTION);
			ret.Add(Project.MEMBER_UPGRADEVERSION);
			return ret;
		}

		#region implementation

		#region "Member Variables"

		/// <summary>
		/// Created on demand by the Properties getter and refreshed by UpdateProperties; Clear
		/// leaves it in place.
		/// </summary>
		private Properties m_Properties = null;

		/// <summary>
		/// Guid.Empty until RefreshMember or Identification(Guid) sets it. While it is empty, every
		/// child collection getter returns null and RefreshCollections does nothing.
		/// </summary>
		private Guid m_ID = Guid.Empty;

		private string m_Name = string.Empty;

		/// <summary>
		/// Null stands for a DBNull Description column, unlike m_Name, which starts as an empty
		/// string.
		/// </summary>
		private string m_Description = null;

		private int m_UpgradeVersion = 0;

		/// <summary>
		/// Each child collection field stays null until its public getter first runs with a
		/// non-empty ID, and Clear sets it back to null so the next access reloads it.
		/// </summary>
		private ProjectStringHierarchys m_ProjectStringHierarchys = null;

		private Aleas m_Aleas = null;

		private ProjectVariables m_ProjectVariables = null;

		private ProjectDataSources m_ProjectDataSources = null;

		private ProjectLists m_ProjectLists = null;

		private DatabaseProviderTypes m_DatabaseProviderTypes = null;

		private ApplicationBookingModules m_ApplicationBookingModules = null;

		private Models m_Models = null;

		private ApplicationPlannings m_ApplicationPlannings = null;

		private ApplicationBookingStores m_ApplicationBookingStores = null;

		private ProjectContents m_ProjectContents = null;

		private ProjectTasks m_ProjectTasks = null;

		private ProjectLanguages m_ProjectLanguages = null;

		private Reportings m_Reportings = null;

		private ProjectSharedStrings m_ProjectSharedStrings = null;

		private VisualFrameworks m_VisualFrameworks = null;

		private ProjectSharedMedias m_ProjectSharedMedias = null;

		private ProjectCommands m_ProjectCommands = null;

		private ProjectUserPermissions m_ProjectUserPermissions = null;

		private ProjectRoles m_ProjectRoles = null;

		private ProjectPreferredRoles m_ProjectPreferredRoles = null;

		private ProjectUserSettings m_ProjectUserSettings = null;

		#endregion "Member variables"


		#region "Constructors"

		// ******* Do not remove this constructor! Is used by DataFactory ********
		protected internal Project(DataCollectionBase Parent, bool ReadOnly)
			:
			base(Parent, ReadOnly)
		{ }

		#endregion "Constructors"

		#region identification


		/// <summary>
		/// Gets the identification of this object.
		/// </summary>
		/// <returns>The ID of this object</returns>
		public override Guid Identification()
		{
			// Returns the field directly without OnAccess, so a caller sees Guid.Empty until the
			// row has been loaded or an ID assigned.
			return m_ID;
		}

		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}

		internal override string IdentificationColumn()
		{
			return Project.MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

		/// <summary>
		/// Reports true, telling the base class that a project can sit under more than one kind of
		/// parent collection.
		/// </summary>
		internal override bool MultipleParentType()
		{
			return true;
		}
		#endregion identification

		/// <summary>
		/// Gets a string value that identifies this instance
		/// </summary>
		public override string IdentificationName()
		{
			// OnAccess runs before the read so the name reflects the current row, matching the
			// Name getter.
			OnAccess();
			return m_Name;
		}


		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}


		/// <summary>
		/// Gets the name of the type.
		/// </summary>
		public static string ObjectName()
		{
			return Project.OBJECT_TYPE;
		}

		#region "Protected methods"

		// refresh all member property object variables
		protected override void UpdateProperties()
		{

			// Only a Properties object that has already been built is updated; none is created
			// here.
			if (m_Properties != null)
				m_Properties.Update();
		}


		// refresh all member collection object variables
		protected override void RefreshCollections()
		{

			// A project without an ID has no rows to refresh its collections from.
			if (this.ID == Guid.Empty)
				return;

			// Only collections that were already loaded are forced to refresh; unloaded ones keep
			// their null field and load fresh data on first access anyway.
			if (m_ProjectStringHierarchys != null)
				m_ProjectStringHierarchys.ForceRefresh();
			if (m_Aleas != null)
				m_Aleas.ForceRefresh();
			if (m_ProjectVariables != null)
				m_ProjectVariables.ForceRefresh();
			if (m_ProjectDataSources != null)
				m_ProjectDataSources.ForceRefresh();
			if (m_ProjectLists != null)
				m_ProjectLists.ForceRefresh();
			if (m_DatabaseProviderTypes != null)
				m_DatabaseProviderTypes.ForceRefresh();
			if (m_ApplicationBookingModules != null)
				m_ApplicationBookingModules.ForceRefresh();
			if (m_Models != null)
				m_Models.ForceRefresh();
			if (m_ApplicationPlannings != null)
				m_ApplicationPlannings.ForceRefresh();
			if (m_ApplicationBookingStores != null)
				m_ApplicationBookingStores.ForceRefresh();
			if (m_ProjectContents != null)
				m_ProjectContents.ForceRefresh();
			if (m_ProjectTasks != null)
				m_ProjectTasks.ForceRefresh();
			if (m_ProjectLanguages != null)
				m_ProjectLanguages.ForceRefresh();
			if (m_Reportings != null)
				m_Reportings.ForceRefresh();
			if (m_ProjectSharedStrings != null)
				m_ProjectSharedStrings.ForceRefresh();
			if (m_VisualFrameworks != null)
				m_VisualFrameworks.ForceRefresh();
			if (m_ProjectSharedMedias != null)
				m_ProjectSharedMedias.ForceRefresh();
			if (m_ProjectCommands != null)
				m_ProjectCommands.ForceRefresh();
			if (m_ProjectUserPermissions != null)
				m_ProjectUserPermissions.ForceRefresh();
			if (m_ProjectRoles != null)
				m_ProjectRoles.ForceRefresh();
			if (m_ProjectPreferredRoles != null)
				m_ProjectPreferredRoles.ForceRefresh();
			if (m_ProjectUserSettings != null)
				m_ProjectUserSettings.ForceRefresh();
		}

		protected override bool MakeNameUnique()
		{
			return true;
		}

		protected internal override void Clear()
		{
			// Base state is cleared first, then the stored fields go back to their initial values.
			// Every child collection field is nulled so the lazy getters rebuild them; m_ID and
			// m_Properties are not touched here.
			base.Clear();
			m_Name = string.Empty;
			m_Description = null;
			m_UpgradeVersion = 0;
			m_ProjectStringHierarchys = null;
			m_Aleas = null;
			m_ProjectVariables = null;
			m_ProjectDataSources = null;
			m_ProjectLists = null;
			m_DatabaseProviderTypes = null;
			m_ApplicationBookingModules = null;
			m_Models = null;
			m_ApplicationPlannings = null;
			m_ApplicationBookingStores = null;
			m_ProjectContents = null;
			m_ProjectTasks = null;
			m_ProjectLanguages = null;
			m_Reportings = null;
			m_ProjectSharedStrings = null;
			m_VisualFrameworks = null;
			m_ProjectSharedMedias = null;
			m_ProjectCommands = null;
			m_ProjectUserPermissions = null;
			m_ProjectRoles = null;
			m_ProjectPreferredRoles = null;
			m_ProjectUserSettings = null;
		}

		internal override bool SupportLazyLoading()
		{
			// Returning false makes the project load all its columns at once rather than through
			// LoadLazy.
			return false;
		}

		internal override void RefreshMember(DataRow dr)
		{
			// The ID column is read as text and converted with DWConvertion.ToGuid, so both
			// Guid-typed and string-typed ID columns go through the same path.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			// Name is cast directly, so the row must hold a non-null string in this column.
			m_Name = (string)dr[MEMBER_NAME];

			// Description is the only column mapped from DBNull; it becomes null and is written
			// back as null by UpdateMember.
			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
			{
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			}
			else
			{
				m_Description = null;
			}

			// Convert.ToInt32 accepts any numeric column type the provider returns, for example a
			// decimal 3 becomes 3.
			m_UpgradeVersion = Convert.ToInt32(dr[MEMBER_UPGRADEVERSION]);
			}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Each value is placed at the index of its named column in the target table, so the
			// array must be sized to dt's columns and all four column names must exist there.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_UPGRADEVERSION)] = m_UpgradeVersion;
		}

		protected override void UpdateMemberFinished()
		{
			return;
		}


		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			bool temp = this.IsValid;
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// Only the children are unloaded; the project's own fields are always fully loaded
			// because SupportLazyLoading returns false. A non-recursive call does nothing.
			if (recursive)
			{
				if (m_ProjectStringHierarchys != null)
				{
					m_ProjectStringHierarchys.UnloadLazyProperties(recursive);
				}
				if (m_Aleas != null)
				{
					m_Aleas.UnloadLazyProperties(recursive);
				}
				if (m_ProjectVariables != null)
				{
					m_ProjectVariables.UnloadLazyProperties(recursive);
				}
				if (m_ProjectDataSources != null)
				{
					m_ProjectDataSources.UnloadLazyProperties(recursive);
				}
				if (m_ProjectLists != null)
				{
					m_ProjectLists.UnloadLazyProperties(recursive);
				}
				if (m_DatabaseProviderTypes != null)
				{
					m_DatabaseProviderTypes.UnloadLazyProperties(recursive);
				}
				if (m_ApplicationBookingModules != null)
				{
					m_ApplicationBookingModules.UnloadLazyProperties(recursive);
				}
				if (m_Models != null)
				{
					m_Models.UnloadLazyProperties(recursive);
				}
				if (m_ApplicationPlannings != null)
				{
					m_ApplicationPlannings.UnloadLazyProperties(recursive);
				}
				if (m_ApplicationBookingStores != null)
				{
					m_ApplicationBookingStores.UnloadLazyProperties(recursive);
				}
				if (m_ProjectContents != null)
				{
					m_ProjectContents.UnloadLazyProperties(recursive);
				}
				if (m_ProjectTasks != null)
				{
					m_ProjectTasks.UnloadLazyProperties(recursive);
				}
				if (m_ProjectLanguages != null)
				{
					m_ProjectLanguages.UnloadLazyProperties(recursive);
				}
				if (m_Reportings != null)
				{
					m_Reportings.UnloadLazyProperties(recursive);
				}
				if (m_ProjectSharedStrings != null)
				{
					m_ProjectSharedStrings.UnloadLazyProperties(recursive);
				}
				if (m_VisualFrameworks != null)
				{
					m_VisualFrameworks.UnloadLazyProperties(recursive);
				}
				if (m_ProjectSharedMedias != null)
				{
					m_ProjectSharedMedias.UnloadLazyProperties(recursive);
				}
				if (m_ProjectCommands != null)
				{
					m_ProjectCommands.UnloadLazyProperties(recursive);
				}
				if (m_ProjectUserPermissions != null)
				{
					m_ProjectUserPermissions.UnloadLazyProperties(recursive);
				}
				if (m_ProjectRoles != null)
				{
					m_ProjectRoles.UnloadLazyProperties(recursive);
				}
				if (m_ProjectPreferredRoles != null)
				{
					m_ProjectPreferredRoles.UnloadLazyProperties(recursive);
				}
				if (m_ProjectUserSettings != null)
				{
					m_ProjectUserSettings.UnloadLazyProperties(recursive);
				}
			}

		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// An invalid project returns true without saving itself or any child.
			if (this.IsValid)
			{
				// The project row is written only when it is checked out or new; otherwise only
				// its children are saved.
				if (this.IsCheckedout || this.IsNew)
				{
					// The first failure stops the whole save and returns false, so collections
					// later in this sequence are not written.
					if (!this.Update(throwException))
					{
						return false;
					}
				}

				// Children are saved in this fixed order, and only collections that were already
				// loaded take part.
				if (recursive && m_DatabaseProviderTypes != null)
				{
					if (!m_DatabaseProviderTypes.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
				if (recursive && m_ProjectContents != null)
				{
					if (!m_ProjectContents.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
				if (recursive && m_ApplicationBookingModules != null)
				{
					if (!m_ApplicationBookingModules.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
				// Unlike the other collections, roles are saved even when recursive is false; the
				// flag is only passed on to UpdateChilds.
				if (m_ProjectRoles != null)
				{
					if (!m_ProjectRoles.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
				if (recursive && m_ProjectUserPermissions != null)
				{
					if (!m_ProjectUserPermissions.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
				if (recursive && m_ProjectSharedMedias != null)
				{
					if (!m_ProjectSharedMedias.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
				if (recursive && m_ProjectLanguages != null)
				{
					if (!m_ProjectLanguages.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
				if (recursive && m_ProjectUserSettings != null)
				{
					if (!m_ProjectUserSettings.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
				if (recursive && m_ProjectTasks != null)
				{
					if (!m_ProjectTasks.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
				if (recursive && m_ProjectSharedStrings != null)
				{
					if (!m_ProjectSharedStrings.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
				if (recursive && m_ProjectStringHierarchys != null)
				{
					if (!m_ProjectStringHierarchys.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
				if (recursive && m_ProjectLists != null)
				{
					if (!m_ProjectLists.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
				if (recursive && m_ProjectDataSources != null)
				{
					if (!m_ProjectDataSources.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
				if (recursive && m_ApplicationPlannings != null)
				{
					if (!m_ApplicationPlannings.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
				if (recursive && m_ApplicationBookingStores != null)
				{
					if (!m_ApplicationBookingStores.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
				if (recursive && m_ProjectCommands != null)
				{
					if (!m_ProjectCommands.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
				if (recursive && m_VisualFrameworks != null)
				{
					if (!m_VisualFrameworks.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
				if (recursive && m_Reportings != null)
				{
					if (!m_Reportings.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
				if (recursive && m_ProjectVariables != null)
				{
					if (!m_ProjectVariables.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
				if (recursive && m_Models != null)
				{
					if (!m_Models.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
				if (recursive && m_Aleas != null)
				{
					if (!m_Aleas.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
				if (recursive && m_ProjectPreferredRoles != null)
				{
					if (!m_ProjectPreferredRoles.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
			}
			// Also reached when the project is invalid or every loaded collection saved without
			// error.
			return true;
		}
		#endregion "Protected methods"
		#endregion implementation


		#region public DataObject methods / properties

		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}


		/// <summary>
		/// Hides the base Parent with the typed Projects collection; the cast assumes the parent
		/// passed to the constructor is a Projects collection.
		/// </summary>
		public new Projects Parent
		{
			get
			{
				OnAccess();
				return (Projects)m_Parent;
			}
		}

		public ProjectHistories History
		{
			get
			{
				// A new history collection is created on every access and never cached, so each
				// read reflects the data layer at that moment.
				ProjectHistories children = this.Root().Factory.CreateProjectHistories(this.Root(), this);
				return children;
			}
		}

		public Properties Properties
		{
			get
			{
				// Built once per instance and bound to this project through Init, then reused
				// until the object is discarded.
				if (m_Properties == null)
				{
					m_Properties = new Properties(this.Root());
					m_Properties.Init(this);
				}
				return m_Properties;
			}
		}




		public string Name
		{
			get
			{
				OnAccess();
				return m_Name;
			}
			set
			{
				// OnAccess runs in a setter only when the root allows it, so a setter can change a
				// field without first reloading the row.
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				// The new value is stored and the object is marked changed only when
				// CanChange(true) allows it; otherwise the assignment has no effect.
				if (CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}



		public string Description
		{
			get
			{
				OnAccess();
				return m_Description;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}



		public int UpgradeVersion
		{
			get
			{
				OnAccess();
				return m_UpgradeVersion;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					m_UpgradeVersion = value;
					SetChanged();
				}
			}
		}



		public ProjectStringHierarchys ProjectStringHierarchys
		{
			get
			{
				// Built on first access and only once the project has an ID; before that the
				// getter returns null. The collection inherits this project's read-only flag.
				if (m_ProjectStringHierarchys == null && this.Identification() != Guid.Empty)
				{
					m_ProjectStringHierarchys = this.Root().Factory.CreateProjectStringHierarchys(this, this.IsReadOnly);
					// The filter matches IDProject against the upper-cased ID, for example an ID
					// of ab12... yields IDProject='AB12...'. The second argument is false while
					// the project is new and true afterwards.
					m_ProjectStringHierarchys.Init(DataObjectBase.WC_PREFIX + "IDProject='" + this.Identification().ToString().ToUpper(CultureInfo.CurrentCulture) + "'", !this.IsNew);
				}
				return m_ProjectStringHierarchys;
			}
		}

		public Aleas Aleas
		{
			get
			{
				if (m_Aleas == null && this.Identification() != Guid.Empty)
				{
					m_Aleas = this.Root().Factory.CreateAleas(this, this.IsReadOnly);
					m_Aleas.Init(DataObjectBase.WC_PREFIX + "IDProject='" + this.Identification().ToString().ToUpper(CultureInfo.CurrentCulture) + "'", !this.IsNew);
				}
				return m_Aleas;
			}
		}

		public ProjectVariables ProjectVariables
		{
			get
			{
				if (m_ProjectVariables == null && this.Identification() != Guid.Empty)
				{
					m_ProjectVariables = this.Root().Factory.CreateProjectVariables(this, this.IsReadOnly);
					m_ProjectVariables.Init(DataObjectBase.WC_PREFIX + "IDProject='" + this.Identification().ToString().ToUpper(CultureInfo.CurrentCulture) + "'", !this.IsNew);
				}
				return m_ProjectVariables;
			}
		}

		public ProjectDataSources ProjectDataSources
		{
			get
			{
				if (m_ProjectDataSources == null && this.Identification() != Guid.Empty)
				{
					m_ProjectDataSources = this.Root().Factory.CreateProjectDataSources(this, this.IsReadOnly);
					m_ProjectDataSources.Init(DataObjectBase.WC_PREFIX + "IDProject='" + this.Identification().ToString().ToUpper(CultureInfo.CurrentCulture) + "'", !this.IsNew);
				}
				return m_ProjectDataSources;
			}
		}

		public ProjectLists ProjectLists
		{
			get
			{
				if (m_ProjectLists == null && this.Identification() != Guid.Empty)
				{
					m_ProjectLists = this.Root().Factory.CreateProjectLists(this, this.IsReadOnly);
					m_ProjectLists.Init(DataObjectBase.WC_PREFIX + "IDProject='" + this.Identification().ToString().ToUpper(CultureInfo.CurrentCulture) + "'", !this.IsNew);
				}
				return m_ProjectLists;
			}
		}

		public DatabaseProviderTypes DatabaseProviderTypes
		{
			get
			{
				if (m_DatabaseProviderTypes == null && this.Identification() != Guid.Empty)
				{
					m_DatabaseProviderTypes = this.Root().Factory.CreateDatabaseProviderTypes(this, this.IsReadOnly);
					m_DatabaseProviderTypes.Init(DataObjectBase.WC_PREFIX + "IDProject='" + this.Identification().ToString().ToUpper(CultureInfo.CurrentCulture) + "'", !this.IsNew);
				}
				return m_DatabaseProviderTypes;
			}
		}

		public ApplicationBookingModules ApplicationBookingModules
		{
			get
			{
				if (m_ApplicationBookingModules == null && this.Identification() != Guid.Empty)
				{
					m_ApplicationBookingModules = this.Root().Factory.CreateApplicationBookingModules(this, this.IsReadOnly);
					m_ApplicationBookingModules.Init(DataObjectBase.WC_PREFIX + "IDProject='" + this.Identification().ToString().ToUpper(CultureInfo.CurrentCulture) + "'", !this.IsNew);
				}
				return m_ApplicationBookingModules;
			}
		}

		public Models Models
		{
			get
			{
				if (m_Models == null && this.Identification() != Guid.Empty)
				{
					m_Models = this.Root().Factory.CreateModels(this, this.IsReadOnly);
					m_Models.Init(DataObjectBase.WC_PREFIX + "IDProject='" + this.Identification().ToString().ToUpper(CultureInfo.CurrentCulture) + "'", !this.IsNew);
				}
				return m_Models;
			}
		}

		public ApplicationPlannings ApplicationPlannings
		{
			get
			{
				if (m_ApplicationPlannings == null && this.Identification() != Guid.Empty)
				{
					m_ApplicationPlannings = this.Root().Factory.CreateApplicationPlannings(this, this.IsReadOnly);
					m_ApplicationPlannings.Init(DataObjectBase.WC_PREFIX + "IDProject='" + this.Identification().ToString().ToUpper(CultureInfo.CurrentCulture) + "'", !this.IsNew);
				}
				return m_ApplicationPlannings;
			}
		}

		public ApplicationBookingStores ApplicationBookingStores
		{
			get
			{
				if (m_ApplicationBookingStores == null && this.Identification() != Guid.Empty)
				{
					m_ApplicationBookingStores = this.Root().Factory.CreateApplicationBookingStores(this, this.IsReadOnly);
					m_ApplicationBookingStores.Init(DataObjectBase.WC_PREFIX + "IDProject='" + this.Identification().ToString().ToUpper(CultureInfo.CurrentCulture) + "'", !this.IsNew);
				}
				return m_ApplicationBookingStores;
			}
		}

		public ProjectContents ProjectContents
		{
			get
			{
				if (m_ProjectContents == null && this.Identification() != Guid.Empty)
				{
					m_ProjectContents = this.Root().Factory.CreateProjectContents(this, this.IsReadOnly);
					m_ProjectContents.Init(DataObjectBase.WC_PREFIX + "IDProject='" + this.Identification().ToString().ToUpper(CultureInfo.CurrentCulture) + "'", !this.IsNew);
				}
				return m_ProjectContents;
			}
		}

		public ProjectTasks ProjectTasks
		{
			get
			{
				if (m_ProjectTasks == null && this.Identification() != Guid.Empty)
				{
					m_ProjectTasks = this.Root().Factory.CreateProjectTasks(this, this.IsReadOnly);
					m_ProjectTasks.Init(DataObjectBase.WC_PREFIX + "IDProject='" + this.Identification().ToString().ToUpper(CultureInfo.CurrentCulture) + "'", !this.IsNew);
				}
				return m_ProjectTasks;
			}
		}

		public ProjectLanguages ProjectLanguages
		{
			get
			{
				if (m_ProjectLanguages == null && this.Identification() != Guid.Empty)
				{
					m_ProjectLanguages = this.Root().Factory.CreateProjectLanguages(this, this.IsReadOnly);
					m_ProjectLanguages.Init(DataObjectBase.WC_PREFIX + "IDProject='" + this.Identification().ToString().ToUpper(CultureInfo.CurrentCulture) + "'", !this.IsNew);
				}
				return m_ProjectLanguages;
			}
		}

		public Reportings Reportings
		{
			get
			{
				if (m_Reportings == null && this.Identification() != Guid.Empty)
				{
					m_Reportings = this.Root().Factory.CreateReportings(this, this.IsReadOnly);
					m_Reportings.Init(DataObjectBase.WC_PREFIX + "IDProject='" + this.Identification().ToString().ToUpper(CultureInfo.CurrentCulture) + "'", !this.IsNew);
				}
				return m_Reportings;
			}
		}

		public ProjectSharedStrings ProjectSharedStrings
		{
			get
			{
				if (m_ProjectSharedStrings == null && this.Identification() != Guid.Empty)
				{
					m_ProjectSharedStrings = this.Root().Factory.CreateProjectSharedStrings(this, this.IsReadOnly);
					m_ProjectSharedStrings.Init(DataObjectBase.WC_PREFIX + "IDProject='" + this.Identification().ToString().ToUpper(CultureInfo.CurrentCulture) + "'", !this.IsNew);
				}
				return m_ProjectSharedStrings;
			}
		}

		public VisualFrameworks VisualFrameworks
		{
			get
			{
				if (m_VisualFrameworks == null && this.Identification() != Guid.Empty)
				{
					m_VisualFrameworks = this.Root().Factory.CreateVisualFrameworks(this, this.IsReadOnly);
					m_VisualFrameworks.Init(DataObjectBase.WC_PREFIX + "IDProject='" + this.Identification().ToString().ToUpper(CultureInfo.CurrentCulture) + "'", !this.IsNew);
				}
				return m_VisualFrameworks;
			}
		}

		public ProjectSharedMedias ProjectSharedMedias
		{
			get
			{
				if (m_ProjectSharedMedias == null && this.Identification() != Guid.Empty)
				{
					m_ProjectSharedMedias = this.Root().Factory.CreateProjectSharedMedias(this, this.IsReadOnly);
					m_ProjectSharedMedias.Init(DataObjectBase.WC_PREFIX + "IDProject='" + this.Identification().ToString().ToUpper(CultureInfo.CurrentCulture) + "'", !this.IsNew);
				}
				return m_ProjectSharedMedias;
			}
		}

		public ProjectCommands ProjectCommands
		{
			get
			{
				if (m_ProjectCommands == null && this.Identification() != Guid.Empty)
				{
					m_ProjectCommands = this.Root().Factory.CreateProjectCommands(this, this.IsReadOnly);
					m_ProjectCommands.Init(DataObjectBase.WC_PREFIX + "IDProject='" + this.Identification().ToString().ToUpper(CultureInfo.CurrentCulture) + "'", !this.IsNew);
				}
				return m_ProjectCommands;
			}
		}

		public ProjectUserPermissions ProjectUserPermissions
		{
			get
			{
				if (m_ProjectUserPermissions == null && this.Identification() != Guid.Empty)
				{
					m_ProjectUserPermissions = this.Root().Factory.CreateProjectUserPermissions(this, this.IsReadOnly);
					// User permissions, roles, preferred roles and user settings are filtered on
					// the IDProjectOrModel column instead of IDProject.
					m_ProjectUserPermissions.Init(DataObjectBase.WC_PREFIX + "IDProjectOrModel='" + this.Identification().ToString().ToUpper(CultureInfo.CurrentCulture) + "'", !this.IsNew);
				}
				return m_ProjectUserPermissions;
			}
		}

		public ProjectRoles ProjectRoles
		{
			get
			{
				if (m_ProjectRoles == null && this.Identification() != Guid.Empty)
				{
					m_ProjectRoles = this.Root().Factory.CreateProjectRoles(this, this.IsReadOnly);
					m_ProjectRoles.Init(DataObjectBase.WC_PREFIX + "IDProjectOrModel='" + this.Identification().ToString().ToUpper(CultureInfo.CurrentCulture) + "'", !this.IsNew);
				}
				return m_ProjectRoles;
			}
		}

		public ProjectPreferredRoles ProjectPreferredRoles
		{
			get
			{
				if (m_ProjectPreferredRoles == null && this.Identification() != Guid.Empty)
				{
					m_ProjectPreferredRoles = this.Root().Factory.CreateProjectPreferredRoles(this, this.IsReadOnly);
					m_ProjectPreferredRoles.Init(DataObjectBase.WC_PREFIX + "IDProjectOrModel='" + this.Identification().ToString().ToUpper(CultureInfo.CurrentCulture) + "'", !this.IsNew);
				}
				return m_ProjectPreferredRoles;
			}
		}

		public ProjectUserSettings ProjectUserSettings
		{
			get
			{
				if (m_ProjectUserSettings == null && this.Identification() != Guid.Empty)
				{
					m_ProjectUserSettings = this.Root().Factory.CreateProjectUserSettings(this, this.IsReadOnly);
					m_ProjectUserSettings.Init(DataObjectBase.WC_PREFIX + "IDProjectOrModel='" + this.Identification().ToString().ToUpper(CultureInfo.CurrentCulture) + "'", !this.IsNew);
				}
				return m_ProjectUserSettings;
			}
		}

		/// <summary>
		/// Returns a <see cref="Permissions"/> element containing all effective permissions.
		/// </summary>
		/// <strong>Remark:</strong> Only permissions of this project and its child objects
		/// are listed.
		/// <param name="UserOrGroup">
		/// <see cref="AuthorizationObject"/> for which the effective 
		/// permissions are to be determined.
		/// </param>
		/// <param name="WhatIf">
		/// If set to <code>true</code> (default is <code>false</code>) returns a list of all permissions
		/// which <code>AuthorizationObject</code> <em>would</em> have if it had an active role.
		/// </param>
		/// <returns>A complete list of permissions.</returns>
		/// <remarks>All permissions given to the user via a group are returned in the <see cref="Permissions"/> object.
		/// <em>Deny</em> rights are not shown if they are not explicitly set for the specified object.
		/// In this case, the value would be <code>false</code>, which also would be the result if such a right
		/// was denied for the object.
		/// </remarks>
		public Permissions GetEffectivePermissions(AuthorizationObject UserOrGroup, bool WhatIf)
		{
			// A null user or group returns null rather than an empty collection.
			if (null == UserOrGroup)
				return null;

			string sFilter = string.Empty;
			// The result collection is created with the read-only flag set to true, whatever this
			// project's own flag is.
			Permissions l_Permissions = this.Root().Factory.CreatePermissions(this, true);

			// The data layer returns the rows granting project-type permissions for this project
			// and the given user or group. WhatIf is passed through unchanged, and the table is
			// disposed when the block ends.
			using (DataTable dt = this.Root().Data.GetModelPermissions(this.Identification().ToString().ToUpper(CultureInfo.CurrentCulture), PermissionTypeID.ProjectPermission.ToString().ToUpper(CultureInfo.CurrentCulture), UserOrGroup.Identification().ToString().ToUpper(CultureInfo.CurrentCulture), WhatIf))
			{
				StringBuilder sb = new StringBuilder();
				foreach (DataRow dataRow in dt.Rows)
				{
					// The returned ID column of each row is turned into one equality clause. For
					// rows A and B the filter becomes prefix+ID='A' or prefix+ID='B', with the
					// separator added only between clauses.
					string sTmp = DataObjectBase.WC_PREFIX + MEMBER_ID + "='" + dataRow[Project.MEMBER_ID].ToString().ToUpper(CultureInfo.CurrentCulture) + "'";
					if (sb.Length > 0)
					{
						sb.Append(" or ");
					}
					sb.Append(sTmp);
				}

				sFilter = sb.ToString();
			}

			// With no matching rows the filter becomes 0=1, which matches nothing, so the method
			// returns an empty collection rather than an unfiltered one.
			if (sFilter.Length <= 0)
				sFilter = "0=1";

			l_Permissions.Init(sFilter);

			return l_Permissions;
		}



		/// <summary>
		/// Returns a <see cref="Permissions"/> collection containing all effective permissions for the 
		/// the defined role.
		/// </summary>
		/// <param name="Role">Role whose permissions should be returned.</param>
		/// <param name="WhatIf">If set to <code>true</code> (default is <code>false</code>) returns a list of all permissions
		/// which a user <em>would</em> have if this role was active.</param>
		/// <returns>A complete list of permissions.</returns>
		public Permissions GetEffectivePermissions(ProjectRole Role, bool WhatIf)
		{
			if (null == Role)
				return null;

			// A role that belongs to a different project yields null rather than that project's
			// permissions.
			if (Role.Project.Identification() != this.Identification())
				return null;

			string sFilter = string.Empty;
			Permissions l_Permissions = this.Root().Factory.CreatePermissions(this, true);

			// Only the role's ID and the permission type go to the data layer; this project's ID
			// is not sent, so the check above is what ties the role to this project.
			using (DataTable dt = this.Root().Data.GetModelRolePermissions(Role.Identification().ToString().ToUpper(CultureInfo.CurrentCulture), PermissionTypeID.ProjectPermission.ToString().ToUpper(CultureInfo.CurrentCulture), WhatIf))
			{
				StringBuilder sb = new StringBuilder();
				foreach (DataRow dataRow in dt.Rows)
				{
					string sTmp = DataObjectBase.WC_PREFIX + MEMBER_ID + "='" + dataRow[Project.MEMBER_ID].ToString().ToUpper(CultureInfo.CurrentCulture) + "'";
					if (sb.Length > 0)
					{
						sb.Append(" or ");
					}
					sb.Append(sTmp);
				}

				sFilter = sb.ToString();
			}

			if (sFilter.Length <= 0)
				sFilter = "0=1";

			l_Permissions.Init(sFilter);

			return l_Permissions;
		}


		/// <summary>
		/// Returns the roles of the defined user or group
		/// </summary>
		/// <param name="UserOrGroup">User or Group, it's roles should be fetched</param>
		/// <returns>list of all roles</returns>
		public ProjectRoles GetEffectiveRoles(AuthorizationObject UserOrGroup)
		{
			if (null == UserOrGroup)
				return null;

			string sFilter = string.Empty;
			// Returns a new read-only roles collection, separate from the cached ProjectRoles
			// property.
			ProjectRoles l_ProjectRoles = this.Root().Factory.CreateProjectRoles(this, true);

			using (DataTable dt = this.Root().Data.GetModelRoles(this.Identification().ToString().ToUpper(CultureInfo.CurrentCulture), UserOrGroup.Identification().ToString().ToUpper(CultureInfo.CurrentCulture)))
			{
				StringBuilder sb = new StringBuilder();

				foreach (DataRow dataRow in dt.Rows)
				{
					// Each ID is parsed into a Guid and printed back in upper case, so the IN list
					// has a uniform format. For IDs a and b the filter becomes prefix+ID in
					// ('A','B').
					Guid predecessorID = new Guid(dataRow[Project.MEMBER_ID].ToString());
					string sTmp = "'" + predecessorID.ToString().ToUpper(CultureInfo.CurrentCulture) + "'";
					if (sb.Length > 0)
					{
						sb.Append(",");
					}
					sb.Append(sTmp);
				}

				sFilter = sb.ToString();

				if (sFilter.Length > 0)
				{
					sFilter = DataObjectBase.WC_PREFIX + MEMBER_ID + " in (" + sFilter + ")";
				}
			}

			// No roles gives the 0=1 filter and therefore an empty collection.
			if (sFilter.Length <= 0)
				sFilter = "0=1";

			l_ProjectRoles.Init(sFilter);

			return l_ProjectRoles;
		}

		public ProjectUserPermissions GetUserPermissions(AuthorizationObject User)
		{
			if (null == User)
				return null;

			ProjectUserPermissions l_ProjectUserPermissions = this.Root().Factory.CreateProjectUserPermissions(this, this.IsReadOnly);

			// Both clauses must match, so the result holds only the given user's permission rows
			// for this project, in a new collection separate from the ProjectUserPermissions
			// property.
			string sFilter = "(" + DataObjectBase.WC_PREFIX + "IDProjectOrModel='" + this.Identification().ToString().ToUpper(CultureInfo.CurrentCulture) + "') and (" + DataObjectBase.WC_PREFIX + "IDAuthorizationObject='" + User.Identification().ToString().ToUpper(CultureInfo.CurrentCulture) + "')";

			l_ProjectUserPermissions.Init(sFilter);

			return l_ProjectUserPermissions;
		}


		/// <param name="Source">
		/// <see cref="Setting"/> object which value should be returned.
		/// </param>
		/// <returns>Value of the <see cref="Setting"/> object.</returns>
		/// <remarks>Returns a empty string if the setting is not defined 
		/// or if the settings value field is empty.
		/// </remarks>
		public string GetInheritedSetting(Setting Source)
		{
			if (null == Source)
				return null;

			// The setting value is resolved entirely by the data layer from the project ID and the
			// setting ID, both upper-cased.
			return this.Root().Data.GetModelSetting(this.Identification().ToString().ToUpper(CultureInfo.CurrentCulture), Source.Identification().ToString().ToUpper(CultureInfo.CurrentCulture));
		}


		/// <param name="Source">
		/// <see cref="Permission"/> object to determine.
		/// </param>
		/// <returns>
		/// Returns <code>true</code> if a permission is granted for the object,
		/// else <code>false</code>.
		/// </returns>
		public bool GetInheritedPermission(AlnoLix.Tree.Permission Source)
		{
			// A null permission counts as not granted.
			if (null == Source)
				return false;

			return this.Root().Data.HasModelPermission(this.Identification().ToString().ToUpper(CultureInfo.CurrentCulture), Source.Identification().ToString().ToUpper(CultureInfo.CurrentCulture));
		}


		/// <param name="PermissionID">
		/// The ID of the <see cref="Permission"/> object to determine.
		/// </param>
		/// <returns>
		/// Returns <code>true</code> if a permission is granted for the object,
		/// else <code>false</code>.
		/// </returns>
		public bool GetInheritedPermission(Guid PermissionID)
		{
			// Same lookup as the overload above, but takes a raw ID, so no null check applies and
			// Guid.Empty is passed as it is.
			return this.Root().Data.HasModelPermission(this.Identification().ToString().ToUpper(CultureInfo.CurrentCulture), PermissionID.ToString().ToUpper(CultureInfo.CurrentCulture));
		}


		/// <param name="Source">
		/// <see cref="ProjectDataSource"/> object whose setting should be returned.
		/// </param>
		/// <returns>The <see cref="ProjectDataSourceSetting"/> of the data source, or <code>null</code> if none is found.</returns>
		public ProjectDataSourceSetting GetInheritedDataSourceSetting(AlnoLix.Tree.ProjectDataSource Source)
		{
			if (null == Source)
				return null;

			ProjectDataSourceSetting retset = null;

			string ProjxDsetstring = this.Root().Data.GetProjectDataSourceSetting(this.Identification().ToString().ToUpper(CultureInfo.CurrentCulture), Source.Identification().ToString().ToUpper(CultureInfo.CurrentCulture));
			// The data layer returns the setting ID as text; new Guid throws a FormatException if
			// that text is not a GUID. A Guid.Empty result means no setting and leads to a null
			// return.
			Guid ret = new Guid(ProjxDsetstring);

			if (ret != Guid.Empty)
			{
				// test cache
				ITreeBase i = this.Root().Cache.GetObject(ret);

				// An object already in the root cache is returned without a database query.
				if (i is AlnoLix.Tree.ProjectDataSourceSetting)
				{
					return (AlnoLix.Tree.ProjectDataSourceSetting)i;
				}

				ProjectDataSourceSettings l_DataSourceSettings = this.Root().Factory.CreateProjectDataSourceSettings(this, this.IsReadOnly);
				l_DataSourceSettings.Init(DataObjectBase.WC_PREFIX + MEMBER_ID + "='" + ret.ToString().ToUpper(CultureInfo.CurrentCulture) + "'");

				// A setting is returned only when the ID filter yields exactly one row; otherwise
				// the result stays null.
				if (l_DataSourceSettings.Count == 1)
				{
					retset = l_DataSourceSettings[0];
				}
			}

			return retset;
		}


		#endregion public DataObject methods / properties


		#region other Project methods / properties

		/// <summary>
		/// Kept only in memory: it is not among DataMembers, and its setter neither checks
		/// CanChange nor calls SetChanged.
		/// </summary>
		private string m_SharedStringCulture = string.Empty;

		public string SharedStringCulture
		{
			get
			{
				// OnAccess runs before the read as in the stored properties, though the value
				// itself does not come from the row.
				OnAccess();
				return m_SharedStringCulture;
			}
			set
			{
				m_SharedStringCulture = value;
			}
		}


		/// <summary>
		/// Returns the project variable by the defined id
		/// </summary>
		/// <param name="variableid"></param>
		public ProjectVariable GetProjectVariable(Guid variableid)
		{
			if (variableid != Guid.Empty)
			{
				// test cache
				ITreeBase i = this.Root().Cache.GetObject(variableid);

				if (i is AlnoLix.Tree.ProjectVariable)
				{
					return (AlnoLix.Tree.ProjectVariable)i;
				}

				// The collection is created with no parent and filtered by the variable's own ID
				// rather than by this project, so a variable belonging to any project can be
				// returned.
				ProjectVariables l_ProjectVariables = this.Root().Factory.CreateProjectVariables(null, this.IsReadOnly);
				l_ProjectVariables.Init(DataObjectBase.WC_PREFIX + MEMBER_ID + "='" + variableid.ToString().ToUpper(CultureInfo.CurrentCulture) + "'");
				return l_ProjectVariables[variableid];
			}
			else
			{
				return null;
			}
		}

		/// <param name="Filename"></param>
		public bool Export(string Filename)
		{
			AlnoLix.Tree.Replication l_Replication = new AlnoLix.Tree.Replication();
			// Both the provider type and the connection string come from the root's data layer,
			// which must be a DWCoreDataObjectBase for the cast to succeed.
			AlnoLix.Tools.Configuration.DatabaseProviderType dt = ((DWCoreDataObjectBase)this.Root().Data).DatabaseType;
			string constring = ((DWCoreDataObjectBase)this.Root().Data).ConnectionString;

			l_Replication.SetSourceConnection(constring, dt);
			// This overload exports only by type and ID; the overload below also records a
			// force-update flag, the project name and a comment in a ReplicationInfo.
			return l_Replication.Export(Project.OBJECT_TYPE, this.m_ID, Filename);
		}

		/// <param name="Filename"></param>
		public bool Export(bool ForceUpdate, string AdditionalComment, string Filename)
		{
			AlnoLix.Tree.Replication l_Replication = new AlnoLix.Tree.Replication();
			AlnoLix.Tools.Configuration.DatabaseProviderType dt = ((DWCoreDataObjectBase)this.Root().Data).DatabaseType;
			string constring = ((DWCoreDataObjectBase)this.Root().Data).ConnectionString;

			l_Replication.SetSourceConnection(constring, dt);
			ReplicationInfo ri = new ReplicationInfo(ForceUpdate, this.m_ID, Project.OBJECT_TYPE, this.m_Name, AdditionalComment);

			return l_Replication.Export(ri, Filename);
		}

		/// <param name="importFile"></param>
		public bool Import(string importFile)
		{
			AlnoLix.Tree.Replication l_Replication = new AlnoLix.Tree.Replication();
			AlnoLix.Tools.Configuration.DatabaseProviderType dt = ((DWCoreDataObjectBase)this.Root().Data).DatabaseType;
			string constring = ((DWCoreDataObjectBase)this.Root().Data).ConnectionString;

			// Here the root's connection is the import target, while the Export overloads set it
			// as the source.
			l_Replication.SetTargetConnection(constring, dt);
			if (l_Replication.Import(this.m_ID, Project.OBJECT_TYPE, "Alea", importFile))
			{
				// After a successful import the project is reloaded with Refresh(true) so its
				// fields and collections reflect the imported data.
				this.Refresh(true);
				return true;
			}
			else
			{
				return false;
			}
		}

		#region SelectApplicationBookingStores
		/// <param name="filters"></param>
		public ApplicationBookingStores SelectApplicationBookingStores(SelectionFilters filters)
		{
			if (null == filters)
			{
				// With no filters the project's own cached, project-filtered collection is
				// returned.
				return this.ApplicationBookingStores;
			}

			// With filters a new writable collection without a parent is built from
			// filters.ToString() alone, so it is limited to this project only if the filters say
			// so.
			ApplicationBookingStores l_ApplicationBookingStores = this.Root().Factory.CreateApplicationBookingStores(null, false);
			l_ApplicationBookingStores.Init(filters.ToString());

			return l_ApplicationBookingStores;
		}
		#endregion SelectApplicationBookingStores

		/// <summary>
		/// Checks whether the Visual Framework in this project is older than the Visual Framework
		/// to be imported and replaces it.
		/// </summary>
		/// <param name="vfname">Name of the Visual Framework to import.</param>
		/// <param name="xml">Configuration xml.</param>
		/// <param name="version">Version of the Visual Framework to import.</param>
		public bool CheckAndReplaceVisualFramework(string vfname, string xml, string version)
		{
			// All three inputs must be non-empty; an empty string is rejected the same way as
			// null.
			if (null == vfname || vfname.Length <= 0)
				throw new DWCoreEmptyArgumentException("vfname");

			if (null == xml || xml.Length <= 0)
				throw new DWCoreEmptyArgumentException("xml");

			if (null == version || version.Length <= 0)
				throw new DWCoreEmptyArgumentException("version");

			bool res = true;

			try
			{
				// versions in DWCore are always in the format ##.##.##.##
				string aversion = DWConvertion.AlignVersion(version, 4);

				// The collection is refreshed first so the name lookup and version check see the
				// current data rather than a cached list.
				this.VisualFrameworks.Refresh();

				if (this.VisualFrameworks.ContainsName(vfname))
				{
					VisualFramework l_VisualFramework = this.VisualFrameworks[vfname];

					// check subsystem version here
					// extract version
					string systemversion = string.Empty;

					// Every subsystem is scanned and the inner break only leaves the token loop,
					// so systemversion ends up holding the version of the last subsystem whose
					// AssemblyName has a Version= part.
					for (int i = 0; i < l_VisualFramework.VisualFrameworkSubSystems.Count; ++i)
					{
						VisualFrameworkSubSystem l_VisualFrameworkSubSystem = l_VisualFramework.VisualFrameworkSubSystems[i];

						if (l_VisualFrameworkSubSystem.AssemblyName.Length > 0)
						{
							string thestring = l_VisualFrameworkSubSystem.AssemblyName;
							string[] strArray = thestring.Split(',');

							foreach (string item in strArray)
							{
								string temp = item.Trim().ToUpper(CultureInfo.CurrentCulture);
								string search = "VERSION=";
								if (temp.StartsWith(search, StringComparison.OrdinalIgnoreCase))
								{
									systemversion = temp.Substring(search.Length);
									systemversion = DWConvertion.AlignVersion(systemversion, 4);
									break;
								}
							}
						}
					}

					res = string.Compare(systemversion, aversion, StringComparison.OrdinalIgnoreCase) < 0;

				}
				// res is still true when no framework with this name exists, so the Configurator
				// then creates it from the xml.
				if (res)
				{
					Configurator cf = new Configurator(xml, this, vfname);
					cf.Create();
				}

			}
			catch (FormatException e)
			{
				// A FormatException, for example from aligning a malformed version string, is
				// rethrown as a DWCoreArgumentException carrying the original.
				throw new DWCoreArgumentException(e, e.Message);
			}

			return res;
		}

		/// <summary>
		/// Checks whether the Visual Framework in this project is older than the Visual Framework
		/// to be imported and replaces it.
		/// </summary>
		/// <param name="vfname">Name of the Visual Framework to import.</param>
		/// <param name="xml">Configuration xml.</param>
		/// <param name="version">Version of the Visual Framework to import.</param>
		/// <param name="subsystemname">Name of the subsystem to search for.</param>
		public bool CheckAndReplaceVisualFramework(string vfname, string xml, string version, string subsystemname)
		{
			if (null == vfname || vfname.Length <= 0)
				throw new DWCoreEmptyArgumentException("vfname");

			if (null == xml || xml.Length <= 0)
				throw new DWCoreEmptyArgumentException("xml");

			if (null == version || version.Length <= 0)
				throw new DWCoreEmptyArgumentException("version");

			if (null == subsystemname || subsystemname.Length <= 0)
				throw new DWCoreEmptyArgumentException("subsystemname");

			bool res = true;

			try
			{
				// versions in DWCore are always in the format ##.##.##.##
				string aversion = DWConvertion.AlignVersion(version, 4);

				this.VisualFrameworks.Refresh();

				if (this.VisualFrameworks.ContainsName(vfname))
				{
					VisualFramework vf = this.VisualFrameworks[vfname];

					// check subsystem version here
					// extract version
					string systemversion = string.Empty;

					for (int i = 0; i < vf.VisualFrameworkSubSystems.Count; ++i)
					{
						bool ok = false;
						VisualFrameworkSubSystem sys = vf.VisualFrameworkSubSystems[i];

						// A subsystem is chosen when its Name matches subsystemname or, below,
						// when the first comma-separated part of its AssemblyName does, both
						// compared case-insensitively.
						if (sys.Name.ToUpper(CultureInfo.InvariantCulture) == subsystemname.ToUpper(CultureInfo.InvariantCulture))
						{
							ok = true;
						}

						if (sys.AssemblyName.Length > 0)
						{
							string[] strArray = sys.AssemblyName.Split(',');

							for (int ia = 0; ia < strArray.Length; ++ia)
							{
								// The first part is the assembly name and is only used for
								// matching; version tokens are read from the later parts only once
								// the subsystem has matched.
								if (ia == 0)
								{
									if (strArray[ia].Trim().ToUpper(CultureInfo.InvariantCulture) == subsystemname.ToUpper(CultureInfo.InvariantCulture))
									{
										ok = true;
									}
								}
								else if (ok)
								{
									string temp = strArray[ia].Trim().ToUpper(CultureInfo.CurrentCulture);
									string search = "VERSION=";
									if (temp.StartsWith(search, StringComparison.OrdinalIgnoreCase))
									{
										systemversion = temp.Substring(search.Length);
										systemversion = DWConvertion.AlignVersion(systemversion, 4);
										// res is decided only by a matched subsystem that has a
										// Version= token. If no such subsystem exists, res stays
										// true and the framework is replaced.
										res = string.Compare(systemversion, aversion, StringComparison.OrdinalIgnoreCase) < 0;
										break;
									}
								}
							}
						}
					}
				}

				if (res)
				{
					Configurator cf = new Configurator(xml, this, vfname);
					cf.Create();
				}

			}
			catch (FormatException e)
			{
				throw new DWCoreArgumentException(e, e.Message);
			}

			return res;
		}

		#endregion other Project methods / properties

		#region "InitParent"

		protected override void Checkedin(AlnoLix.ServerAPI.Database.EObjectStatus status, bool throwException, bool recursive)
		{
			// Only a freshly inserted project runs ProjectInit to set up its initial content;
			// updates and other statuses do nothing here.
			if (status == AlnoLix.ServerAPI.Database.EObjectStatus.Inserted)
			{
				ProjectInit pinit = new ProjectInit(this, throwException);
				pinit.Initialize();
			}
		}



		#endregion "InitParent"
	}

}
