/*
 * Represents one stored data-source record that belongs to a project. RefreshMember copies a
 * DataRow into typed fields. UpdateMember writes the fields back into an object array laid out by
 * DataTable column. The XML column is kept out of that initial row copy: LoadLazy fills it on
 * demand, and FreeUnchangedLazyProperties can drop it again while it is unchanged. Reference
 * properties resolve stored Guids through the root cache first and fall back to a one-row
 * collection query. Two child collections are built on first read, keyed by this record's ID;
 * refresh, unload and save pass through them only once they exist.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Reflection;
using System.Xml.Serialization;
using ZalneZa.Common;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	#region ProjectDataSource Implementation

	/// <summary>
	/// Getters call OnAccess before reading a field. Setters call OnAccess only when the root's
	/// AllowSetterToRefreshMember allows it, then change the field and call SetChanged only if
	/// CanChange returns true. When CanChange is false the assignment is skipped silently rather
	/// than raising an error.
	/// </summary>
	public class ProjectDataSource : DataObjectBase
	{
		#region Constants

		/// <summary>
		/// CLASSNAME and OBJECT_TYPE hold the same text; ObjectType and ObjectName both return
		/// OBJECT_TYPE.
		/// </summary>
		internal const string CLASSNAME = "ProjectDataSource";
		internal const string OBJECT_TYPE = "ProjectDataSource";

		internal const bool OBJECTGROUP_SSO = false;

		/// <summary>
		/// These column names are used when reading rows, when writing rows, in DataMembers and by
		/// the Property_ accessors. Renaming one changes every one of those sides at once.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECT = "IDProject";
		internal const string MEMBER_IDDATABASEPROVIDER = "IDDatabaseProvider";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_CONNECTIONSTRING = "ConnectionString";
		internal const string MEMBER_CONNECTIONTIMEOUT = "ConnectionTimeout";
		internal const string MEMBER_DATABASEPATH = "DatabasePath";
		internal const string MEMBER_CLUSTERINGSLAG = "ClusteringSlag";
		internal const string MEMBER_SCHEMATSREQUEST = "SchemaTSRequest";
		internal const string MEMBER_USELANGUAGEOFUSER = "UseLanguageOfUser";
		internal const string MEMBER_WEBLOCALTRANS = "WebLocalTrans";
		internal const string MEMBER_WINLOCALTRANS = "WinLocalTrans";
		internal const string MEMBER_PLATOPLACEHOLDER = "PlatoPlaceHolder";
		internal const string MEMBER_PLATOUIDGENERATION = "PlatoUIDGeneration";
		internal const string MEMBER_XML = "XML";
		internal const string MEMBER_IDXMLDEFINITION = "IDXMLDefinition";
		internal const string MEMBER_IDDATABASEAUTHENTICATIONTYPE = "IDDatabaseAuthenticationType";
		internal const string MEMBER_IDDATABASEPROVIDERTYPE = "IDDatabaseProviderType";
		internal const string MEMBER_IDPROJECTCONTENT = "IDProjectContent";
		internal const string MEMBER_PROJECTCONTENTSTATE = "ProjectContentState";

		#endregion

		#region Variables

		/// <summary>
		/// Built from m_ID on the first read of Oid and returned unchanged after that.
		/// </summary>
		private ObjectId _id;
        /// <summary>
        /// Primary key. While it is Guid.Empty, CurrentUserValue returns null, RefreshCollections
        /// does nothing and both child collection getters return null.
        /// </summary>
        private Guid m_ID;
        private Guid m_IDProject;
        private Guid m_IDDatabaseProvider;
		/// <summary>
		/// Starts as an empty string rather than null, and Clear restores the empty string.
		/// </summary>
		private string m_Name = "";
		private string m_Description;
		private string m_ConnectionString;
		/// <summary>
		/// IntValue fields hold the nullable integer columns. DBNull is read into SetNull, and a
		/// Null value is written back as DBNull.Value.
		/// </summary>
		private IntValue m_ConnectionTimeout = new IntValue(IntValue.DefaultValue, false);
		private string m_DatabasePath;
		/// <summary>
		/// These plain int fields are read with Convert.ToInt32 and no DBNull check, so their
		/// columns must hold a value in every row.
		/// </summary>
		private int m_ClusteringSlag;
		private IntValue m_SchemaTSRequest = new IntValue(IntValue.DefaultValue, false);
		private bool m_UseLanguageOfUser;
		private int m_WebLocalTrans;
		private int m_WinLocalTrans;
		private IntValue m_PlatoPlaceHolder = new IntValue(IntValue.DefaultValue, false);
		private IntValue m_PlatoUIDGeneration = new IntValue(IntValue.DefaultValue, false);
		/// <summary>
		/// Loaded separately from the other columns. It stays null until LoadLazy runs or the XML
		/// setter assigns it.
		/// </summary>
		private string m_XML;
		/// <summary>
		/// True once m_XML holds either the stored value or an assigned one. It is reset by Clear
		/// and by FreeUnchangedLazyProperties.
		/// </summary>
		private bool m_Lazy_XML = false;
		/// <summary>
		/// Set by the XML setter and cleared after a save, on reload and by Clear. While it is set,
		/// FreeUnchangedLazyProperties keeps the unsaved XML.
		/// </summary>
		private bool m_Changed_XML = false;
		/// <summary>
		/// For these reference Guids, Guid.Empty stands for a NULL column in both directions.
		/// </summary>
		private Guid m_IDXMLDefinition;
		private Guid m_IDDatabaseAuthenticationType;
		private Guid m_IDDatabaseProviderType;
		private Guid m_IDProjectContent;
		private int m_ProjectContentState;

		/// <summary>
		/// Both collections stay null until their getters run. Clear drops them so that the next
		/// read rebuilds them.
		/// </summary>
		private ProjectAliass m_ProjectAliass;
		private ProjectDataSourceSettings m_ProjectDataSourceSettings;
		
		#endregion

		#region Business Methods

		/// <summary>
		/// Loads ProjectDataSourceSetting for the current Project.UserID. If the User does not exit, NULL is returned.
		/// </summary>
		/// <returns>ProjectDataSourceSetting. NULL if the User does not exit</returns>
		public ProjectDataSourceSetting CurrentUserValue() {
			// Asks the data layer for a setting ID by passing this record's project Guid and its
			// own Guid, both as upper-case strings. An empty answer gives null. A cached object of
			// the right type is returned directly; otherwise a parentless collection filtered on
			// that ID is loaded and its first entry is returned, or null if it is empty.
			if (Identification() != Guid.Empty) {
				AlnoLix.ServerAPI.Database.IDWCoreDataObject dataObj = Root().Data;
				string idStr = this.m_IDProject.ToString().ToUpper();
				string psid = dataObj.GetProjectDataSourceSetting(idStr, this.Identification().ToString().ToUpper());
				if (string.IsNullOrEmpty(psid)) return null;
				// new Guid throws FormatException if the data layer returns a string that is not a
				// GUID.
				ITreeBase obj = Root().Cache.GetObject(new System.Guid(psid));
				if (obj is ProjectDataSourceSetting) return (ProjectDataSourceSetting)obj;
				ProjectDataSourceSettings dchc = Root().Factory.CreateProjectDataSourceSettings(null, this.IsReadOnly);
				string strFilter = WC_PREFIX + "ID = '" + psid.ToUpper() + "'";
				dchc.Init(strFilter);
				if (dchc.Count > 0) {
					ProjectDataSourceSetting nd = dchc[0];
					return nd;
				}
			}
			return null;
		}

		/// <summary>
		/// With a null filter, or one whose ToString is empty, returns the shared lazily built
		/// ProjectDataSourceSettings collection. Otherwise it returns a fresh parentless, writable
		/// collection restricted to this record. For example, a filter text F becomes
		/// "IDProjectDataSource='&lt;ID&gt;' AND (F)" after the prefix. The parentheses keep an OR
		/// inside F from escaping the ID restriction.
		/// </summary>
		public ProjectDataSourceSettings SelectProjectDataSourceSettings(SelectionFilters filters)
		{
			string filterString = string.Empty;
			if (filters != null)
			{
				filterString = filters.ToString();
			}

			if (filterString.Length > 0)
			{
				ProjectDataSourceSettings result = Root().Factory.CreateProjectDataSourceSettings(null, false);
				result.Init(WC_PREFIX + "IDProjectDataSource='" + this.Identification().ToString().ToUpper() + "'" + " AND (" + filterString + ")");
				return result;
			}
			else
			{
				// This can be null when this record's ID is Guid.Empty.
				return this.ProjectDataSourceSettings;
			}
		}


		#endregion

		#region Properties and Methods

		#region Properties

		/// <summary>
		/// These static accessors expose the internal column-name constants to code outside the
		/// assembly, for example for building selection filters.
		/// </summary>
		public static string Property_ID
		{
			get { return MEMBER_ID;}
		}

		public static string Property_IDProject
		{
			get { return MEMBER_IDPROJECT;}
		}

		public static string Property_IDDatabaseProvider
		{
			get { return MEMBER_IDDATABASEPROVIDER;}
		}

		public static string Property_Name
		{
			get { return MEMBER_NAME;}
		}

		public static string Property_Description
		{
			get { return MEMBER_DESCRIPTION;}
		}

		public static string Property_ConnectionString
		{
			get { return MEMBER_CONNECTIONSTRING;}
		}

		public static string Property_ConnectionTimeout
		{
			get { return MEMBER_CONNECTIONTIMEOUT;}
		}

		public static string Property_DatabasePath
		{
			get { return MEMBER_DATABASEPATH;}
		}

		public static string Property_ClusteringSlag
		{
			get { return MEMBER_CLUSTERINGSLAG;}
		}

		public static string Property_SchemaTSRequest
		{
			get { return MEMBER_SCHEMATSREQUEST;}
		}

		public static string Property_UseLanguageOfUser
		{
			get { return MEMBER_USELANGUAGEOFUSER;}
		}

		public static string Property_WebLocalTrans
		{
			get { return MEMBER_WEBLOCALTRANS;}
		}

		public static string Property_WinLocalTrans
		{
			get { return MEMBER_WINLOCALTRANS;}
		}

		public static string Property_PlatoPlaceHolder
		{
			get { return MEMBER_PLATOPLACEHOLDER;}
		}

		public static string Property_PlatoUIDGeneration
		{
			get { return MEMBER_PLATOUIDGENERATION;}
		}

		public static string Property_XML
		{
			get { return MEMBER_XML;}
		}

		public static string Property_IDXMLDefinition
		{
			get { return MEMBER_IDXMLDEFINITION;}
		}

		public static string Property_IDDatabaseAuthenticationType
		{
			get { return MEMBER_IDDATABASEAUTHENTICATIONTYPE;}
		}

		public static string Property_IDDatabaseProviderType
		{
			get { return MEMBER_IDDATABASEPROVIDERTYPE;}
		}

		public static string Property_IDProjectContent
		{
			get { return MEMBER_IDPROJECTCONTENT;}
		}

		public static string Property_ProjectContentState
		{
			get { return MEMBER_PROJECTCONTENTSTATE;}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Builds a new collection on each call listing all 21 column names, including the lazily
		/// loaded XML column. A column added to the record must also be handled in RefreshMember
		/// and UpdateMember.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection members = new StringCollection();

			members.Add(MEMBER_ID);
			members.Add(MEMBER_IDPROJECT);
			members.Add(MEMBER_IDDATABASEPROVIDER);
			members.Add(MEMBER_NAME);
			members.Add(MEMBER_DESCRIPTION);
			members.Add(MEMBER_CONNECTIONSTRING);
			members.Add(MEMBER_CONNECTIONTIMEOUT);
			members.Add(MEMBER_DATABASEPATH);
			members.Add(MEMBER_CLUSTERINGSLAG);
			members.Add(MEMBER_SCHEMATSREQUEST);
			members.Add(MEMBER_USELANGUAGEOFUSER);
			members.Add(MEMBER_WEBLOCALTRANS);
			members.Add(MEMBER_WINLOCALTRANS);
			members.Add(MEMBER_PLATOPLACEHOLDER);
			members.Add(MEMBER_PLATOUIDGENERATION);
			members.Add(MEMBER_XML);
			members.Add(MEMBER_IDXMLDEFINITION);
			members.Add(MEMBER_IDDATABASEAUTHENTICATIONTYPE);
			members.Add(MEMBER_IDDATABASEPROVIDERTYPE);
			members.Add(MEMBER_IDPROJECTCONTENT);
			members.Add(MEMBER_PROJECTCONTENTSTATE);

			return members;
		}

		/// <summary>
		/// Takes the owning collection and the read-only flag and passes both to the base class.
		/// </summary>
		protected internal ProjectDataSource(DataCollectionBase<ProjectDataSource> Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Reads m_ID directly, without the OnAccess call the other getters make.
		/// </summary>
		public override Guid Identification()
		{
			return m_ID;
		}

		/// <summary>
		/// Replaces the key without calling CanChange or SetChanged. Oid keeps whatever it built
		/// earlier.
		/// </summary>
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

		/// <summary>
		/// Returns true. The IDProject setter relies on this: it can move the record into another
		/// project's collection.
		/// </summary>
		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// Unlike Identification, this triggers OnAccess before returning the name.
		/// </summary>
		public override string IdentificationName()
		{
			OnAccess();
			return m_Name;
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
		/// Only collections that already exist are refreshed, so this never triggers a load of a
		/// collection nobody has asked for.
		/// </summary>
		protected override void RefreshCollections()
		{
			if (ID == Guid.Empty) return;

			if (m_ProjectAliass != null) m_ProjectAliass.ForceRefresh();
			if (m_ProjectDataSourceSettings != null) m_ProjectDataSourceSettings.ForceRefresh();
		}

		/// <summary>
		/// Returns false, so Name values are stored as given.
		/// </summary>
		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// After base.Clear, resets every field to its declared default. The exceptions are m_ID
		/// and _id, which are left as they are. The lazy XML flags are reset so that the next XML
		/// read loads it again.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDProject = Guid.Empty;
			m_IDDatabaseProvider = Guid.Empty;
			m_Name = "";
			m_Description = null;
			m_ConnectionString = null;
			m_ConnectionTimeout.SetNull();
			m_DatabasePath = null;
			m_ClusteringSlag = 0;
			m_SchemaTSRequest.SetNull();
			m_UseLanguageOfUser = false;
			m_WebLocalTrans = 0;
			m_WinLocalTrans = 0;
			m_PlatoPlaceHolder.SetNull();
			m_PlatoUIDGeneration.SetNull();
			m_XML = null;
			m_Lazy_XML = false;
			m_Changed_XML = false;
			m_IDXMLDefinition = Guid.Empty;
			m_IDDatabaseAuthenticationType = Guid.Empty;
			m_IDDatabaseProviderType = Guid.Empty;
			m_IDProjectContent = Guid.Empty;
			m_ProjectContentState = 0;
			m_ProjectAliass = null;
			m_ProjectDataSourceSettings = null;
		}

		/// <summary>
		/// Returns true, which enables the LoadLazy and FreeUnchangedLazyProperties path used for
		/// the XML column.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return true;
		}

		/// <summary>
		/// Copies every column except XML from the row into the fields. Name is cast without a
		/// DBNull check, so the row must carry a non-null Name.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			// Guid columns go through ToString and then DWConvertion.ToGuid, so any value whose
			// text that helper accepts will load.
			this.m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			this.m_IDProject = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
			this.m_IDDatabaseProvider = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDDATABASEPROVIDER].ToString());
			this.m_Name = (string)dr[MEMBER_NAME];

			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
			{
				this.m_Description = (string)dr[MEMBER_DESCRIPTION];
			}
			else
			{
				this.m_Description = null;
			}

			if (!(dr[MEMBER_CONNECTIONSTRING] is DBNull))
			{
				this.m_ConnectionString = (string)dr[MEMBER_CONNECTIONSTRING];
			}
			else
			{
				this.m_ConnectionString = null;
			}

			// For a nullable integer, DBNull becomes SetNull; otherwise the number is stored
			// through Value.
			if (!(dr[MEMBER_CONNECTIONTIMEOUT] is DBNull))
			{
				this.m_ConnectionTimeout.Value = Convert.ToInt32(dr[MEMBER_CONNECTIONTIMEOUT]);
			}
			else
			{
				this.m_ConnectionTimeout.SetNull();
			}

			if (!(dr[MEMBER_DATABASEPATH] is DBNull))
			{
				this.m_DatabasePath = (string)dr[MEMBER_DATABASEPATH];
			}
			else
			{
				this.m_DatabasePath = null;
			}

			// There is no DBNull check here; a NULL in this column makes Convert.ToInt32 throw.
			this.m_ClusteringSlag = Convert.ToInt32(dr[MEMBER_CLUSTERINGSLAG]);

			if (!(dr[MEMBER_SCHEMATSREQUEST] is DBNull))
			{
				this.m_SchemaTSRequest.Value = Convert.ToInt32(dr[MEMBER_SCHEMATSREQUEST]);
			}
			else
			{
				this.m_SchemaTSRequest.SetNull();
			}

			// The boolean goes through DWConvertion.ToBoolean rather than a direct cast.
			this.m_UseLanguageOfUser = AlnoLix.Tools.DWConvertion.ToBoolean(dr[MEMBER_USELANGUAGEOFUSER]);
			this.m_WebLocalTrans = Convert.ToInt32(dr[MEMBER_WEBLOCALTRANS]);
			this.m_WinLocalTrans = Convert.ToInt32(dr[MEMBER_WINLOCALTRANS]);

			if (!(dr[MEMBER_PLATOPLACEHOLDER] is DBNull))
			{
				this.m_PlatoPlaceHolder.Value = Convert.ToInt32(dr[MEMBER_PLATOPLACEHOLDER]);
			}
			else
			{
				this.m_PlatoPlaceHolder.SetNull();
			}

			if (!(dr[MEMBER_PLATOUIDGENERATION] is DBNull))
			{
				this.m_PlatoUIDGeneration.Value = Convert.ToInt32(dr[MEMBER_PLATOUIDGENERATION]);
			}
			else
			{
				this.m_PlatoUIDGeneration.SetNull();
			}

			// Reference columns map DBNull to Guid.Empty, which is the inverse of the
			// Guid.Empty-to-DBNull step in UpdateMember.
			if (!(dr[MEMBER_IDXMLDEFINITION] is DBNull))
			{
				this.m_IDXMLDefinition = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDXMLDEFINITION].ToString());
			}
			else
			{
				this.m_IDXMLDefinition = Guid.Empty;
			}

			if (!(dr[MEMBER_IDDATABASEAUTHENTICATIONTYPE] is DBNull))
			{
				this.m_IDDatabaseAuthenticationType = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDDATABASEAUTHENTICATIONTYPE].ToString());
			}
			else
			{
				this.m_IDDatabaseAuthenticationType = Guid.Empty;
			}

			if (!(dr[MEMBER_IDDATABASEPROVIDERTYPE] is DBNull))
			{
				this.m_IDDatabaseProviderType = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDDATABASEPROVIDERTYPE].ToString());
			}
			else
			{
				this.m_IDDatabaseProviderType = Guid.Empty;
			}

			if (!(dr[MEMBER_IDPROJECTCONTENT] is DBNull))
			{
				this.m_IDProjectContent = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCONTENT].ToString());
			}
			else
			{
				this.m_IDProjectContent = Guid.Empty;
			}

			// This column is also read without a DBNull check.
			this.m_ProjectContentState = Convert.ToInt32(dr[MEMBER_PROJECTCONTENTSTATE]);
		}

		/// <summary>
		/// Checks LazyLoaded first and loads lazy properties if needed, so that m_XML holds a value
		/// before it is copied into arr. Without that step, an XML that was never loaded would be
		/// written out as null.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			if (!LazyLoaded())
			{
				LoadLazyProperties(true);
			}

			// Each value is placed at the index of its named column, so column order in dt does
			// not matter. A column missing from dt gives index -1, and the assignment then throws.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = this.m_IDProject;
			arr[dt.Columns.IndexOf(MEMBER_IDDATABASEPROVIDER)] = this.m_IDDatabaseProvider;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = this.m_Name;
			// Null strings are placed in the array as null, not as DBNull.Value, unlike the
			// IntValue and Guid members below.
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = this.m_Description;
			arr[dt.Columns.IndexOf(MEMBER_CONNECTIONSTRING)] = this.m_ConnectionString;

			// A Null IntValue becomes DBNull.Value; otherwise its integer is written.
			if (this.m_ConnectionTimeout.Null)
			{
				arr[dt.Columns.IndexOf(MEMBER_CONNECTIONTIMEOUT)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_CONNECTIONTIMEOUT)] = this.m_ConnectionTimeout.Value;
			}

			arr[dt.Columns.IndexOf(MEMBER_DATABASEPATH)] = this.m_DatabasePath;
			arr[dt.Columns.IndexOf(MEMBER_CLUSTERINGSLAG)] = this.m_ClusteringSlag;

			if (this.m_SchemaTSRequest.Null)
			{
				arr[dt.Columns.IndexOf(MEMBER_SCHEMATSREQUEST)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_SCHEMATSREQUEST)] = this.m_SchemaTSRequest.Value;
			}

			arr[dt.Columns.IndexOf(MEMBER_USELANGUAGEOFUSER)] = this.m_UseLanguageOfUser;
			arr[dt.Columns.IndexOf(MEMBER_WEBLOCALTRANS)] = this.m_WebLocalTrans;
			arr[dt.Columns.IndexOf(MEMBER_WINLOCALTRANS)] = this.m_WinLocalTrans;

			if (this.m_PlatoPlaceHolder.Null)
			{
				arr[dt.Columns.IndexOf(MEMBER_PLATOPLACEHOLDER)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_PLATOPLACEHOLDER)] = this.m_PlatoPlaceHolder.Value;
			}

			if (this.m_PlatoUIDGeneration.Null)
			{
				arr[dt.Columns.IndexOf(MEMBER_PLATOUIDGENERATION)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_PLATOUIDGENERATION)] = this.m_PlatoUIDGeneration.Value;
			}

			arr[dt.Columns.IndexOf(MEMBER_XML)] = this.m_XML;

			// Guid.Empty is written as DBNull.Value, so an unset reference is stored as NULL.
			if (this.m_IDXMLDefinition == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = this.m_IDXMLDefinition;
			}

			if (this.m_IDDatabaseAuthenticationType == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDDATABASEAUTHENTICATIONTYPE)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDDATABASEAUTHENTICATIONTYPE)] = this.m_IDDatabaseAuthenticationType;
			}

			if (this.m_IDDatabaseProviderType == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDDATABASEPROVIDERTYPE)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDDATABASEPROVIDERTYPE)] = this.m_IDDatabaseProviderType;
			}

			if (this.m_IDProjectContent == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCONTENT)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCONTENT)] = this.m_IDProjectContent;
			}

			arr[dt.Columns.IndexOf(MEMBER_PROJECTCONTENTSTATE)] = this.m_ProjectContentState;
		}

		/// <summary>
		/// Runs after a save, once the stored XML matches m_XML. Clearing the flag allows
		/// FreeUnchangedLazyProperties to drop the value again.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
			m_Changed_XML = false;
		}

		/// <summary>
		/// Does nothing unless IsValid. The condition reduces to "not yet loaded, or refresh
		/// requested". For example, if XML is loaded and refresh is false, m_XML is kept, including
		/// an unsaved edit. If refresh is true, m_XML is overwritten from the row and m_Changed_XML
		/// is cleared, which discards that edit.
		/// </summary>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (this.IsValid)
			{
				if ((!this.m_Lazy_XML) || (this.m_Lazy_XML && refresh != false))
				{
					if (!(dr[MEMBER_XML] is DBNull))
					{
						this.m_XML = (string)dr[MEMBER_XML];
					}
					else
					{
						this.m_XML = null;
					}
					this.m_Lazy_XML = true;
					this.m_Changed_XML = false;
				}
			}
		}

		/// <summary>
		/// Drops the XML only when it is loaded and unchanged, so a value set through the setter
		/// survives until it is saved. The recursive flag passes the unload on to child collections
		/// that already exist.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (m_Lazy_XML && !m_Changed_XML)
			{
				m_Lazy_XML = false;
				m_XML = null;
			}

			if (recursive)
			{
				// Only free collections if they exists to protect against unnecessary database roundtrips
				if (m_ProjectAliass != null) m_ProjectAliass.UnloadLazyProperties(true);
				if (m_ProjectDataSourceSettings != null) m_ProjectDataSourceSettings.UnloadLazyProperties(true);
			}
		}

		/// <summary>
		/// Saves this record only when it is checked out or new, then saves the settings collection
		/// and after it the aliases. The first failure returns false and skips the steps after it.
		/// An invalid record returns true without doing anything.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (this.IsValid)
			{
				if (this.IsCheckedout || this.IsNew)
				{
					if (!this.Update(throwException)) return false;
				}
				// Children are saved only if their collection was created, so untouched
				// collections cause no database work.
				if (recursive && this.m_ProjectDataSourceSettings != null) { if (! this.m_ProjectDataSourceSettings.UpdateChilds(recursive, throwException)) { return false; } }
				if (recursive && this.m_ProjectAliass != null) { if (! this.m_ProjectAliass.UpdateChilds(recursive, throwException)) { return false; } }
			}
			return true;
		}

		#endregion

		#region Properties

		public Guid ID
		{
			get
			{
				return this.m_ID;
			}
		}

		/// <summary>
		/// Created lazily from the key as it stands at the first read.
		/// </summary>
		public ObjectId Oid
		{
			get
			{
				if (_id == null) _id = new ObjectId(this.m_ID);
				return _id;
			}
		}


		/// <summary>
		/// Asks the factory for a new history collection on every read, without keeping it, so each
		/// access may query again.
		/// </summary>
		public ProjectDataSourceHistories History
		{
			get
			{
				ProjectDataSourceHistories mcProdBelongsTo = Root().Factory.CreateProjectDataSourceHistories(this.Root(), this);

				return mcProdBelongsTo;
			}
		}


		public Guid IDProject
		{
			get
			{
				OnAccess();
				return this.m_IDProject;
			}

			// After storing the new project ID, if that project resolves and this record's Parent
			// is not that project's ProjectDataSources, the record is moved there and a debug line
			// is logged. Setting Guid.Empty makes Project null, so the record stays where it is.
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange())
				{
					this.m_IDProject = value;

					if (this.Project != null && !this.Parent.Equals(this.Project.ProjectDataSources))
					{
						ApplicationContext.Log.Debug(GetType(), 101, "ProjectDataSource {0} is changing Parent to {1}", new object[] {this.Identification(), this.Project.Identification()});
						Parent = this.Project.ProjectDataSources;
					}

					SetChanged();
				}
			}
		}

		/// <summary>
		/// Unlike the other getters, this one does not call OnAccess. Guid.Empty gives null. A
		/// cached Project is returned directly; otherwise a collection filtered on the ID is loaded
		/// and indexed by that Guid.
		/// </summary>
		public AlnoLix.Tree.Project Project
		{
			get
			{
				if (this.m_IDProject != Guid.Empty)
				{
					ITreeBase obj = Root().Cache.GetObject(this.m_IDProject);
					if (obj is Project && obj != null)
					{
						return (Project)obj;
					}
					else
					{
						AlnoLix.Tree.Projects mcTrgTgr = Root().Factory.CreateProjects(null, this.IsReadOnly);
						mcTrgTgr.Init(WC_PREFIX + "ID='" + this.m_IDProject.ToString().ToUpper() + "'");

						return mcTrgTgr[this.m_IDProject];
					}
				}
				else
				{
					return null;
				}
			}

		}

		/// <summary>
		/// Returns the raw Guid value of DatabaseProvider when the whole object is not needed. 
		/// It is more efficient than accessing DatabaseProvider.ID
		/// </summary>
		public Guid DatabaseProviderID
		{
			get
			{
				return this.m_IDDatabaseProvider;
			}

			internal set
			{
				this.m_IDDatabaseProvider = value;
			}
		}

		public AlnoLix.Tree.DatabaseProvider DatabaseProvider
		{
			// Throws EmptyMemberPropertyException when no provider is set, whereas XMLDefinition,
			// DatabaseAuthenticationType, DatabaseProviderType and ProjectContent return null in
			// that case.
			get
			{
				OnAccess();

				if (this.m_IDDatabaseProvider != Guid.Empty)
				{
					ITreeBase obj = Root().Cache.GetObject(this.m_IDDatabaseProvider);
					if (obj is DatabaseProvider && obj != null)
					{
						return (DatabaseProvider)obj;
					}
					else
					{
						AlnoLix.Tree.DatabaseProviders mcGej = Root().Factory.CreateDatabaseProviders(null, this.IsReadOnly);
						mcGej.Init(WC_PREFIX + "ID='" + this.m_IDDatabaseProvider.ToString().ToUpper() + "'");

						return mcGej[this.m_IDDatabaseProvider];
					}
				}
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "DatabaseProvider");
				}
			}

			// This setter is strict: null raises DWCoreEmptyArgumentException, and a provider from
			// a different root raises InconsistentMemberPropertyException. Either way, neither the
			// field nor the change flag is touched.
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange())
				{
					if (value != null)
					{
						if (Root() == value.Root())
						{
							this.m_IDDatabaseProvider = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("DatabaseProvider");
					}

					SetChanged();
				}
			}
		}

		public string Name
		{
			get
			{
				OnAccess();
				return this.m_Name;
			}

			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange())
				{
					this.m_Name = value;

					SetChanged();
				}
			}
		}

		public string Description
		{
			get
			{
				OnAccess();
				return this.m_Description;
			}

			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange())
				{
					this.m_Description = value;

					SetChanged();
				}
			}
		}

		public string ConnectionString
		{
			get
			{
				OnAccess();
				return this.m_ConnectionString;
			}

			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange())
				{
					this.m_ConnectionString = value;

					SetChanged();
				}
			}
		}

		public AlnoLix.Tree.IntValue ConnectionTimeout
		{
			get
			{
				OnAccess();
				return this.m_ConnectionTimeout;
			}

			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange())
				{
					this.m_ConnectionTimeout = value;

					SetChanged();
				}
			}
		}

		public string DatabasePath
		{
			get
			{
				OnAccess();
				return this.m_DatabasePath;
			}

			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange())
				{
					this.m_DatabasePath = value;

					SetChanged();
				}
			}
		}

		public int ClusteringSlag
		{
			get
			{
				OnAccess();
				return this.m_ClusteringSlag;
			}

			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange())
				{
					this.m_ClusteringSlag = value;

					SetChanged();
				}
			}
		}

		public AlnoLix.Tree.IntValue SchemaTSRequest
		{
			get
			{
				OnAccess();
				return this.m_SchemaTSRequest;
			}

			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange())
				{
					this.m_SchemaTSRequest = value;

					SetChanged();
				}
			}
		}

		public bool UseLanguageOfUser
		{
			get
			{
				OnAccess();
				return this.m_UseLanguageOfUser;
			}

			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange())
				{
					this.m_UseLanguageOfUser = value;

					SetChanged();
				}
			}
		}

		public int WebLocalTrans
		{
			get
			{
				OnAccess();
				return this.m_WebLocalTrans;
			}

			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange())
				{
					this.m_WebLocalTrans = value;

					SetChanged();
				}
			}
		}

		public int WinLocalTrans
		{
			get
			{
				OnAccess();
				return this.m_WinLocalTrans;
			}

			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange())
				{
					this.m_WinLocalTrans = value;

					SetChanged();
				}
			}
		}

		public AlnoLix.Tree.IntValue PlatoPlaceHolder
		{
			get
			{
				OnAccess();
				return this.m_PlatoPlaceHolder;
			}

			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange())
				{
					this.m_PlatoPlaceHolder = value;

					SetChanged();
				}
			}
		}

		public AlnoLix.Tree.IntValue PlatoUIDGeneration
		{
			get
			{
				OnAccess();
				return this.m_PlatoUIDGeneration;
			}

			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange())
				{
					this.m_PlatoUIDGeneration = value;

					SetChanged();
				}
			}
		}

		/// <summary>
		/// The first read triggers a lazy load when neither the XML flag nor LazyLoaded reports
		/// that it is loaded. After that the cached value is returned.
		/// </summary>
		public string XML
		{
			get
			{
				OnAccess();
				if (!m_Lazy_XML && !LazyLoaded())
				{
					LoadLazyProperties(true);
				}
				return this.m_XML;
			}

			// Marks the value as both loaded and changed. A later LoadLazy without refresh will
			// then keep it, and FreeUnchangedLazyProperties will not discard it before it is
			// saved.
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange())
				{
					this.m_XML = value;
					this.m_Lazy_XML = true;
					this.m_Changed_XML = true;

					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns the raw Guid value of XMLDefinition when the whole object is not needed. 
		/// It is more efficient than accessing XMLDefinition.ID
		/// </summary>
		public Guid XMLDefinitionID
		{
			get
			{
				return this.m_IDXMLDefinition;
			}

			internal set
			{
				this.m_IDXMLDefinition = value;
			}
		}

		public AlnoLix.Tree.XMLType XMLDefinition
		{
			get
			{
				OnAccess();

				if (this.m_IDXMLDefinition != Guid.Empty)
				{
					ITreeBase obj = Root().Cache.GetObject(this.m_IDXMLDefinition);
					if (obj is XMLType && obj != null)
					{
						return (XMLType)obj;
					}
					else
					{
						AlnoLix.Tree.XMLTypes mcIWm = Root().Factory.CreateXMLTypes(null, this.IsReadOnly);
						mcIWm.Init(WC_PREFIX + "ID='" + this.m_IDXMLDefinition.ToString().ToUpper() + "'");

						return mcIWm[this.m_IDXMLDefinition];
					}
				}
				else
				{
					return null;
				}
			}

			// Null, or an XMLType from another root, stores Guid.Empty instead of throwing, and
			// still marks the record changed.
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange())
				{
					if (value != null)
					{
						if (Root() == value.Root())
						{
							this.m_IDXMLDefinition = value.Identification();
						}
						else
						{
							this.m_IDXMLDefinition = Guid.Empty;
						}
					}
					else
					{
						this.m_IDXMLDefinition = Guid.Empty;
					}

					SetChanged();
				}
			}
		}

		/// <summary>
		/// Scans the public static fields of the enum for an EnumMetaIdentificationAttribute whose
		/// ID equals the stored Guid in default upper-case hyphenated form. The first match wins
		/// and no match gives Unknown. Because the comparison is exact, an attribute ID in lower
		/// case or without hyphens never matches.
		/// </summary>
		public EDatabaseAuthenticationType DatabaseAuthenticationTypeEnum
		{
			get
			{
				OnAccess();

				Type enumType = typeof(EDatabaseAuthenticationType);
				foreach (FieldInfo info in enumType.GetFields(BindingFlags.Public | BindingFlags.Static))
				{
					object[] customAttributes = info.GetCustomAttributes(false);
					for (int i = 0; i < customAttributes.Length; i++)
					{
						if ((customAttributes[i].GetType() == typeof(EnumMetaIdentificationAttribute)) && this.m_IDDatabaseAuthenticationType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)customAttributes[i]).ID)
						{
							return (EDatabaseAuthenticationType)info.GetValue(info);
						}
					}
				}
				return EDatabaseAuthenticationType.Unknown;
			}

			// Looks up the enum member by its name. A value that is not a declared member, such as
			// an arbitrary cast integer, finds no field, so nothing changes. Every matching
			// attribute replaces the Guid and calls SetChanged. new Guid throws FormatException if
			// an attribute ID is not a GUID.
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				Type typeValue = value.GetType();
				FieldInfo fieldInfo = typeValue.GetField(value.ToString(), BindingFlags.Public | BindingFlags.Static);
				if (CanChange() && fieldInfo != null)
				{
					object[] customAttributes = fieldInfo.GetCustomAttributes(false);
					for (int i = 0; i < customAttributes.Length; i++)
					{
						if (customAttributes[i].GetType() == typeof(EnumMetaIdentificationAttribute))
						{
							this.m_IDDatabaseAuthenticationType = new Guid(((EnumMetaIdentificationAttribute)customAttributes[i]).ID);
							SetChanged();
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the raw Guid value of DatabaseAuthenticationType when the whole object is not needed. 
		/// It is more efficient than accessing DatabaseAuthenticationType.ID
		/// </summary>
		public Guid DatabaseAuthenticationTypeID
		{
			get
			{
				return this.m_IDDatabaseAuthenticationType;
			}

			internal set
			{
				this.m_IDDatabaseAuthenticationType = value;
			}
		}

		/// <summary>
		/// Shares m_IDDatabaseAuthenticationType with DatabaseAuthenticationTypeEnum, so setting
		/// either property changes what the other returns.
		/// </summary>
		public AlnoLix.Tree.DatabaseAuthenticationType DatabaseAuthenticationType
		{
			get
			{
				OnAccess();

				if (this.m_IDDatabaseAuthenticationType != Guid.Empty)
				{
					ITreeBase obj = Root().Cache.GetObject(this.m_IDDatabaseAuthenticationType);
					if (obj is DatabaseAuthenticationType && obj != null)
					{
						return (DatabaseAuthenticationType)obj;
					}
					else
					{
						AlnoLix.Tree.DatabaseAuthenticationTypes mcCgY = Root().Factory.CreateDatabaseAuthenticationTypes(null, this.IsReadOnly);
						mcCgY.Init(WC_PREFIX + "ID='" + this.m_IDDatabaseAuthenticationType.ToString().ToUpper() + "'");

						return mcCgY[this.m_IDDatabaseAuthenticationType];
					}
				}
				else
				{
					return null;
				}
			}

			// As with the other optional references, a null value or one from another root clears
			// the Guid instead of throwing.
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange())
				{
					if (value != null)
					{
						if (Root() == value.Root())
						{
							this.m_IDDatabaseAuthenticationType = value.Identification();
						}
						else
						{
							this.m_IDDatabaseAuthenticationType = Guid.Empty;
						}
					}
					else
					{
						this.m_IDDatabaseAuthenticationType = Guid.Empty;
					}

					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns the raw Guid value of DatabaseProviderType when the whole object is not needed. 
		/// It is more efficient than accessing DatabaseProviderType.ID
		/// </summary>
		public Guid DatabaseProviderTypeID
		{
			get
			{
				return this.m_IDDatabaseProviderType;
			}

			internal set
			{
				this.m_IDDatabaseProviderType = value;
			}
		}

		/// <summary>
		/// Resolved the same way as the other references: Guid.Empty gives null, then the cache is
		/// tried, then a collection filtered on the ID.
		/// </summary>
		public AlnoLix.Tree.DatabaseProviderType DatabaseProviderType
		{
			get
			{
				OnAccess();

				if (this.m_IDDatabaseProviderType != Guid.Empty)
				{
					ITreeBase obj = Root().Cache.GetObject(this.m_IDDatabaseProviderType);
					if (obj is DatabaseProviderType && obj != null)
					{
						return (DatabaseProviderType)obj;
					}
					else
					{
						AlnoLix.Tree.DatabaseProviderTypes mcBuB = Root().Factory.CreateDatabaseProviderTypes(null, this.IsReadOnly);
						mcBuB.Init(WC_PREFIX + "ID='" + this.m_IDDatabaseProviderType.ToString().ToUpper() + "'");

						return mcBuB[this.m_IDDatabaseProviderType];
					}
				}
				else
				{
					return null;
				}
			}

			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange())
				{
					if (value != null)
					{
						if (Root() == value.Root())
						{
							this.m_IDDatabaseProviderType = value.Identification();
						}
						else
						{
							this.m_IDDatabaseProviderType = Guid.Empty;
						}
					}
					else
					{
						this.m_IDDatabaseProviderType = Guid.Empty;
					}

					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns the raw Guid value of ProjectContent when the whole object is not needed. 
		/// It is more efficient than accessing ProjectContent.ID
		/// </summary>
		public Guid ProjectContentID
		{
			get
			{
				return this.m_IDProjectContent;
			}

			internal set
			{
				this.m_IDProjectContent = value;
			}
		}

		/// <summary>
		/// Follows the same cache-then-query lookup as the other references, with null returned for
		/// Guid.Empty.
		/// </summary>
		public AlnoLix.Tree.ProjectContent ProjectContent
		{
			get
			{
				OnAccess();

				if (this.m_IDProjectContent != Guid.Empty)
				{
					ITreeBase obj = Root().Cache.GetObject(this.m_IDProjectContent);
					if (obj is ProjectContent && obj != null)
					{
						return (ProjectContent)obj;
					}
					else
					{
						AlnoLix.Tree.ProjectContents mcKCK = Root().Factory.CreateProjectContents(null, this.IsReadOnly);
						mcKCK.Init(WC_PREFIX + "ID='" + this.m_IDProjectContent.ToString().ToUpper() + "'");

						return mcKCK[this.m_IDProjectContent];
					}
				}
				else
				{
					return null;
				}
			}

			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange())
				{
					if (value != null)
					{
						if (Root() == value.Root())
						{
							this.m_IDProjectContent = value.Identification();
						}
						else
						{
							this.m_IDProjectContent = Guid.Empty;
						}
					}
					else
					{
						this.m_IDProjectContent = Guid.Empty;
					}

					SetChanged();
				}
			}
		}

		public int ProjectContentState
		{
			get
			{
				OnAccess();
				return this.m_ProjectContentState;
			}

			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange())
				{
					this.m_ProjectContentState = value;

					SetChanged();
				}
			}
		}

		#endregion

		#region Child Collections

		/// <summary>
		/// Built only once, on the first read with a non-empty ID, with this record as parent and
		/// filtered on its ID. Before then, or while the ID is empty, it returns null. The second
		/// Init argument is false while the record is new.
		/// </summary>
		public AlnoLix.Tree.ProjectAliass ProjectAliass
		{
			get
			{
				if (this.m_ProjectAliass == null && Identification() != Guid.Empty)
				{
					m_ProjectAliass = this.Root().Factory.CreateProjectAliass(this, IsReadOnly);
					m_ProjectAliass.Init(WC_PREFIX + "IDProjectDataSource='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return this.m_ProjectAliass;
			}
		}

		/// <summary>
		/// The same instance is returned by SelectProjectDataSourceSettings when no filter is
		/// given. It is also the collection refreshed, unloaded and saved by the methods above once
		/// it exists.
		/// </summary>
		public AlnoLix.Tree.ProjectDataSourceSettings ProjectDataSourceSettings
		{
			get
			{
				if (this.m_ProjectDataSourceSettings == null && Identification() != Guid.Empty)
				{
					m_ProjectDataSourceSettings = this.Root().Factory.CreateProjectDataSourceSettings(this, IsReadOnly);
					m_ProjectDataSourceSettings.Init(WC_PREFIX + "IDProjectDataSource='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return this.m_ProjectDataSourceSettings;
			}
		}

		#endregion

		#endregion
	}

	#endregion
}
