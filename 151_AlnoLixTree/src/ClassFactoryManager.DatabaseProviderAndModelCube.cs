/*
 * Builds tree objects for the project, database-source, meta-type and modelling areas, each
 * through its own factory field, and counts every object a factory actually returns in a matching
 * counter. Single items keyed by a Guid are first looked up in m_Root.Cache, and the factory runs
 * only on a miss. After that the new object is bound to m_Root, given the caller's ID and stored
 * in the cache. Collection objects skip the lookup and get a fresh Guid on every call, so each
 * call yields a new cached collection. History items and history collections get no ID and no
 * cache entry here; they are bound to the root the caller passes, through SetRoot or Init.
 */
using System;
using System.Data;
using System.ComponentModel;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.LogAPI;

using DataRow = System.Data.DataRow;

namespace AlnoLix.Tree
{
// ******************************************************************
	public sealed partial class ClassFactoryManager
	{
// ******************************************************************
		internal AuthorizationSettingValueHistory CreateAuthorizationSettingValueHistory(Root root, DataObjectBase Parent)
		{
			// A single history entry comes straight from the project factory with Parent. Nothing
			// is looked up or cached first, so every call asks the factory for a new object.
			AuthorizationSettingValueHistory sType = m_FactoryProject.CreateAuthorizationSettingValueHistory(Parent);
			// A null from the factory is returned as is and leaves m_ObjectCountProject unchanged,
			// so the counter reflects only objects that were actually produced.
			if(sType != null)
			{
				// Binds the entry to the root the caller passes, which need not be m_Root; the
				// cached methods below always use m_Root instead.
				sType.SetRoot(root);
				m_ObjectCountProject++;
			}// if
			return(sType);
		}// CreateAuthorizationSettingValueHistory

		/// <summary>
		/// Unlike the single entry, the collection's factory call takes no arguments, and root and
		/// Parent reach the collection only afterwards through Init.
		/// </summary>
		internal AuthorizationSettingValueHistories CreateAuthorizationSettingValueHistories(Root root, DataObjectBase Parent)
		{
			// The factory receives neither root nor Parent here, so a non-null result is not wired
			// to either until the Init call below.
			AuthorizationSettingValueHistories sTypes = m_FactoryProject.CreateAuthorizationSettingValueHistories();
			if(sTypes != null)
			{
				// Init runs before the counter is raised. If Init throws, the exception leaves the
				// method before the increment, and no collection is returned.
				sTypes.Init(root, Parent);
				m_ObjectCountProject++;
			}
			return(sTypes);
		}// CreateAuthorizationSettingValueHistories

// ******************************************************************
// * DatabaseAuthenticationType
// ******************************************************************
		internal DatabaseAuthenticationType CreateDatabaseAuthenticationType(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// Looks the ID up in the shared cache first. A miss gives null, which the cast passes
			// through unchanged. An object of another type stored under the same Guid makes the
			// cast throw InvalidCastException.
			DatabaseAuthenticationType itemDatabaseAuthenticationType = (DatabaseAuthenticationType)m_Root.Cache.GetObject(ID);
			// On a hit the cached object is returned untouched: Parent and ReadOnly are ignored,
			// and Root, Identification and the counter are not applied again.
			if(null == itemDatabaseAuthenticationType)
			{
				// Only a cache miss reaches the database-source factory, which receives the
				// caller's Parent and ReadOnly flag.
				itemDatabaseAuthenticationType = m_FactoryDatabaseSource.CreateDatabaseAuthenticationType(Parent, ReadOnly);
				// A null from the factory skips registration entirely. Nothing is cached and
				// nothing is counted, so a later call with the same ID will ask the factory again.
				if(null != itemDatabaseAuthenticationType)
				{
					// Counted in m_ObjectCountDatabaseSource only when the factory produced
					// something; cache hits never add to it.
					m_ObjectCountDatabaseSource++;
					itemDatabaseAuthenticationType.Root(m_Root);
					// The caller's ID is set before AddObject, so the object already holds that
					// Guid when it is handed to the cache.
					itemDatabaseAuthenticationType.Identification(ID);
					m_Root.Cache.AddObject(itemDatabaseAuthenticationType);
				}// if
			}// if
			// The result is one of three things: the cached object, a newly registered object, or
			// null when the cache missed and the factory returned null.
			return(itemDatabaseAuthenticationType);
		}
// ******************************************************************
		internal DatabaseAuthenticationTypes CreateDatabaseAuthenticationTypes(DataObjectBase Parent, bool ReadOnly)
		{
			// Collections are not looked up in the cache. Each call asks the factory for a new
			// one, however many collections already exist for the same Parent.
			DatabaseAuthenticationTypes itemDatabaseAuthenticationTypes = m_FactoryDatabaseSource.CreateDatabaseAuthenticationTypes(Parent, ReadOnly);
			if(null != itemDatabaseAuthenticationTypes)
			{
				m_ObjectCountDatabaseSource++;
				itemDatabaseAuthenticationTypes.Root(m_Root);
				// A fresh Guid is used on every call. For example, two calls for the same Parent
				// give two collections with different IDs, two cache entries, and
				// m_ObjectCountDatabaseSource raised by two.
				itemDatabaseAuthenticationTypes.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(itemDatabaseAuthenticationTypes);
			}// if
			return(itemDatabaseAuthenticationTypes);
		}

// ******************************************************************
// * DatabaseProvider
// ******************************************************************
		internal DatabaseProvider CreateDatabaseProvider(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// Trace with the counter at 5: a first call with ID X misses, the factory builds a
			// provider and the counter becomes 6. The provider is then rooted, identified as X and
			// cached. If a later GetObject(X) returns that instance, the same object is handed
			// back and the counter stays 6.
			DatabaseProvider itemDatabaseProvider = (DatabaseProvider)m_Root.Cache.GetObject(ID);
			if(null == itemDatabaseProvider)
			{
				// Parent and ReadOnly take effect only here, when the object is first created for
				// this ID.
				itemDatabaseProvider = m_FactoryDatabaseSource.CreateDatabaseProvider(Parent, ReadOnly);
				if(null != itemDatabaseProvider)
				{
					m_ObjectCountDatabaseSource++;
					itemDatabaseProvider.Root(m_Root);
					itemDatabaseProvider.Identification(ID);
					// The provider is added only after Root and Identification are set, so the
					// object placed in the cache is already bound to m_Root and carries ID.
					m_Root.Cache.AddObject(itemDatabaseProvider);
				}// if
			}// if
			return(itemDatabaseProvider);
		}
// ******************************************************************
		internal DatabaseProviders CreateDatabaseProviders(DataObjectBase Parent, bool ReadOnly)
		{
			// Provider collections follow the same pattern as the authentication type collections:
			// no lookup, a new Guid, and a count in m_ObjectCountDatabaseSource.
			DatabaseProviders itemDatabaseProviders = m_FactoryDatabaseSource.CreateDatabaseProviders(Parent, ReadOnly);
			if(null != itemDatabaseProviders)
			{
				m_ObjectCountDatabaseSource++;
				// Bound to the manager's own m_Root, not to a caller-supplied root as the history
				// methods are.
				itemDatabaseProviders.Root(m_Root);
				itemDatabaseProviders.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(itemDatabaseProviders);
			}// if
			return(itemDatabaseProviders);
		}

// ******************************************************************
		internal DatabaseProviderHistory CreateDatabaseProviderHistory(Root root, DataObjectBase Parent)
		{
			// Provider history entries come from the database-source factory and share its counter
			// with the providers themselves.
			DatabaseProviderHistory sType = m_FactoryDatabaseSource.CreateDatabaseProviderHistory(Parent);
			if(sType != null)
			{
				// No ID is assigned and nothing is added to m_Root.Cache here; the caller keeps
				// the only reference this method hands out.
				sType.SetRoot(root);
				m_ObjectCountDatabaseSource++;
			}// if
			return(sType);
		}// CreateDatabaseProviderHistory

