/*
 * Creates OLAP, Alea, data-link, relational and BIS database objects by mapping the requested
 * provider and driver to a driver type, getting that driver and wrapping it in the matching
 * database class. Drivers are loaded on first use: GetDriver looks in the drivers dictionary and,
 * on a miss, calls LoadDriver. LoadDriver loads an assembly by reflection and calls its static
 * CreateDrivers method, adding every returned driver, so one assembly can supply several driver
 * types. Once InitializeCache has created a cache and it is active, the OLAP paths return cached
 * database wrappers. Dispose disposes each loaded driver and empties the dictionary.
 */
using System;
using System.Collections.Generic;
using EltaNor.Common;
using System.IO;
using EltaNor.DatabaseObjectModel.Olap;
using System.Reflection;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseObjectModel.Cache;
using EltaNor.DatabaseObjectModel.Relational;

namespace EltaNor.DatabaseObjectModel
{
	/// <summary>
	/// Database Factory class.
	/// Calls are made to this object in order to create DatabaseObjectModel objects.
	/// </summary>
	public class DatabaseFactory: IDisposable
	{
		IObjectModelRoot root;
		IDatabaseDriverBridge bridge;
		/// <summary>
		/// Stays null until InitializeCache runs; while it is null or inactive, the Create methods
		/// build uncached databases.
		/// </summary>
		EltaNor.DatabaseObjectModel.Cache.OlapCache cache;
		/// <summary>
		/// Holds one driver per type, filled only by LoadDriver and shared by every database this
		/// factory creates.
		/// </summary>
		Dictionary<DatabaseDriverType, IDatabaseDriver> drivers;
		OlapFactory olapFactory;
		bool olapServerDoNotDeleteOnZero;

		/// <summary>
		/// Initialize a new instance of <see cref="DatabaseFactory"/>.
		/// </summary>
		/// <param name="_root">Root object.</param>
		/// <param name="_bridge">Database bridge instance.</param>
		public DatabaseFactory(IObjectModelRoot _root, IDatabaseDriverBridge _bridge)
		{
			root = _root;
			bridge = _bridge;
			drivers = new Dictionary<DatabaseDriverType,IDatabaseDriver>();
		}
	
		/// <summary>
		/// Creates an instance of IOlapDatabase.
		/// </summary>
		public IOlapDatabase CreateOlapDatabase(ProviderType provider, ProviderDriver driver, Guid id, string aliasName, string databaseName)
		{
			// available drivers: ODBO, XMLA, MPC
		
			IDatabaseDriver drv = null;

			// PrismaPlatform with Native maps to Mpc, any other provider with Native maps to ODBO,
			// and Xmla maps to Xmla whatever the provider; any other driver value leaves drv null,
			// so the method returns null.
			if ((driver == ProviderDriver.Native) && (provider == ProviderType.PrismaPlatform))
			{
				drv = GetDriver(DatabaseDriverType.Mpc);
			}
			else if (driver == ProviderDriver.Native)
			{
				drv = GetDriver(DatabaseDriverType.ODBO);
			}
			else if (driver == ProviderDriver.Xmla)
			{
				drv = GetDriver(DatabaseDriverType.Xmla);
			}

			if (drv == null) { return null; }

			// The cache is checked on each call, so a database created before InitializeCache, or
			// while the cache is inactive, stays uncached.
			if (cache != null && cache.IsActive)
			{
				CachedOlapDatabase dbCache = new CachedOlapDatabase(this, provider, id, aliasName, databaseName, drv);
				return dbCache;
			}


			OlapDatabase db = new OlapDatabase(this, provider, id, aliasName, databaseName, drv);
			return db;
		}

