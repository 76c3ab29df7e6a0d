/*
 * Creates the reporting-area objects of the tree. Construction goes to one of three factories
 * (m_FactoryReporting, m_FactoryReportingBook or m_Factory), and the result is then wired into the
 * shared m_Root. Single items are looked up by ID in m_Root.Cache and built only on a miss.
 * Collections are built on every call, given a random Guid and registered in that same cache.
 * History entries and history collections are bound to the caller's root argument and are never
 * cached. In each method here, a successful build raises the counter that matches the factory used
 * (m_ObjectCountReporting, m_ObjectCountReportingBook or m_ObjectCount); cache hits and null
 * factory results leave all counters as they were.
 */
using System;
using System.Data.SqlClient;

using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.LogAPI;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Class factory manager object
    /// </summary>
    public sealed partial class ClassFactoryManager
    {
        /// <summary>
        /// CreateReportingHistories
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingHistories CreateReportingHistories(Root root, DataObjectBase Parent)
        {
            // Builds a history collection through m_FactoryReporting. The factory call takes no
            // arguments, so root and parent are supplied afterwards by Init rather than at
            // construction. The result gets no ID and is not put into m_Root.Cache, so nothing in
            // this method hands back an instance from an earlier call.
            ReportingHistories oReportingHistories;

            oReportingHistories = m_FactoryReporting.CreateReportingHistories();
            if (oReportingHistories != null)
            {
                // Init binds the collection to the root passed by the caller, which need not be
                // m_Root, and to Parent. It runs before the counter is raised, so if Init throws,
                // m_ObjectCountReporting stays unchanged.
                oReportingHistories.Init(root, Parent); 
                // Only instances the factory actually produced are counted. A null from the
                // factory skips this block and is returned as null with no count change.
                m_ObjectCountReporting ++;
            }

            return oReportingHistories;

        }

        /// <summary>
        /// CreateReportingAlias
        /// </summary>
        /// <param name="ID">System.Guid</param>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingAlias CreateReportingAlias(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // Get-or-create by ID. m_Root.Cache is consulted first, and only on a miss is a new
            // alias built through m_FactoryReporting. On a hit the cached instance is returned as
            // it is: Parent and ReadOnly are ignored and the counter is not raised. For example, a
            // second call with the same ID returns the object from the first call and leaves
            // m_ObjectCountReporting where it was.
            ReportingAlias oReportingAlias;

            // Because of the direct cast, an ID cached under an object of another type raises
            // InvalidCastException rather than reaching the creation branch. When GetObject yields
            // null, the creation branch runs.
            oReportingAlias = (ReportingAlias)m_Root.Cache.GetObject(ID);
            if (oReportingAlias == null)
            {
                // The factory may return null. Then nothing is cached or counted, and the next
                // call with the same ID asks the factory again.
                oReportingAlias = m_FactoryReporting.CreateReportingAlias(Parent, ReadOnly);
                if (oReportingAlias != null)
                {
                    m_ObjectCountReporting ++;
                    // Root and Identification are both set before AddObject. The cache receives
                    // only the object, so the ID that a later GetObject(ID) is matched against has
                    // to be on the object already.
                    oReportingAlias.Root(m_Root);
                    oReportingAlias.Identification(ID);    
                    m_Root.Cache.AddObject(oReportingAlias);
                }
            }
            // Returns the cached instance, the newly registered one, or null when the cache missed
            // and the factory produced nothing.
            return oReportingAlias;

        }
        /// <summary>
        /// CreateReportingAliass
        /// </summary>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingAliass CreateReportingAliass(DataObjectBase Parent, bool ReadOnly)
        {
            // Collection counterpart of CreateReportingAlias. There is no cache lookup: each call
            // asks m_FactoryReporting for a new collection and registers it in m_Root.Cache. The
            // parent is a DataObjectBase here, while the single-alias method takes a
            // DataCollectionBase parent.
            ReportingAliass oReportingAliass;

            oReportingAliass = m_FactoryReporting.CreateReportingAliass(Parent, ReadOnly);
            if (oReportingAliass != null)
            {
                m_ObjectCountReporting ++;
                oReportingAliass.Root(m_Root);
                // Each call gets a new Guid, so two calls with the same Parent add two cache
                // entries under different IDs and raise m_ObjectCountReporting by two.
                oReportingAliass.Identification(System.Guid.NewGuid());    
                m_Root.Cache.AddObject(oReportingAliass);
            }

            return oReportingAliass;

        }

        /// <summary>
        /// CreateReportingAliasHistory
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingAliasHistory CreateReportingAliasHistory(Root root, DataObjectBase Parent)
        {
            // A single alias history entry. Unlike the alias itself it takes no ID, is neither
            // looked up in nor added to m_Root.Cache, and takes its root from the root argument
            // rather than from m_Root.
            ReportingAliasHistory oReportingAliasHistory;

            // Parent goes straight to the factory here, whereas the history-collection methods
            // hand Parent over later through Init.
            oReportingAliasHistory = m_FactoryReporting.CreateReportingAliasHistory(Parent);
            if (oReportingAliasHistory != null)
            {
                
                // SetRoot runs before the counter is raised. If it throws, the entry is not
                // counted and nothing is returned to the caller.
                oReportingAliasHistory.SetRoot(root); 
                m_ObjectCountReporting ++;
            }

            return oReportingAliasHistory;

        }

        /// <summary>
        /// CreateReportingAliasHistories
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingAliasHistories CreateReportingAliasHistories(Root root, DataObjectBase Parent)
        {
            // Same shape as CreateReportingHistories: a parameterless factory call, then
            // Init(root, Parent), then a count on m_ObjectCountReporting. The collection stays out
            // of m_Root.Cache.
            ReportingAliasHistories oReportingAliasHistories;

            oReportingAliasHistories = m_FactoryReporting.CreateReportingAliasHistories();
            if (oReportingAliasHistories != null)
            {
                // The factory call passes neither root nor parent, so this Init call is the only
                // place in the method where they are supplied.
                oReportingAliasHistories.Init(root, Parent); 
                m_ObjectCountReporting ++;
            }

            return oReportingAliasHistories;

        }


        /// <summary>
        /// CreateReportingBook
        /// </summary>
        /// <param name="ID">System.Guid</param>
        /// <param name="idIDReportingBookType">ID of ReportingBookType</param>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingBook CreateReportingBook(System.Guid ID, System.Guid idIDReportingBookType, DataCollectionBase Parent, bool ReadOnly)
        {
            // Get-or-create for a book, built by m_FactoryReportingBook and counted in
            // m_ObjectCountReportingBook rather than in the reporting counter. Besides Parent and
            // ReadOnly, it forwards idIDReportingBookType to the factory, but only on a cache
            // miss. If ID is already cached, the returned book keeps whatever type it was created
            // with, even when a different type ID is passed.
            ReportingBook oReportingBook;

            // Example: a first call with ID A misses, builds a book, caches it under A and raises
            // the book counter from 0 to 1. A second call with A hits the cache and returns the
            // same book, and the counter stays at 1.
            oReportingBook = (ReportingBook)m_Root.Cache.GetObject(ID);
            if (oReportingBook == null)
            {
                // This factory takes its arguments in the order Parent, type ID, ReadOnly.
                oReportingBook = m_FactoryReportingBook.CreateReportingBook(Parent, idIDReportingBookType, ReadOnly);
                if (oReportingBook != null)
                {
                    m_ObjectCountReportingBook ++;
                    // Each cached item built in this class is attached to m_Root; only the history
                    // methods take a caller-supplied root.
                    oReportingBook.Root(m_Root);
                    oReportingBook.Identification(ID);    
                    m_Root.Cache.AddObject(oReportingBook);
                }
            }
            return oReportingBook;

        }
        /// <summary>
        /// CreateReportingBooks
        /// </summary>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingBooks CreateReportingBooks(DataObjectBase Parent, bool ReadOnly)
        {
            // Builds a new books collection through m_FactoryReportingBook on every call. No type
            // ID is involved at collection level, and the result is cached under a random Guid
            // rather than under an ID the caller chooses.
            ReportingBooks oReportingBooks;

            oReportingBooks = m_FactoryReportingBook.CreateReportingBooks(Parent, ReadOnly);
            if (oReportingBooks != null)
            {
                m_ObjectCountReportingBook ++;
                oReportingBooks.Root(m_Root);
                // A new Guid is drawn on every call, so this method never hands back a collection
                // it created before. CreateReportingBook, by contrast, returns the same book for
                // the same ID.
                oReportingBooks.Identification(System.Guid.NewGuid());    
                m_Root.Cache.AddObject(oReportingBooks);
            }

            return oReportingBooks;

        }

        /// <summary>
        /// CreateReportingBookHistory
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingBookHistory CreateReportingBookHistory(Root root, DataObjectBase Parent)
        {
            // Builds one book history entry through m_FactoryReportingBook and counts it in
            // m_ObjectCountReportingBook. It carries no ID and bypasses m_Root.Cache entirely.
            ReportingBookHistory oReportingBookHistory;

            oReportingBookHistory = m_FactoryReportingBook.CreateReportingBookHistory(Parent);
            if (oReportingBookHistory != null)
            {
                
                // The root comes from the argument, so a history entry can be attached to a root
                // other than m_Root if the caller passes one.
                oReportingBookHistory.SetRoot(root); 
                m_ObjectCountReportingBook ++;
            }

            return oReportingBookHistory;

        }

        /// <summary>
        /// CreateReportingBookHistories
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingBookHistories CreateReportingBookHistories(Root root, DataObjectBase Parent)
        {
            // History collection for books. The factory creates it without arguments; it is then
            // bound with Init(root, Parent) before being counted and returned. A null from the
            // factory is returned unchanged and not counted.
            ReportingBookHistories oReportingBookHistories;

            oReportingBookHistories = m_FactoryReportingBook.CreateReportingBookHistories();
            if (oReportingBookHistories != null)
            {
                oReportingBookHistories.Init(root, Parent); 
                m_ObjectCountReportingBook ++;
            }

            return oReportingBookHistories;

        }


        /// <summary>
        /// CreateReportingBookFolder
        /// </summary>
        /// <param name="ID">System.Guid</param>
        /// <param name="idIDReportingBookFolderType">ID of ReportingBookFolderType</param>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingBookFolder CreateReportingBookFolder(System.Guid ID, System.Guid idIDReportingBookFolderType, DataCollectionBase Parent, bool ReadOnly)
        {
            // Get-or-create for a book folder through m_FactoryReportingBook. Like
            // CreateReportingBook, it forwards a type ID (idIDReportingBookFolderType) to the
            // factory, and does so only when the cache misses.
            ReportingBookFolder oReportingBookFolder;

            // On a hit the existing folder is returned untouched, so its parent, read-only state
            // and type stay as they were when it was first built.
            oReportingBookFolder = (ReportingBookFolder)m_Root.Cache.GetObject(ID);
            if (oReportingBookFolder == null)
            {
                // The folder is counted in m_ObjectCountReportingBook, but its role and user
                // permission and setting objects further down are built by m_FactoryReporting and
                // use the reporting counter.
                oReportingBookFolder = m_FactoryReportingBook.CreateReportingBookFolder(Parent, idIDReportingBookFolderType, ReadOnly);
                if (oReportingBookFolder != null)
                {
                    m_ObjectCountReportingBook ++;
                    // The steps run in order: count, attach m_Root, assign the ID, then register.
                    // Registering last means this method puts into the cache only a folder that
                    // already has both its root and its ID.
                    oReportingBookFolder.Root(m_Root);
                    oReportingBookFolder.Identification(ID);    
                    m_Root.Cache.AddObject(oReportingBookFolder);
                }
            }
            return oReportingBookFolder;

        }
        /// <summary>
        /// CreateReportingBookFolders
        /// </summary>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingBookFolders CreateReportingBookFolders(DataObjectBase Parent, bool ReadOnly)
        {
            // Builds a new folder collection from m_FactoryReportingBook on each call and
            // registers it in m_Root.Cache under a new Guid. As with the other collection methods,
            // the parent is a DataObjectBase, not a DataCollectionBase.
            ReportingBookFolders oReportingBookFolders;

            oReportingBookFolders = m_FactoryReportingBook.CreateReportingBookFolders(Parent, ReadOnly);
            if (oReportingBookFolders != null)
            {
                m_ObjectCountReportingBook ++;
                oReportingBookFolders.Root(m_Root);
                // The random ID keeps repeated calls from colliding in the cache; each call adds
                // its own entry.
                oReportingBookFolders.Identification(System.Guid.NewGuid());    
                m_Root.Cache.AddObject(oReportingBookFolders);
            }

            return oReportingBookFolders;

        }

        /// <summary>
        /// CreateReportingBookFolderHistory
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingBookFolderHistory CreateReportingBookFolderHistory(Root root, DataObjectBase Parent)
        {
            // One folder history entry from m_FactoryReportingBook. It is not cached, has no ID
            // and takes its root from the argument.
            ReportingBookFolderHistory oReportingBookFolderHistory;

            oReportingBookFolderHistory = m_FactoryReportingBook.CreateReportingBookFolderHistory(Parent);
            if (oReportingBookFolderHistory != null)
            {
                
                // A null from the factory skips both SetRoot and the count; the caller receives
                // null.
                oReportingBookFolderHistory.SetRoot(root); 
                m_ObjectCountReportingBook ++;
            }

            return oReportingBookFolderHistory;

        }

        /// <summary>
        /// CreateReportingBookFolderHistories
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingBookFolderHistories CreateReportingBookFolderHistories(Root root, DataObjectBase Parent)
        {
            // Folder history collection: a parameterless factory call, then Init with the caller's
            // root and parent, counted in m_ObjectCountReportingBook.
            ReportingBookFolderHistories oReportingBookFolderHistories;

            oReportingBookFolderHistories = m_FactoryReportingBook.CreateReportingBookFolderHistories();
            if (oReportingBookFolderHistories != null)
            {
                // Init runs only when the factory returned an object, so a null result reaches the
                // caller without Init being attempted.
                oReportingBookFolderHistories.Init(root, Parent); 
                m_ObjectCountReportingBook ++;
            }

            return oReportingBookFolderHistories;

        }


        /// <summary>
        /// CreateReportingBookFolderRolePermission
        /// </summary>
        /// <param name="ID">System.Guid</param>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingBookFolderRolePermission CreateReportingBookFolderRolePermission(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // Get-or-create for a folder role permission. It uses m_FactoryReporting and
            // m_ObjectCountReporting, although the folder it belongs to is built by the book
            // factory.
            ReportingBookFolderRolePermission oReportingBookFolderRolePermission;

            // ID is the only lookup key. Parent takes no part in the lookup, so the same ID
            // requested under two different parents returns one shared object.
            oReportingBookFolderRolePermission = (ReportingBookFolderRolePermission)m_Root.Cache.GetObject(ID);
            if (oReportingBookFolderRolePermission == null)
            {
                // The factory is reached only after a miss, so ReadOnly affects only the instance
                // built here, never one already in the cache.
                oReportingBookFolderRolePermission = m_FactoryReporting.CreateReportingBookFolderRolePermission(Parent, ReadOnly);
                if (oReportingBookFolderRolePermission != null)
                {
                    m_ObjectCountReporting ++;
                    oReportingBookFolderRolePermission.Root(m_Root);
                    // Without this ID, the cache entry made on the next line could not be matched
                    // by a later call with the same ID.
                    oReportingBookFolderRolePermission.Identification(ID);    
                    m_Root.Cache.AddObject(oReportingBookFolderRolePermission);
                }
            }
            return oReportingBookFolderRolePermission;

        }
        /// <summary>
        /// CreateReportingBookFolderRolePermissions
        /// </summary>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingBookFolderRolePermissions CreateReportingBookFolderRolePermissions(DataObjectBase Parent, bool ReadOnly)
        {
            // Builds a new role permission collection through m_FactoryReporting on every call and
            // registers it under a random Guid.
            ReportingBookFolderRolePermissions oReportingBookFolderRolePermissions;

            oReportingBookFolderRolePermissions = m_FactoryReporting.CreateReportingBookFolderRolePermissions(Parent, ReadOnly);
            if (oReportingBookFolderRolePermissions != null)
            {
                m_ObjectCountReporting ++;
                oReportingBookFolderRolePermissions.Root(m_Root);
                // A collection does not reuse the ID of the folder it hangs under; each call
                // generates its own.
                oReportingBookFolderRolePermissions.Identification(System.Guid.NewGuid());    
                m_Root.Cache.AddObject(oReportingBookFolderRolePermissions);
            }

            return oReportingBookFolderRolePermissions;

        }

        /// <summary>
        /// CreateReportingBookFolderRolePermissionHistory
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingBookFolderRolePermissionHistory CreateReportingBookFolderRolePermissionHistory(Root root, DataObjectBase Parent)
        {
            // Role permission history entry built by m_FactoryReporting with Parent passed at
            // construction. The root is set from the argument, and nothing is cached.
            ReportingBookFolderRolePermissionHistory oReportingBookFolderRolePermissionHistory;

            oReportingBookFolderRolePermissionHistory = m_FactoryReporting.CreateReportingBookFolderRolePermissionHistory(Parent);
            if (oReportingBookFolderRolePermissionHistory != null)
            {
                
                // The entry is counted only after SetRoot returns, so the reporting counter
                // reflects entries that reached this point.
                oReportingBookFolderRolePermissionHistory.SetRoot(root); 
                m_ObjectCountReporting ++;
            }

            return oReportingBookFolderRolePermissionHistory;

        }

        /// <summary>
        /// CreateReportingBookFolderRolePermissionHistories
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingBookFolderRolePermissionHistories CreateReportingBookFolderRolePermissionHistories(Root root, DataObjectBase Parent)
        {
            // History collection for folder role permissions. The factory builds it bare, and Init
            // supplies root and parent before the reporting counter is raised.
            ReportingBookFolderRolePermissionHistories oReportingBookFolderRolePermissionHistories;

            oReportingBookFolderRolePermissionHistories = m_FactoryReporting.CreateReportingBookFolderRolePermissionHistories();
            if (oReportingBookFolderRolePermissionHistories != null)
            {
                oReportingBookFolderRolePermissionHistories.Init(root, Parent); 
                m_ObjectCountReporting ++;
            }

            return oReportingBookFolderRolePermissionHistories;

        }


        /// <summary>
        /// CreateReportingBookFolderRoleSetting
        /// </summary>
        /// <param name="ID">System.Guid</param>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingBookFolderRoleSetting CreateReportingBookFolderRoleSetting(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // Get-or-create for a folder role setting through m_FactoryReporting. A cache hit
            // bypasses the factory and the counter; a miss with a null factory result returns null
            // and leaves the cache unchanged.
            ReportingBookFolderRoleSetting oReportingBookFolderRoleSetting;

            // The cast assumes the cached object for this ID is a ReportingBookFolderRoleSetting.
            // An object of another type under the same ID throws InvalidCastException here.
            oReportingBookFolderRoleSetting = (ReportingBookFolderRoleSetting)m_Root.Cache.GetObject(ID);
            if (oReportingBookFolderRoleSetting == null)
            {
                oReportingBookFolderRoleSetting = m_FactoryReporting.CreateReportingBookFolderRoleSetting(Parent, ReadOnly);
                if (oReportingBookFolderRoleSetting != null)
                {
                    m_ObjectCountReporting ++;
                    // m_Root is attached to the new setting, not to any root the caller may be
                    // working with.
                    oReportingBookFolderRoleSetting.Root(m_Root);
                    oReportingBookFolderRoleSetting.Identification(ID);    
                    m_Root.Cache.AddObject(oReportingBookFolderRoleSetting);
                }
            }
            return oReportingBookFolderRoleSetting;

        }
        /// <summary>
        /// CreateReportingBookFolderRoleSettings
        /// </summary>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingBookFolderRoleSettings CreateReportingBookFolderRoleSettings(DataObjectBase Parent, bool ReadOnly)
        {
            // Role setting collection: built new each call by m_FactoryReporting, counted, given a
            // random Guid and cached.
            ReportingBookFolderRoleSettings oReportingBookFolderRoleSettings;

            oReportingBookFolderRoleSettings = m_FactoryReporting.CreateReportingBookFolderRoleSettings(Parent, ReadOnly);
            if (oReportingBookFolderRoleSettings != null)
            {
                m_ObjectCountReporting ++;
                oReportingBookFolderRoleSettings.Root(m_Root);
                // Example: three calls produce three distinct cache entries, and
                // m_ObjectCountReporting rises by three, assuming the factory returns an object
                // each time.
                oReportingBookFolderRoleSettings.Identification(System.Guid.NewGuid());    
                m_Root.Cache.AddObject(oReportingBookFolderRoleSettings);
            }

            return oReportingBookFolderRoleSettings;

        }

        /// <summary>
        /// CreateReportingBookFolderRoleSettingHistory
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingBookFolderRoleSettingHistory CreateReportingBookFolderRoleSettingHistory(Root root, DataObjectBase Parent)
        {
            // Builds one role setting history entry. Parent is passed to the factory and root is
            // applied afterwards with SetRoot; there is no ID and no cache entry.
            ReportingBookFolderRoleSettingHistory oReportingBookFolderRoleSettingHistory;

            oReportingBookFolderRoleSettingHistory = m_FactoryReporting.CreateReportingBookFolderRoleSettingHistory(Parent);
            if (oReportingBookFolderRoleSettingHistory != null)
            {
                
                oReportingBookFolderRoleSettingHistory.SetRoot(root); 
                m_ObjectCountReporting ++;
            }

            return oReportingBookFolderRoleSettingHistory;

        }

        /// <summary>
        /// CreateReportingBookFolderRoleSettingHistories
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingBookFolderRoleSettingHistories CreateReportingBookFolderRoleSettingHistories(Root root, DataObjectBase Parent)
        {
            // Role setting history collection, created with no arguments and completed by
            // Init(root, Parent); counted in m_ObjectCountReporting.
            ReportingBookFolderRoleSettingHistories oReportingBookFolderRoleSettingHistories;

            oReportingBookFolderRoleSettingHistories = m_FactoryReporting.CreateReportingBookFolderRoleSettingHistories();
            if (oReportingBookFolderRoleSettingHistories != null)
            {
                // Root and Parent come straight from the caller. Unlike the cached items, m_Root
                // is not consulted here.
                oReportingBookFolderRoleSettingHistories.Init(root, Parent); 
                m_ObjectCountReporting ++;
            }

            return oReportingBookFolderRoleSettingHistories;

        }


        /// <summary>
        /// CreateReportingBookFolderType
        /// </summary>
        /// <param name="ID">System.Guid</param>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingBookFolderType CreateReportingBookFolderType(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // Get-or-create for a folder type. This is the only pair of methods here that uses the
            // general m_Factory and its counter m_ObjectCount instead of a reporting factory.
            ReportingBookFolderType oReportingBookFolderType;

            // A hit returns the cached type without consulting m_Factory, so m_ObjectCount counts
            // only types built on a miss.
            oReportingBookFolderType = (ReportingBookFolderType)m_Root.Cache.GetObject(ID);
            if (oReportingBookFolderType == null)
            {
                oReportingBookFolderType = m_Factory.CreateReportingBookFolderType(Parent, ReadOnly);
                if (oReportingBookFolderType != null)
                {
                    // Raising m_ObjectCount rather than a reporting counter keeps folder types in
                    // the general tally; they do not show in either reporting count.
                    m_ObjectCount ++;
                    oReportingBookFolderType.Root(m_Root);
                    oReportingBookFolderType.Identification(ID);    
                    m_Root.Cache.AddObject(oReportingBookFolderType);
                }
            }
            return oReportingBookFolderType;

        }
        /// <summary>
        /// CreateReportingBookFolderTypes
        /// </summary>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingBookFolderTypes CreateReportingBookFolderTypes(DataObjectBase Parent, bool ReadOnly)
        {
            // Builds a new folder type collection through m_Factory on each call and registers it
            // under a fresh Guid; counted in m_ObjectCount.
            ReportingBookFolderTypes oReportingBookFolderTypes;

            oReportingBookFolderTypes = m_Factory.CreateReportingBookFolderTypes(Parent, ReadOnly);
            if (oReportingBookFolderTypes != null)
            {
                m_ObjectCount ++;
                oReportingBookFolderTypes.Root(m_Root);
                // Since the ID is random, a caller that needs this collection again must keep the
                // returned reference; this method does not look it up.
                oReportingBookFolderTypes.Identification(System.Guid.NewGuid());    
                m_Root.Cache.AddObject(oReportingBookFolderTypes);
            }

            return oReportingBookFolderTypes;

        }

        /// <summary>
        /// CreateReportingBookFolderUserPermission
        /// </summary>
        /// <param name="ID">System.Guid</param>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingBookFolderUserPermission CreateReportingBookFolderUserPermission(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // Get-or-create for a folder user permission through m_FactoryReporting. The flow
            // matches the role permission: cache lookup by ID, factory on a miss, then count,
            // root, ID and cache registration.
            ReportingBookFolderUserPermission oReportingBookFolderUserPermission;

            // Lookup happens before any construction, so repeated calls with one ID cost a single
            // factory call.
            oReportingBookFolderUserPermission = (ReportingBookFolderUserPermission)m_Root.Cache.GetObject(ID);
            if (oReportingBookFolderUserPermission == null)
            {
                // On a null result nothing further runs and the method returns null; the cache is
                // not touched.
                oReportingBookFolderUserPermission = m_FactoryReporting.CreateReportingBookFolderUserPermission(Parent, ReadOnly);
                if (oReportingBookFolderUserPermission != null)
                {
                    m_ObjectCountReporting ++;
                    oReportingBookFolderUserPermission.Root(m_Root);
                    oReportingBookFolderUserPermission.Identification(ID);    
                    m_Root.Cache.AddObject(oReportingBookFolderUserPermission);
                }
            }
            return oReportingBookFolderUserPermission;

        }
        /// <summary>
        /// CreateReportingBookFolderUserPermissions
        /// </summary>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingBookFolderUserPermissions CreateReportingBookFolderUserPermissions(DataObjectBase Parent, bool ReadOnly)
        {
            // User permission collection: a new instance per call from m_FactoryReporting, counted
            // and cached under a random Guid.
            ReportingBookFolderUserPermissions oReportingBookFolderUserPermissions;

            oReportingBookFolderUserPermissions = m_FactoryReporting.CreateReportingBookFolderUserPermissions(Parent, ReadOnly);
            if (oReportingBookFolderUserPermissions != null)
            {
                m_ObjectCountReporting ++;
                oReportingBookFolderUserPermissions.Root(m_Root);
                oReportingBookFolderUserPermissions.Identification(System.Guid.NewGuid());    
                m_Root.Cache.AddObject(oReportingBookFolderUserPermissions);
            }

            return oReportingBookFolderUserPermissions;

        }

        /// <summary>
        /// CreateReportingBookFolderUserPermissionHistory
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingBookFolderUserPermissionHistory CreateReportingBookFolderUserPermissionHistory(Root root, DataObjectBase Parent)
        {
            // User permission history entry from m_FactoryReporting. The root parameter, not
            // m_Root, is applied via SetRoot, and the entry stays out of the cache.
            ReportingBookFolderUserPermissionHistory oReportingBookFolderUserPermissionHistory;

            oReportingBookFolderUserPermissionHistory = m_FactoryReporting.CreateReportingBookFolderUserPermissionHistory(Parent);
            if (oReportingBookFolderUserPermissionHistory != null)
            {
                
                oReportingBookFolderUserPermissionHistory.SetRoot(root); 
                m_ObjectCountReporting ++;
            }

            return oReportingBookFolderUserPermissionHistory;

        }

        /// <summary>
        /// CreateReportingBookFolderUserPermissionHistories
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingBookFolderUserPermissionHistories CreateReportingBookFolderUserPermissionHistories(Root root, DataObjectBase Parent)
        {
            // History collection for folder user permissions. The factory gets no arguments; Init
            // then supplies root and Parent, and only then is the reporting counter raised.
            ReportingBookFolderUserPermissionHistories oReportingBookFolderUserPermissionHistories;

            oReportingBookFolderUserPermissionHistories = m_FactoryReporting.CreateReportingBookFolderUserPermissionHistories();
            if (oReportingBookFolderUserPermissionHistories != null)
            {
                oReportingBookFolderUserPermissionHistories.Init(root, Parent); 
                m_ObjectCountReporting ++;
            }

            return oReportingBookFolderUserPermissionHistories;

        }


        /// <summary>
        /// CreateReportingBookFolderUserSetting
        /// </summary>
        /// <param name="ID">System.Guid</param>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingBookFolderUserSetting CreateReportingBookFolderUserSetting(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // Get-or-create for a folder user setting, built by m_FactoryReporting on a cache
            // miss. Parent and ReadOnly matter only when a new object is built.
            ReportingBookFolderUserSetting oReportingBookFolderUserSetting;

            // Example: if an earlier call registered a setting under ID B as read-only, a later
            // call with B and ReadOnly false still returns that read-only instance.
            oReportingBookFolderUserSetting = (ReportingBookFolderUserSetting)m_Root.Cache.GetObject(ID);
            if (oReportingBookFolderUserSetting == null)
            {
                oReportingBookFolderUserSetting = m_FactoryReporting.CreateReportingBookFolderUserSetting(Parent, ReadOnly);
                if (oReportingBookFolderUserSetting != null)
                {
                    m_ObjectCountReporting ++;
                    oReportingBookFolderUserSetting.Root(m_Root);
                    oReportingBookFolderUserSetting.Identification(ID);    
                    m_Root.Cache.AddObject(oReportingBookFolderUserSetting);
                }
            }
            return oReportingBookFolderUserSetting;

        }
        /// <summary>
        /// CreateReportingBookFolderUserSettings
        /// </summary>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingBookFolderUserSettings CreateReportingBookFolderUserSettings(DataObjectBase Parent, bool ReadOnly)
        {
            // Builds a fresh user setting collection via m_FactoryReporting on each call, assigns
            // a new Guid and registers it in m_Root.Cache.
            ReportingBookFolderUserSettings oReportingBookFolderUserSettings;

            oReportingBookFolderUserSettings = m_FactoryReporting.CreateReportingBookFolderUserSettings(Parent, ReadOnly);
            if (oReportingBookFolderUserSettings != null)
            {
                m_ObjectCountReporting ++;
                oReportingBookFolderUserSettings.Root(m_Root);
                oReportingBookFolderUserSettings.Identification(System.Guid.NewGuid());    
                m_Root.Cache.AddObject(oReportingBookFolderUserSettings);
            }

            return oReportingBookFolderUserSettings;

        }

        /// <summary>
        /// CreateReportingBookFolderUserSettingHistory
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingBookFolderUserSettingHistory CreateReportingBookFolderUserSettingHistory(Root root, DataObjectBase Parent)
        {
            // One user setting history entry. Parent goes to the factory, root is applied
            // afterwards, and neither an ID nor a cache entry is involved.
            ReportingBookFolderUserSettingHistory oReportingBookFolderUserSettingHistory;

            oReportingBookFolderUserSettingHistory = m_FactoryReporting.CreateReportingBookFolderUserSettingHistory(Parent);
            if (oReportingBookFolderUserSettingHistory != null)
            {
                
                oReportingBookFolderUserSettingHistory.SetRoot(root); 
                m_ObjectCountReporting ++;
            }

            return oReportingBookFolderUserSettingHistory;

        }

        /// <summary>
        /// CreateReportingBookFolderUserSettingHistories
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingBookFolderUserSettingHistories CreateReportingBookFolderUserSettingHistories(Root root, DataObjectBase Parent)
        {
            // User setting history collection: parameterless creation, Init with root and parent,
            // counted in m_ObjectCountReporting.
            ReportingBookFolderUserSettingHistories oReportingBookFolderUserSettingHistories;

            oReportingBookFolderUserSettingHistories = m_FactoryReporting.CreateReportingBookFolderUserSettingHistories();
            if (oReportingBookFolderUserSettingHistories != null)
            {
                oReportingBookFolderUserSettingHistories.Init(root, Parent); 
                m_ObjectCountReporting ++;
            }

            return oReportingBookFolderUserSettingHistories;

        }


        /// <summary>
        /// CreateReportingBookReport
        /// </summary>
        /// <param name="ID">System.Guid</param>
        /// <param name="idIDReportingBookReportType">ID of ReportingBookReportType</param>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingBookReport CreateReportingBookReport(System.Guid ID, System.Guid idIDReportingBookReportType, DataCollectionBase Parent, bool ReadOnly)
        {
            // Get-or-create for a book report through m_FactoryReportingBook. It is one of the
            // methods that forward a type ID (idIDReportingBookReportType) to the factory, and
            // does so only when ID is not yet cached.
            ReportingBookReport oReportingBookReport;

            // On a hit, the type ID argument is ignored; the report keeps the type it was built
            // with.
            oReportingBookReport = (ReportingBookReport)m_Root.Cache.GetObject(ID);
            if (oReportingBookReport == null)
            {
                // Factory arguments are Parent, then the report type ID, then ReadOnly, the same
                // order as for books and book folders.
                oReportingBookReport = m_FactoryReportingBook.CreateReportingBookReport(Parent, idIDReportingBookReportType, ReadOnly);
                if (oReportingBookReport != null)
                {
                    m_ObjectCountReportingBook ++;
                    oReportingBookReport.Root(m_Root);
                    oReportingBookReport.Identification(ID);    
                    m_Root.Cache.AddObject(oReportingBookReport);
                }
            }
            return oReportingBookReport;

        }
        /// <summary>
        /// CreateReportingBookReports
        /// </summary>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingBookReports CreateReportingBookReports(DataObjectBase Parent, bool ReadOnly)
        {
            // Builds a new report collection through m_FactoryReportingBook and caches it under a
            // random Guid; counted in m_ObjectCountReportingBook.
            ReportingBookReports oReportingBookReports;

            oReportingBookReports = m_FactoryReportingBook.CreateReportingBookReports(Parent, ReadOnly);
            if (oReportingBookReports != null)
            {
                m_ObjectCountReportingBook ++;
                oReportingBookReports.Root(m_Root);
                oReportingBookReports.Identification(System.Guid.NewGuid());    
                m_Root.Cache.AddObject(oReportingBookReports);
            }

            return oReportingBookReports;

        }

        /// <summary>
        /// CreateReportingBookReportHistory
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingBookReportHistory CreateReportingBookReportHistory(Root root, DataObjectBase Parent)
        {
            // Report history entry built by the book factory with Parent; SetRoot applies the
            // caller's root; not cached and not identified.
            ReportingBookReportHistory oReportingBookReportHistory;

            oReportingBookReportHistory = m_FactoryReportingBook.CreateReportingBookReportHistory(Parent);
            if (oReportingBookReportHistory != null)
            {
                
                oReportingBookReportHistory.SetRoot(root); 
                m_ObjectCountReportingBook ++;
            }

            return oReportingBookReportHistory;

        }

        /// <summary>
        /// CreateReportingBookReportHistories
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingBookReportHistories CreateReportingBookReportHistories(Root root, DataObjectBase Parent)
        {
            // Report history collection: built bare by m_FactoryReportingBook, then initialised
            // with root and parent before counting.
            ReportingBookReportHistories oReportingBookReportHistories;

            oReportingBookReportHistories = m_FactoryReportingBook.CreateReportingBookReportHistories();
            if (oReportingBookReportHistories != null)
            {
                oReportingBookReportHistories.Init(root, Parent); 
                m_ObjectCountReportingBook ++;
            }

            return oReportingBookReportHistories;

        }


        /// <summary>
        /// CreateReportingBookReportAction
        /// </summary>
        /// <param name="ID">System.Guid</param>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingBookReportAction CreateReportingBookReportAction(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // Get-or-create for a report action. It stays with m_FactoryReportingBook and the book
            // counter, like the report it belongs to, and takes no type ID.
            ReportingBookReportAction oReportingBookReportAction;

            // The lookup uses only ID, so the Parent argument does not decide which action comes
            // back on a hit.
            oReportingBookReportAction = (ReportingBookReportAction)m_Root.Cache.GetObject(ID);
            if (oReportingBookReportAction == null)
            {
                oReportingBookReportAction = m_FactoryReportingBook.CreateReportingBookReportAction(Parent, ReadOnly);
                if (oReportingBookReportAction != null)
                {
                    m_ObjectCountReportingBook ++;
                    oReportingBookReportAction.Root(m_Root);
                    oReportingBookReportAction.Identification(ID);    
                    m_Root.Cache.AddObject(oReportingBookReportAction);
                }
            }
            return oReportingBookReportAction;

        }
        /// <summary>
        /// CreateReportingBookReportActions
        /// </summary>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingBookReportActions CreateReportingBookReportActions(DataObjectBase Parent, bool ReadOnly)
        {
            // Action collection, new on every call from m_FactoryReportingBook, registered in the
            // cache under a freshly drawn Guid.
            ReportingBookReportActions oReportingBookReportActions;

            oReportingBookReportActions = m_FactoryReportingBook.CreateReportingBookReportActions(Parent, ReadOnly);
            if (oReportingBookReportActions != null)
            {
                m_ObjectCountReportingBook ++;
                oReportingBookReportActions.Root(m_Root);
                oReportingBookReportActions.Identification(System.Guid.NewGuid());    
                m_Root.Cache.AddObject(oReportingBookReportActions);
            }

            return oReportingBookReportActions;

        }

        /// <summary>
        /// CreateReportingBookReportActionHistory
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingBookReportActionHistory CreateReportingBookReportActionHistory(Root root, DataObjectBase Parent)
        {
            // Action history entry: factory build with Parent, root from the argument, counted in
            // m_ObjectCountReportingBook only after SetRoot succeeds.
            ReportingBookReportActionHistory oReportingBookReportActionHistory;

            oReportingBookReportActionHistory = m_FactoryReportingBook.CreateReportingBookReportActionHistory(Parent);
            if (oReportingBookReportActionHistory != null)
            {
                
                oReportingBookReportActionHistory.SetRoot(root); 
                m_ObjectCountReportingBook ++;
            }

            return oReportingBookReportActionHistory;

        }

        /// <summary>
        /// CreateReportingBookReportActionHistories
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingBookReportActionHistories CreateReportingBookReportActionHistories(Root root, DataObjectBase Parent)
        {
            // Action history collection. The factory gets nothing; Init gives it root and Parent;
            // the book counter is raised afterwards.
            ReportingBookReportActionHistories oReportingBookReportActionHistories;

            oReportingBookReportActionHistories = m_FactoryReportingBook.CreateReportingBookReportActionHistories();
            if (oReportingBookReportActionHistories != null)
            {
                oReportingBookReportActionHistories.Init(root, Parent); 
                m_ObjectCountReportingBook ++;
            }

            return oReportingBookReportActionHistories;

        }


        /// <summary>
        /// CreateReportingBookReportType
        /// </summary>
        /// <param name="ID">System.Guid</param>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingBookReportType CreateReportingBookReportType(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // Get-or-create for a report type through m_FactoryReportingBook. It takes no type ID
            // of its own and is counted in m_ObjectCountReportingBook.
            ReportingBookReportType oReportingBookReportType;

            // The ID is the cache key here, not a type ID argument, so a report type is reused
            // only when the same ID is asked for again.
            oReportingBookReportType = (ReportingBookReportType)m_Root.Cache.GetObject(ID);
            if (oReportingBookReportType == null)
            {
                oReportingBookReportType = m_FactoryReportingBook.CreateReportingBookReportType(Parent, ReadOnly);
                if (oReportingBookReportType != null)
                {
                    m_ObjectCountReportingBook ++;
                    oReportingBookReportType.Root(m_Root);
                    oReportingBookReportType.Identification(ID);    
                    m_Root.Cache.AddObject(oReportingBookReportType);
                }
            }
            return oReportingBookReportType;

        }
        /// <summary>
        /// CreateReportingBookReportTypes
        /// </summary>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingBookReportTypes CreateReportingBookReportTypes(DataObjectBase Parent, bool ReadOnly)
        {
            // Builds a new report type collection on every call and caches it under a random Guid;
            // this collection does not reuse IDs.
            ReportingBookReportTypes oReportingBookReportTypes;

            oReportingBookReportTypes = m_FactoryReportingBook.CreateReportingBookReportTypes(Parent, ReadOnly);
            if (oReportingBookReportTypes != null)
            {
                m_ObjectCountReportingBook ++;
                oReportingBookReportTypes.Root(m_Root);
                oReportingBookReportTypes.Identification(System.Guid.NewGuid());    
                m_Root.Cache.AddObject(oReportingBookReportTypes);
            }

            return oReportingBookReportTypes;

        }


        /// <summary>
        /// CreateReportingBookRolePermission
        /// </summary>
        /// <param name="ID">System.Guid</param>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingBookRolePermission CreateReportingBookRolePermission(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // Get-or-create for a book role permission through m_FactoryReporting and the
            // reporting counter, even though the book itself comes from the book factory.
            ReportingBookRolePermission oReportingBookRolePermission;

            // The cast follows the lookup, so a foreign object cached under this ID raises
            // InvalidCastException instead of being replaced.
            oReportingBookRolePermission = (ReportingBookRolePermission)m_Root.Cache.GetObject(ID);
            if (oReportingBookRolePermission == null)
            {
                // The new permission goes into the cache only after its root and ID are set, so a
                // null here leaves nothing half-registered.
                oReportingBookRolePermission = m_FactoryReporting.CreateReportingBookRolePermission(Parent, ReadOnly);
                if (oReportingBookRolePermission != null)
                {
                    m_ObjectCountReporting ++;
                    oReportingBookRolePermission.Root(m_Root);
                    oReportingBookRolePermission.Identification(ID);    
                    m_Root.Cache.AddObject(oReportingBookRolePermission);
                }
            }
            return oReportingBookRolePermission;

        }
        /// <summary>
        /// CreateReportingBookRolePermissions
        /// </summary>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingBookRolePermissions CreateReportingBookRolePermissions(DataObjectBase Parent, bool ReadOnly)
        {
            // Book role permission collection: created by m_FactoryReporting on each call,
            // counted, assigned a random Guid and cached.
            ReportingBookRolePermissions oReportingBookRolePermissions;

            oReportingBookRolePermissions = m_FactoryReporting.CreateReportingBookRolePermissions(Parent, ReadOnly);
            if (oReportingBookRolePermissions != null)
            {
                m_ObjectCountReporting ++;
                oReportingBookRolePermissions.Root(m_Root);
                oReportingBookRolePermissions.Identification(System.Guid.NewGuid());    
                m_Root.Cache.AddObject(oReportingBookRolePermissions);
            }

            return oReportingBookRolePermissions;

        }

        /// <summary>
        /// CreateReportingBookRolePermissionHistory
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingBookRolePermissionHistory CreateReportingBookRolePermissionHistory(Root root, DataObjectBase Parent)
        {
            // Role permission history entry for books: Parent goes to the factory, root is set
            // from the argument, nothing is cached.
            ReportingBookRolePermissionHistory oReportingBookRolePermissionHistory;

            oReportingBookRolePermissionHistory = m_FactoryReporting.CreateReportingBookRolePermissionHistory(Parent);
            if (oReportingBookRolePermissionHistory != null)
            {
                
                oReportingBookRolePermissionHistory.SetRoot(root); 
                m_ObjectCountReporting ++;
            }

            return oReportingBookRolePermissionHistory;

        }

        /// <summary>
        /// CreateReportingBookRolePermissionHistories
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingBookRolePermissionHistories CreateReportingBookRolePermissionHistories(Root root, DataObjectBase Parent)
        {
            // History collection for book role permissions: a parameterless factory call, then
            // Init(root, Parent), then a count on m_ObjectCountReporting.
            ReportingBookRolePermissionHistories oReportingBookRolePermissionHistories;

            oReportingBookRolePermissionHistories = m_FactoryReporting.CreateReportingBookRolePermissionHistories();
            if (oReportingBookRolePermissionHistories != null)
            {
                oReportingBookRolePermissionHistories.Init(root, Parent); 
                m_ObjectCountReporting ++;
            }

            return oReportingBookRolePermissionHistories;

        }


        /// <summary>
        /// CreateReportingBookRoleSetting
        /// </summary>
        /// <param name="ID">System.Guid</param>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingBookRoleSetting CreateReportingBookRoleSetting(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // Get-or-create for a book role setting through m_FactoryReporting. A hit returns the
            // cached setting and leaves m_ObjectCountReporting unchanged.
            ReportingBookRoleSetting oReportingBookRoleSetting;

            oReportingBookRoleSetting = (ReportingBookRoleSetting)m_Root.Cache.GetObject(ID);
            if (oReportingBookRoleSetting == null)
            {
                oReportingBookRoleSetting = m_FactoryReporting.CreateReportingBookRoleSetting(Parent, ReadOnly);
                if (oReportingBookRoleSetting != null)
                {
                    m_ObjectCountReporting ++;
                    // m_Root is applied before the ID and the cache entry, the same order used by
                    // each get-or-create method in this class.
                    oReportingBookRoleSetting.Root(m_Root);
                    oReportingBookRoleSetting.Identification(ID);    
                    m_Root.Cache.AddObject(oReportingBookRoleSetting);
                }
            }
            return oReportingBookRoleSetting;

        }
        /// <summary>
        /// CreateReportingBookRoleSettings
        /// </summary>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingBookRoleSettings CreateReportingBookRoleSettings(DataObjectBase Parent, bool ReadOnly)
        {
            // Builds a new book role setting collection each call through m_FactoryReporting and
            // registers it under a random Guid.
            ReportingBookRoleSettings oReportingBookRoleSettings;

            oReportingBookRoleSettings = m_FactoryReporting.CreateReportingBookRoleSettings(Parent, ReadOnly);
            if (oReportingBookRoleSettings != null)
            {
                m_ObjectCountReporting ++;
                oReportingBookRoleSettings.Root(m_Root);
                oReportingBookRoleSettings.Identification(System.Guid.NewGuid());    
                m_Root.Cache.AddObject(oReportingBookRoleSettings);
            }

            return oReportingBookRoleSettings;

        }

        /// <summary>
        /// CreateReportingBookRoleSettingHistory
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingBookRoleSettingHistory CreateReportingBookRoleSettingHistory(Root root, DataObjectBase Parent)
        {
            // Role setting history entry for books: built with Parent, bound to the caller's root
            // with SetRoot, counted, not cached.
            ReportingBookRoleSettingHistory oReportingBookRoleSettingHistory;

            oReportingBookRoleSettingHistory = m_FactoryReporting.CreateReportingBookRoleSettingHistory(Parent);
            if (oReportingBookRoleSettingHistory != null)
            {
                
                oReportingBookRoleSettingHistory.SetRoot(root); 
                m_ObjectCountReporting ++;
            }

            return oReportingBookRoleSettingHistory;

        }

        /// <summary>
        /// CreateReportingBookRoleSettingHistories
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingBookRoleSettingHistories CreateReportingBookRoleSettingHistories(Root root, DataObjectBase Parent)
        {
            // Book role setting history collection: created without arguments, then Init supplies
            // root and Parent before the reporting counter is raised.
            ReportingBookRoleSettingHistories oReportingBookRoleSettingHistories;

            oReportingBookRoleSettingHistories = m_FactoryReporting.CreateReportingBookRoleSettingHistories();
            if (oReportingBookRoleSettingHistories != null)
            {
                oReportingBookRoleSettingHistories.Init(root, Parent); 
                m_ObjectCountReporting ++;
            }

            return oReportingBookRoleSettingHistories;

        }


        /// <summary>
        /// CreateReportingBookType
        /// </summary>
        /// <param name="ID">System.Guid</param>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingBookType CreateReportingBookType(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // Get-or-create for a book type through m_FactoryReportingBook. Unlike the book folder
            // type, which uses the general m_Factory, this type belongs to the book factory and
            // its counter.
            ReportingBookType oReportingBookType;

            // A cached book type is shared by every caller that passes the same ID, whatever
            // parent they name.
            oReportingBookType = (ReportingBookType)m_Root.Cache.GetObject(ID);
            if (oReportingBookType == null)
            {
                oReportingBookType = m_FactoryReportingBook.CreateReportingBookType(Parent, ReadOnly);
                if (oReportingBookType != null)
                {
                    m_ObjectCountReportingBook ++;
                    oReportingBookType.Root(m_Root);
                    oReportingBookType.Identification(ID);    
                    m_Root.Cache.AddObject(oReportingBookType);
                }
            }
            return oReportingBookType;

        }
        /// <summary>
        /// CreateReportingBookTypes
        /// </summary>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingBookTypes CreateReportingBookTypes(DataObjectBase Parent, bool ReadOnly)
        {
            ReportingBookTypes oReportingBookTypes;

            // A new book type collection on every call, counted in m_ObjectCountReportingBook and
            // cached under a random Guid.
            oReportingBookTypes = m_FactoryReportingBook.CreateReportingBookTypes(Parent, ReadOnly);
            if (oReportingBookTypes != null)
            {
                m_ObjectCountReportingBook ++;
                oReportingBookTypes.Root(m_Root);
                oReportingBookTypes.Identification(System.Guid.NewGuid());    
                m_Root.Cache.AddObject(oReportingBookTypes);
            }

            return oReportingBookTypes;

        }


        /// <summary>
        /// CreateReportingBookUserPermission
        /// </summary>
        /// <param name="ID">System.Guid</param>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingBookUserPermission CreateReportingBookUserPermission(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // Get-or-create for a book user permission, built by m_FactoryReporting only on a
            // cache miss and then counted, rooted, identified and registered.
            ReportingBookUserPermission oReportingBookUserPermission;

            oReportingBookUserPermission = (ReportingBookUserPermission)m_Root.Cache.GetObject(ID);
            if (oReportingBookUserPermission == null)
            {
                // ReadOnly is forwarded to the factory as given; this method does not check it.
                oReportingBookUserPermission = m_FactoryReporting.CreateReportingBookUserPermission(Parent, ReadOnly);
                if (oReportingBookUserPermission != null)
                {
                    m_ObjectCountReporting ++;
                    oReportingBookUserPermission.Root(m_Root);
                    oReportingBookUserPermission.Identification(ID);    
                    m_Root.Cache.AddObject(oReportingBookUserPermission);
                }
            }
            return oReportingBookUserPermission;

        }
        /// <summary>
        /// CreateReportingBookUserPermissions
        /// </summary>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingBookUserPermissions CreateReportingBookUserPermissions(DataObjectBase Parent, bool ReadOnly)
        {
            ReportingBookUserPermissions oReportingBookUserPermissions;

            // Builds a new book user permission collection through m_FactoryReporting on each
            // call; the random Guid means repeated calls never return the same collection.
            oReportingBookUserPermissions = m_FactoryReporting.CreateReportingBookUserPermissions(Parent, ReadOnly);
            if (oReportingBookUserPermissions != null)
            {
                m_ObjectCountReporting ++;
                oReportingBookUserPermissions.Root(m_Root);
                oReportingBookUserPermissions.Identification(System.Guid.NewGuid());    
                m_Root.Cache.AddObject(oReportingBookUserPermissions);
            }

            return oReportingBookUserPermissions;

        }

        /// <summary>
        /// CreateReportingBookUserPermissionHistory
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingBookUserPermissionHistory CreateReportingBookUserPermissionHistory(Root root, DataObjectBase Parent)
        {
            ReportingBookUserPermissionHistory oReportingBookUserPermissionHistory;

            // Book user permission history entry: Parent at construction, the caller's root via
            // SetRoot, counted in the reporting counter, kept out of the cache.
            oReportingBookUserPermissionHistory = m_FactoryReporting.CreateReportingBookUserPermissionHistory(Parent);
            if (oReportingBookUserPermissionHistory != null)
            {
                
                oReportingBookUserPermissionHistory.SetRoot(root); 
                m_ObjectCountReporting ++;
            }

            return oReportingBookUserPermissionHistory;

        }

        /// <summary>
        /// CreateReportingBookUserPermissionHistories
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingBookUserPermissionHistories CreateReportingBookUserPermissionHistories(Root root, DataObjectBase Parent)
        {
            ReportingBookUserPermissionHistories oReportingBookUserPermissionHistories;

            // History collection for book user permissions. Root and Parent arrive only through
            // Init, after the bare factory call.
            oReportingBookUserPermissionHistories = m_FactoryReporting.CreateReportingBookUserPermissionHistories();
            if (oReportingBookUserPermissionHistories != null)
            {
                oReportingBookUserPermissionHistories.Init(root, Parent); 
                m_ObjectCountReporting ++;
            }

            return oReportingBookUserPermissionHistories;

        }


        /// <summary>
        /// CreateReportingBookUserSetting
        /// </summary>
        /// <param name="ID">System.Guid</param>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingBookUserSetting CreateReportingBookUserSetting(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // Get-or-create for a book user setting through m_FactoryReporting. As with the other
            // items here, Parent and ReadOnly are used only when the cache misses.
            ReportingBookUserSetting oReportingBookUserSetting;

            oReportingBookUserSetting = (ReportingBookUserSetting)m_Root.Cache.GetObject(ID);
            if (oReportingBookUserSetting == null)
            {
                // A null result here means no cache entry for ID is made, so a later call with
                // that ID reaches the factory again.
                oReportingBookUserSetting = m_FactoryReporting.CreateReportingBookUserSetting(Parent, ReadOnly);
                if (oReportingBookUserSetting != null)
                {
                    m_ObjectCountReporting ++;
                    oReportingBookUserSetting.Root(m_Root);
                    oReportingBookUserSetting.Identification(ID);    
                    m_Root.Cache.AddObject(oReportingBookUserSetting);
                }
            }
            return oReportingBookUserSetting;

        }
        /// <summary>
        /// CreateReportingBookUserSettings
        /// </summary>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingBookUserSettings CreateReportingBookUserSettings(DataObjectBase Parent, bool ReadOnly)
        {
            ReportingBookUserSettings oReportingBookUserSettings;

            // Book user setting collection: new on each call, counted in m_ObjectCountReporting,
            // cached under a newly generated Guid.
            oReportingBookUserSettings = m_FactoryReporting.CreateReportingBookUserSettings(Parent, ReadOnly);
            if (oReportingBookUserSettings != null)
            {
                m_ObjectCountReporting ++;
                oReportingBookUserSettings.Root(m_Root);
                oReportingBookUserSettings.Identification(System.Guid.NewGuid());    
                m_Root.Cache.AddObject(oReportingBookUserSettings);
            }

            return oReportingBookUserSettings;

        }

        /// <summary>
        /// CreateReportingBookUserSettingHistory
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingBookUserSettingHistory CreateReportingBookUserSettingHistory(Root root, DataObjectBase Parent)
        {
            ReportingBookUserSettingHistory oReportingBookUserSettingHistory;

            // Book user setting history entry built by m_FactoryReporting with Parent; the root is
            // applied from the argument and the entry is not cached.
            oReportingBookUserSettingHistory = m_FactoryReporting.CreateReportingBookUserSettingHistory(Parent);
            if (oReportingBookUserSettingHistory != null)
            {
                
                oReportingBookUserSettingHistory.SetRoot(root); 
                m_ObjectCountReporting ++;
            }

            return oReportingBookUserSettingHistory;

        }

        /// <summary>
        /// CreateReportingBookUserSettingHistories
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingBookUserSettingHistories CreateReportingBookUserSettingHistories(Root root, DataObjectBase Parent)
        {
            ReportingBookUserSettingHistories oReportingBookUserSettingHistories;

            // Book user setting history collection: parameterless creation, Init with the caller's
            // root and parent, then counted.
            oReportingBookUserSettingHistories = m_FactoryReporting.CreateReportingBookUserSettingHistories();
            if (oReportingBookUserSettingHistories != null)
            {
                oReportingBookUserSettingHistories.Init(root, Parent); 
                m_ObjectCountReporting ++;
            }

            return oReportingBookUserSettingHistories;

        }


        /// <summary>
        /// CreateReportingFolder
        /// </summary>
        /// <param name="ID">System.Guid</param>
        /// <param name="idIDReportingFolderType">ID of ReportingFolderType</param>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingFolder CreateReportingFolder(System.Guid ID, System.Guid idIDReportingFolderType, DataCollectionBase Parent, bool ReadOnly)
        {
            // Get-or-create for a reporting folder. It forwards idIDReportingFolderType like the
            // book folder does, but is built by m_FactoryReporting and counted in
            // m_ObjectCountReporting, whereas the book folder uses the book factory.
            ReportingFolder oReportingFolder;

            // On a hit, the folder type argument is ignored and the cached folder keeps its
            // original type.
            oReportingFolder = (ReportingFolder)m_Root.Cache.GetObject(ID);
            if (oReportingFolder == null)
            {
                // The argument order matches the other type-aware factories: Parent, type ID,
                // ReadOnly.
                oReportingFolder = m_FactoryReporting.CreateReportingFolder(Parent, idIDReportingFolderType, ReadOnly);
                if (oReportingFolder != null)
                {
                    m_ObjectCountReporting ++;
                    oReportingFolder.Root(m_Root);
                    oReportingFolder.Identification(ID);    
                    m_Root.Cache.AddObject(oReportingFolder);
                }
            }
            return oReportingFolder;

        }
        /// <summary>
        /// CreateReportingFolders
        /// </summary>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingFolders CreateReportingFolders(DataObjectBase Parent, bool ReadOnly)
        {
            ReportingFolders oReportingFolders;

            // Builds a new reporting folder collection on every call through m_FactoryReporting
            // and caches it under a random Guid.
            oReportingFolders = m_FactoryReporting.CreateReportingFolders(Parent, ReadOnly);
            if (oReportingFolders != null)
            {
                m_ObjectCountReporting ++;
                oReportingFolders.Root(m_Root);
                oReportingFolders.Identification(System.Guid.NewGuid());    
                m_Root.Cache.AddObject(oReportingFolders);
            }

            return oReportingFolders;

        }

        /// <summary>
        /// CreateReportingFolderHistory
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingFolderHistory CreateReportingFolderHistory(Root root, DataObjectBase Parent)
        {
            ReportingFolderHistory oReportingFolderHistory;

            // Reporting folder history entry: built with Parent, bound to the caller's root,
            // counted, and neither identified nor cached.
            oReportingFolderHistory = m_FactoryReporting.CreateReportingFolderHistory(Parent);
            if (oReportingFolderHistory != null)
            {
                
                oReportingFolderHistory.SetRoot(root); 
                m_ObjectCountReporting ++;
            }

            return oReportingFolderHistory;

        }

        /// <summary>
        /// CreateReportingFolderHistories
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingFolderHistories CreateReportingFolderHistories(Root root, DataObjectBase Parent)
        {
            ReportingFolderHistories oReportingFolderHistories;

            // Reporting folder history collection, created bare and completed by Init(root,
            // Parent) before the reporting counter is raised.
            oReportingFolderHistories = m_FactoryReporting.CreateReportingFolderHistories();
            if (oReportingFolderHistories != null)
            {
                oReportingFolderHistories.Init(root, Parent); 
                m_ObjectCountReporting ++;
            }

            return oReportingFolderHistories;

        }


        /// <summary>
        /// CreateReportingFolderPrint
        /// </summary>
        /// <param name="ID">System.Guid</param>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingFolderPrint CreateReportingFolderPrint(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // Get-or-create for a folder print through m_FactoryReporting. It takes no type ID,
            // and the ID alone decides whether an existing print is reused.
            ReportingFolderPrint oReportingFolderPrint;

            // Example: with ID P already cached, this call returns that print immediately and
            // neither m_FactoryReporting nor m_ObjectCountReporting is touched.
            oReportingFolderPrint = (ReportingFolderPrint)m_Root.Cache.GetObject(ID);
            if (oReportingFolderPrint == null)
            {
                oReportingFolderPrint = m_FactoryReporting.CreateReportingFolderPrint(Parent, ReadOnly);
                if (oReportingFolderPrint != null)
                {
                    m_ObjectCountReporting ++;
                    oReportingFolderPrint.Root(m_Root);
                    oReportingFolderPrint.Identification(ID);    
                    m_Root.Cache.AddObject(oReportingFolderPrint);
                }
            }
            return oReportingFolderPrint;

        }
        /// <summary>
        /// CreateReportingFolderPrints
        /// </summary>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingFolderPrints CreateReportingFolderPrints(DataObjectBase Parent, bool ReadOnly)
        {
            ReportingFolderPrints oReportingFolderPrints;

            // Builds a new print collection each call through m_FactoryReporting, counts it and
            // registers it in m_Root.Cache under a random Guid.
            oReportingFolderPrints = m_FactoryReporting.CreateReportingFolderPrints(Parent, ReadOnly);
            if (oReportingFolderPrints != null)
            {
                m_ObjectCountReporting ++;
                oReportingFolderPrints.Root(m_Root);
                oReportingFolderPrints.Identification(System.Guid.NewGuid());    
                m_Root.Cache.AddObject(oReportingFolderPrints);
            }

            return oReportingFolderPrints;

        }

        /// <summary>
        /// CreateReportingFolderPrintHistory
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingFolderPrintHistory CreateReportingFolderPrintHistory(Root root, DataObjectBase Parent)
        {
            ReportingFolderPrintHistory oReportingFolderPrintHistory;

            // Print history entry: Parent goes to the factory, the root argument is applied via
            // SetRoot, and the entry is counted but not cached.
            oReportingFolderPrintHistory = m_FactoryReporting.CreateReportingFolderPrintHistory(Parent);
            if (oReportingFolderPrintHistory != null)
            {
                
                oReportingFolderPrintHistory.SetRoot(root); 
                m_ObjectCountReporting ++;
            }

            return oReportingFolderPrintHistory;

        }

        /// <summary>
        /// CreateReportingFolderPrintHistories
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingFolderPrintHistories CreateReportingFolderPrintHistories(Root root, DataObjectBase Parent)
        {
            ReportingFolderPrintHistories oReportingFolderPrintHistories;

            // Print history collection: the factory gets no arguments, and Init then binds root
            // and Parent before the count.
            oReportingFolderPrintHistories = m_FactoryReporting.CreateReportingFolderPrintHistories();
            if (oReportingFolderPrintHistories != null)
            {
                oReportingFolderPrintHistories.Init(root, Parent); 
                m_ObjectCountReporting ++;
            }

            return oReportingFolderPrintHistories;

        }


        /// <summary>
        /// CreateReportingFolderRolePermission
        /// </summary>
        /// <param name="ID">System.Guid</param>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingFolderRolePermission CreateReportingFolderRolePermission(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // Get-or-create for a reporting folder role permission through m_FactoryReporting:
            // cache lookup by ID first, construction only on a miss.
            ReportingFolderRolePermission oReportingFolderRolePermission;

            oReportingFolderRolePermission = (ReportingFolderRolePermission)m_Root.Cache.GetObject(ID);
            if (oReportingFolderRolePermission == null)
            {
                // ReadOnly and Parent reach the factory only here, on the miss path; a cached
                // permission keeps the values it was built with.
                oReportingFolderRolePermission = m_FactoryReporting.CreateReportingFolderRolePermission(Parent, ReadOnly);
                if (oReportingFolderRolePermission != null)
                {
                    m_ObjectCountReporting ++;
                    oReportingFolderRolePermission.Root(m_Root);
                    oReportingFolderRolePermission.Identification(ID);    
                    m_Root.Cache.AddObject(oReportingFolderRolePermission);
                }
            }
            return oReportingFolderRolePermission;

        }
        /// <summary>
        /// CreateReportingFolderRolePermissions
        /// </summary>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingFolderRolePermissions CreateReportingFolderRolePermissions(DataObjectBase Parent, bool ReadOnly)
        {
            ReportingFolderRolePermissions oReportingFolderRolePermissions;

            // Builds a new folder role permission collection on every call and registers it under
            // a fresh Guid in the shared cache.
            oReportingFolderRolePermissions = m_FactoryReporting.CreateReportingFolderRolePermissions(Parent, ReadOnly);
            if (oReportingFolderRolePermissions != null)
            {
                m_ObjectCountReporting ++;
                oReportingFolderRolePermissions.Root(m_Root);
                oReportingFolderRolePermissions.Identification(System.Guid.NewGuid());    
                m_Root.Cache.AddObject(oReportingFolderRolePermissions);
            }

            return oReportingFolderRolePermissions;

        }

        /// <summary>
        /// CreateReportingFolderRolePermissionHistory
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingFolderRolePermissionHistory CreateReportingFolderRolePermissionHistory(Root root, DataObjectBase Parent)
        {
            ReportingFolderRolePermissionHistory oReportingFolderRolePermissionHistory;

            // Folder role permission history entry, built with Parent and bound to the caller's
            // root; not cached.
            oReportingFolderRolePermissionHistory = m_FactoryReporting.CreateReportingFolderRolePermissionHistory(Parent);
            if (oReportingFolderRolePermissionHistory != null)
            {
                
                oReportingFolderRolePermissionHistory.SetRoot(root); 
                m_ObjectCountReporting ++;
            }

            return oReportingFolderRolePermissionHistory;

        }

        /// <summary>
        /// CreateReportingFolderRolePermissionHistories
        /// </summary>
        /// <param name="root">Root object</param>
        /// <param name="Parent">Parent object</param>
        internal ReportingFolderRolePermissionHistories CreateReportingFolderRolePermissionHistories(Root root, DataObjectBase Parent)
        {
            ReportingFolderRolePermissionHistories oReportingFolderRolePermissionHistories;

            // Folder role permission history collection: a parameterless factory call, then
            // Init(root, Parent), then a count on m_ObjectCountReporting.
            oReportingFolderRolePermissionHistories = m_FactoryReporting.CreateReportingFolderRolePermissionHistories();
            if (oReportingFolderRolePermissionHistories != null)
            {
                oReportingFolderRolePermissionHistories.Init(root, Parent); 
                m_ObjectCountReporting ++;
            }

            return oReportingFolderRolePermissionHistories;

        }


        /// <summary>
        /// CreateReportingFolderRoleSetting
        /// </summary>
        /// <param name="ID">System.Guid</param>
        /// <param name="Parent">Parent object</param>
        /// <param name="ReadOnly">True, if read only else False.</param>
        internal ReportingFolderRoleSetting CreateReportingFolderRoleSetting(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // Get-or-create for a reporting folder role setting through m_FactoryReporting. It
            // follows the same sequence as the other items: cache lookup, factory on a miss, then
            // count, attach m_Root, assign ID and register.
            ReportingFolderRoleSetting oReportingFolderRoleSetting;

            // If a different type is cached under this ID, the cast throws InvalidCastException. A
            // null lookup result leads to construction.
            oReportingFolderRoleSetting = (ReportingFolderRoleSetting)m_Root.Cache.GetObject(ID);
            if (oReportingFolderRoleSetting == null)
            {
                oReportingFolderRoleSetting = m_FactoryReporting.CreateReportingFolderRoleSetting(Parent, ReadOnly);
                if (oReportingFolderRoleSetting != null)
                {
                    m_ObjectCountReporting ++;
                    oReportingFolderRoleSetting.Root(m_Root);
                    oReportingFolderRoleSetting.Identification(ID);    
                    // Registration comes last, so a failure in Root or Identification leaves this
                    // setting out of the cache, although the counter has already been raised.
                    m_Root.Cache.AddObject(oReportingFolderRoleSetting);
                }
            }
            return oReportingFolderRoleSetting;

        }
    }

}