		/// <summary>
		/// Counterpart of CreateDatabaseProviderHistory for the collection, where Parent goes to
		/// Init instead of to the factory.
		/// </summary>
		internal DatabaseProviderHistories CreateDatabaseProviderHistories(Root root, DataObjectBase Parent)
		{
			DatabaseProviderHistories sTypes = m_FactoryDatabaseSource.CreateDatabaseProviderHistories();
			if(sTypes != null)
			{
				// The single Init call supplies both root and Parent, and it is the only wiring
				// this method applies to the collection.
				sTypes.Init(root, Parent);
				m_ObjectCountDatabaseSource++;
			}
			return(sTypes);
		}// CreateDatabaseProviderHistories


// ******************************************************************
		internal DatabaseProviderAuthentication CreateDatabaseProviderAuthentication(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// Cached by ID like the provider. A hit returns the stored authentication whatever
			// ReadOnly the caller asks for now.
			DatabaseProviderAuthentication itemDatabaseProviderAuthentication = (DatabaseProviderAuthentication)m_Root.Cache.GetObject(ID);
			if(null == itemDatabaseProviderAuthentication)
			{
				// On a miss the database-source factory builds the authentication for Parent with
				// the requested ReadOnly flag.
				itemDatabaseProviderAuthentication = m_FactoryDatabaseSource.CreateDatabaseProviderAuthentication(Parent, ReadOnly);
				if(null != itemDatabaseProviderAuthentication)
				{
					m_ObjectCountDatabaseSource++;
					itemDatabaseProviderAuthentication.Root(m_Root);
					itemDatabaseProviderAuthentication.Identification(ID);
					// Cached under the caller's ID only after rooting, in the same order as every
					// other keyed item in this class.
					m_Root.Cache.AddObject(itemDatabaseProviderAuthentication);
				}// if
			}// if
			return(itemDatabaseProviderAuthentication);
		}
// ******************************************************************
		internal DatabaseProviderAuthentications CreateDatabaseProviderAuthentications(DataObjectBase Parent, bool ReadOnly)
		{
			// Each call creates and caches a separate authentications collection under a new Guid;
			// existing ones are never reused.
			DatabaseProviderAuthentications itemDatabaseProviderAuthentications = m_FactoryDatabaseSource.CreateDatabaseProviderAuthentications(Parent, ReadOnly);
			if(null != itemDatabaseProviderAuthentications)
			{
				m_ObjectCountDatabaseSource++;
				itemDatabaseProviderAuthentications.Root(m_Root);
				itemDatabaseProviderAuthentications.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(itemDatabaseProviderAuthentications);
			}// if
			return(itemDatabaseProviderAuthentications);
		}


// ******************************************************************
		internal DatabaseProviderAuthenticationHistory CreateDatabaseProviderAuthenticationHistory(Root root, DataObjectBase Parent)
		{
			// A single authentication history entry is rooted with the caller's root and counted,
			// but it gets no ID.
			DatabaseProviderAuthenticationHistory sType = m_FactoryDatabaseSource.CreateDatabaseProviderAuthenticationHistory(Parent);
			if(sType != null)
			{
				sType.SetRoot(root);
				m_ObjectCountDatabaseSource++;
			}// if
			return(sType);
		}// CreateDatabaseProviderAuthenticationHistory

		/// <summary>
		/// The authentication history collection is made by a factory call without arguments,
		/// followed by Init(root, Parent).
		/// </summary>
		internal DatabaseProviderAuthenticationHistories CreateDatabaseProviderAuthenticationHistories(Root root, DataObjectBase Parent)
		{
			DatabaseProviderAuthenticationHistories sTypes = m_FactoryDatabaseSource.CreateDatabaseProviderAuthenticationHistories();
			if(sTypes != null)
			{
				// Skipped when the factory returns null; the method then returns null with the
				// counter unchanged.
				sTypes.Init(root, Parent);
				m_ObjectCountDatabaseSource++;
			}
			return(sTypes);
		}// CreateDatabaseProviderAuthenticationHistories

// ******************************************************************
		internal DatabaseProviderDataType CreateDatabaseProviderDataType(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// Data types use the cached pattern, and the cast on the cache result assumes that any
			// object stored under ID is a DatabaseProviderDataType.
			DatabaseProviderDataType itemDatabaseProviderDataType = (DatabaseProviderDataType)m_Root.Cache.GetObject(ID);
			if(null == itemDatabaseProviderDataType)
			{
				// Reached only when no object is cached under ID; Parent and ReadOnly decide how
				// the new data type is built.
				itemDatabaseProviderDataType = m_FactoryDatabaseSource.CreateDatabaseProviderDataType(Parent, ReadOnly);
				if(null != itemDatabaseProviderDataType)
				{
					m_ObjectCountDatabaseSource++;
					itemDatabaseProviderDataType.Root(m_Root);
					itemDatabaseProviderDataType.Identification(ID);
					// After this, repeated calls that find the object in the cache skip the
					// factory and the counter.
					m_Root.Cache.AddObject(itemDatabaseProviderDataType);
				}// if
			}// if
			return(itemDatabaseProviderDataType);
		}
// ******************************************************************
		internal DatabaseProviderDataTypes CreateDatabaseProviderDataTypes(DataObjectBase Parent, bool ReadOnly)
		{
			// Each call gives a new data type collection with its own Guid, cached and counted
			// under the database-source counter.
			DatabaseProviderDataTypes itemDatabaseProviderDataTypes = m_FactoryDatabaseSource.CreateDatabaseProviderDataTypes(Parent, ReadOnly);
			if(null != itemDatabaseProviderDataTypes)
			{
				m_ObjectCountDatabaseSource++;
				itemDatabaseProviderDataTypes.Root(m_Root);
				itemDatabaseProviderDataTypes.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(itemDatabaseProviderDataTypes);
			}// if
			return(itemDatabaseProviderDataTypes);
		}

// ******************************************************************
		internal DatabaseProviderDataTypeHistory CreateDatabaseProviderDataTypeHistory(Root root, DataObjectBase Parent)
		{
			// A data type history entry is created from Parent and attached via SetRoot to the
			// given root, not to m_Root.
			DatabaseProviderDataTypeHistory sType = m_FactoryDatabaseSource.CreateDatabaseProviderDataTypeHistory(Parent);
			if(sType != null)
			{
				sType.SetRoot(root);
				m_ObjectCountDatabaseSource++;
			}// if
			return(sType);
		}// CreateDatabaseProviderDataTypeHistory