		/// <summary>
		/// Creates an instance of IOlapDatabase.
		/// </summary>
		public IOlapDatabase CreateAleaDatabase(ProviderDriver driver, Guid id, string aliasName, string databaseName)
		{
			// available drivers: ODBO, XMLA, and ALEA
			if (((driver == ProviderDriver.Native) || (driver == ProviderDriver.Xmla)))
			{
				// Create an ODBO/XMLA alea database.
				IDatabaseDriver drv = null;

				// Native and Xmla reuse the OLAP wrappers, but the provider is fixed to Outlook
				// whatever the caller asked for.
				if ((driver == ProviderDriver.Native))
				{
					drv = GetDriver(DatabaseDriverType.ODBO);
				}
				else if (driver == ProviderDriver.Xmla)
				{
					drv = GetDriver(DatabaseDriverType.Xmla);
				}

				if (drv == null) { return null; }

				if (cache != null && cache.IsActive)
				{
					CachedOlapDatabase dbCache = new CachedOlapDatabase(this, ProviderType.Outlook, id, aliasName, databaseName, drv);
					return dbCache;
				}


				OlapDatabase db = new OlapDatabase(this, ProviderType.Outlook, id, aliasName, databaseName, drv);
				return db;
			}

			// Every other driver value takes the Alea native path.
			IDatabaseDriver drvAlea = GetDriver(DatabaseDriverType.Alea);
			if (drvAlea == null) { return null; }

			EltaNor.DatabaseObjectModel.AleaNative.AleaNativeDatabase db2 = null;
			// A constructor exception is added to the root message stack, and null is returned
			// instead of the exception being thrown.
			try
			{
				db2 = new EltaNor.DatabaseObjectModel.AleaNative.AleaNativeDatabase(this, id, aliasName, drvAlea);
			}
			catch (Exception ex)
			{
				root.MessageStack.Add(ex);
			}
			return db2;
		}

		public EltaNor.DatabaseObjectModel.DataLink.IDataLinkDatabase CreateDataLinkDatabase(Guid id, string name)
		{
			IDatabaseDriver db = GetDriver(DatabaseDriverType.DataLink);
			if (db == null) { return null; }
			EltaNor.DatabaseObjectModel.DataLink.DataLinkDatabase dataLinkDb = new EltaNor.DatabaseObjectModel.DataLink.DataLinkDatabase(this, id, name, db);
			return dataLinkDb;
		}

		/// <summary>
		/// Creates an instance of IRelationalDatabase.
		/// </summary>
		public IRelationalDatabase CreateRelationalDatabase(ProviderDriver driver, Guid id, string name)
		{
			IDatabaseDriver drv = null;

			// Access 2003, Access 2007 and Oracle share the Relational driver, and SqlServer uses
			// MsSqlConnection; any other value returns null.
			if ((driver == ProviderDriver.Access2003dll) || (driver == ProviderDriver.Access2007dll) || (driver == ProviderDriver.Oracle))
			{
				drv = GetDriver(DatabaseDriverType.Relational);
			}
			else if (driver == ProviderDriver.SqlServer)
			{
				drv = GetDriver(DatabaseDriverType.MsSqlConnection);
			}

			if (drv == null) { return null; }
			RelationalDatabase db = new RelationalDatabase(this, id, name, drv, driver);
			return db;
		}

		/// <summary>
		/// Creates an instance of IBISDatabase
		/// </summary>
		public EltaNor.DatabaseObjectModel.BIS.IBISDatabase CreateBISDatabase(Guid id, string name)
		{
			IDatabaseDriver drv = GetDriver(DatabaseDriverType.BIS);

			if (drv == null) { return null; }
			EltaNor.DatabaseObjectModel.BIS.BISDatabase db = new EltaNor.DatabaseObjectModel.BIS.BISDatabase(this, id, name, drv);
			return db;
		}

		/// <summary>
		/// Initialize new cache.
		/// </summary>
		public void InitializeCache(int cacheSize)
		{
			// A second call keeps the existing cache and only changes its maximum size.
			if (cache == null)
			{
				cache = new EltaNor.DatabaseObjectModel.Cache.OlapCache(root);
			}
			cache.CacheMaximumSize = cacheSize;
		}

