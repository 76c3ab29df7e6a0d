/*
 * Acts as the OLAP subsystem of a project: it resolves lists, database aliases and string
 * hierarchies through the project, and hands out list executors and transformers built by a list
 * executor factory. The constructor only registers extended class factories and caches the
 * object-model root. The executor factory, database factory and callback are created together
 * later by SetCallback, on the first read of Callback or the first executor or transformer
 * request. After that, setting-change events from the callback and language-change events from the
 * Common subsystem retune those factories or log aliases in again. A second sealed class supplies
 * the do-nothing default callback used when no callback of the right type is present.
 */
using System;
using System.Collections.Generic;
using AlnoLix.Tree;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseObjectModel;
using QuaneRa.Executor.ListToMdx;
using EltaNor.DatabaseObjectModel.DataLink;
using QuaneRa.Executor;
using EltaNor.DatabaseObjectModel.Olap;
using QuaneRa.Executor.ListObjectModel;
using EltaNor.OlapObjectModel.ClientCache;
using EltaNor.OlapObjectModel.Resources;
using System.IO;
using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel.Services;

namespace Torvodex.Olap.ObjectModel
{
	/// <summary>
	/// Implements the interface IolapSubSystem.
	/// </summary>
    internal sealed class OlapSubSystem : IOlapSubSystem , IContextObjects , EltaNor.DatabaseObjectModel.IOlapMetaDataMemberProvider
	{
		/// <summary>
		/// GUID of the OlapSubSystem.
		/// </summary>
		private static Guid id = new Guid("4084E55E-E4B6-45EE-B698-2328D568422F");

		/// <summary>
		/// Stays true until the string hierarchy collection has been given this subsystem as its
		/// parent; AssignParentToStringHierarchyCollection clears it, so the assignment happens
		/// only on the first StringHierarchies read.
		/// </summary>
		private bool assignParentToStringHierarchies = true;

		/// <summary>
		/// The Dorveren Viva Data Warehouse project.
		/// </summary>
		private AlnoLix.Tree.Project project;
		/// <summary>
		/// Created on the first GetService call and handed out only for IListCalculationService
		/// requests.
		/// </summary>
		private OlapSubSystemService service;
		/// <summary>
		/// Set by SetCallback and not null afterwards; each accessor that needs it calls
		/// SetCallback(null) first, which installs an OlapSubSystemCallback.
		/// </summary>
		private IOlapSubSystemCallback callback;
		/// <summary>
		/// Taken in the constructor from three Parent steps above the project; the log, message
		/// stack, application info and formula evaluator are all read through it.
		/// </summary>
		private IObjectModelRoot rootOM;
		/// <summary>
		/// Both this and databaseFactory are created only inside SetCallback, so they stay null
		/// until Callback has been read once or a list executor or transformer is requested.
		/// </summary>
		private ListExecutorFactory listExecutor;
		private DatabaseFactory databaseFactory;
		/// <summary>
		/// Built on the first read of Providers, with eight alias types registered once.
		/// </summary>
		private DatabaseProvidersEx providers;
		/// <summary>
		/// Allows to mix variable lists with project lists.
		/// </summary>
		private SubLists variableLists;

        /// <summary>
        /// Created on the first read of ClientCache.
        /// </summary>
        private Cache clientCache;

        #region IOlapSubSystem Members