		/// <summary>
		/// The data type history collection is built bare by the factory and wired afterwards
		/// through Init.
		/// </summary>
		internal DatabaseProviderDataTypeHistories CreateDatabaseProviderDataTypeHistories(Root root, DataObjectBase Parent)
		{
			DatabaseProviderDataTypeHistories sTypes = m_FactoryDatabaseSource.CreateDatabaseProviderDataTypeHistories();
			if(sTypes != null)
			{
				// Root and Parent arrive together here; the counter is raised only after Init
				// returns normally.
				sTypes.Init(root, Parent);
				m_ObjectCountDatabaseSource++;
			}
			return(sTypes);
		}// CreateDatabaseProviderDataTypeHistories

// ******************************************************************
		internal DatabaseProviderType CreateDatabaseProviderType(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// Provider types are cached by ID, so once one is stored, calls that find it in the
			// cache share one instance.
			DatabaseProviderType itemDatabaseProviderType = (DatabaseProviderType)m_Root.Cache.GetObject(ID);
			if(null == itemDatabaseProviderType)
			{
				// The database-source factory runs only on a cache miss, and its null result is
				// passed back unregistered.
				itemDatabaseProviderType = m_FactoryDatabaseSource.CreateDatabaseProviderType(Parent, ReadOnly);
				if(null != itemDatabaseProviderType)
				{
					m_ObjectCountDatabaseSource++;
					itemDatabaseProviderType.Root(m_Root);
					itemDatabaseProviderType.Identification(ID);
					m_Root.Cache.AddObject(itemDatabaseProviderType);
				}// if
			}// if
			return(itemDatabaseProviderType);
		}
// ******************************************************************
		internal DatabaseProviderTypes CreateDatabaseProviderTypes(DataObjectBase Parent, bool ReadOnly)
		{
			// A new provider type collection is created per call, identified by NewGuid and cached
			// immediately.
			DatabaseProviderTypes itemDatabaseProviderTypes = m_FactoryDatabaseSource.CreateDatabaseProviderTypes(Parent, ReadOnly);
			if(null != itemDatabaseProviderTypes)
			{
				m_ObjectCountDatabaseSource++;
				itemDatabaseProviderTypes.Root(m_Root);
				itemDatabaseProviderTypes.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(itemDatabaseProviderTypes);
			}// if
			return(itemDatabaseProviderTypes);
		}

// ******************************************************************
		internal DatabaseProviderTypeHistory CreateDatabaseProviderTypeHistory(Root root, DataObjectBase Parent)
		{
			// A provider type history entry takes Parent at creation and the caller's root
			// afterwards.
			DatabaseProviderTypeHistory sType = m_FactoryDatabaseSource.CreateDatabaseProviderTypeHistory(Parent);
			if(sType != null)
			{
				sType.SetRoot(root);
				m_ObjectCountDatabaseSource++;
			}// if
			return(sType);
		}// CreateDatabaseProviderTypeHistory