		/// <summary>
		/// Clear cache objects.
		/// </summary>
		/// <param name="aliasName">Specifies the cache entry. Set to null to delete all cache entries.</param>
		/// <param name="onlyVolatile">true use only volatile entries</param>
		public void ClearCache(string aliasName, bool onlyVolatile)
		{
			// Does nothing if InitializeCache was never called; otherwise the text returned by
			// ClearAliasCache is logged as info.
			if (cache != null)
			{
				string msg = cache.ClearAliasCache(aliasName, onlyVolatile);
				Root.ApplicationLog.Info(LogId.OlapCache, msg);
			}
		}

		/// <summary>
		/// Retrieve list of OLAP servers available.
		/// </summary>
		public List<string> GetServers(ProviderType provider)
		{
			DatabaseDriverType type = DatabaseDriverType.Unspecified;
			// Only Outlook maps to a driver (Alea); every other provider gets an empty list.
			switch (provider)
			{
				case ProviderType.Outlook:
					type = DatabaseDriverType.Alea;
					break;
				default: return new List<string>();
			}
			if (type == DatabaseDriverType.Unspecified)
			{
				return new List<string>();
			}
			IDatabaseDriver drv = this.GetDriver(type);
			if (drv == null)
			{
				return new List<string>();
			}
			// Returns the driver's own Servers list rather than a copy made here.
			return drv.Servers;
		}

		public IObjectModelRoot Root
		{
			get { return root; }
		}

		public OlapFactory OlapFactory
		{
			get
			{
				// Created on first read unless a value was set earlier; the setter can replace it
				// at any time.
				if (this.olapFactory == null)
				{
					this.olapFactory = new OlapFactory();
				}
				return this.olapFactory;
			}
			set { this.olapFactory = value; }
		}

		public bool OlapServerDoNotDeleteOnZero
		{
			get { return this.olapServerDoNotDeleteOnZero; }
			set { this.olapServerDoNotDeleteOnZero = value; }
		}

		#region IDisposable Members

		public void Dispose()
		{
			foreach (IDatabaseDriver drv in drivers.Values)
			{
				drv.Dispose();
			}
			drivers.Clear();
		}

		#endregion

		internal EltaNor.DatabaseObjectModel.Cache.OlapCache Cache
		{
			get { return cache; }
		}

		private IDatabaseDriver GetDriver(DatabaseDriverType type)
		{
			// Returns a driver loaded earlier, so each assembly is normally loaded once per
			// factory.
			if (drivers.ContainsKey(type))
			{
				return drivers[type];
			}

			switch (type)
			{
				case DatabaseDriverType.ODBO:
					{
						// Picks the 64-bit assembly by process bitness; both variants are searched
						// for their factory in the EltaNor.ODBODriver namespace because the
						// assembly name differs from it.
						bool is64 = Environment.Is64BitProcess;
						bool result = LoadDriver(is64 ? "Torvodex.Olap.ODBODriver64" : "Torvodex.Olap.ODBODriver", "EltaNor.ODBODriver");
						if (!result) { return null; }
					}
					break;
				case DatabaseDriverType.DataLink:
					{
						bool result = LoadDriver("EltaNor.DataLinkDriver", null);
						if (!result) { return null; }
					}
					break;
				case DatabaseDriverType.Relational:
				// Both types load the same assembly; which of them becomes registered depends on
				// what its CreateDrivers returns.
				case DatabaseDriverType.MsSqlConnection:
					{
						bool result = LoadDriver("EltaNor.RelationalDriver", null);
						if (!result) { return null; }
					}
					break;
				case DatabaseDriverType.Alea:
					{
						bool result = LoadDriver("EltaNor.AleaDriver", null);
						if (!result) { return null; }
					}
					break;
				case DatabaseDriverType.Mpc:
					{
						bool result = LoadDriver("EltaNor.MPCDriver", null);
						if (!result) { return null; }
					}
					break;

				case DatabaseDriverType.BIS:
					{
						bool result = LoadDriver("EltaNor.BISDriver", null);
						if (!result) { return null; }
					}
					break;

				case DatabaseDriverType.Xmla:
					{
						bool result = LoadDriver("Torvodex.Olap.XmlaDriver", null);
						if (!result) { return null; }
					}
					break;
			}
			// A successful load does not guarantee that the requested type was added, so the
			// dictionary is checked again; a type with no case above also ends here and reports a
			// failure.
			if (drivers.ContainsKey(type))
			{
				return drivers[type];
			}
			else
			{
				root.MessageStack.Add("Driver load failed for '{0}' driver.", type);
				return null;
			}
		}

