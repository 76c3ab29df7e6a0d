/*
 * Represents one configured data source and its single project alias: it exposes the stored
 * settings, builds a provider connection string from server-level and per-user settings, and owns
 * the live IDatabase connection. Settings, capabilities, user settings, provider and the built
 * connection string are cached lazily in fields; Refresh, Import, renames and database-name
 * changes null them so the next access rebuilds them. Login runs Connect, which creates a database
 * through the subsystem factory, raises the LoggingIn, LoggedIn and LoggedInFailed events, creates
 * calculations and can start a keep-alive timer; Logout undoes all of it and drops the sub-objects
 * built on the connection. Update saves the data source, alias and user-setting records in one
 * repository transaction and moves lists and calculations to the new owner name after a rename.
 * Export and Import write and read the same XML element through an export/import manager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using QuateTo.ObjectModel;
using QuateTo.Tools;
using QuateTo.Tools.Xml;
using AlnoLix;
using AlnoLix.ObjectModel;
using AlnoLix.ServerAPI;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.SSO;
using AlnoLix.Tree;
using Torvodex.Olap.ObjectModel;
using QuaneRa.Executor;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseObjectModel;
using EltaNor.DatabaseObjectModel.AleaNative;
using EltaNor.DatabaseObjectModel.BIS;
using EltaNor.DatabaseObjectModel.Olap;
using EltaNor.OlapObjectModel;
using EltaNor.OlapObjectModel.Resources;

namespace Torvodex.Olap.ObjectModel
{
	#region DatabaseAlias

	/// <summary>
	/// Wraps a ProjectDataSource record and the single ProjectAlias under it. The user-facing name,
	/// ID, description and database name are read from that alias, while the data source record
	/// carries the settings XML and the user-setting records.
	/// </summary>
	[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
	sealed class DatabaseAlias : ProjectDataSource, IASDatabaseAlias, IAleaDatabaseAlias, ISapDatabaseAlias, ITM1DatabaseAlias,
		IMPCDatabaseAlias, IOlapDatabaseAlias, IRelationalDatabaseAlias, IDataLinkDatabaseAlias, IBISDatabaseAlias, IDatabaseAlias,
		INamedRepositoryObject, IRepositoryObject, IRepositoryObjectServiceProvider, INamedObject, ICheckable, IExport,
		IContentPackageObject, IOlapMetaDataMemberProvider, IContentPackageObjectService
	{
		/// <summary>
		/// The owning subsystem, taken from the DatabaseAliases collection in the constructor; it
		/// supplies the database factory, providers, message stack and application log.
		/// </summary>
		private OlapSubSystem parent;
		/// <summary>
		/// Lazy caches: null means "rebuild on next access". RefreshInternal clears all of them,
		/// and ImportInternal clears the settings and the current user settings.
		/// </summary>
		private DatabaseAliasSettings settings;
		private DatabaseAliasCapabilities capabilities;
		private DatabaseAliasUserSettings defaultUserSettings;
		/// <summary>
		/// Stays null when the repository holds no user setting for this data source; see
		/// GetCurrentUserSettings.
		/// </summary>
		private DatabaseAliasUserSettings currentUserSettings;
		private ProjectAlias alias;
		/// <summary>
		/// Live connection; Connect's finally block disposes it and sets it to null whenever it
		/// ends up not connected, so a non-null value normally means connected.
		/// </summary>
		private IDatabase database;
		private Cubes cubes;
		/// <summary>
		/// Only created for native-driver Alea aliases; for every other type it stays null.
		/// </summary>
		private Cube unassignedDimensionsCube;
		private SubLists lists;
		private ExportServiceGroup rootESGroup;
		/// <summary>
		/// Built connection string. Dropped by RefreshConnectionString, the DatabaseName setter,
		/// ImportInternal and RefreshInternal. A secure (masked) build never stays cached.
		/// </summary>
		private ConnectionString connectionString;
		/// <summary>
		/// oldName and nameChanged record a rename until UpdateInternal rewrites the owner of lists
		/// and calculations from the old name to the new one.
		/// </summary>
		private String oldName;
		private bool nameChanged;
		private IDatabaseProvider databaseProvider;
		private DatabaseAliasOlapMetaDataMember olapMetaDataMember;
		/// <summary>
		/// Keep-alive timer; exists only between a Connect with KeepConnectionAlive set and the
		/// next Logout.
		/// </summary>
		private System.Timers.Timer aliveKeeper;
		private OlapSettings _olapSettings;

		/// <summary>
		/// Requires _parent to be a DatabaseAliases collection; with any other collection the
		/// as-cast yields null and reading Parent throws.
		/// </summary>
		public DatabaseAlias(DataCollectionBase _parent) :
			base(_parent, false)
		{
			this.parent = (_parent as DatabaseAliases).Parent;
		}

		/// <summary>
		/// Lazily created OLAP settings wrapper bound to this alias; it is created once and kept
		/// for the object's lifetime.
		/// </summary>
		public OlapSettings OlapSettings {
			get {
				if( this._olapSettings == null)
					this._olapSettings = new OlapSettings( this );
				return this._olapSettings; 
			}
		}

	    #region DatabaseAlias-specific members

		#region Properties

	    /// <summary>
	    /// Resolves the alias on first use: exactly one ProjectAlias is accepted, and zero or
	    /// several throw InvalidOperationException. The setter assigns only while nothing is cached
	    /// yet, so an alias that has already been resolved cannot be replaced.
	    /// </summary>
	    public ProjectAlias TheOnlyAlias
		{
			get
			{
				// There will always be an alias within database alias. If one can't be found, throw an exception.
				if (this.alias == null)
				{
					if (ProjectAliass.Count == 1)
						this.alias = ProjectAliass[ 0 ];
					else
						throw new InvalidOperationException(
							"DataSource does not contain correct database TheOnlyAlias.");

					// The name at load time is the baseline that a later UniqueName change is
					// compared against.
					this.oldName = this.alias.Name;
				}
				return this.alias;
			}
			set
			{
				if( this.alias == null )
					this.alias = value;
			}
		}

		public IDatabase Database {
			get { return this.database; }
		}

		public SapVariableLinks SapVariableLinks
		{
			get { return GetSettings().SapVariables; }
		}

		/// <summary>
		/// True only for the Alea type with the Native driver; this decides whether the
		/// unassigned-dimensions cube exists.
		/// </summary>
		public bool IsNativeAlea
		{
			get
			{
				return (this.Type == DatabaseAliasType.Alea) &&
					(this.Driver == ProviderDriver.Native);
			}
		}

		/// <summary>
		/// For native Alea, tries to connect first (AssureConnected) and returns null if that
		/// fails; the cube is then created once with no source cube object. For other types the
		/// field is never set, so the result is null.
		/// </summary>
		public Cube UnassignedDimensionsCube
		{
			get
			{
				if (this.IsNativeAlea)
				{
					if (!AssureConnected())
						return null;

					if (this.unassignedDimensionsCube == null)
						this.unassignedDimensionsCube = new Cube(this, null);
				}

				return this.unassignedDimensionsCube;
			}
		}

		/// <summary>
		/// Casts the live database to IBISDatabase, so it needs a connected BIS alias; Groups and
		/// FindService check both the type and the connection before they reach it.
		/// </summary>
		public ExportServiceGroup ExportServiceRootGroup
		{
			get
			{
				if (this.rootESGroup == null)
				{
					this.rootESGroup =
						new ExportServiceGroup(this, null,
							(this.database as IBISDatabase).MetadataService.RootGroup);
				}

				return this.rootESGroup;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Forces the next GetConnectionString call to rebuild, for example after CheckFingerprint
		/// stores a new certificate fingerprint.
		/// </summary>
		public void RefreshConnectionString()
		{
			this.connectionString = null;
		}

		/// <summary>
		/// The value kept on the base record, which is distinct from the ConnectionString property
		/// below; that property builds its string from settings and hides the base member.
		/// </summary>
		public String RawConnectionString
		{
			get { return base.ConnectionString; }
			set { base.ConnectionString = value; }
		}

		/// <summary>
		/// Writes one DatabaseAlias element keyed by ID. Settings come from the loaded settings
		/// object when there is one (its Save output, which includes unsaved edits), otherwise from
		/// the stored XML unchanged. The element ends with the default user settings.
		/// </summary>
		internal void ExportInternal(DatabaseAliasExportImportManager manager)
		{
			manager.Builder.BeginElement(nameof(DatabaseAlias), nameof(ID), ID);
			manager.Builder.AddAttribute(nameof(UniqueName), UniqueName);
			manager.Builder.AddElement(nameof(Description), Description);
			manager.Builder.AddElement(nameof(Type), Type.Identification());
			manager.Builder.AddElement(nameof(DatabaseName), DatabaseName);
			manager.Builder.AddXmlFragment(nameof(Settings), settings != null ? settings.Save() : XML);
			GetDefaultUserSettings().Export(manager.Builder, nameof(DefaultUserSettings));
			manager.Builder.EndElement();
		}

		/// <summary>
		/// If the loader already sits on a DatabaseAlias element, it reads in place and does not
		/// select or unselect. It returns false when the element, the ID attribute, the UniqueName
		/// attribute or the default user settings are missing. A null or empty overridenUniqueName
		/// keeps the exported name.
		/// </summary>
		internal bool ImportInternal(ExportImportManager manager, string overridenUniqueName, bool overwrite)
		{
			var parentPresent = manager.Loader.NodeName == nameof(DatabaseAlias);
			if (!parentPresent)
			{
				if (!manager.Loader.SelectElement(nameof(DatabaseAlias)))
					return false;
			}


			Guid oldID;
			if (!manager.Loader.ReadAttribute(nameof(ID), out oldID))
				return false;

			String oldUniqueName;
			if (!manager.Loader.ReadAttribute(nameof(UniqueName), out oldUniqueName))
				return false;
			UniqueName = (string.IsNullOrEmpty(overridenUniqueName)) ? oldUniqueName : overridenUniqueName;

			manager.Loader.ReadElement(nameof(Description), delegate(string value) { Description = value; });
			manager.Loader.ReadElement(nameof(DatabaseName), delegate(string value) { DatabaseName = value; });

			// Clears the cached settings, connection string and current user settings so that the
			// XML assigned next is parsed fresh and nothing built from the old values survives.
			this.settings = null;
			this.connectionString = null;
			this.currentUserSettings = null;
			manager.Loader.GetXmlFragment(nameof(Settings), delegate(string value) { XML = value; });

			if (!GetDefaultUserSettings().Import(manager.Loader, nameof(DefaultUserSettings)))
				return false;

			// Saves the imported values in a transaction. Its boolean result is not checked, so
			// the ID mappings below are registered even if the save failed.
			UpdateInternal();

			// Maps the exported ID and unique name to this object's current ones, so that
			// references to the old values in other imported content can be rewritten to point
			// here.
			manager.Updater.Add(
				new ContextObjectID(ContextObjectType.DatabaseAlias, oldID),
				new ContextObjectID(ContextObjectType.DatabaseAlias, ID));

			manager.Updater.Add(
				new StringID(StringIDType.DatabaseAlias, oldUniqueName),
				new StringID(StringIDType.DatabaseAlias, UniqueName));

			// Required by issue #12982.
			manager.RegisterImportedObject(this);

			// Unselects only when this method did the selecting, which leaves the loader at the
			// position the caller had.
			if (!parentPresent)
			{
				manager.Loader.UnselectElement();
			}

			return true;
		}

		/// <summary>
		/// Reloads the alias record first. Cubes, the unassigned cube and the export-service tree
		/// are refreshed only while connected, because their data comes from the live database.
		/// After the base refresh every lazy cache is dropped. The method always returns true.
		/// </summary>
		private bool RefreshInternal()
		{
			// Refresh data 
			TheOnlyAlias.Refresh(true);
			if (Connected)
			{
				if (this.cubes != null)
					this.cubes.Refresh();

				if (this.unassignedDimensionsCube != null)
					this.unassignedDimensionsCube.Refresh();

				if (this.rootESGroup != null)
					this.rootESGroup.Refresh();
			}

			base.Refresh(true);
			this.settings = null;
			this.capabilities = null;
			this.connectionString = null;
			// User settings are refreshed and then discarded, so the next Get call builds a new
			// wrapper over the reloaded records.
			if (this.defaultUserSettings != null)
				this.defaultUserSettings.Refresh();

			this.defaultUserSettings = null;
			if (this.currentUserSettings != null)
				this.currentUserSettings.Refresh();

			this.currentUserSettings = null;
			this.databaseProvider = null;

			return true;
		}

		/// <summary>
		/// The order matters: the settings are serialized into the data source record, then the
		/// default user setting is saved, then the current user setting (only when it is its own
		/// record, not an inherited copy), then the alias record. Last come the rename updates. Any
		/// exception rolls back the whole transaction, is pushed to the message stack, and the
		/// method returns false.
		/// </summary>
		private bool UpdateInternal()
		{
			try
			{
				// Start transaction
				Root().BeginTransaction(ProjectDataSource.ObjectName(), ProjectDataSourceSetting.ObjectName(),
					ProjectAlias.ObjectName(), ProjectList.ObjectName(), ProjectCalculation.ObjectName());

				// First, update settings
				DWCoreObjectUpdater.CheckOut(this);
				// The settings object is serialized into XML here so that the checked-out record
				// carries edits that so far exist only in memory.
				XML = GetSettings().Save();
				DWCoreObjectUpdater.Update(this);

				// Update user settings (if a Default setting, if not update Current setting)
				GetDefaultUserSettings().Update();
				DatabaseAliasUserSettings current = GetCurrentUserSettings();
				// An inherited current setting is a copy of the defaults with no record of its
				// own, so only Own and Default settings are written.
				if (current != null && !current.IsInherited)
					current.Update();

				DWCoreObjectUpdater.Update(TheOnlyAlias);

				// nameChanged is set only by the UniqueName setter for objects that are not new,
				// so newly created aliases skip this block.
				if (this.nameChanged)
				{

					// Update lists
					foreach (ProjectListEx list in parent.Lists)
					{
						// Lists whose type is exactly String combined with Global are skipped;
						// every other list in the subsystem gets the chance to move its owner from
						// oldName to this alias.
						if (list.Type != ( ListType.String | ListType.Global ))
							list.UpdateOwnerId( this.oldName, this, null );
					}
		
					// Update calculations
					foreach( ProjectCalculation hpCalc in TheOnlyAlias.ProjectCalculations )
					{
						ProjectCalculationEx projCalc = (ProjectCalculationEx) hpCalc;
						projCalc.UpdateOwnerId( this.oldName, this );
					}

				}
				// Resets the rename baseline to the current name so that a second Update does not
				// repeat the owner rewrite.
				this.nameChanged = false;
				this.oldName = UniqueName;

				// Clear user settings
				this.currentUserSettings = null;

				// Finish the transaction
				Root().CommitTransaction();

				// Reached only after CommitTransaction; the current user settings were cleared
				// just before, so the next read reloads them from the saved records.
				return true;
			}
			catch (Exception x)
			{
				// Rollback transaction
				Root().RollbackTransaction();

				// The caught exception is reported through the subsystem's message stack, not
				// rethrown; callers see only the false result.
				this.parent.MessageStack.Add(x);
			}
			return false;
		}


		/// <summary>
		/// Lazily wraps the settings XML. The second argument is true unless the data source is
		/// marked deleted by the current user.
		/// </summary>
		private DatabaseAliasSettings GetSettings()
		{
			if (this.settings == null)
				this.settings = new DatabaseAliasSettings(this, ObjectStatus != ObjectDatabaseStatus.DatabaseMarkedDeletedByCurrentUser);
			return this.settings;
		}

		/// <summary>
		/// Finds the first ProjectDataSourceSetting marked IsDefault. If there is none, it adds a
		/// record linked to this data source with no authorization object. Only such a new record
		/// gets Connect = true and Basic authentication, so values on existing records are never
		/// overwritten.
		/// </summary>
		internal DatabaseAliasUserSettings GetDefaultUserSettings()
		{
			const Boolean setValues = true;

			if (this.defaultUserSettings != null)
				return this.defaultUserSettings;

			ProjectDataSourceSetting uset = null;
			Boolean setNew = false;

			foreach(ProjectDataSourceSetting setting in ProjectDataSourceSettings )
				if (setting.IsDefault)
				{
					uset = setting;
					break;
				}

			if (uset == null)
			{
				uset = ProjectDataSourceSettings.Add();
				uset.ProjectDataSource = this;
				uset.AuthorizationObject = null;
				setNew = true;
			}

			this.defaultUserSettings = new DatabaseAliasUserSettings(this, uset,
				DatabaseAliasUserSettings.SettingsMode.Default);

			// setValues is a constant true, so only setNew decides whether the initial values are
			// applied.
			if (setValues && setNew)
			{
				this.defaultUserSettings.Connect = true;
				this.defaultUserSettings.Authentication = AuthenticationType.Basic;
			}

			return this.defaultUserSettings;
		}

		/// <summary>
		/// Returns the cached settings when present. For a data source deleted by the current user,
		/// it builds an inherited copy of the defaults. Otherwise it asks the Reporting service
		/// registered under this ID for the inherited data source setting. Null results are not
		/// cached, so every call repeats the lookup until a setting exists.
		/// </summary>
		private DatabaseAliasUserSettings GetCurrentUserSettings()
		{
			if (this.currentUserSettings != null)
				return this.currentUserSettings;

			if (ObjectStatus == ObjectDatabaseStatus.DatabaseMarkedDeletedByCurrentUser)
			{
				// Only default settings can be retrieved (remote object is not existed anymore).
				this.currentUserSettings = new DatabaseAliasUserSettings(this, 
					GetDefaultUserSettings().DWSettings,
					DatabaseAliasUserSettings.SettingsMode.Inheritted);

				// Copies the default values into the new inherited wrapper; the wrapper reuses the
				// default record rather than a record of its own.
				GetDefaultUserSettings().Copy(this.currentUserSettings);
				return this.currentUserSettings;
			}

			AlnoLix.Tree.Reporting currentReporting = Parent.ObjectModelRoot.GetService(typeof(AlnoLix.Tree.Reporting), ID) as AlnoLix.Tree.Reporting;
			if (currentReporting == null)
			{
				// Not configured (current user has no setting for such data source)
				return null;
			}

			// Obtain the user setting.
			// Start from current reporting - passed as parameter - search downward for current data source setting.
			ProjectDataSourceSetting dataSourceSetting = currentReporting.GetInheritedDataSourceSetting(this);
			if (dataSourceSetting == null)
			{
				// Not configured (current user has no setting for such data source)
				return null;
			}

			// The mode is Own when the record's authorization object is the current user; a
			// setting inherited from someone else counts as Default.
			this.currentUserSettings = new DatabaseAliasUserSettings(this, dataSourceSetting,
				(dataSourceSetting.AuthorizationObject == Root().User()) ?
				  DatabaseAliasUserSettings.SettingsMode.Own : DatabaseAliasUserSettings.SettingsMode.Default);
	
			return this.currentUserSettings;
		}

		/// <summary>
		/// Returns true at once when connected. Only a Query-type application may connect
		/// automatically here; any other application gets false without an attempt.
		/// </summary>
		private bool AssureConnected()
		{
			if (Connected)
				return true;

			if (this.parent.ApplicationInfo.Type != ApplicationType.Query)
				return false;

			if (!Connect())
				return false;

			return true;
		}

		/// <summary>
		/// Picks the factory method by alias type. The four OLAP server types share
		/// CreateOlapDatabase and pass the provider's ProviderType. Unknown or any unlisted type
		/// falls through with db still null.
		/// </summary>
		private IDatabase CreateDatabase()
		{
			IDatabase db = null;

			switch (Type)
			{
				case DatabaseAliasType.AS:
				case DatabaseAliasType.Sap:
				case DatabaseAliasType.TM1:
				case DatabaseAliasType.MPC:
					db = this.parent.DatabaseFactory.CreateOlapDatabase(((DatabaseProviderEx)Provider).ProviderType, Driver, ID, UniqueName, DatabaseName);
					break;

				case DatabaseAliasType.Alea:
					// With the Xmla driver, a name of exactly two slash-separated parts keeps only
					// the second part: "host/Sales" becomes "Sales". Names with no slash or with
					// more than one are passed whole.
					String dbName = DatabaseName;
					if (Driver == ProviderDriver.Xmla)
					{
						// Because of the DevStudio hack in ProjectAlias.IDataSourceEx_AddAlias event delegate, 
						// strings for Alea could be formed like: "server_name/database_name" 
						// we're using only a part of String after "/".
						String[] tokens = dbName.Split('/');
						if (tokens.Length == 2)
							dbName = tokens[1];
					}
					db = this.parent.DatabaseFactory.CreateAleaDatabase(
						this.Driver, ID, UniqueName, dbName);
					break;

				case DatabaseAliasType.DataLink:
					db = this.parent.DatabaseFactory.CreateDataLinkDatabase(ID, UniqueName);
					break;

				case DatabaseAliasType.Relational:
					db = this.parent.DatabaseFactory.CreateRelationalDatabase(
						this.Driver, ID, UniqueName);
					break;

				case DatabaseAliasType.BIS:
					db = this.parent.DatabaseFactory.CreateBISDatabase(ID, UniqueName);
					break;
			}
			return db;
		}

		/// <summary>
		/// Builds a throw-away database that is not stored in the field. When it is used for
		/// catalog enumeration, the connection string leaves out the initial catalog. Because the
		/// cached string is rebuilt whenever the presence of the catalog differs, switching between
		/// the two modes forces a rebuild each time.
		/// </summary>
		private IDatabase PrepareTestDatabase(Boolean forCatalogEnumeration)
		{
			ConnectionString cs = GetConnectionString(!forCatalogEnumeration, false);
			IDatabase db = CreateDatabase();
			if (db == null)
				return null;

			db.ConnectionString = cs;
			return db;
		}

		/// <summary>
		/// Returns a separate database, connected when asked, or null on failure. For OLAP types
		/// the server's certificate fingerprint is checked after the first attempt. If that attempt
		/// failed but CheckFingerprint just accepted a new fingerprint, the method retries once
		/// with a fresh database and a rebuilt connection string. With connect false, the database
		/// is returned unconnected.
		/// </summary>
		private IDatabase CreateTestDatabase(Boolean connect, Boolean forCatalogEnumeration)
		{
			IDatabase db = null;

			try
			{
				db = PrepareTestDatabase(forCatalogEnumeration);
				if (connect)
				{
					try
					{
						bool success = db.Connect();

						if (IsOlap)
						{
							var fingerPrint = ((IOlapDatabase)db).CertificateFingerprint;
							var checkedOK = CheckFingerprint(fingerPrint);

							if (!success)
							{
								if (checkedOK)
								{
									// Try again because there was no fingerprint before.     
									db.Dispose();
									// Messages from the failed first attempt are cleared so that
									// only the retry's outcome is reported.
									this.parent.MessageStack.Clear();
									db = PrepareTestDatabase(forCatalogEnumeration);
									success = db.Connect();
								}
							}
						}

						if (!success)
							return null;
					}
					catch (Exception x)
					{
						this.parent.MessageStack.Add(x);
						return null;
					}
				}
				return db;
			}
			finally
			{
				// Runs on every exit. A database that was meant to connect but is not connected is
				// disposed; a connected one, or one created without connecting, belongs to the
				// caller.
				if (db != null)
					if (connect && !db.IsConnected)
						db.Dispose();
			}
		}

		/// <summary>
		/// Returns true only when the stored fingerprint was changed, which tells the caller that a
		/// retry makes sense. An empty server fingerprint, or one equal to the stored value, gives
		/// false. A stored value that is null or equals the literal "#CONTENT_SETUP_FINGERPRINT" is
		/// replaced without asking.
		/// </summary>
		private bool CheckFingerprint(string fingerprint)
		{
			if (!string.IsNullOrEmpty(fingerprint))
			{
				var settings = this.GetSettings();
				if ((settings.CertificateFingerprint == null) || (settings.CertificateFingerprint.CompareTo("#CONTENT_SETUP_FINGERPRINT") == 0))
				{
					settings.CertificateFingerprint = fingerprint;
					RefreshConnectionString();
					return true;
				}
				else if (string.Compare(fingerprint, settings.CertificateFingerprint) != 0)
				{
					bool canOverwrite = false;

					// ask
					if (this.FingerPrintChanged != null)
					{
						// Cancel starts as true. Without a FingerPrintChanged handler, or if the
						// handler leaves Cancel set, the new fingerprint is refused.
						var args = new CancelEventArgs(true);

						this.FingerPrintChanged(this, args);
						canOverwrite = !args.Cancel;
					}
					
					if (canOverwrite)
					{
						settings.CertificateFingerprint = fingerprint;
						// Dropping the cache makes the next build carry the new
						// CertificateFingerprint attribute.
						RefreshConnectionString();
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Rebuilds when nothing is cached, when a masked string is requested, when the settings or
		/// the current user settings are dirty, or when the cached InitialCatalog presence differs
		/// from the request. For example, a string cached with "Sales" as catalog is rebuilt for a
		/// request with includeInitialCatalog false. A masked result is handed out and the cache is
		/// cleared, so later plain requests never get the masked text.
		/// </summary>
		private ConnectionString GetConnectionString(Boolean includeInitialCatalog, Boolean secure)
		{
			if ((this.connectionString == null) ||
				secure ||
				GetSettings().IsDirty ||
				GetCurrentUserSettings().IsDirty ||
				((String.IsNullOrEmpty(this.connectionString.InitialCatalog) && includeInitialCatalog) ||
				 (!String.IsNullOrEmpty(this.connectionString.InitialCatalog) && (!includeInitialCatalog))))
			{
				// Build connection string
				BuildConnectionString(includeInitialCatalog, secure);
			}

			if (secure)
			{
				ConnectionString cs = this.connectionString;
				this.connectionString = null;
				return cs;
			}

			return this.connectionString;
		}

		/// <summary>
		/// Composes an OLE DB style "key=value;" string. The steps run in a fixed order: provider,
		/// data source and catalog, then credentials, timeouts, type-specific options and custom
		/// properties. After that it sets the structured properties on the ConnectionString object.
		/// With no current user setting it reports an error and leaves the cache null.
		/// </summary>
		private void BuildConnectionString(Boolean includeInitialCatalog, Boolean secure)
		{
			// A Relational alias named exactly "_COSData" reuses the repository's own database
			// connection instead of its own settings.
			if( (this.Type == DatabaseAliasType.Relational) && (this.UniqueName == "_COSData") )
			{
				BuildCOSConnectionString( secure );
				return;
			}

			DatabaseAliasSettings dbsettings = GetSettings();
			DatabaseAliasUserSettings usersetting = GetCurrentUserSettings();

			if (usersetting == null)
			{
				this.parent.MessageStack.Add(MessageLevel.Error, Strings.Error_AliasLogin_MissingUserSetting,
					(this.alias != null ? UniqueName : String.Empty));

				this.connectionString = null;
				return;
			}

			// CustomConnectionString should override everything else. 
			// Recent change in Decision Studio brakes connection input if newer DStudio
			// is using with old database
			// REMARK: For testing purposes only. This block of code should be removed when official Odbc support for 
			// Relational datasrouces is included.
			if( this.Type == DatabaseAliasType.Relational && 
				dbsettings.Driver == ProviderDriver.ODBC )
			{
				// Relational with the ODBC driver: the custom connection string plus the user's
				// custom properties are used verbatim, or "***" when masked. No other attributes
				// are set and the dirty flags stay set, so every call rebuilds.
				connectionString = new ConnectionString(secure ? "***" : (dbsettings.CustomConnectionString + usersetting.CustomProperties));
				connectionString.ProviderType = ProviderType.Relational;
				return;
			}

			StringBuilder sb = new StringBuilder(1024);

			// Default key names. The type switch below may rename them, or blank keyDataSource so
			// that the server is left out entirely.
			String keyDataSource = "Data Source";
			String keyInitialCatalog = "Initial Catalog";

			String datasource = dbsettings.ServerName;

			// Determine the database provider name
			String providerName = DBProviderName;

			switch (this.Type)
			{
				case DatabaseAliasType.Alea:
					// An Alea alias with both a positive ServerCursor and a positive ClientHandle
					// attaches to an existing session: neither server nor catalog is written, and
					// Cursor and Client are added in the security step.
					if ((dbsettings.ServerCursor > 0) && (dbsettings.ClientHandle > 0))
					{
						includeInitialCatalog = false;
						keyDataSource = "";
					}

					if (dbsettings.Driver == ProviderDriver.Xmla)
					{
						// There are only non-secure connection for xmla connection string
						String hostName = null;

						// Just in case user has entered address and not the host (backward compartibility...)
						Uri u;
						if (Uri.TryCreate(datasource, UriKind.Absolute, out u))
						{
							datasource = u.Host;
							hostName = u.AbsolutePath;
						}

						// This is just a mock string... but it helps a fast creation of connection string and providing additional 
						// info for sorting...
						datasource = string.Format("{0}://{1}:{2}{3}",
							dbsettings.Secured ? "https" : "http", 
							datasource, 
							((IAleaSettings)dbsettings).Port, hostName);
					}
					break;

				// TM1 puts the server under "Location" and the database under "Data Source".
				case DatabaseAliasType.TM1:
					keyDataSource = "Location";
					keyInitialCatalog = "Data Source";
					break;

				case DatabaseAliasType.MPC:
					if (dbsettings.Driver == ProviderDriver.Kernel)
					{
						keyDataSource = "dwebserviceurl";
						keyInitialCatalog = "Datasource";
					}

					if (!datasource.StartsWith("http://", StringComparison.InvariantCultureIgnoreCase) &&
						!datasource.StartsWith("https://", StringComparison.InvariantCultureIgnoreCase))
					{
						if (dbsettings.Driver == ProviderDriver.Xmla)
						{
							datasource = string.Format("http://{0}/XmlaWebService/XmlaWebService.svc", datasource);
						}
						else
						{
							datasource = string.Format("http://{0}/comshareweb/services/dwebservice/dwebservice.asmx", datasource);
						}
					}
					break;
				
				case DatabaseAliasType.Relational:
					// ODBC DSN: no server key is written, and the database name is emitted as
					// "DSN=name".
					if (dbsettings.Driver == ProviderDriver.OdbcDsn)
					{
						keyDataSource = string.Empty;
						keyInitialCatalog = "DSN";
					}
					break;
			}

			// DBProviderName is empty for several types (DataLink, MPC, AS without the Kernel
			// driver, ODBC DSN), and then no Provider or Prompt prefix is written.
			if (!String.IsNullOrEmpty(providerName))
				sb.AppendFormat("Provider={0};Prompt=NoPrompt;", providerName);

			if (!String.IsNullOrEmpty(keyDataSource))
				sb.AppendFormat("{0}={1};", keyDataSource, datasource);

			// The catalog is written only when DatabaseName is non-empty and the caller asked for
			// it; the Alea session case above has already turned the request off.
			if (!String.IsNullOrEmpty(DatabaseName))
				if (includeInitialCatalog)
					sb.AppendFormat("{0}={1};", keyInitialCatalog, DatabaseName);

			// Security

			AuthenticationType authenticationType = usersetting.Authentication;
			// Local copies of the credentials, because the MPC ticket path below replaces them
			// with values from the ticket. These locals, not the user setting, fill the structured
			// properties at the end.
			String userName = usersetting.UserName;
			String password = usersetting.Password;
			String ssoTicket = null;
			// Session attach carries cursor and client handles in place of any credentials; with
			// secure set, both are masked.
			if( (Type == DatabaseAliasType.Alea) && 
				(dbsettings.ServerCursor > 0) && (dbsettings.ClientHandle > 0) )
			{
				sb.AppendFormat("Cursor={0};Client={1};",
					(secure ? "***" : dbsettings.ServerCursor.ToString()),
					(secure ? "***" : dbsettings.ClientHandle.ToString()));
			}
			else
			{
				switch (usersetting.Authentication)
				{
					case AuthenticationType.Basic:
					case AuthenticationType.Http:
						// MPC uses uname and pw keys; other types use quoted User ID and Password
						// values. With secure set, each value becomes "***".
						if ( Type == DatabaseAliasType.MPC )
						{
							sb.AppendFormat("uname={0};", (secure ? "***" : usersetting.UserName));
							sb.AppendFormat("pw={0};", (secure ? "***" : usersetting.Password));
						}
						else
						{
							sb.AppendFormat("User ID=\"{0}\";", (secure ? "***" : usersetting.UserName));
							sb.AppendFormat("Password=\"{0}\";", (secure ? "***" : usersetting.Password));
						}
						break;
						
					
					case AuthenticationType.Kerberos:
						sb.Append("SSPI=Kerberos;");
						break;

					// Starts from the session ticket. For MPC, only the SsoType.DorverenBpa case
					// works: the ticket is deserialized into a name and password, the mode
					// switches to Basic, and the pair is written like basic credentials. Any other
					// SSO type adds an error message and writes no credentials.
					case AuthenticationType.DecisionWare:
						ssoTicket = Root().Ticket;
						if (Type == DatabaseAliasType.MPC)
						{
							if (this.parent.Parent.Parent.Authentication.Type == SsoType.DorverenBpa)
							{
								AuthenticationTicket ticket = TicketFormatter.Deserialize(Root().Ticket);							
								authenticationType = AuthenticationType.Basic;
								userName = ticket.Name;
								password = ticket.Password;

								sb.AppendFormat("uname={0};", (secure ? "***" : userName));
								sb.AppendFormat("pw={0};", (secure ? "***" : password));
							}
							else
							{
								this.parent.MessageStack.Add(Strings.Error_AliasLogin_NoBPASSO);
							}
						}
						else if (Type == DatabaseAliasType.BIS)
						{
							// For BIS the ticket is replaced with a CAS proxy ticket for
							// "PMDataProvider". If DWCoreException is thrown, a message is added
							// and the session ticket from above is still written.
							try
							{
								// Obtain the BPASSO identity for this dorveren.Reporting installation
								// An identity is represented as an encrypted ticket string issued by BPASSO - PMDataProvider
								ssoTicket = Root().SsoManagement.CasProxyTicket("PMDataProvider");
							}
							catch (DWCoreException)
							{
								parent.MessageStack.Add(Strings.Error_AliasLogin_NoDorverenSSO);
							}
							sb.AppendFormat("Ticket={0};", (secure ? "***" : ssoTicket));
						}
						else
						{
							sb.AppendFormat("Ticket={0};", (secure ? "***" : ssoTicket));
						}
						break;
					
					// Windows authentication writes type-specific markers: dummy uname and pw for
					// MPC, Winauth for Alea, SSPI for Relational LinkTable. Other types add
					// nothing here; the AuthenticationMode set later still says Windows.
					case AuthenticationType.Windows:
						if (Type == DatabaseAliasType.MPC)
						{
							sb.Append("uname=unused;pw=unused;");
						}
						else if (Type == DatabaseAliasType.Alea)
						{
							sb.Append("Winauth=true;");
						}
						else if( Type == DatabaseAliasType.Relational && dbsettings.Driver == ProviderDriver.LinkTable )
						{
							sb.Append("Integrated Security=SSPI;");
						}
						break;
				}
			}

			// Zero or negative timeouts are left out, so the provider's own default applies.
			if( dbsettings.ConnectionTimeOut > 0 )
				sb.AppendFormat( "Connect Timeout={0};", dbsettings.ConnectionTimeOut );

			// A LanguageIdentifier below 1 means "not fixed": the language LCID of the Common
			// subsystem is used instead. A positive stored value is used as is.
			int nLCID = dbsettings.LanguageIdentifier < 1 ? ((ICommonSubSystem) parent.Parent.SubSystems[SubSystemType.Common]).Language.LCID : dbsettings.LanguageIdentifier;
			switch (Type)
			{
				case DatabaseAliasType.AS:
					sb.AppendFormat("Locale Identifier={0};", nLCID);

					// AS extras: the command timeout when positive, the numeric unique-name style
					// when not Default, Mdx Compatibility=2 when placeholder members are hidden or
					// the style is KeyPath, the execution location when not Default, and the
					// user's log file when set.
					if (dbsettings.CommandTimeOut > 0)
						sb.AppendFormat("Timeout={0};", dbsettings.CommandTimeOut);
					if (dbsettings.UniqueNameStyle != UniqueNameStyleType.Default)
						sb.AppendFormat("MDX Unique Name Style={0};", ((int) dbsettings.UniqueNameStyle).ToString());

					// #16418: We don't expose place holder members until Identity characteristic of place holder 
					// element is resolved with Microsoft. (Directly related to 16920)
					if (!dbsettings.ExposePlaceHolderMembers || dbsettings.UniqueNameStyle == UniqueNameStyleType.KeyPath)
						sb.AppendFormat("Mdx Compatibility={0};", 2);

					if (dbsettings.ExecutionLocation != ExecutionLocationType.Default)
						sb.AppendFormat("Execution Location={0};", ((int) dbsettings.ExecutionLocation).ToString());

					if (!String.IsNullOrEmpty(usersetting.LogFile))
						sb.AppendFormat("Log File={0};", usersetting.LogFile);
					break;

				case DatabaseAliasType.Sap:
					sb.AppendFormat("Locale Identifier={0};", nLCID);
					break;
					
				case DatabaseAliasType.MPC:
					sb.Append("localcsclient=false;");
					break;

				case DatabaseAliasType.TM1:
					break;

				case DatabaseAliasType.Relational:
					if (dbsettings.CommandTimeOut > 0)
						sb.AppendFormat("Timeout={0};", dbsettings.CommandTimeOut);
					break;

				case DatabaseAliasType.Alea:
					sb.AppendFormat("LocaleIdentifier={0};LCID={0};", nLCID);
					break;
			}

			// Custom properties are appended raw and last: first the server-level ones, then the
			// user-level ones, joined with no separator, so each part must end with its own ';'.
			String custprops = dbsettings.CustomProperties;
			if (!String.IsNullOrEmpty(usersetting.CustomProperties))
				custprops += usersetting.CustomProperties;

			sb.Append(custprops);	
			// Marking the settings to mark them as overriden for the next save.
			dbsettings.IsDirty = false;
			// Clearing both dirty flags lets GetConnectionString reuse this build until a setting
			// changes again. The field is safe to dereference here because usersetting was checked
			// above and the Get call cached it.
			currentUserSettings.IsDirty = false;
			// Besides the raw text, the structured properties carry the provider, data source,
			// catalog and custom properties. InitialCatalog is empty when the catalog was not
			// requested, which is what GetConnectionString checks.
			this.connectionString = new ConnectionString(sb.ToString());

			this.connectionString.AddAttribute(EltaNor.DatabaseInterfaces.ConnectionString.Attributes.CustomProperties, custprops);
			this.connectionString.ProviderType = ((DatabaseProviderEx) Provider).ProviderType;
			this.connectionString.Provider = providerName;
			this.connectionString.DataSource = datasource;
			this.connectionString.InitialCatalog = (includeInitialCatalog) ? DatabaseName : String.Empty;

			// Security
			if (authenticationType == AuthenticationType.DecisionWare)
			{
				// Mapping: DecisionWare and Dorveren carry the ticket; Windows and Kerberos become
				// Windows; everything else, including Http and the MPC ticket converted to Basic,
				// becomes Basic with the local user name and password.
				this.connectionString.AuthenticationMode = EltaNor.DatabaseInterfaces.ConnectionString.Authentication.DecisionWare;
				this.connectionString.Ticket = ssoTicket;
			}
			else if (authenticationType == AuthenticationType.Dorveren)
			{
				this.connectionString.AuthenticationMode = EltaNor.DatabaseInterfaces.ConnectionString.Authentication.Dorveren;
				this.connectionString.Ticket = ssoTicket;
			}
			else if (authenticationType == AuthenticationType.Windows || authenticationType == AuthenticationType.Kerberos)
			{
				this.connectionString.AuthenticationMode = EltaNor.DatabaseInterfaces.ConnectionString.Authentication.Windows;
			}
			else
			{
				this.connectionString.AuthenticationMode = EltaNor.DatabaseInterfaces.ConnectionString.Authentication.Basic;
				this.connectionString.UserName = userName;
				this.connectionString.Password = password;
			}

			// Extensions
			switch (Type)
			{
				// Certificate options go to AS, Alea and MPC; BIS gets its version plus the
				// server, CAS and LDAP endpoints; MPC also gets the measure dimension.
				case DatabaseAliasType.AS:
				case DatabaseAliasType.Alea:
					this.connectionString.AddAttribute(EltaNor.DatabaseInterfaces.ConnectionString.Attributes.AcceptSelfCertificate, dbsettings.AcceptSelfSignedCertificate);
					this.connectionString.AddAttribute(EltaNor.DatabaseInterfaces.ConnectionString.Attributes.CertificateFingerprint, dbsettings.CertificateFingerprint);
					break;

				case DatabaseAliasType.BIS:
					this.connectionString.AddAttribute(EltaNor.DatabaseInterfaces.ConnectionString.Attributes.BISVersion, dbsettings.BISProviderVersion);
					this.connectionString.AddAttribute(EltaNor.DatabaseInterfaces.ConnectionString.Attributes.Port, ((IBISSettings)dbsettings).Port);
					this.connectionString.AddAttribute(EltaNor.DatabaseInterfaces.ConnectionString.Attributes.CASServer, dbsettings.CASServerName);
					this.connectionString.AddAttribute(EltaNor.DatabaseInterfaces.ConnectionString.Attributes.CASPort, dbsettings.CASServerPort);
					this.connectionString.AddAttribute(EltaNor.DatabaseInterfaces.ConnectionString.Attributes.LDAPServer, dbsettings.LDAPServerName);
					this.connectionString.AddAttribute(EltaNor.DatabaseInterfaces.ConnectionString.Attributes.LDAPPort, dbsettings.LDAPServerPort);
					break;

				case DatabaseAliasType.MPC:
					this.connectionString.AddAttribute(EltaNor.DatabaseInterfaces.ConnectionString.Attributes.MeasureDimension, dbsettings.MeasureDimension);
					this.connectionString.AddAttribute(EltaNor.DatabaseInterfaces.ConnectionString.Attributes.AcceptSelfCertificate, dbsettings.AcceptSelfSignedCertificate);
					this.connectionString.AddAttribute(EltaNor.DatabaseInterfaces.ConnectionString.Attributes.CertificateFingerprint, dbsettings.CertificateFingerprint);
					break;
			}
		}

		/// <summary>
		/// Takes the database registered for the repository and decrypts its stored connection
		/// string. For SQL Server it blanks IntegratedSecurity unless the value is already SSPI
		/// (case-insensitive), then prefixes an OLE DB provider for SQL Server or Oracle. ToString
		/// receives the negation of secure. With no registered database or another database type,
		/// the result is an empty connection string.
		/// </summary>
		private void BuildCOSConnectionString( Boolean secure )
		{
			IRepositoryDatabase database = this.parent.Parent.Parent.Parent.Service<IRepositoryRegistration>().Database;
			if( database != null )
			{
				String fullConnectionString = 
					DWCryptography.Decrypt(database.ConnectionString);
				AlnoLix.ServerAPI.DWCoreConnectionStringBuilderBase builder =
					DatabaseConnectionStringBuilder.GetDataBaseConnectionStringBuilder(
						fullConnectionString, database.Type);

				// If we are using Decision Ware's core, we send initial catalog, and if integrated security is sent
				// than we need to remove. If this is a case in strQuerySource, than we erase it from the connection 
				// string. If this is not a case, we sending the string as is.
				if (database.Type == AlnoLix.Tools.Configuration.DatabaseProviderType.SQLServer)
				{
					if (string.Compare(builder.IntegratedSecurity, "SSPI", true) != 0)
					{
						builder.IntegratedSecurity = "";
					}
				}

				fullConnectionString = builder.ToString( !secure );

				if (database.Type == AlnoLix.Tools.Configuration.DatabaseProviderType.SQLServer)
					this.connectionString = new ConnectionString( "Provider=SQLOLEDB;" + fullConnectionString );
				else if( database.Type == AlnoLix.Tools.Configuration.DatabaseProviderType.Oracle || database.Type == AlnoLix.Tools.Configuration.DatabaseProviderType.OracleODP )
					this.connectionString = new ConnectionString( "Provider=OraOLEDB.Oracle;" + fullConnectionString );
				else
					this.connectionString = new ConnectionString("");
			}
			else
			{
				this.connectionString = new ConnectionString("");
			}

		}

		/// <summary>
		/// Always drops the previous database first, so calling it while connected reconnects. Each
		/// failure path returns false, and most raise LoggedInFailed with a reason. The finally
		/// block disposes any database left unconnected, so a failure never leaves a half-open
		/// connection in the field. A successful login also subscribes to repository logout, may
		/// start keep-alive, and raises LoggedIn.
		/// </summary>
		private Boolean Connect()
		{
			using (parent.ApplicationLog.Time(TimeId.AliasLogin, "Connecting alias '{0}'", UniqueName))
			{

				try
				{
					if (this.database != null)
					{
						this.database.Dispose();
						this.database = null;
					}

					// Unknown type (no provider found) fails quietly, with no message and no
					// event.
					if (Type == DatabaseAliasType.Unknown)
						return false;

					this.database = CreateDatabase();
					if (this.database == null)
					{
						this.parent.MessageStack.Add(Strings.Error_AliasLogin_DBCreationFailed);
						if (this.LoggedInFailed != null)
							this.LoggedInFailed(this,
												new DatabaseAliasLoggedInFailedEventArgs(this,
													DatabaseAliasLoggedInFailedEventArgs.LogInErrorType.
														ProviderError, Strings.Error_AliasLogin_DBCreationFailed));

						return false;
					}

					// Sap, DataLink, Relational and BIS may connect without a database name; every
					// other type fails with EmptyDatabaseName.
					if (String.IsNullOrEmpty(DatabaseName))
					{
						if ((Type != DatabaseAliasType.Sap) && (Type != DatabaseAliasType.DataLink) &&
							(Type != DatabaseAliasType.Relational) &&
							(Type != DatabaseAliasType.BIS))
						{
							if (this.LoggedInFailed != null)
								this.LoggedInFailed(this,
													new DatabaseAliasLoggedInFailedEventArgs(this,
														DatabaseAliasLoggedInFailedEventArgs.LogInErrorType.
															EmptyDatabaseName));


							return false;
						}
					}

					// Cancel starts as NeedLoginInfo. A LoggingIn handler can supply credentials
					// and clear Cancel, or cancel a login that otherwise had enough information.
					DatabaseAliasLoggingInEventArgs args =
						new DatabaseAliasLoggingInEventArgs(this, !GetCurrentUserSettings().HasSufficientLoginInfo);
					args.Cancel = (args.NeedLoginInfo);

					if (LoggingIn != null)
						LoggingIn(this, args);

					if (args.Cancel)
					{
						// Login was cancelled
						if (this.LoggedInFailed != null)
							this.LoggedInFailed(this,
												new DatabaseAliasLoggedInFailedEventArgs(this,
													DatabaseAliasLoggedInFailedEventArgs.LogInErrorType.
														NotEnoughLoginInfo));

						return false;
					}

					// Assigned only after the LoggingIn handlers ran, so credentials they supplied
					// mark the settings dirty and go into this build.
					this.database.ConnectionString = GetConnectionString(true, false);

					try
					{
						using (parent.ApplicationLog.Time(TimeId.AliasLogin, "Connecting to alias database"))
						{
							if (!this.database.Connect())
							{
								if (this.LoggedInFailed != null)
								{
									String failedMessages = null;
									// The newest message on the stack serves as the failure text;
									// it is null when the stack is empty.
									if (this.parent.MessageStack.Count > 0)
										failedMessages = this.parent.MessageStack[this.parent.MessageStack.Count - 1].Text;
									this.LoggedInFailed(this,
														new DatabaseAliasLoggedInFailedEventArgs(this,
															DatabaseAliasLoggedInFailedEventArgs.LogInErrorType.
																ProviderError, failedMessages));
								}
								return false;
							}
						}
					}
					catch (Exception x)
					{
						this.parent.MessageStack.Add(x);

						if (this.LoggedInFailed != null)
							this.LoggedInFailed(this,
												new DatabaseAliasLoggedInFailedEventArgs(this,
													DatabaseAliasLoggedInFailedEventArgs.LogInErrorType.Exception));


						return false;
					}

					// Only Alea checks event agent state. A required state of Any or Error skips
					// the check. Only the Native driver can report a real state; other drivers
					// count as Error. Login fails when the current state is below the required one
					// in the enum's integer order (and not below -1), or when Running is required
					// and the state is anything other than Running.
					if (Type == DatabaseAliasType.Alea)
					{
						EventAgentState requiredState = GetCurrentUserSettings().EVARequiredState;
						if (requiredState != EventAgentState.Any && requiredState != EventAgentState.Error)
						{
							EventAgentState currentEvaState;

							if (this.GetSettings().Driver == ProviderDriver.Native)
								currentEvaState = (EventAgentState)((EltaNor.DatabaseObjectModel.AleaNative.IAleaNativeDatabase)this.database).EventAgentState;
                            else
							    currentEvaState = EventAgentState.Error;

							
							if ((((int) currentEvaState) < ((int) requiredState) && ((int) currentEvaState) >= -1) ||
							    ((requiredState == EventAgentState.Running) &&
							     ((((int) currentEvaState) < ((int) EventAgentState.Running)) ||
							      (((int) currentEvaState) > ((int) EventAgentState.Running)))))
							{
								// After the disconnect, the database is no longer connected, so
								// the finally block disposes it and clears the field.
								this.database.Disconnect();

								if (this.LoggedInFailed != null)
									this.LoggedInFailed(this,
														new DatabaseAliasLoggedInFailedEventArgs(this,
															DatabaseAliasLoggedInFailedEventArgs.LogInErrorType.
																ProviderError, Strings.Error_AliasLogin_EVAState));

								return false;
							}
						}
					}

					// Ties this alias to its repository connection, so that logging out of that
					// connection also logs out this alias. COS_LoggingOut and Logout remove the
					// handler again.
					Parent.Parent.Parent.Parent.LoggingOut +=
						new EventHandler<COSConnectionEventArgs>(COS_LoggingOut);

					// Entries have the form "Name (ParentPath)". Failed calculations are reported
					// in LoggedIn but do not fail the login.
					List<String> proerroredObj = new List<String>();

					bool calcErrored = false;

					// Calculations are created in their recorded creation order, which lets later
					// ones build on earlier ones.
					if (Capabilities.HasCalculations)
					{
						using (parent.ApplicationLog.Time(TimeId.AliasLogin, "Creating calculations"))
						{
							// Create all calculations
							foreach (ProjectCalculationEx projcalc in ((ProjectCalculationsEx) Calculations).SortedByCreationOrder)
							{
								if (!projcalc.Create())
								{
									calcErrored = true;
									proerroredObj.Add(String.Format("{0} ({1})", projcalc.Name, projcalc.ParentPath));
								}
							}
						}
					}

					bool certificateChanged = false;

					// Check SAP variables (#13316)
					if (this.Type == DatabaseAliasType.Sap)
					{
						// Every invalid SAP variable adds a warning naming the variable, cube and
						// alias. It also sets the flag passed to LoggedIn as certificateChanged,
						// which is the only thing that sets it here.
						foreach (Cube cube in this.Cubes)
						{
							foreach (SapVariableEx sapVar in cube.SapVariables)
							{
								if(!sapVar.IsValid)
								{
									this.parent.MessageStack.Add(
										MessageLevel.Warning, Strings.SAPSetVariablesError, sapVar.Caption, 
										cube.DisplayName, this.UniqueName);
									certificateChanged = true;
								}
							}
						}
					}

                    // Only OLAP types with KeepConnectionAlive get a timer; it fires every 300000
                    // ms, which is five minutes, on a thread-pool thread.
                    if (this.IsOlap && this.GetSettings().KeepConnectionAlive)
					{
						this.aliveKeeper = new System.Timers.Timer();
						this.aliveKeeper.Interval = 300000.0;
						this.aliveKeeper.Elapsed += new System.Timers.ElapsedEventHandler(this.aliveKeeper_Elapsed);
						this.aliveKeeper.Start();
					}

					if (LoggedIn != null)
						LoggedIn(this, 
							 new DatabaseAliasLoggedInEventArgs(this, calcErrored, proerroredObj, certificateChanged));

					// The database is connected at this point, so the finally block keeps it.
					return true;
				}
				finally
				{
					// #11191: Connection leak
					if ((this.database != null) && !this.database.IsConnected)
					{
						this.database.Dispose();
						this.database = null;
					}
				}
			}
		}

		private void COS_LoggingOut(object sender, COSConnectionEventArgs e)
		{
			// Reacts only when the connection being closed is this alias's own repository
			// connection, compared by reference. The handler unsubscribes before calling Logout.
			if (object.ReferenceEquals(e.Connection, this.Parent.Parent.Parent))
			{
                this.Parent.Parent.Parent.Parent.LoggingOut -= new EventHandler<COSConnectionEventArgs>(this.COS_LoggingOut);
                Logout();
			}
		}

		/// <summary>
		/// Pings the live OLAP database. Any exception is logged at debug level and swallowed, so a
		/// failed ping never escapes the timer callback and the timer keeps running.
		/// </summary>
		private void aliveKeeper_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			try
			{
				if (this.database != null && this.database.IsConnected)
				{
					this.parent.ApplicationLog.Debug(LogId.OlapModel, "KeepAlive executed for alias '{0}'", this.UniqueName);
					((IOlapDatabase)this.database).KeepAlive();
				}
			}
			catch (Exception x)
			{
				this.parent.ApplicationLog.Debug(LogId.OlapModel, "KeepAlive failed for alias '{0}' because: {1}", this.UniqueName, x.Message);
			}
		}


		#endregion

	    #endregion //DatabaseAlias-specific members

		#region IDatabaseAlias Members

		#region Properties

		/// <summary>
		/// AS, Sap, TM1 and MPC are always OLAP. Alea counts only with the Kernel or Xmla driver,
		/// so native Alea is not OLAP. Relational, DataLink, BIS and Unknown are never OLAP.
		/// </summary>
		public bool IsOlap
		{
			get
			{
				switch (this.Type)
				{
					case DatabaseAliasType.Alea:
						switch (this.GetSettings().Driver)
						{
							case ProviderDriver.Kernel:
							case ProviderDriver.Xmla:
								return true;
						}
						break;
					case DatabaseAliasType.AS:
					case DatabaseAliasType.Sap:
					case DatabaseAliasType.TM1:
					case DatabaseAliasType.MPC:
						return true;
				}
				return false;
			}
		}

	    internal bool IsXmla {get { return GetSettings().Driver == ProviderDriver.Xmla; }}

		/// <summary>
		/// True when the language is not fixed (LanguageIdentifier below 1) for AS, Sap or
		/// non-native Alea; these then take the UI language when the connection string is built.
		/// </summary>
		public bool ReportLanguageDependant
		{
			get
			{
				switch (Type)
				{
					case DatabaseAliasType.AS:
					case DatabaseAliasType.Sap:
						return GetSettings().LanguageIdentifier < 1;

					case DatabaseAliasType.Alea:
						if (GetSettings().Driver != ProviderDriver.Native)
							return GetSettings().LanguageIdentifier < 1;
						break;
				}
				return false;
			}
		}

		public bool Connected
		{
			get { return (this.database != null) && this.database.IsConnected; }
		}

		/// <summary>
		/// Both read and write go straight to the live database; without one, the getter gives
		/// false and the setter does nothing.
		/// </summary>
		public bool Reconnecting
		{
			get { return (this.database != null) && this.database.Reconnecting; }
			set
			{
				if (this.database != null)
					this.database.Reconnecting = value;
			}
		}

		/// <summary>
		/// For AS with the Kernel driver, the provider name depends on ASVersion, and unlisted
		/// versions keep the generic "MSOLAP". AS with other drivers yields "". Relational uses the
		/// configured provider except with ODBC DSN. DataLink, MPC and Unknown yield "".
		/// </summary>
		public String DBProviderName
		{
			get
			{
				DatabaseAliasSettings dbsettings = GetSettings();
				String providerName = "";

				switch (Type)
				{
					case DatabaseAliasType.AS:
						if (dbsettings.Driver == ProviderDriver.Kernel)
						{
							providerName = "MSOLAP";
							switch (dbsettings.ASVersion)
							{
								case ASVersion.V2000:
									providerName = "MSOLAP.2";
									break;
								case ASVersion.V2005:
									providerName = "MSOLAP.3";
									break;
								case ASVersion.V2008:
									providerName = "MSOLAP.4";
									break;
							}
						}
						break;

					case DatabaseAliasType.Alea:
						providerName = "TORVODEXAlea";
						break;

					case DatabaseAliasType.Sap:
						providerName = "MDrmSap.2";
						break;

					case DatabaseAliasType.TM1:
						providerName = "TM1OLAP.1";
						break;

					case DatabaseAliasType.Relational:
						if (dbsettings.Driver != ProviderDriver.OdbcDsn)
							providerName = dbsettings.Provider;
						break;

					case DatabaseAliasType.BIS:
						providerName = "PMData";
						break;
				}

				return providerName;
			}
		}

		/// <summary>
		/// Hides the base member and builds, with the catalog and unmasked; RawConnectionString
		/// reaches the stored base value.
		/// </summary>
		public String ConnectionString
		{
			get { return GetConnectionString(true, false).FullString; }
		}

		/// <summary>
		/// Masked form for display; it is never cached.
		/// </summary>
		public String SecureConnectionString
		{
			get { return GetConnectionString(true, true).FullString; }
		}

		public String ServerName
		{
			get { return GetSettings().ServerName; }
			set { GetSettings().ServerName = value; }
		}

		/// <summary>
		/// Setting the same value does nothing. A real change checks out both records and drops the
		/// cached connection string, so the next build uses the new catalog.
		/// </summary>
		public String DatabaseName
		{
			get { return TheOnlyAlias.DatabaseName; }
			set
			{
				if (TheOnlyAlias.DatabaseName != value)
				{
					CheckOut();
					TheOnlyAlias.DatabaseName = value;
					this.connectionString = null;
				}
			}
		}

		public List<String> Servers
		{
			get { return this.parent.DatabaseFactory.GetServers(((DatabaseProviderEx)Provider).ProviderType); }
		}

		/// <summary>
		/// Xmla, MPC with the Kernel driver and native Alea enumerate catalogs from an unconnected
		/// test database; the others connect first. When no test database can be made, the result
		/// is an empty list. Catalogs are copied out before the database is disconnected and
		/// disposed.
		/// </summary>
		public List<CatalogDescriptor> CatalogNames
		{
			get
			{
				bool connect = true;
				if (Driver == ProviderDriver.Xmla)
					connect = false;
				else if (Type == DatabaseAliasType.MPC && Driver == ProviderDriver.Kernel)
					connect = false;
				else if (Type == DatabaseAliasType.Alea && Driver == ProviderDriver.Native)
					connect = false;

				IDatabase db = CreateTestDatabase(connect, true);
				if (db == null)
					return new List<CatalogDescriptor>(0);

				List<CatalogDescriptor> catalogs = new List<CatalogDescriptor>();
				using (db)
				{
					foreach (CatalogDescriptor catalog in db.CatalogNames)
						catalogs.Add(catalog);

					if (connect)
						db.Disconnect();
				}

				return catalogs;
			}
		}

		public IOlapSubSystem Parent
		{
			get { return this.parent; }
		}

		/// <summary>
		/// Built once and kept until RefreshInternal clears it.
		/// </summary>
		public IDatabaseAliasCapabilities Capabilities
		{
			get
			{
				if (this.capabilities == null)
					this.capabilities = new DatabaseAliasCapabilities(this);
				return this.capabilities;
			}
		}

		public IDatabaseAliasSettings Settings
		{
			get { return GetSettings(); }
		}

		public IDatabaseAliasUserSettings DefaultUserSettings
		{
			get { return GetDefaultUserSettings(); }
		}

		public IDatabaseAliasUserSettings CurrentUserSettings
		{
			get { return GetCurrentUserSettings(); }
		}

		#endregion

		#region UniqueName

		public String DisplayName
		{
			get { return UniqueName; }
		}

		// The unique name of one and only alias.
		public String UniqueName
		{
			get { return TheOnlyAlias.Name; }

			// A change is passed through MaxValues.EnsureStringMaxLength with a limit of 50, then
			// checked out. For objects that are not new, the old name is recorded for
			// UpdateInternal's owner rewrite. Cached lists are dropped and the sub-collections of
			// loaded cubes are invalidated, since both depend on the alias name.
			set
			{
				if (String.Compare(TheOnlyAlias.Name, value) != 0)
				{
					MaxValues.EnsureStringMaxLength(ref value, 50, null);
					CheckOut();
					if( !IsNew )	// When the datasource is created already the oldName and nameChanged will be
									// setted corectly. Also if the value of both is setted here a new connection
									// will be created becaues the nameChanged will be true.
					{
						this.oldName = TheOnlyAlias.Name;
						this.nameChanged = true;
					}
					TheOnlyAlias.Name = value;
					// The data source record's own Name is the ID text; the user-facing name lives
					// only on the alias.
					Name = ID.ToString();

					this.lists = null;

					if(this.cubes != null)
						foreach (Cube cube in this.cubes)
							cube.InvalidateSubCollections();
				}
			}
		}

		public static String UnassignedDimensionsCubeUName
		{
			get { return String.Empty; }
		}
		#endregion

		#region ID
		public Guid ID
		{
			get { return TheOnlyAlias.ID; }
		}
		#endregion

		#region Database type

		/// <summary>
		/// Yields Unknown when no provider matches DatabaseProviderID; Connect refuses that case.
		/// </summary>
		public DatabaseAliasType Type
		{
			get {
                IDatabaseProvider p = Provider;
                if (p != null)
                    return p.Type;
                return DatabaseAliasType.Unknown;
            }
		}

		/// <summary>
		/// Looked up once by DatabaseProviderID in the subsystem's provider collection;
		/// RefreshInternal clears it.
		/// </summary>
		public IDatabaseProvider Provider
		{
			get
			{
				if( this.databaseProvider == null )
					this.databaseProvider = parent.Providers[ this.DatabaseProviderID ];

				return this.databaseProvider;
			}
		}

		public ProviderDriver Driver
		{
			get { return GetSettings().Driver; }

			set
			{
				// A driver the provider type does not support is ignored without any error.
				if (ProviderEnums.IsCompatible(((DatabaseProviderEx)(this.Provider)).ProviderType, value))
					GetSettings().Driver = value;
			}
		}

		public DatabaseDescriptor Descriptor
		{
			get
			{
				// When not connected, it returns a descriptor built from -1 for both provider type
				// and server version, not null.
				if (!Connected)
					return new DatabaseDescriptor((ProviderType) (-1), (ServerVersion) (-1));

				return database.Descriptor;
			}
		}

		#endregion

		#region Description

		public String Description
		{
			get { return TheOnlyAlias.Description; }
			set
			{
				// Limited to 200 characters by MaxValues. Every set checks out the records, even
				// when the value does not change.
				MaxValues.EnsureStringMaxLength(ref value, 200, null);
				CheckOut();
				TheOnlyAlias.Description = value;
			}
		}
		#endregion

		/// <summary>
		/// Refreshed is raised after the internal refresh regardless of its result.
		/// </summary>
		public bool Refresh()
		{
			bool result = RefreshInternal();
			if (Refreshed != null)
				Refreshed(this, EventArgs.Empty);

			return result;
		}

        /// <summary>
        /// Updated is raised even when the transaction rolled back; check the returned value.
        /// </summary>
        public bool Update()
		{
			bool result = UpdateInternal();
			if (Updated != null)
				Updated(this, EventArgs.Empty);

			return result;
		}

		public bool Delete()
		{
			// The alias record is deleted first, then the data source with its setting records.
			// The method always reports success and raises Deleted.
			DWCoreObjectUpdater.Delete(TheOnlyAlias, ProjectAlias.ObjectName());

			DWCoreObjectUpdater.Delete(this, ProjectDataSource.ObjectName(),
					ProjectDataSourceSetting.ObjectName());

			if (Deleted != null)
				Deleted( this, EventArgs.Empty );

			return true;
		}

        public ObjectPermissionAccess Permission
        {
            get
            {
                // Permission is derived from the owning project's child permissions, not from this
                // record.
                return DWCoreObjectUpdater.GetChildPermissions(Project);
            }
        }

		#region ObjectStatus

		#region CheckStatus


		public CheckStatus CheckStatus
		{
			get { return DWCoreObjectUpdater.GetCheckStatus(this); }
		}

		public String CheckedOutBy
		{
			get { return DWCoreObjectUpdater.GetCheckOutBy(this); }
		}

		public bool HasNewParent
		{
			get { return false; }
		}

		public bool IsDeleted
		{
			get { return DWCoreObjectUpdater.IsDeleted(this); }
		}

		public bool IsNew
		{
			get { return DWCoreObjectUpdater.IsNew(this, false); }
		}

		/// <summary>
		/// Determines whether this instance can be checkedout by the specified checkout flag.
		/// </summary>
		/// <param name="flag">The flag.</param>
		/// <returns>
		/// 	<c>true</c> if this instance can be checkedout by the specified flag; otherwise, <c>false</c>.
		/// </returns>
		public bool CanCheckOut(CheckOutFlag flag)
		{
			// This is special case, these two objects can be checked-out ONLY by the mass checkin wizard and newly created objects
			// must not be checked-out.
			if (flag == CheckOutFlag.MassCheckIn || flag == CheckOutFlag.New)
				return false;
			// Mass check-in and new-object flags always refuse; otherwise check-out is allowed
			// unless another person holds it.
			return !this.IsCheckedOutByOtherPerson;
		}

		/// <summary>
		/// Both records are checked out together because edits touch either of them: the name and
		/// description go to the alias, the settings to the data source.
		/// </summary>
		public bool CheckOut()
		{
			DWCoreObjectUpdater.CheckOut(this);

			// In case this database alias has not already been checked out
			DWCoreObjectUpdater.CheckOut(TheOnlyAlias);

			return true;
		}

		public bool CheckIn()
		{
			return CheckIn(null);
		}

		/// <summary>
		/// The comment argument is not used.
		/// </summary>
		public bool CheckIn(String comment)
		{
			DWCoreObjectUpdater.CheckIn(this);

			// In case this database alias has not already been checked out
			DWCoreObjectUpdater.CheckIn(TheOnlyAlias);

			return true;
		}


		public bool UndoCheckOut()
		{
			DWCoreObjectUpdater.UndoCheckOut(this);

			// In case this database alias has not already been checked out
			DWCoreObjectUpdater.UndoCheckOut(TheOnlyAlias);

			return true;
		}


		#endregion

		#endregion

		#region IDatabase Status Members

		[SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "EltaNor.DatabaseObjectModel.DatabaseAliasLoggingInEventArgs")]
		[SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "EltaNor.DatabaseObjectModel.DatabaseAliasLoggedInEventArgs")]
		public bool Login()
		{
			// An existing connection is reused without raising any login event.
			if ((this.database != null) && (this.database.IsConnected))
				return true;

			return Connect();
		}

		/// <summary>
		/// Ensures a current setting: if none is cached, it makes an inherited copy of the defaults
		/// without consulting the repository. Null or empty login or password values keep the
		/// stored ones. A password equal to the fixed marker string is stored as null.
		/// </summary>
		public bool Login(Int32 iAuthentication, String sLogin, bool bSaveLogin, String sPassword, bool bSavePassword)
		{
			if (this.currentUserSettings == null)
				this.currentUserSettings =
					new DatabaseAliasUserSettings(this, GetDefaultUserSettings().DWSettings,
						DatabaseAliasUserSettings.SettingsMode.Inheritted);
			currentUserSettings.Authentication = (AuthenticationType) iAuthentication;
			if (!String.IsNullOrEmpty(sLogin))
				currentUserSettings.UserName = sLogin;

			currentUserSettings.RememberUserName = bSaveLogin;

			if (!String.IsNullOrEmpty(sPassword))
				currentUserSettings.Password = sPassword != "{D7B6E6E6-B575-406a-ADEB-9CC6AAD638CD}" ? sPassword : null;

			currentUserSettings.RememberPassword = bSavePassword;

			return Login();
		}

		/// <summary>
		/// Returns true when already disconnected. A LoggingOut handler can cancel it, and a failed
		/// Disconnect returns false with all state kept. Otherwise it stops the timer, clears
		/// settings state through OnLogout, disposes the database, drops the objects built on the
		/// connection and unsubscribes. Last it raises LoggedOut.
		/// </summary>
		public bool Logout()
		{
			if (!Connected)
				return true;

			DatabaseAliasLoggingOutEventArgs args = new DatabaseAliasLoggingOutEventArgs(this);
			if (LoggingOut != null)
				LoggingOut(this, args);

			if (args.Cancel)
				return false;

			parent.ApplicationLog.Info(LogId.OlapModel, 
				"Alias '{0}' is disconnecting.", UniqueName);

			if (!database.Disconnect())
				return false;

			if (this.aliveKeeper != null)
			{
				this.aliveKeeper.Elapsed -= new System.Timers.ElapsedEventHandler(this.aliveKeeper_Elapsed);
				this.aliveKeeper.Stop();
				this.aliveKeeper.Dispose();
				this.aliveKeeper = null;
			}

			// Clear NPS info
			GetSettings().OnLogout();

			// Release database
			this.database.Dispose();
			this.database = null;
			this.cubes = null;
			this.unassignedDimensionsCube = null;
			this.rootESGroup = null;
			this.olapMetaDataMember = null;

			Parent.Parent.Parent.Parent.LoggingOut -=
				new EventHandler<COSConnectionEventArgs>(this.COS_LoggingOut);

			// Notify consumers
			if (LoggedOut != null)
				LoggedOut(this, EventArgs.Empty);

			// Credentials are forgotten only after LoggedOut, so handlers still see them; the
			// remember flags decide what stays.
			if (currentUserSettings != null)
			{
				if (!this.currentUserSettings.RememberPassword)
				{
					this.currentUserSettings.Password = null;
				}

				if (!this.currentUserSettings.RememberUserName)
				{
					this.currentUserSettings.UserName = null;
				}
			}


			return true;
		}


		/// <summary>
		/// Connects a test database with the catalog. Types other than TM1, Relational, DataLink
		/// and BIS also need at least one catalog; all of these except Sap need DatabaseName among
		/// the catalogs, compared case-insensitively. The test database is always disconnected and
		/// disposed.
		/// </summary>
		public bool TestConnection()
		{
			IDatabase db = CreateTestDatabase(true, false);
			if (db == null)
				return false;

			try
			{
				if (Type != DatabaseAliasType.TM1 && Type != DatabaseAliasType.Relational && Type != DatabaseAliasType.DataLink && Type != DatabaseAliasType.BIS)
				{
					List<CatalogDescriptor> catalogs = db.CatalogNames;
					if (catalogs.Count == 0)
						return false;

					if (Type != DatabaseAliasType.Sap)
					{
						bool found = false;
						foreach (CatalogDescriptor cat in catalogs)
							if (String.Compare(cat.UniqueName, DatabaseName, true) == 0)
								found = true;

						if (!found)
							return false;
					}
				}

				return true;
			}
			finally
			{
				db.Disconnect();
				db.Dispose();
			}
		}
		#endregion

		#region Connection Property Events
		#region Refreshed
		public event EventHandler<EventArgs> Refreshed;
		#endregion

		#region Updated
		public event EventHandler<EventArgs> Updated;
		#endregion

		#region Deleted
		public event EventHandler<EventArgs> Deleted;
		#endregion

		#region LoggingIn
		public event EventHandler<DatabaseAliasLoggingInEventArgs> LoggingIn;
		#endregion

		#region LoggedIn
		public event EventHandler<DatabaseAliasLoggedInEventArgs> LoggedIn;
		#endregion

		#region LoggedInFailed
		public event EventHandler<DatabaseAliasLoggedInFailedEventArgs> LoggedInFailed;
		#endregion

		#region LoggingOut
		public event EventHandler<DatabaseAliasLoggingOutEventArgs> LoggingOut;
		#endregion

		#region LoggedOut
		public event EventHandler<EventArgs> LoggedOut;
		#endregion

		#region FingerPrintChanged
		/// <summary>
		/// Raised by CheckFingerprint when the server presents a fingerprint that differs from the
		/// stored one; setting Cancel to false accepts it.
		/// </summary>
		public event EventHandler<CancelEventArgs> FingerPrintChanged;
		#endregion

		#endregion
		#endregion

		#region ModifyCurrentUserSettings



		/// <summary>
		/// Takes exactly 15 values in and writes 15 back. Sentinels leave fields unchanged: null
		/// strings, authentication 0, style or execution location 255, and values below 0 for LCID
		/// and timeouts. The write-back order differs from the input at positions 6 to 11; for
		/// example, the connection timeout is read from 6 but returned at 10. Changes stay in
		/// memory until Update.
		/// </summary>
		public bool ModifyCurrentUserSettings(ref Object[] arguments, Boolean bEditing, int displayPH)
		{
			#region Contract
			if (arguments.Length != 15)
				return false;
			#endregion //Contract

			// Get the properties from array
			String description = arguments[0] as String;
			String user = arguments[1] as String;
			var savelogin = Convert.ToBoolean(arguments[2]);
			String password = arguments[3] as String;
			var savepassword = Convert.ToBoolean(arguments[4]);
			var auth = Convert.ToInt32(arguments[5]);
			var connectiontimeout = Convert.ToInt32(arguments[6]);
			var uniquenamestyle = Convert.ToInt32(arguments[7]);
			var exposephmembers = Convert.ToBoolean(arguments[8]);
			var exectionloc = Convert.ToInt32(arguments[9]);
			var lcid = Convert.ToInt32(arguments[10]);
			var commandtimeout = Convert.ToInt32(arguments[11]);
			String measureDim = arguments[12] as String;
			var asVersion = Convert.ToInt32(arguments[13]);
			var keepAliveAlive = Convert.ToBoolean(arguments[14]);

			// When the repository has no setting, an inherited copy of the defaults is used, so
			// the edits below always have a target.
			if (this.currentUserSettings == null)
				currentUserSettings = GetCurrentUserSettings() ?? new DatabaseAliasUserSettings(this,
					GetDefaultUserSettings().DWSettings, DatabaseAliasUserSettings.SettingsMode.Inheritted);

			// Change the properties
			if (description != null)
				Description = description;

			if (user != null)
				currentUserSettings.UserName = user;

			currentUserSettings.RememberUserName = savelogin;

			// Any other value, null included, replaces the password. The marker string keeps the
			// current password while editing and clears it otherwise.
			if (password != "{D7B6E6E6-B575-406a-ADEB-9CC6AAD638CD}")
				currentUserSettings.Password = password;
			// So that the password being edited can be viewed by the user (#8772)
			else if (!bEditing)
				currentUserSettings.Password = null;

			currentUserSettings.RememberPassword = savepassword;

			if (auth != 0) currentUserSettings.Authentication = (AuthenticationType) auth;

			DatabaseAliasSettings settings = GetSettings();
            
			if (uniquenamestyle != 255)
				settings.UniqueNameStyle = (UniqueNameStyleType) uniquenamestyle;


			// When editing, displayPH selects the placeholder mode: 0 hides placeholders, -2 takes
			// the argument, any other value shows them. Entry 14 is then read as an integer: -2
			// keeps the current keep-alive, nonzero (a boolean true converts to 1) enables it, and
			// 0 disables it.
			if (bEditing)
			{
				if (displayPH == 0)
				{
					settings.ExposePlaceHolderMembers = false;
				}
				else
				{
					if (displayPH == -2)
					{
						settings.ExposePlaceHolderMembers = exposephmembers;
					}
					else
					{
						settings.ExposePlaceHolderMembers = true;
					}
				}

				Int32 nPHMode = Convert.ToInt32(arguments[14]);
				if (nPHMode == -2)
					keepAliveAlive = settings.KeepConnectionAlive;
				else if (nPHMode != 0)
					keepAliveAlive = true;
				else
					keepAliveAlive = false;
			}
			else
				settings.ExposePlaceHolderMembers = exposephmembers;

			if (exectionloc != 255)
				settings.ExecutionLocation = (ExecutionLocationType) exectionloc;
			if (lcid > -1)
				settings.LanguageIdentifier = lcid;
			if (connectiontimeout > -1)
				settings.ConnectionTimeOut = connectiontimeout;
			if (commandtimeout > -1)
				settings.CommandTimeOut = commandtimeout;
			if (measureDim != null)
				settings.MeasureDimension = measureDim;
			// If the AS version is not given, take it from the connected server
			if (Type == DatabaseAliasType.AS)
			{
				// An AS version of -1 is replaced by the version the connected server reports;
				// when not connected it stays -1.
				if (asVersion == -1)
				{
					if (database != null)
						if (database.Descriptor.IsAS2000)
							asVersion = (int)ASVersion.V2000;
						else if (database.Descriptor.IsAS2005)
							asVersion = (int)ASVersion.V2005;
						else if (database.Descriptor.IsAS2008)
							asVersion = (int)ASVersion.V2008;
				}
			}

			// Any value other than ASVersion.Unknown is stored, including the -1 left over when no
			// server could be asked.
			if (asVersion != (int)ASVersion.Unknown)
				settings.ASVersion = (ASVersion)asVersion;

			// Keep live attribute for Eureka Aliases
			settings.KeepConnectionAlive = keepAliveAlive;

			// Returns the effective values, so the caller sees values it left unchanged and any
			// derived AS version.
			arguments[0] = Description;
			arguments[1] = currentUserSettings.UserName;
			arguments[2] = currentUserSettings.RememberUserName;
			arguments[3] = currentUserSettings.Password;
			arguments[4] = currentUserSettings.RememberPassword;
			arguments[5] = (Int32) currentUserSettings.Authentication;
			arguments[6] = (Int32) settings.UniqueNameStyle;
			arguments[7] = settings.ExposePlaceHolderMembers;
			arguments[8] = (Int32) settings.ExecutionLocation;
			arguments[9] = settings.LanguageIdentifier;
			arguments[10] = settings.ConnectionTimeOut;
			arguments[11] = settings.CommandTimeOut;
			arguments[12] = settings.MeasureDimension;
			arguments[13] = (Int32)settings.ASVersion;
			arguments[14] = settings.KeepConnectionAlive;

			return true;
		}


		#endregion

		/// <summary>
		/// Wraps ExportInternal in a single-object export session and returns the XML built by the
		/// manager.
		/// </summary>
		public String Export()
		{
			DatabaseAliasExportImportManager manager = new DatabaseAliasExportImportManager(parent.Parent);
			manager.AddForExport(this);

			manager.BeginExport();
			ExportInternal(manager);
			manager.EndExport();

			return manager.Builder.Result;
		}

		/// <summary>
		/// A request for IDatabase tries to connect first and may still return null.
		/// ProjectDataSource and IContentPackageObjectService return this object without
		/// connecting. Any other type tries to connect and is then resolved through the live
		/// database's IServiceProvider, or null.
		/// </summary>
		public T Service<T>() where T : class
		{
			if (typeof (T) == typeof (IDatabase))
			{
				AssureConnected();
				return this.database as T;
			}

			if (typeof (T) == typeof (ProjectDataSource))
			{
				return this as T;
			}

			if (typeof(T) == typeof(IContentPackageObjectService))
			{
				return this as T;
			}

			AssureConnected();
			IServiceProvider proxy = this.database as IServiceProvider;

			if (proxy != null)
				return proxy.GetService(typeof(T)) as T;

			return null;
		}

		#region ISubProviderDatabaseAlias Members

		#region Properties

		/// <summary>
		/// Available for OLAP types and for Alea with any driver, which includes native. It needs a
		/// connection, is built lazily, and is dropped on logout.
		/// </summary>
		public ICubes Cubes
		{
			get
			{
				if (!this.IsOlap && Type != DatabaseAliasType.Alea)
					return null;

				if (!AssureConnected())
					return null;

				if (this.cubes == null)
					this.cubes = new Cubes(this);
				
				return this.cubes;
			}
		}

		public ICalculations Calculations {
			get
			{
				// Null when the capabilities report no calculations; otherwise the alias's
				// calculation collection.
				if (!this.Capabilities.HasCalculations)
					return null;

				return TheOnlyAlias.ProjectCalculations as ICalculations;
			}
		}

		/// <summary>
		/// Lazily yields all regular dimensions first and then the measures, as one sequence.
		/// </summary>
		internal static IEnumerable<IDimension> GetDimensions(ICube cube)
		{
			foreach (var dim in cube.Dimensions)
				yield return dim;

			foreach (var msr in cube.Measures)
				yield return msr;
		}

		/// <summary>
		/// For Xmla Alea, returns the part of DatabaseName before the first '/': "srv/Sales" gives
		/// "srv". Split always returns at least one element, so a name with no slash such as
		/// "Sales" returns "Sales" itself, not ServerName.
		/// </summary>
		public String NativeServerName
		{
			get
			{
				if (Type == DatabaseAliasType.Alea)
				{
					if (Driver == ProviderDriver.Xmla)
					{
						String[] tokens = this.DatabaseName.Split('/');
						if (tokens.Length > 0)
							return tokens[0];
					}
				}
				return ServerName;
			}
		}

		/// <summary>
		/// For Xmla Alea, returns the second '/'-separated part, so "srv/Sales" gives "Sales". A
		/// name with no slash falls back to the whole DatabaseName.
		/// </summary>
		public String NativeDatabaseName
		{
			get
			{
				if (Type == DatabaseAliasType.Alea)
				{
					if (Driver == ProviderDriver.Xmla)
					{
						String[] tokens = this.DatabaseName.Split('/');
						if (tokens.Length > 1)
							return tokens[1];
					}
				}
				return DatabaseName;
			}
		}

		public IDimensions UnassignedDimensions
		{
			get
			{
				// Reading UnassignedDimensionsCube may trigger a connection attempt, and it is
				// read twice here.
				if (UnassignedDimensionsCube != null)
					return UnassignedDimensionsCube.Dimensions;

				return null;
			}
		}

		#endregion

		#region Methods

		public ISapVariables GetSapVariables(ICube cube)
		{
			// Non-SAP aliases and a null cube give null. The cube must be this model's Cube class,
			// because the as-cast result is dereferenced.
			if (cube == null || Type != DatabaseAliasType.Sap)
				return null;

			return (cube as Cube).SapVariables;
		}

		#endregion

		#region ISubProviderLists Members

		public ILists Lists
		{
			get
			{
				// Lists need a connection; the collection is dropped when the alias is renamed.
				if (!AssureConnected())
					return null;

				if (this.lists == null)
					this.lists = new SubLists(this);

				return this.lists;
			}
		}

		#endregion

		#region ISubProviderExportService Members

		#region Properties

		public IExportServiceGroups Groups
		{
			get
			{
				// Only BIS aliases have an export-service tree, and only while connected.
				if (Type != DatabaseAliasType.BIS)
					return null;

				if (!AssureConnected())
					return null;

				return ExportServiceRootGroup.Groups;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Null or empty names, aliases that are not BIS, and failed connections all give null
		/// before any search starts.
		/// </summary>
		public IExportService FindService(String uniqueName)
		{
			if (String.IsNullOrEmpty(uniqueName))
				return null;

			if (Type != DatabaseAliasType.BIS)
				return null;

			if (!AssureConnected())
				return null;

			return FindService(ExportServiceRootGroup, uniqueName);
		}

		/// <summary>
		/// Searches depth-first: the group's own services first, then each subgroup recursively in
		/// order; the first match wins.
		/// </summary>
		private IExportService FindService(IExportServiceGroup group, String uniqueName)
		{
			if (String.IsNullOrEmpty(uniqueName))
				return null;

			if (group == null)
				return null;

			// Search current group first
			IExportService res = group.Services[uniqueName];
			if (res != null)
				return res;

			// Not found in current group, search its subgroups next
			foreach (IExportServiceGroup subgroup in group.Groups)
			{
				res = FindService(subgroup, uniqueName);
				if (res != null)
					return res;
			}

			return null;
		}

		#endregion

		#endregion
		#region IDatabaseAlias Members


		public IOlapMetaDataMember OlapMetaDataMember
		{
			get
			{
				// Built lazily and dropped on logout.
				if (this.olapMetaDataMember == null)
					this.olapMetaDataMember = new DatabaseAliasOlapMetaDataMember(this);
				return this.olapMetaDataMember;
			}
		}

		#endregion
		#endregion

		#region IContentPackageObject Members

		/// <summary>
		/// Null packages are refused. Otherwise the data source is checked out, linked to the
		/// package's ProjectContent and marked Modified.
		/// </summary>
		public bool AddToPackage(IContentPackage package)
		{
			if (package == null)
				return false;

			CheckOut();

			ProjectContent = package.Service<ProjectContent>();
			ContentState = ContentObjectState.Modified;
			return true;
		}

		public bool RemoveFromPackage()
		{
			// Returns false when not in a package; otherwise it checks out, unlinks the content
			// and marks the state Invalid.
			if (ProjectContent == null)
				return false;

			CheckOut();

			ProjectContent = null;

			ContentState = ContentObjectState.Invalid;
			return true;
		}

		public IContentPackage Package
		{
			get { return ProjectContent as IContentPackage; }
		}

		public ContentObjectState ContentState
		{
			get { return (ContentObjectState)ProjectContentState; }

			// Every assignment checks out the records, even when the state does not change.
			set
			{
				CheckOut();

				ProjectContentState = (int)value;
			}
		}

		#endregion

		#region object

		public override Int32 GetHashCode()
		{
			// Hashes by the alias ID, which stays the same across renames.
			return ID.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			// Equality is delegated to DWCoreObjectUpdater.
			return DWCoreObjectUpdater.Equals(this, obj);
		}

		public override String ToString()
		{
			return UniqueName;
		}

		#endregion

	}

	#endregion
}