		/// <summary>
		/// The provider type history collection follows the same two-step build of creation and
		/// then Init, counted under the database-source counter.
		/// </summary>
		internal DatabaseProviderTypeHistories CreateDatabaseProviderTypeHistories(Root root, DataObjectBase Parent)
		{
			DatabaseProviderTypeHistories sTypes = m_FactoryDatabaseSource.CreateDatabaseProviderTypeHistories();
			if(sTypes != null)
			{
				sTypes.Init(root, Parent);
				m_ObjectCountDatabaseSource++;
			}
			return(sTypes);
		}// CreateDatabaseProviderTypeHistories

// ******************************************************************
// * MetaDataType
// ******************************************************************
		internal MetaDataType CreateMetaDataType(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// Meta data types use the general m_Factory and the plain m_ObjectCount counter,
			// separate from the database-source and modelling counters.
			MetaDataType itemMetaDataType = (MetaDataType)m_Root.Cache.GetObject(ID);
			if(null == itemMetaDataType)
			{
				// The factory runs on a cache miss only, with the caller's Parent and ReadOnly.
				itemMetaDataType = m_Factory.CreateMetaDataType(Parent, ReadOnly);
				if(null != itemMetaDataType)
				{
					// m_ObjectCount grows here only when the miss produced an object.
					m_ObjectCount++;
					itemMetaDataType.Root(m_Root);
					itemMetaDataType.Identification(ID);
					m_Root.Cache.AddObject(itemMetaDataType);
				}// if
			}// if
			return(itemMetaDataType);
		}
// ******************************************************************
		internal MetaDataTypes CreateMetaDataTypes(DataObjectBase Parent, bool ReadOnly)
		{
			// Meta data type collections use the fresh-Guid pattern and are counted in
			// m_ObjectCount.
			MetaDataTypes itemMetaDataTypes = m_Factory.CreateMetaDataTypes(Parent, ReadOnly);
			if(null != itemMetaDataTypes)
			{
				m_ObjectCount++;
				itemMetaDataTypes.Root(m_Root);
				itemMetaDataTypes.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(itemMetaDataTypes);
			}// if
			return(itemMetaDataTypes);
		}

// ******************************************************************
// * MetaTableType
// ******************************************************************
		internal MetaTableType CreateMetaTableType(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// Meta table types work the same way: a cached lookup by ID, then m_Factory on a miss.
			MetaTableType itemMetaTableType = (MetaTableType)m_Root.Cache.GetObject(ID);
			if(null == itemMetaTableType)
			{
				itemMetaTableType = m_Factory.CreateMetaTableType(Parent, ReadOnly);
				if(null != itemMetaTableType)
				{
					// Cache hits leave m_ObjectCount as it was; only new meta table types add one.
					m_ObjectCount++;
					itemMetaTableType.Root(m_Root);
					itemMetaTableType.Identification(ID);
					m_Root.Cache.AddObject(itemMetaTableType);
				}// if
			}// if
			return(itemMetaTableType);
		}
// ******************************************************************
		internal MetaTableTypes CreateMetaTableTypes(DataObjectBase Parent, bool ReadOnly)
		{
			// Every call yields a new meta table type collection, rooted at m_Root and cached
			// under a new Guid.
			MetaTableTypes itemMetaTableTypes = m_Factory.CreateMetaTableTypes(Parent, ReadOnly);
			if(null != itemMetaTableTypes)
			{
				m_ObjectCount++;
				itemMetaTableTypes.Root(m_Root);
				itemMetaTableTypes.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(itemMetaTableTypes);
			}// if
			return(itemMetaTableTypes);
		}

// ******************************************************************
// * Model
// ******************************************************************
		internal Model CreateModel(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// Models come from m_FactoryModelling and are counted in m_ObjectCountModelling, as is
			// every other modelling item in the rest of this class.
			Model itemModel = (Model)m_Root.Cache.GetObject(ID);
			if(null == itemModel)
			{
				// Reached only when the cache has no model for ID; a hit returns the stored model
				// and ignores Parent and ReadOnly.
				itemModel = m_FactoryModelling.CreateModel(Parent, ReadOnly);
				if(null != itemModel)
				{
					m_ObjectCountModelling++;
					itemModel.Root(m_Root);
					itemModel.Identification(ID);
					// The model is cached after identification, so a later call that gets it from
					// GetObject(ID) reuses it instead of building another.
					m_Root.Cache.AddObject(itemModel);
				}// if
			}// if
			return(itemModel);
		}
// ******************************************************************
		internal Models CreateModels(DataObjectBase Parent, bool ReadOnly)
		{
			// Each call creates a new models collection under its own Guid, even for a Parent that
			// already has one.
			Models itemModels = m_FactoryModelling.CreateModels(Parent, ReadOnly);
			if(null != itemModels)
			{
				m_ObjectCountModelling++;
				itemModels.Root(m_Root);
				itemModels.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(itemModels);
			}// if
			return(itemModels);
		}

// ******************************************************************
		internal ModelHistory CreateModelHistory(Root root, DataObjectBase Parent)
		{
			// A model history entry is created from Parent and bound to the supplied root; it gets
			// no ID and no cache entry.
			ModelHistory sType = m_FactoryModelling.CreateModelHistory(Parent);
			if(sType != null)
			{
				sType.SetRoot(root);
				m_ObjectCountModelling++;
			}// if
			return(sType);
		}// CreateModelHistory

		/// <summary>
		/// The model history collection is built in three steps: factory first, then Init(root,
		/// Parent), then the counter.
		/// </summary>
		internal ModelHistories CreateModelHistories(Root root, DataObjectBase Parent)
		{
			ModelHistories sTypes = m_FactoryModelling.CreateModelHistories();
			if(sTypes != null)
			{
				sTypes.Init(root, Parent);
				m_ObjectCountModelling++;
			}
			return(sTypes);
		}// CreateModelHistories


// ******************************************************************
		internal ModelApplicationView CreateModelApplicationView(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// Application views are cached by ID, and a miss hands Parent and ReadOnly to the
			// modelling factory.
			ModelApplicationView itemModelApplicationView = (ModelApplicationView)m_Root.Cache.GetObject(ID);
			if(null == itemModelApplicationView)
			{
				itemModelApplicationView = m_FactoryModelling.CreateModelApplicationView(Parent, ReadOnly);
				if(null != itemModelApplicationView)
				{
					// Incremented before rooting. If a later step throws, the count already
					// includes a view that never reached the cache.
					m_ObjectCountModelling++;
					itemModelApplicationView.Root(m_Root);
					itemModelApplicationView.Identification(ID);
					m_Root.Cache.AddObject(itemModelApplicationView);
				}// if
			}// if
			return(itemModelApplicationView);
		}
// ******************************************************************
		internal ModelApplicationViews CreateModelApplicationViews(DataObjectBase Parent, bool ReadOnly)
		{
			// Each call returns a new application view collection with a fresh Guid.
			ModelApplicationViews itemModelApplicationViews = m_FactoryModelling.CreateModelApplicationViews(Parent, ReadOnly);
			if(null != itemModelApplicationViews)
			{
				m_ObjectCountModelling++;
				itemModelApplicationViews.Root(m_Root);
				itemModelApplicationViews.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(itemModelApplicationViews);
			}// if
			return(itemModelApplicationViews);
		}


// ******************************************************************
		internal ModelApplicationViewHistory CreateModelApplicationViewHistory(Root root, DataObjectBase Parent)
		{
			// An application view history entry is rooted via SetRoot with the caller's root and
			// is never cached here.
			ModelApplicationViewHistory sType = m_FactoryModelling.CreateModelApplicationViewHistory(Parent);
			if(sType != null)
			{
				sType.SetRoot(root);
				m_ObjectCountModelling++;
			}// if
			return(sType);
		}// CreateModelApplicationViewHistory

		/// <summary>
		/// The application view history collection gets root and Parent through Init after the
		/// parameterless factory call.
		/// </summary>
		internal ModelApplicationViewHistories CreateModelApplicationViewHistories(Root root, DataObjectBase Parent)
		{
			ModelApplicationViewHistories sTypes = m_FactoryModelling.CreateModelApplicationViewHistories();
			if(sTypes != null)
			{
				sTypes.Init(root, Parent);
				m_ObjectCountModelling++;
			}
			return(sTypes);
		}// CreateModelApplicationViewHistories

// ******************************************************************
		internal ModelAttribute CreateModelAttribute(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// Model attributes follow the cached pattern, with the cast tying the stored Guid to
			// ModelAttribute.
			ModelAttribute itemModelAttribute = (ModelAttribute)m_Root.Cache.GetObject(ID);
			if(null == itemModelAttribute)
			{
				// On a miss the modelling factory creates the attribute; on null the method
				// returns null and caches nothing.
				itemModelAttribute = m_FactoryModelling.CreateModelAttribute(Parent, ReadOnly);
				if(null != itemModelAttribute)
				{
					m_ObjectCountModelling++;
					itemModelAttribute.Root(m_Root);
					itemModelAttribute.Identification(ID);
					m_Root.Cache.AddObject(itemModelAttribute);
				}// if
			}// if
			return(itemModelAttribute);
		}
// ******************************************************************
		internal ModelAttributes CreateModelAttributes(DataObjectBase Parent, bool ReadOnly)
		{
			// A new attributes collection is created per call, identified with NewGuid and cached.
			ModelAttributes itemModelAttributes = m_FactoryModelling.CreateModelAttributes(Parent, ReadOnly);
			if(null != itemModelAttributes)
			{
				m_ObjectCountModelling++;
				itemModelAttributes.Root(m_Root);
				itemModelAttributes.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(itemModelAttributes);
			}// if
			return(itemModelAttributes);
		}


// ******************************************************************
		internal ModelAttributeHistory CreateModelAttributeHistory(Root root, DataObjectBase Parent)
		{
			// A single attribute history entry is counted in m_ObjectCountModelling like the
			// attributes themselves.
			ModelAttributeHistory sType = m_FactoryModelling.CreateModelAttributeHistory(Parent);
			if(sType != null)
			{
				sType.SetRoot(root);
				m_ObjectCountModelling++;
			}// if
			return(sType);
		}// CreateModelAttributeHistory