		/// <summary>
		/// Makes up to three attempts: the file in the application path, accepted only if its
		/// version equals the application version; a strong name built from the application version
		/// plus this assembly's culture and public key token; and the bare file name relative to
		/// the current directory, again version-checked.
		/// </summary>
		private bool LoadDriver(string assemblyName, string nameSpace)
		{
			Assembly assembly = null;

			try
			{
				AssemblyName aname = null;
				try
				{
					// A missing or unreadable file is swallowed here so the strong-name attempt
					// still runs.
					aname = AssemblyName.GetAssemblyName(root.ApplicationInfo.Path + assemblyName + ".dll");

				}
				catch { }
				if ((aname != null) && (aname.Version == root.ApplicationInfo.Version))
				{
					assembly = Assembly.Load(aname);
				}
				if (assembly == null)
				{
					try
					{
						AssemblyName currentAssemblyName = new AssemblyName(this.GetType().Assembly.FullName);
						aname = new AssemblyName();
						aname.Name = assemblyName;
						aname.Version = this.root.ApplicationInfo.Version;
						aname.CultureInfo = currentAssemblyName.CultureInfo;
						aname.SetPublicKeyToken(currentAssemblyName.GetPublicKeyToken());
						assembly = Assembly.Load(aname.FullName);
					}
					catch (Exception)
					{
						assembly = null;
					}
				}

				if (assembly == null)
				{
					// This attempt has no inner catch, so a missing file throws to the outer
					// catch, which logs it, and false is returned.
					aname = AssemblyName.GetAssemblyName(assemblyName + ".dll");

					if (aname.Version == root.ApplicationInfo.Version)
					{
						assembly = Assembly.Load(aname);
					}
				}
			}
			catch (Exception exc)
			{
				root.ApplicationLog.Write(LogId.OlapDriver, exc);
				assembly = null;
			}

			if (assembly == null)
			{
				root.ApplicationLog.Warning(LogId.OlapDriver, "Driver assembly '{0}' could not be found or loaded.", assemblyName);
				return false;
			}

			// The factory type is "<namespace>.DriverFactory", or "<assemblyName>.DriverFactory"
			// when the namespace is null or empty.
			Type driverFactory = assembly.GetType(string.IsNullOrEmpty(nameSpace) ? (assemblyName + ".DriverFactory") : (nameSpace + ".DriverFactory"));
			if (driverFactory == null)
			{
				root.ApplicationLog.Warning(LogId.OlapDriver, "Driver assembly '{0}' does not contain driver factory.", assemblyName);
				return false;
			}
			// Public or non-public static methods are both accepted.
			MethodInfo method = driverFactory.GetMethod("CreateDrivers", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
			{
				root.ApplicationLog.Warning(LogId.OlapDriver, "Driver factory of driver '{0}' does not implement CreateDrivers method.", assemblyName);
				return false;
			}
			// Called with root and bridge; a result that is not an IEnumerable<IDatabaseDriver>
			// counts as failure.
			IEnumerable<IDatabaseDriver> drvs = method.Invoke(null, new object[] { root, this.bridge }) as IEnumerable<IDatabaseDriver>;
			if (drvs == null)
			{
				root.ApplicationLog.Warning(LogId.OlapDriver, "Driver factory of driver '{0}' was not able to create drivers.", assemblyName);
				return false;
			}
			foreach (IDatabaseDriver drv in drvs)
			{
				// Dictionary.Add throws if a returned driver's type is already registered, and
				// that exception leaves both LoadDriver and GetDriver.
				this.drivers.Add(drv.Type, drv);
			}

			return true;
		}
	}
}