        /// <summary>
        /// Created on the first read as a repository-backed member bound to this subsystem and
        /// reused afterwards; the metadata string hierarchy's executor is built from it.
        /// </summary>
        public IOlapMetaDataMember OlapMetaDataMember
        {
            get 
            {
                if (olapMetaDataMember == null)
                {
                    olapMetaDataMember = new RepositoryOlapMetaDataMember(this);
                }
                return olapMetaDataMember;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Torvodex.Olap.ObjectModel.OlapSubSystem"/> class.
        /// </summary>
		/// <param name="_project"></param>
        public OlapSubSystem(AlnoLix.Tree.Project _project)
		{
			project = _project ;

			// The root factory manager is reached through the project's parent, and each extended
			// factory is installed only if none has been set yet, so an earlier registration is
			// kept.
			ClassFactoryManager classFactoryManager = this.project.Parent.Root().Factory;
			if(! classFactoryManager.IsClassFactoryListSet() )
				classFactoryManager.SetClassFactoryList(new ClassFactoryListEx());
            if (!classFactoryManager.IsClassFactoryDatabaseSourceSet())
                classFactoryManager.SetClassFactoryDatabaseSource(new ClassFactoryDatabaseSourceEx());
            
            if (!classFactoryManager.IsClassFactoryStringHierarchySet())
				classFactoryManager.SetClassFactoryStringHierarchy(new ClassFactoryStringHierarchyEx());

			// The project is cast to IProject to walk its Parent chain; the object three steps up
			// becomes the root that every log, message and formula call below goes through.
			this.rootOM = ((IProject)project).Parent.Parent.Parent; 
		}

        /// <summary>
        /// Initializes the client cache object.
        /// </summary>
        private void InitializeClientCache()
        {
            string directory;
            // The returned existence flag is not read here; the cache is given the combined path
            // either way.
            GetClientCacheDirectory(out directory);
            // Reading Callback here can trigger SetCallback, so the first ClientCache access may
            // also create the executor and database factories.
            clientCache = new FileSystemCache(this.ApplicationLog, this.Callback, directory);
        }

        /// <summary>
        /// Gets the client cache or creates a new one when it doesn't exist. Only for internal use.
        /// </summary>
        public Cache ClientCache
        {
            get
            {
                if (clientCache == null)
                {
                    InitializeClientCache();
                }
                return clientCache;
            }
        }
        #endregion

        #region INamedObject Members

        /// <summary>
        /// Gets the guid of the subsystem.
        /// </summary>
        public Guid ID
        {
            // The id is static, so every instance reports the same value.
            get { return id; }    
        }

        /// <summary>
        /// Gets the type of the subsystem.
        /// </summary>
        public AlnoLix.ObjectModel.SubSystemType Type
        {
            get { return SubSystemType.Olap; }
        }

        /// <summary>
        /// Gets the name of the subsystem.
        /// </summary>
        public string Name
        {
            get { return "OlapSubSystem"; }
        }

        /// <summary>
        /// Gets the description of the subsystem.
        /// </summary>
        public string Description
        {
            get { return Strings.OlapSubSystem_Description; }
        }

        #endregion

        #region IObjectModelObject Members

        /// <summary>
        /// Gets the parent of the subsystem.
        /// </summary>
        public AlnoLix.ObjectModel.IProject Parent
        {
            get { return this.project as AlnoLix.ObjectModel.IProject; }
        }

        #endregion

        #region IContextObjects Members

        /// <summary>
        /// Gets the context objects collection.
        /// </summary>
        public EltaNor.Common.IContextObjects ContextObjects
        {
            get { return this; }
        }

        #endregion

        #region ISubSystem Members

        /// <summary>
        /// Gets the database provider collection of the subsystem.
        /// </summary>
        public IDatabaseProviders Providers
        {
            get
            {
                if (providers == null)
                {
                    // The eight alias types are added only when the collection is first built;
                    // later reads return the same collection without adding them again.
                    providers = new DatabaseProvidersEx(this);

                    providers.Add(DatabaseAliasType.Alea);
                    providers.Add(DatabaseAliasType.AS);
                    providers.Add(DatabaseAliasType.DataLink);
                    providers.Add(DatabaseAliasType.MPC);
                    providers.Add(DatabaseAliasType.Sap);
                    providers.Add(DatabaseAliasType.TM1);
                    providers.Add(DatabaseAliasType.Relational);
                    providers.Add(DatabaseAliasType.BIS);
                }

                return providers;
            }
        }

        public IDatabaseProviderTypes ProviderTypes
        {
            get { return project.DatabaseProviderTypes as IDatabaseProviderTypes; }
        }

        public ILists Lists
        {
            get { return project.ProjectLists as ILists; }
        }

        public ILists VariableLists
        {
            get
            {
                if (variableLists == null)
                {
                    this.variableLists = new SubLists(this, ListCollectionType.VariableLists);
                }
                return this.variableLists;
            }
        }

        public IDatabaseAliases DatabaseAliases
        {
            get { return project.ProjectDataSources as IDatabaseAliases; }
        }

        public IStringHierarchyCollection StringHierarchies
        {
            get { return AssignParentToStringHierarchyCollection(); }
        }

        public void ClearCache(IDatabaseAlias alias, bool onlyVolatile)
        {
            // A null alias is ignored. Otherwise the alias's unique name and the onlyVolatile flag
            // go to the database factory, which exists only once SetCallback has run through
            // Callback or an executor request.
            if (alias == null)
                return;

            databaseFactory.ClearCache(alias.UniqueName, onlyVolatile);
        }
        #endregion

        #region IServiceProvider Members

        public object GetService(Type serviceType)
        {
            // The service is created even when the requested type turns out to be unsupported, so
            // it exists after any first call.
            if (this.service == null)
            {
                this.service = new OlapSubSystemService(this);
            }
            if (serviceType == typeof(IListCalculationService))
            {
                return this.service;
            }
            // Any type other than IListCalculationService throws instead of returning null.
            throw new ArgumentException("IOlapSubSystem: Not supported service.");
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Only the database factory is released; if SetCallback never ran it is null and
            // nothing is done.
            if (databaseFactory != null)
            {
                this.databaseFactory.Dispose();
            }
        }
        #endregion

        #region IContextObjectBuilder Members

        public IContextObject Find(ContextObjectID id)
        {
            if (id == null)
                return null;

            // Only list context objects are resolved, looked up by ID in the project lists; any
            // other type, a null id or a missing list gives null.
            if (id.Type == ContextObjectType.List)
            {
                IList list = this.Lists[id.ID];
                if (list != null)
                    return list.ContextObject;
            }

            return null;
        }

        public IContextObject Find(ContextObjectType type, string name)
        {
            if(type == ContextObjectType.List)
            {
                IList list = this.Lists[name];
                if (list != null)
                    return list.ContextObject;
            }

            return null;
        }

       	/// <summary>
       	/// The context is ignored, so the lookup is the same as without it.
       	/// </summary>
       	public IContextObject Find(ContextObjectID id, IContextObject context)
		{
            return Find(id);
		}

		public IContextObject Find(ContextObjectType type, string name, IContextObject context)
		{
			return Find(type, name);
		}

		#endregion
		#region System Members

		/// <summary>
		/// Gets the hash code.
		/// </summary>
		/// <returns>The hash code.</returns>
		public override int GetHashCode() 
		{
			// Hashes the shared static id, matching Equals.
			return this.ID.GetHashCode();
		}

		/// <summary>
		/// Checks for equal objects.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns><see langword="true"/> if the objects are equal, otherwise <see langword="false"/>.</returns>
		public override bool Equals(object obj) 
		{
			// Equality needs the same runtime type and the same ID; because ID is static, any two
			// OlapSubSystem instances compare equal.
			if(null == obj || this.GetType() != obj.GetType())
			{
				return false;
			}

			return this.ID == ((IOlapSubSystem)obj).ID;
		}

		/// <summary>
		/// ToString implementation.
		/// </summary>
		/// <returns>A string representation of the object.</returns>
		public override string ToString() 
		{
			return this.Name;
		}
		#endregion
		#region internal properties and methods

		public Project Project
		{
			get { return this.project; }
		}

		/// <summary>
		/// Relates the object model to its root.
		/// </summary>
		/// <remarks></remarks>
		public IObjectModelRoot ObjectModelRoot
		{
			get { return this.rootOM; }
		}

		/// <summary>
		/// Not nullable access to the application information object.
		/// </summary>
		public IApplicationInfo ApplicationInfo
		{
			get { return this.rootOM.ApplicationInfo; }

		}

		/// <summary>
		/// Not nullable access to the application log object.
		/// </summary>
		public IApplicationLog ApplicationLog
		{
			get { return this.rootOM.ApplicationLog; }
		}

		/// <summary>
		/// Not nullable access to the application message stack.
		/// </summary>
		public IMessageStack MessageStack
		{
			get { return this.rootOM.MessageStack; }
		}

        public DatabaseFactory DatabaseFactory
        {
            get { return this.databaseFactory;}
        }
		#endregion internal properties and methods

		#region callback and helper
		/// <summary>
		/// Accessor for the callback interface.
		/// </summary>
		/// <remarks>Provides read access to the callback stored by SetCallback.
		/// The returned callback is never null, as an empty callback implementation is
		/// returned, if the callback object has not been set.</remarks>
		public IOlapSubSystemCallback Callback
		{
			get
			{
				// SetCallback(null) logs a wrong-type warning and installs the default
				// OlapSubSystemCallback, building the executor and database factories at the same
				// time.
				if(this.callback == null)
                    this.SetCallback(null);

				return this.callback;
			}
		}

		public IListTransformer GetListTransformer(IOlapDatabase database)
		{
			// Makes sure listExecutor exists, since it is created only by SetCallback.
			if (this.callback == null)
				this.SetCallback(null);
			return listExecutor.GetServerListTransformer(database);
		}

		/// <summary>
		/// Gets the list executor.
		/// </summary>
		/// <param name="type">The type of the list.</param>
		/// <param name="listModel">The list model.</param>
		/// <param name="context"></param>
		/// <returns>List executor</returns>
		public QuaneRa.Executor.IListExecutor GetListExecutor(ListType type, QuaneRa.Executor.ListObjectModel.ListModel listModel, IContextObject context)
		{
		    string parentName = null;
		    // Flags are tested in the order Server, String, DataLink, BIS, and the first match
		    // wins; for example, a type carrying both Server and String takes the alias name.
		    // Client and Relational lists leave parentName null.
		    if ((type & ListType.Server) == ListType.Server)
		    {
                ServerListModel model = listModel as ServerListModel;
                // The alias value is used as a literal name unless its type is Formula and a
                // context is given; in that case the formula evaluator computes the name under
                // that context.
                parentName = model.Alias.Value;

                if (model.Alias.Type == QuaneRa.Executor.ListObjectModel.ValueType.Formula && context != null)
                    parentName = ObjectModelRoot.FormulaEvaluator.Calculate(parentName, context);
		    }
		    else if ((type & ListType.String) == ListType.String)
		    {
                StringListModel model = listModel as StringListModel;
                // For string lists the parent is the hierarchy unique name, resolved by the same
                // formula rule.
                parentName = model.HierarchyUName.Value;

                if (model.HierarchyUName.Type == QuaneRa.Executor.ListObjectModel.ValueType.Formula && context != null)
                    parentName = ObjectModelRoot.FormulaEvaluator.Calculate(parentName, context);
		    }
			else if((type & ListType.DataLink) == ListType.DataLink)
			{
                DataLinkListModel model = listModel as DataLinkListModel;
                parentName = model.Alias.Value;

                if (model.Alias.Type == QuaneRa.Executor.ListObjectModel.ValueType.Formula && context != null)
                    parentName = ObjectModelRoot.FormulaEvaluator.Calculate(parentName, context);
			}
            else if ((type & ListType.BIS) == ListType.BIS)
            {
                BISListModel model = listModel as BISListModel;
                parentName = model.Alias.Value;

                if (model.Alias.Type == QuaneRa.Executor.ListObjectModel.ValueType.Formula && context != null)
                    parentName = ObjectModelRoot.FormulaEvaluator.Calculate(parentName, context);
            }

            // The resolved name is looked up again by the string-based overload, which does the
            // actual alias or hierarchy lookup.
            return GetListExecutor(type, parentName);
		}

		/// <summary>
		/// Gets the list executor.
		/// </summary>
		/// <param name="type">The type of the list.</param>
		/// <param name="parentName">Name of the parent.</param>
		/// <returns>List executor</returns>
		/// <exception cref="NullReferenceException"><c>NullReferenceException</c>.</exception>
		/// <exception cref="ArgumentException"><c>ArgumentException</c>.</exception>
		public QuaneRa.Executor.IListExecutor GetListExecutor(ListType type, string parentName)
		{
			// Builds listExecutor on demand, because every branch below uses it.
			if (this.callback == null)
				this.SetCallback(null);
			// The branch order here is Server, String, Client, Relational, DataLink, BIS, and the
			// first flag present decides.
			if((type & ListType.Server) == ListType.Server)
			{
				DatabaseAlias alias = this.DatabaseAliases[parentName] as DatabaseAlias;
				// A missing alias and a disconnected alias both throw NullReferenceException
				// naming the alias, so the alias must be logged in before its executor is
				// requested.
				if(null == alias)
				{
					throw new System.NullReferenceException("Database alias '" + parentName + "' not found.");
				}

                if (!alias.Connected)
                {
                    throw new System.NullReferenceException("Database alias '" + parentName + "' not connected.");
                }

                // The connected alias's database is handed to the factory as an IOlapDatabase.
                return listExecutor.GetServerListExecutor(alias.Database as EltaNor.DatabaseObjectModel.Olap.IOlapDatabase);
			}
			if((type & ListType.String) == ListType.String)
			{
				// The lookup goes through StringHierarchies, which also makes sure the collection
				// has this subsystem as its parent; the direct cast throws InvalidCastException
				// for an entry that is not a ProjectStringHierarchyEx.
				ProjectStringHierarchyEx hierarchy = (ProjectStringHierarchyEx)this.StringHierarchies[parentName];
				if(null == hierarchy)
					throw new System.NullReferenceException("Hierarchy '" + parentName + "' not found.");

                // The special metadata hierarchy is served from OlapMetaDataMember; any other
                // hierarchy supplies its own hierarchy object to a custom executor.
                if (hierarchy.Name == ProjectStringHierarchyEx.OlapMetaDataHierarchyName)
                    return listExecutor.GetOlapMetaDataListExecutor(this.OlapMetaDataMember);
                else
                    return listExecutor.GetCustomListExecutor(hierarchy.GetHierarchy());
			}
            if ((type & ListType.Client) == ListType.Client)
            {
                // Client and Relational executors need no parent, so parentName is not read for
                // them.
                return listExecutor.GetClientListExecutor();
                
            }
            if ((type & ListType.Relational) == ListType.Relational)
            {
                return listExecutor.GetRelationalListExecutor();
            }
            if ((type & ListType.DataLink) == ListType.DataLink)
			{
				DatabaseAlias alias = this.DatabaseAliases[parentName] as DatabaseAlias;
				if(null == alias)
					throw new System.NullReferenceException("Database alias '" + parentName + "' not found.");

                if (!alias.Connected)
                    throw new System.NullReferenceException("Database alias '" + parentName + "' not connected.");

                return listExecutor.GetDataLinkListExecutor(alias.Database as EltaNor.DatabaseObjectModel.DataLink.IDataLinkDatabase);
			}
            if ((type & ListType.BIS) == ListType.BIS)
            {
                DatabaseAlias alias = this.DatabaseAliases[parentName] as DatabaseAlias;
                if (null == alias)
                    throw new System.NullReferenceException("Database alias '" + parentName + "' not found.");
                
                if (!alias.Connected)
                    throw new System.NullReferenceException("Database alias '" + parentName + "' not connected.");

                return listExecutor.GetBISListExecutor(alias.Database as EltaNor.DatabaseObjectModel.BIS.IBISDatabase);
            }

			// Reached when none of the six flags is present.
			throw new System.ArgumentException("ListModel contains invalid type of list.");
		}

		private IStringHierarchyCollection AssignParentToStringHierarchyCollection()
		{
			// The project's hierarchy collection is cast to ProjectStringHierarchiesEx only on the
			// first call, to set its parent subsystem.
			IStringHierarchyCollection collection = (IStringHierarchyCollection) this.project.ProjectStringHierarchys;
			if(assignParentToStringHierarchies)
			{
				((ProjectStringHierarchiesEx) collection).ParentOlapSubSystem = this;
				assignParentToStringHierarchies = false;
			}

			return collection;
		}

		/// <summary>
		/// Stores the callback object for access by the subsystem.
		/// </summary>
		/// <param name="_callback">A callback object to be passed to the subsystem.</param>
		/// <returns><c>bool</c> true if the callback has been set, false otherwise.</returns>
        private bool SetCallback(ISubSystemCallback _callback)
		{
            // Returns true only when the argument already implements IOlapSubSystemCallback;
            // otherwise a warning is logged and the default callback is used. Every call in this
            // class passes null, so typeName stays "unknown" and the result is false.
            bool initializing = true;
            this.callback = _callback as IOlapSubSystemCallback;
			if(this.callback == null)
			{
				string typeName = "unknown";
                if (_callback != null)
                    typeName = _callback.GetType().ToString();

                this.rootOM.ApplicationLog.Warning(LogId.OlapModel,
				                                   "Callback passed to olap subsystem is of wrong type '{0}'.", 
				                                   typeName);
				this.callback = new OlapSubSystemCallback();
                initializing = false;
			}

            /* Initialize list executor factory
             */
            listExecutor = new ListExecutorFactory(rootOM, callback.ListExecutorCallback);

            /* Initialize database factory
             */
            databaseFactory = new DatabaseFactory(rootOM, callback.DatabaseDriverBridge);
            // Both factories are rebuilt on each call and take their bridges from the callback;
            // the default callback supplies null for both.
            databaseFactory.OlapServerDoNotDeleteOnZero = callback.OlapServerDoNotDeleteOnZero;
            databaseFactory.OlapFactory = new OlapFactoryEx(this);

            // A cache size of zero or less leaves the database factory without a cache, which is
            // what the default callback gives.
            if (callback.DatabaseCacheSize > 0)
                databaseFactory.InitializeCache(callback.DatabaseCacheSize);


            /* Initialize LimitFactory
             */
            int maximumListMemberCount = callback.MaximumListMemberCount;

            // A positive count turns the limit on with that value, so 500 passes (500, true); zero
            // or a negative value passes (0, false) and turns the limit off.
            if (maximumListMemberCount > 0)
            {
                listExecutor.SetMaximumListElements(maximumListMemberCount, true);
            }
            else
            {
                listExecutor.SetMaximumListElements(0, false);
            }


            /* Connect to settings changed event.
             */
            callback.SettingChanged += new EventHandler<SettingChangedEventArgs>(OnSettingChanged);


            /* Connect to language changed event.
             */
            ICommonSubSystem ssCommon = this.Parent.SubSystems[SubSystemType.Common] as ICommonSubSystem;
            // Both event handlers are added again on each SetCallback run. The Common subsystem is
            // found through the parent project, and its language change makes affected aliases log
            // in again.
            ssCommon.LanguageChanged += new EventHandler<LanguageEventArgs>(OnLanguageChanged);
            return initializing;
		}

        private void OnSettingChanged(object sender, SettingChangedEventArgs e)
        {
            // Handles one setting per event: the new value is read back from the callback and
            // applied by the same rules as in SetCallback.
            if (e.ChangedSetting == SettingChangedEventArgs.Setting.MaximumListMemberCount)
            {
                int count = callback.MaximumListMemberCount;

                if (count > 0)
                {
                    listExecutor.SetMaximumListElements(count, true);
                }
                else
                {
                    listExecutor.SetMaximumListElements(0, false);
                }
            }
            else if (e.ChangedSetting == SettingChangedEventArgs.Setting.DatabaseCacheSize)
            {
                // A size of zero or less is ignored, so an existing cache stays as it was.
                if (callback.DatabaseCacheSize > 0)
                    databaseFactory.InitializeCache(callback.DatabaseCacheSize);
            }
            else if (e.ChangedSetting == SettingChangedEventArgs.Setting.OlapServerDoNotDeleteOnZero)
            {
                databaseFactory.OlapServerDoNotDeleteOnZero = callback.OlapServerDoNotDeleteOnZero;
            }
        }

        private void OnLanguageChanged(object sender, LanguageEventArgs e)
		{
            // Only aliases that are both language-dependent and connected are touched; each one
            // logs out, refreshes its connection string and logs in again so the new language
            // takes effect.
            foreach (IDatabaseAlias dsAlias in this.DatabaseAliases)
            {
                if ((dsAlias.ReportLanguageDependant) && (dsAlias.Connected))
                {
                    // A failed logout or login is only written to the debug log, and the loop goes
                    // on to the next alias.
                    if (!dsAlias.Logout())
                        rootOM.ApplicationLog.Debug(LogId.OlapModel, 
                                                    "DatabaseAlias: Relogin due to language change of alias '{0}' failed.", 
                                                    dsAlias.UniqueName);
                    (dsAlias as DatabaseAlias).RefreshConnectionString();
                    if (!dsAlias.Login())
                        rootOM.ApplicationLog.Debug(LogId.OlapModel, 
                                                    "DatabaseAlias: Relogin due to language change of alias '{0}' failed.", 
                                                    dsAlias.UniqueName);
                }
            }
        }

        private static bool GetClientCacheDirectory(out string directory)
        {
            // The folder lies under the machine-wide common application data folder.
            directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                                                                "Dorveren\\PM\\ApplicationStudio\\ClientCache");

            if (!Directory.Exists(directory))
            {
                // Any error while creating the folder is swallowed; the final Exists check reports
                // whether the folder is there.
                try
                {
                    Directory.CreateDirectory(directory);
                }
                catch (Exception) { }
            }

            return Directory.Exists(directory);
        }

        #endregion
		private RepositoryOlapMetaDataMember olapMetaDataMember;
	}//OlapSubSystem