		/// <summary>
		/// The attribute history collection uses Init to receive both root and Parent after
		/// creation.
		/// </summary>
		internal ModelAttributeHistories CreateModelAttributeHistories(Root root, DataObjectBase Parent)
		{
			ModelAttributeHistories sTypes = m_FactoryModelling.CreateModelAttributeHistories();
			if(sTypes != null)
			{
				sTypes.Init(root, Parent);
				m_ObjectCountModelling++;
			}
			return(sTypes);
		}// CreateModelAttributeHistories

// ******************************************************************
		internal ModelAttributeTable CreateModelAttributeTable(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// Attribute tables are looked up in the cache by ID before anything is built.
			ModelAttributeTable itemModelAttributeTable = (ModelAttributeTable)m_Root.Cache.GetObject(ID);
			if(null == itemModelAttributeTable)
			{
				// Parent and ReadOnly are applied only on this first build for the ID.
				itemModelAttributeTable = m_FactoryModelling.CreateModelAttributeTable(Parent, ReadOnly);
				if(null != itemModelAttributeTable)
				{
					m_ObjectCountModelling++;
					itemModelAttributeTable.Root(m_Root);
					itemModelAttributeTable.Identification(ID);
					m_Root.Cache.AddObject(itemModelAttributeTable);
				}// if
			}// if
			return(itemModelAttributeTable);
		}
// ******************************************************************
		internal ModelAttributeTables CreateModelAttributeTables(DataObjectBase Parent, bool ReadOnly)
		{
			// Attribute table collections get a new Guid every time and are not looked up first.
			ModelAttributeTables itemModelAttributeTables = m_FactoryModelling.CreateModelAttributeTables(Parent, ReadOnly);
			if(null != itemModelAttributeTables)
			{
				m_ObjectCountModelling++;
				itemModelAttributeTables.Root(m_Root);
				itemModelAttributeTables.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(itemModelAttributeTables);
			}// if
			return(itemModelAttributeTables);
		}


// ******************************************************************
		internal ModelAttributeTableHistory CreateModelAttributeTableHistory(Root root, DataObjectBase Parent)
		{
			// An attribute table history entry is bound to the caller's root; no ID is set.
			ModelAttributeTableHistory sType = m_FactoryModelling.CreateModelAttributeTableHistory(Parent);
			if(sType != null)
			{
				sType.SetRoot(root);
				m_ObjectCountModelling++;
			}// if
			return(sType);
		}// CreateModelAttributeTableHistory

		/// <summary>
		/// Creation of the attribute table history collection, then Init, then the counter.
		/// </summary>
		internal ModelAttributeTableHistories CreateModelAttributeTableHistories(Root root, DataObjectBase Parent)
		{
			ModelAttributeTableHistories sTypes = m_FactoryModelling.CreateModelAttributeTableHistories();
			if(sTypes != null)
			{
				sTypes.Init(root, Parent);
				m_ObjectCountModelling++;
			}
			return(sTypes);
		}// CreateModelAttributeTableHistories

// ******************************************************************
		internal ModelAttributeTableMap CreateModelAttributeTableMap(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// Attribute table maps are keyed by the caller's Guid and reused from the cache when
			// present.
			ModelAttributeTableMap itemModelAttributeTableMap = (ModelAttributeTableMap)m_Root.Cache.GetObject(ID);
			if(null == itemModelAttributeTableMap)
			{
				itemModelAttributeTableMap = m_FactoryModelling.CreateModelAttributeTableMap(Parent, ReadOnly);
				if(null != itemModelAttributeTableMap)
				{
					// Counting happens only on the creation branch, never on a cache hit.
					m_ObjectCountModelling++;
					itemModelAttributeTableMap.Root(m_Root);
					itemModelAttributeTableMap.Identification(ID);
					m_Root.Cache.AddObject(itemModelAttributeTableMap);
				}// if
			}// if
			return(itemModelAttributeTableMap);
		}
// ******************************************************************
		internal ModelAttributeTableMaps CreateModelAttributeTableMaps(DataObjectBase Parent, bool ReadOnly)
		{
			// A fresh maps collection and a fresh Guid are made per call.
			ModelAttributeTableMaps itemModelAttributeTableMaps = m_FactoryModelling.CreateModelAttributeTableMaps(Parent, ReadOnly);
			if(null != itemModelAttributeTableMaps)
			{
				m_ObjectCountModelling++;
				itemModelAttributeTableMaps.Root(m_Root);
				itemModelAttributeTableMaps.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(itemModelAttributeTableMaps);
			}// if
			return(itemModelAttributeTableMaps);
		}


// ******************************************************************
		internal ModelAttributeTableMapHistory CreateModelAttributeTableMapHistory(Root root, DataObjectBase Parent)
		{
			// A map history entry takes Parent from the factory call and root from SetRoot.
			ModelAttributeTableMapHistory sType = m_FactoryModelling.CreateModelAttributeTableMapHistory(Parent);
			if(sType != null)
			{
				sType.SetRoot(root);
				m_ObjectCountModelling++;
			}// if
			return(sType);
		}// CreateModelAttributeTableMapHistory

		/// <summary>
		/// The map history collection is wired after creation by Init with root and Parent.
		/// </summary>
		internal ModelAttributeTableMapHistories CreateModelAttributeTableMapHistories(Root root, DataObjectBase Parent)
		{
			ModelAttributeTableMapHistories sTypes = m_FactoryModelling.CreateModelAttributeTableMapHistories();
			if(sTypes != null)
			{
				sTypes.Init(root, Parent);
				m_ObjectCountModelling++;
			}
			return(sTypes);
		}// CreateModelAttributeTableMapHistories

// ******************************************************************
		internal ModelCube CreateModelCube(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// Cubes are cached by ID; the stored cube is returned as is when found.
			ModelCube itemModelCube = (ModelCube)m_Root.Cache.GetObject(ID);
			if(null == itemModelCube)
			{
				// The modelling factory builds the cube only when the cache lookup came back null.
				itemModelCube = m_FactoryModelling.CreateModelCube(Parent, ReadOnly);
				if(null != itemModelCube)
				{
					m_ObjectCountModelling++;
					itemModelCube.Root(m_Root);
					itemModelCube.Identification(ID);
					// Stored under the ID set just above, rooted at m_Root.
					m_Root.Cache.AddObject(itemModelCube);
				}// if
			}// if
			return(itemModelCube);
		}
// ******************************************************************
		internal ModelCubes CreateModelCubes(DataObjectBase Parent, bool ReadOnly)
		{
			// Each call creates a cubes collection under a new Guid and adds it to the cache.
			ModelCubes itemModelCubes = m_FactoryModelling.CreateModelCubes(Parent, ReadOnly);
			if(null != itemModelCubes)
			{
				m_ObjectCountModelling++;
				itemModelCubes.Root(m_Root);
				itemModelCubes.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(itemModelCubes);
			}// if
			return(itemModelCubes);
		}


// ******************************************************************
		internal ModelCubeHistory CreateModelCubeHistory(Root root, DataObjectBase Parent)
		{
			// A cube history entry gets the caller's root and is counted, but it is not cached.
			ModelCubeHistory sType = m_FactoryModelling.CreateModelCubeHistory(Parent);
			if(sType != null)
			{
				sType.SetRoot(root);
				m_ObjectCountModelling++;
			}// if
			return(sType);
		}// CreateModelCubeHistory

		/// <summary>
		/// The cube history collection takes root and Parent through Init rather than through the
		/// factory.
		/// </summary>
		internal ModelCubeHistories CreateModelCubeHistories(Root root, DataObjectBase Parent)
		{
			ModelCubeHistories sTypes = m_FactoryModelling.CreateModelCubeHistories();
			if(sTypes != null)
			{
				sTypes.Init(root, Parent);
				m_ObjectCountModelling++;
			}
			return(sTypes);
		}// CreateModelCubeHistories



// ******************************************************************
		internal ModelCubeDimension CreateModelCubeDimension(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// Cube dimensions use the keyed lookup, with one instance per ID once cached.
			ModelCubeDimension itemModelCubeDimension = (ModelCubeDimension)m_Root.Cache.GetObject(ID);
			if(null == itemModelCubeDimension)
			{
				// Parent and ReadOnly are passed on only for a new dimension; a cached one keeps
				// whatever it was built with.
				itemModelCubeDimension = m_FactoryModelling.CreateModelCubeDimension(Parent, ReadOnly);
				if(null != itemModelCubeDimension)
				{
					m_ObjectCountModelling++;
					itemModelCubeDimension.Root(m_Root);
					itemModelCubeDimension.Identification(ID);
					m_Root.Cache.AddObject(itemModelCubeDimension);
				}// if
			}// if
			return(itemModelCubeDimension);
		}
// ******************************************************************
		internal ModelCubeDimensions CreateModelCubeDimensions(DataObjectBase Parent, bool ReadOnly)
		{
			// A cube dimensions collection is created, rooted and cached under a fresh Guid on
			// every call.
			ModelCubeDimensions itemModelCubeDimensions = m_FactoryModelling.CreateModelCubeDimensions(Parent, ReadOnly);
			if(null != itemModelCubeDimensions)
			{
				m_ObjectCountModelling++;
				itemModelCubeDimensions.Root(m_Root);
				itemModelCubeDimensions.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(itemModelCubeDimensions);
			}// if
			return(itemModelCubeDimensions);
		}


// ******************************************************************
		internal ModelCubeDimensionHistory CreateModelCubeDimensionHistory(Root root, DataObjectBase Parent)
		{
			// A cube dimension history entry is bound through SetRoot to the supplied root.
			ModelCubeDimensionHistory sType = m_FactoryModelling.CreateModelCubeDimensionHistory(Parent);
			if(sType != null)
			{
				sType.SetRoot(root);
				m_ObjectCountModelling++;
			}// if
			return(sType);
		}// CreateModelCubeDimensionHistory

		/// <summary>
		/// The cube dimension history collection uses the same creation, Init and count order as
		/// the other history collections.
		/// </summary>
		internal ModelCubeDimensionHistories CreateModelCubeDimensionHistories(Root root, DataObjectBase Parent)
		{
			ModelCubeDimensionHistories sTypes = m_FactoryModelling.CreateModelCubeDimensionHistories();
			if(sTypes != null)
			{
				sTypes.Init(root, Parent);
				m_ObjectCountModelling++;
			}
			return(sTypes);
		}// CreateModelCubeDimensionHistories

// ******************************************************************
		internal ModelCubeRule CreateModelCubeRule(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// Cube rules are looked up by ID first; the cast assumes the cached object under ID is
			// a ModelCubeRule.
			ModelCubeRule itemModelCubeRule = (ModelCubeRule)m_Root.Cache.GetObject(ID);
			if(null == itemModelCubeRule)
			{
				// The rule is created by the modelling factory on a miss and registered only if
				// non-null.
				itemModelCubeRule = m_FactoryModelling.CreateModelCubeRule(Parent, ReadOnly);
				if(null != itemModelCubeRule)
				{
					m_ObjectCountModelling++;
					itemModelCubeRule.Root(m_Root);
					itemModelCubeRule.Identification(ID);
					m_Root.Cache.AddObject(itemModelCubeRule);
				}// if
			}// if
			return(itemModelCubeRule);
		}
// ******************************************************************
		internal ModelCubeRules CreateModelCubeRules(DataObjectBase Parent, bool ReadOnly)
		{
			// Rule collections are always new per call, each under its own Guid.
			ModelCubeRules itemModelCubeRules = m_FactoryModelling.CreateModelCubeRules(Parent, ReadOnly);
			if(null != itemModelCubeRules)
			{
				m_ObjectCountModelling++;
				itemModelCubeRules.Root(m_Root);
				itemModelCubeRules.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(itemModelCubeRules);
			}// if
			return(itemModelCubeRules);
		}


// ******************************************************************
		internal ModelCubeRuleHistory CreateModelCubeRuleHistory(Root root, DataObjectBase Parent)
		{
			// A rule history entry is rooted with the caller's root, with no ID and no cache
			// entry.
			ModelCubeRuleHistory sType = m_FactoryModelling.CreateModelCubeRuleHistory(Parent);
			if(sType != null)
			{
				sType.SetRoot(root);
				m_ObjectCountModelling++;
			}// if
			return(sType);
		}// CreateModelCubeRuleHistory