        /// <summary>
    /// This class represents a callback to a specific subsystem.
    /// It contains the methods to manipulate the behavior of the subsystem
    /// for environmental issues (host system, user interface).
    /// </summary>
    internal sealed class OlapSubSystemCallback : IOlapSubSystemCallback
	{

        public OlapSubSystemCallback()
        {

        }
        #region IOlapSubSystemCallback Members

        /// <summary>
        /// Default values give no database cache, no list limit and OlapServerDoNotDeleteOnZero
        /// off; SetCallback and OnSettingChanged turn these into an unlimited list executor and a
        /// factory without a cache.
        /// </summary>
        public int DatabaseCacheSize
        {
            get { return 0; }
        }

        public int MaximumListMemberCount
        {
            get { return 0; }
        }

        public bool OlapServerDoNotDeleteOnZero
        {
            get { return false; }
        }
        #endregion

        #region IOlapSubSystemCallback Members

        /// <summary>
        /// These null bridges are passed straight to the list executor and database factories
        /// whenever this default is in use.
        /// </summary>
        public QuaneRa.Executor.IListExecutorCallback ListExecutorCallback
        {
            get { return null; }
        }

        public IDatabaseDriverBridge DatabaseDriverBridge
        {
            get { return null; }
        }

        /// <summary>
        /// Every alias type, driver and list type is reported as supported.
        /// </summary>
        public bool IsAliasSupported(DatabaseAliasType type, ProviderDriver driver)
        {
            return true;
        }

        public bool IsListSupported(ListType type)
        {
            return true;
        }

        public bool ClientCacheEnabled
        {
            get { return false;}
        }

        #endregion

        #region Event members for IOlapSubSystemCallback

        public event EventHandler<SettingChangedEventArgs> SettingChanged;

        void MakeCompilerHappy()
        {
            if (SettingChanged != null)
                SettingChanged(this, null);
        }
        #endregion
    }//OlapSubSystemCallback
} //namespace