		/// <summary>
		/// The rule history collection is wired by Init after the factory call.
		/// </summary>
		internal ModelCubeRuleHistories CreateModelCubeRuleHistories(Root root, DataObjectBase Parent)
		{
			ModelCubeRuleHistories sTypes = m_FactoryModelling.CreateModelCubeRuleHistories();
			if(sTypes != null)
			{
				sTypes.Init(root, Parent);
				m_ObjectCountModelling++;
			}
			return(sTypes);
		}// CreateModelCubeRuleHistories

// ******************************************************************
		internal ModelCubeStep CreateModelCubeStep(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// Cube steps are reused from the cache when stored under ID.
			ModelCubeStep itemModelCubeStep = (ModelCubeStep)m_Root.Cache.GetObject(ID);
			if(null == itemModelCubeStep)
			{
				// Created only on a miss; the null result of a failed creation is returned without
				// registration.
				itemModelCubeStep = m_FactoryModelling.CreateModelCubeStep(Parent, ReadOnly);
				if(null != itemModelCubeStep)
				{
					m_ObjectCountModelling++;
					itemModelCubeStep.Root(m_Root);
					itemModelCubeStep.Identification(ID);
					m_Root.Cache.AddObject(itemModelCubeStep);
				}// if
			}// if
			return(itemModelCubeStep);
		}
// ******************************************************************
		internal ModelCubeSteps CreateModelCubeSteps(DataObjectBase Parent, bool ReadOnly)
		{
			// Each call yields a separate steps collection with a fresh Guid.
			ModelCubeSteps itemModelCubeSteps = m_FactoryModelling.CreateModelCubeSteps(Parent, ReadOnly);
			if(null != itemModelCubeSteps)
			{
				m_ObjectCountModelling++;
				itemModelCubeSteps.Root(m_Root);
				itemModelCubeSteps.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(itemModelCubeSteps);
			}// if
			return(itemModelCubeSteps);
		}


// ******************************************************************
		internal ModelCubeStepHistory CreateModelCubeStepHistory(Root root, DataObjectBase Parent)
		{
			// A step history entry is created from Parent and attached to the given root.
			ModelCubeStepHistory sType = m_FactoryModelling.CreateModelCubeStepHistory(Parent);
			if(sType != null)
			{
				sType.SetRoot(root);
				m_ObjectCountModelling++;
			}// if
			return(sType);
		}// CreateModelCubeStepHistory

		/// <summary>
		/// The step history collection gets root and Parent through Init, and the count is raised
		/// afterwards.
		/// </summary>
		internal ModelCubeStepHistories CreateModelCubeStepHistories(Root root, DataObjectBase Parent)
		{
			ModelCubeStepHistories sTypes = m_FactoryModelling.CreateModelCubeStepHistories();
			if(sTypes != null)
			{
				sTypes.Init(root, Parent);
				m_ObjectCountModelling++;
			}
			return(sTypes);
		}// CreateModelCubeStepHistories

// ******************************************************************
		internal ModelDimension CreateModelDimension(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// Model dimensions use the keyed cache lookup before the modelling factory is
			// consulted.
			ModelDimension itemModelDimension = (ModelDimension)m_Root.Cache.GetObject(ID);
			if(null == itemModelDimension)
			{
				itemModelDimension = m_FactoryModelling.CreateModelDimension(Parent, ReadOnly);
				if(null != itemModelDimension)
				{
					// The counter rises only for newly built dimensions, never for ones returned
					// from the cache.
					m_ObjectCountModelling++;
					itemModelDimension.Root(m_Root);
					itemModelDimension.Identification(ID);
					m_Root.Cache.AddObject(itemModelDimension);
				}// if
			}// if
			return(itemModelDimension);
		}
// ******************************************************************
		internal ModelDimensions CreateModelDimensions(DataObjectBase Parent, bool ReadOnly)
		{
			// A new dimensions collection is created under a new Guid and cached.
			ModelDimensions itemModelDimensions = m_FactoryModelling.CreateModelDimensions(Parent, ReadOnly);
			if(null != itemModelDimensions)
			{
				m_ObjectCountModelling++;
				itemModelDimensions.Root(m_Root);
				itemModelDimensions.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(itemModelDimensions);
			}// if
			return(itemModelDimensions);
		}


// ******************************************************************
		internal ModelDimensionHistory CreateModelDimensionHistory(Root root, DataObjectBase Parent)
		{
			// A dimension history entry gets SetRoot with the caller's root, and no ID.
			ModelDimensionHistory sType = m_FactoryModelling.CreateModelDimensionHistory(Parent);
			if(sType != null)
			{
				sType.SetRoot(root);
				m_ObjectCountModelling++;
			}// if
			return(sType);
		}// CreateModelDimensionHistory

		/// <summary>
		/// The dimension history collection is built bare and then initialised with root and
		/// Parent.
		/// </summary>
		internal ModelDimensionHistories CreateModelDimensionHistories(Root root, DataObjectBase Parent)
		{
			ModelDimensionHistories sTypes = m_FactoryModelling.CreateModelDimensionHistories();
			if(sTypes != null)
			{
				sTypes.Init(root, Parent);
				m_ObjectCountModelling++;
			}
			return(sTypes);
		}// CreateModelDimensionHistories

// ******************************************************************
		internal ModelDimensionAttributeTable CreateModelDimensionAttributeTable(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// Dimension attribute tables are looked up by ID; a hit skips creation and counting.
			ModelDimensionAttributeTable itemModelDimensionAttributeTable = (ModelDimensionAttributeTable)m_Root.Cache.GetObject(ID);
			if(null == itemModelDimensionAttributeTable)
			{
				// On a miss the factory builds the table with the caller's Parent and ReadOnly.
				itemModelDimensionAttributeTable = m_FactoryModelling.CreateModelDimensionAttributeTable(Parent, ReadOnly);
				if(null != itemModelDimensionAttributeTable)
				{
					m_ObjectCountModelling++;
					itemModelDimensionAttributeTable.Root(m_Root);
					itemModelDimensionAttributeTable.Identification(ID);
					m_Root.Cache.AddObject(itemModelDimensionAttributeTable);
				}// if
			}// if
			return(itemModelDimensionAttributeTable);
		}
// ******************************************************************
		internal ModelDimensionAttributeTables CreateModelDimensionAttributeTables(DataObjectBase Parent, bool ReadOnly)
		{
			// Collections of dimension attribute tables are never reused; each gets a new Guid.
			ModelDimensionAttributeTables itemModelDimensionAttributeTables = m_FactoryModelling.CreateModelDimensionAttributeTables(Parent, ReadOnly);
			if(null != itemModelDimensionAttributeTables)
			{
				m_ObjectCountModelling++;
				itemModelDimensionAttributeTables.Root(m_Root);
				itemModelDimensionAttributeTables.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(itemModelDimensionAttributeTables);
			}// if
			return(itemModelDimensionAttributeTables);
		}


// ******************************************************************
		internal ModelDimensionAttributeTableHistory CreateModelDimensionAttributeTableHistory(Root root, DataObjectBase Parent)
		{
			// A single history entry for a dimension attribute table is rooted via SetRoot and
			// counted.
			ModelDimensionAttributeTableHistory sType = m_FactoryModelling.CreateModelDimensionAttributeTableHistory(Parent);
			if(sType != null)
			{
				sType.SetRoot(root);
				m_ObjectCountModelling++;
			}// if
			return(sType);
		}// CreateModelDimensionAttributeTableHistory

		/// <summary>
		/// The matching history collection is initialised with root and Parent after creation.
		/// </summary>
		internal ModelDimensionAttributeTableHistories CreateModelDimensionAttributeTableHistories(Root root, DataObjectBase Parent)
		{
			ModelDimensionAttributeTableHistories sTypes = m_FactoryModelling.CreateModelDimensionAttributeTableHistories();
			if(sTypes != null)
			{
				sTypes.Init(root, Parent);
				m_ObjectCountModelling++;
			}
			return(sTypes);
		}// CreateModelDimensionAttributeTableHistories

// ******************************************************************
		internal ModelDimensionAttributeTableStep CreateModelDimensionAttributeTableStep(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// Dimension attribute table steps are keyed by the caller's ID in the shared cache.
			ModelDimensionAttributeTableStep itemModelDimensionAttributeTableStep = (ModelDimensionAttributeTableStep)m_Root.Cache.GetObject(ID);
			if(null == itemModelDimensionAttributeTableStep)
			{
				// Built only when the cache has nothing under ID.
				itemModelDimensionAttributeTableStep = m_FactoryModelling.CreateModelDimensionAttributeTableStep(Parent, ReadOnly);
				if(null != itemModelDimensionAttributeTableStep)
				{
					m_ObjectCountModelling++;
					itemModelDimensionAttributeTableStep.Root(m_Root);
					itemModelDimensionAttributeTableStep.Identification(ID);
					m_Root.Cache.AddObject(itemModelDimensionAttributeTableStep);
				}// if
			}// if
			return(itemModelDimensionAttributeTableStep);
		}
// ******************************************************************
		internal ModelDimensionAttributeTableSteps CreateModelDimensionAttributeTableSteps(DataObjectBase Parent, bool ReadOnly)
		{
			// Every call produces and caches a new steps collection with its own Guid.
			ModelDimensionAttributeTableSteps itemModelDimensionAttributeTableSteps = m_FactoryModelling.CreateModelDimensionAttributeTableSteps(Parent, ReadOnly);
			if(null != itemModelDimensionAttributeTableSteps)
			{
				m_ObjectCountModelling++;
				itemModelDimensionAttributeTableSteps.Root(m_Root);
				itemModelDimensionAttributeTableSteps.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(itemModelDimensionAttributeTableSteps);
			}// if
			return(itemModelDimensionAttributeTableSteps);
		}


// ******************************************************************
		internal ModelDimensionAttributeTableStepHistory CreateModelDimensionAttributeTableStepHistory(Root root, DataObjectBase Parent)
		{
			// A step history entry for a dimension attribute table takes the caller's root, with
			// no ID and no cache entry.
			ModelDimensionAttributeTableStepHistory sType = m_FactoryModelling.CreateModelDimensionAttributeTableStepHistory(Parent);
			if(sType != null)
			{
				sType.SetRoot(root);
				m_ObjectCountModelling++;
			}// if
			return(sType);
		}// CreateModelDimensionAttributeTableStepHistory

		/// <summary>
		/// This history collection receives root and Parent through Init, then is counted.
		/// </summary>
		internal ModelDimensionAttributeTableStepHistories CreateModelDimensionAttributeTableStepHistories(Root root, DataObjectBase Parent)
		{
			ModelDimensionAttributeTableStepHistories sTypes = m_FactoryModelling.CreateModelDimensionAttributeTableStepHistories();
			if(sTypes != null)
			{
				sTypes.Init(root, Parent);
				m_ObjectCountModelling++;
			}
			return(sTypes);
		}// CreateModelDimensionAttributeTableStepHistories

// ******************************************************************
		internal ModelDimensionStep CreateModelDimensionStep(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// Dimension steps are cached by ID, and a hit returns the stored step unchanged.
			ModelDimensionStep itemModelDimensionStep = (ModelDimensionStep)m_Root.Cache.GetObject(ID);
			if(null == itemModelDimensionStep)
			{
				// On a miss the modelling factory creates the step, passing on Parent and
				// ReadOnly.
				itemModelDimensionStep = m_FactoryModelling.CreateModelDimensionStep(Parent, ReadOnly);
				if(null != itemModelDimensionStep)
				{
					m_ObjectCountModelling++;
					itemModelDimensionStep.Root(m_Root);
					itemModelDimensionStep.Identification(ID);
					m_Root.Cache.AddObject(itemModelDimensionStep);
				}// if
			}// if
			return(itemModelDimensionStep);
		}
// ******************************************************************
		internal ModelDimensionSteps CreateModelDimensionSteps(DataObjectBase Parent, bool ReadOnly)
		{
			// Each call creates a new dimension steps collection under a fresh Guid.
			ModelDimensionSteps itemModelDimensionSteps = m_FactoryModelling.CreateModelDimensionSteps(Parent, ReadOnly);
			if(null != itemModelDimensionSteps)
			{
				m_ObjectCountModelling++;
				itemModelDimensionSteps.Root(m_Root);
				itemModelDimensionSteps.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(itemModelDimensionSteps);
			}// if
			return(itemModelDimensionSteps);
		}


// ******************************************************************
		internal ModelDimensionStepHistory CreateModelDimensionStepHistory(Root root, DataObjectBase Parent)
		{
			// A dimension step history entry is created from Parent, bound to the caller's root
			// and counted in m_ObjectCountModelling.
			ModelDimensionStepHistory sType = m_FactoryModelling.CreateModelDimensionStepHistory(Parent);
			if(sType != null)
			{
				sType.SetRoot(root);
				m_ObjectCountModelling++;
			}// if
			return(sType);
		}// CreateModelDimensionStepHistory
	} // class
} // namespace
