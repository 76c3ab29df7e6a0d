/*
 * Builds the tree's data objects by handing construction to one of three factory fields
 * (m_FactoryProject, m_FactoryApplicationData, m_FactorySecurity) and then wiring the result into
 * the shared root and its cache. Single objects are first looked up by Guid in m_Root.Cache, and
 * the factory is called only on a miss; a new object is counted, given m_Root, stamped with the
 * requested ID and added to the cache. Collections are always built fresh, get a Guid.NewGuid()
 * identity and are cached the same way. History objects and history collections are bound to the
 * root the caller passes instead of m_Root, are neither identified nor cached, and are only
 * counted. Each successful factory call bumps the counter that belongs to the factory used, so the
 * three counts track objects per factory.
 */
using System;

namespace AlnoLix.Tree
{
    public sealed partial class ClassFactoryManager
    {
        #region Factory methods

        /// <summary>
        /// Cache-first lookup: a hit returns the cached object as is, ignores Parent and ReadOnly,
        /// and leaves m_ObjectCountProject unchanged. A miss builds through m_FactoryProject, then
        /// counts, roots, identifies and registers the object, in that order. The cast throws
        /// InvalidCastException if the cache holds an object of another type under this ID.
        /// </summary>
        internal AleaUserSetting CreateAleaUserSetting(Guid ID, DataCollectionBase<AleaUserSetting> Parent, bool ReadOnly)
        {
            // look for object in session
            AleaUserSetting anObject = (AleaUserSetting)m_Root.Cache.GetObject(ID);

            // found it?
            if (anObject == null)
            {
                // create actual object
                anObject = m_FactoryProject.CreateAleaUserSetting(Parent, ReadOnly);

                // successfull?
                if (anObject != null)
                {
                    // increase object count
                    m_ObjectCountProject++;

                    // register object root
                    anObject.Root(m_Root);

                    // set identification
                    anObject.Identification(ID);

                    // register object
                    m_Root.Cache.AddObject(anObject);
                }
            }

            // Returns the cached object, the newly registered one, or null when the factory
            // returned null; a null result is never counted or cached.
            return anObject;
        }

        /// <summary>
        /// No cache lookup here: each call builds a new collection through m_FactoryProject, so two
        /// calls with the same Parent give two distinct collections, each with its own fresh Guid,
        /// both added to the cache.
        /// </summary>
        internal AleaUserSettings CreateAleaUserSettings(DataObjectBase Parent, bool ReadOnly)
        {
            // create object
            AleaUserSettings anObject = m_FactoryProject.CreateAleaUserSettings(Parent, ReadOnly);

            // successfull?
            if (anObject != null)
            {
                // increase object count
                m_ObjectCountProject++;

                // register object root
                anObject.Root(m_Root);

                // set identification
                anObject.Identification(Guid.NewGuid());

                // register object
                m_Root.Cache.AddObject(anObject);
            }

            // Null only if the factory returned null, in which case m_ObjectCountProject and the
            // cache are untouched.
            return anObject;
        }

        /// <summary>
        /// History objects take the caller's root through SetRoot rather than m_Root, get no
        /// identification and are never put in the cache; only m_ObjectCountProject records them.
        /// Parent goes straight to the factory.
        /// </summary>
        internal AleaUserSettingHistory CreateAleaUserSettingHistory(Root root, DataObjectBase Parent)
        {
            // create object
            AleaUserSettingHistory anObject = m_FactoryProject.CreateAleaUserSettingHistory(Parent);

            // successfull?
            if (anObject != null)
            {
                // register object root
                anObject.SetRoot(root);

                // increase object count
                m_ObjectCountProject++;
            }

            // Returns the history object bound to the given root, or null without counting.
            return anObject;
        }

        /// <summary>
        /// The factory is called with no arguments; root and Parent reach the collection only
        /// through Init, so it is not wired up until Init has run, and it is neither identified nor
        /// cached.
        /// </summary>
        internal AleaUserSettingHistories CreateAleaUserSettingHistories(Root root, DataObjectBase Parent)
        {
            // create object
            AleaUserSettingHistories anObject = m_FactoryProject.CreateAleaUserSettingHistories();

            // successfull?
            if (anObject != null)
            {
                // initialize object
                anObject.Init(root, Parent);

                // increase object count
                m_ObjectCountProject++;
            }

            // Returns the initialized collection, or null when the factory produced nothing.
            return anObject;
        }

        /// <summary>
        /// Same cache-first path as the other single-object builders, but construction and counting
        /// go to m_FactoryApplicationData and m_ObjectCountApplicationData. On a hit the ReadOnly
        /// flag passed here has no effect on the returned object.
        /// </summary>
        internal ApplicationAccountProperty CreateApplicationAccountProperty(Guid ID, DataCollectionBase<ApplicationAccountProperty> Parent, bool ReadOnly)
        {
            // look for object in session
            ApplicationAccountProperty anObject = (ApplicationAccountProperty)m_Root.Cache.GetObject(ID);

            // found it?
            if (anObject == null)
            {
                // create actual object
                anObject = m_FactoryApplicationData.CreateApplicationAccountProperty(Parent, ReadOnly);

                // successfull?
                if (anObject != null)
                {
                    // increase object count
                    m_ObjectCountApplicationData++;

                    // register object root
                    anObject.Root(m_Root);

                    // set identification
                    anObject.Identification(ID);

                    // register object
                    m_Root.Cache.AddObject(anObject);
                }
            }

            // A second call with an ID already in the cache returns that instance rather than a
            // new one.
            return anObject;
        }

        /// <summary>
        /// Always creates a new collection via m_FactoryApplicationData; the random Guid means its
        /// identity is not derived from Parent, so repeated calls never return the same collection.
        /// </summary>
        internal ApplicationAccountPropertys CreateApplicationAccountPropertys(DataObjectBase Parent, bool ReadOnly)
        {
            // create object
            ApplicationAccountPropertys anObject =  m_FactoryApplicationData.CreateApplicationAccountPropertys(Parent, ReadOnly);

            // successfull?
            if (anObject != null)
            {
                // increase object count
                m_ObjectCountApplicationData++;

                // register object root
                anObject.Root(m_Root);

                // set identification
                anObject.Identification(Guid.NewGuid());

                // register object
                m_Root.Cache.AddObject(anObject);
            }

            // Returns the new cached collection, or null with no side effects.
            return anObject;
        }

        /// <summary>
        /// Looks up the ID in m_Root.Cache first; only when GetObject yields null is
        /// m_FactoryApplicationData asked to build one with the given Parent and ReadOnly, after
        /// which it is counted, rooted, given the ID and cached.
        /// </summary>
        internal ApplicationActivityLog CreateApplicationActivityLog(Guid ID, DataCollectionBase<ApplicationActivityLog> Parent, bool ReadOnly)
        {
            // look for object in session
            ApplicationActivityLog anObject = (ApplicationActivityLog)m_Root.Cache.GetObject(ID);

            // found it?
            if (anObject == null)
            {
                // create actual object
                anObject = m_FactoryApplicationData.CreateApplicationActivityLog(Parent, ReadOnly);

                // successfull?
                if (anObject != null)
                {
                    // increase object count
                    m_ObjectCountApplicationData++;

                    // register object root
                    anObject.Root(m_Root);

                    // set identification
                    anObject.Identification(ID);

                    // register object
                    m_Root.Cache.AddObject(anObject);
                }
            }

            // Either the cached instance or the freshly built one; null only when the factory
            // failed to create it.
            return anObject;
        }

        /// <summary>
        /// Builds a fresh collection through m_FactoryApplicationData, increments
        /// m_ObjectCountApplicationData, roots it in m_Root and caches it under a new random Guid.
        /// </summary>
        internal ApplicationActivityLogs CreateApplicationActivityLogs(DataObjectBase Parent, bool ReadOnly)
        {
            // create object
            ApplicationActivityLogs anObject = m_FactoryApplicationData.CreateApplicationActivityLogs(Parent, ReadOnly);

            // successfull?
            if (anObject != null)
            {
                // increase object count
                m_ObjectCountApplicationData++;

                // register object root
                anObject.Root(m_Root);

                // set identification
                anObject.Identification(Guid.NewGuid());

                // register object
                m_Root.Cache.AddObject(anObject);
            }

            // Null here means nothing was counted or registered.
            return anObject;
        }

        /// <summary>
        /// Cache hit returns immediately without touching the factory or the counter. On a miss the
        /// ID is set before AddObject, so the object already carries the requested ID when it is
        /// registered.
        /// </summary>
        internal ApplicationAttachment CreateApplicationAttachment(Guid ID, DataCollectionBase<ApplicationAttachment> Parent, bool ReadOnly)
        {
            // look for object in session
            ApplicationAttachment anObject = (ApplicationAttachment)m_Root.Cache.GetObject(ID);

            // found it?
            if (anObject == null)
            {
                // create actual object
                anObject = m_FactoryApplicationData.CreateApplicationAttachment(Parent, ReadOnly);

                // successfull?
                if (anObject != null)
                {
                    // increase object count
                    m_ObjectCountApplicationData++;

                    // register object root
                    anObject.Root(m_Root);

                    // set identification
                    anObject.Identification(ID);

                    // register object
                    m_Root.Cache.AddObject(anObject);
                }
            }

            // Returns the attachment found or created, or null from a failed factory call.
            return anObject;
        }

        /// <summary>
        /// Unlike the single-object builders this takes no ID: a new Guid is generated per call, so
        /// each collection is a separate cache entry.
        /// </summary>
        internal ApplicationAttachments CreateApplicationAttachments(DataObjectBase Parent, bool ReadOnly)
        {
            // create object
            ApplicationAttachments anObject = m_FactoryApplicationData.CreateApplicationAttachments(Parent, ReadOnly);

            // successfull?
            if (anObject != null)
            {
                // increase object count
                m_ObjectCountApplicationData++;

                // register object root
                anObject.Root(m_Root);

                // set identification
                anObject.Identification(Guid.NewGuid());

                // register object
                m_Root.Cache.AddObject(anObject);
            }

            // Returns the collection, or null when m_FactoryApplicationData returned null.
            return anObject;
        }

        /// <summary>
        /// Uses the root argument, which may differ from m_Root, and bypasses the cache entirely;
        /// m_ObjectCountApplicationData is still incremented for each non-null result.
        /// </summary>
        internal ApplicationAttachmentHistory CreateApplicationAttachmentHistory(Root root, DataObjectBase Parent)
        {
            // create object
            ApplicationAttachmentHistory anObject = m_FactoryApplicationData.CreateApplicationAttachmentHistory(Parent);

            // successfull?
            if (anObject != null)
            {
                // register object root
                anObject.SetRoot(root);

                // increase object count
                m_ObjectCountApplicationData++;
            }

            // Returns the history object, or null without any counting.
            return anObject;
        }

        /// <summary>
        /// Parameterless factory call followed by Init(root, Parent); the collection gets no
        /// identification and is not added to m_Root.Cache.
        /// </summary>
        internal ApplicationAttachmentHistories CreateApplicationAttachmentHistories(Root root, DataObjectBase Parent)
        {
            // create object
            ApplicationAttachmentHistories anObject = m_FactoryApplicationData.CreateApplicationAttachmentHistories();

            // successfull?
            if (anObject != null)
            {
                // initialize object
                anObject.Init(root, Parent);

                // increase object count
                m_ObjectCountApplicationData++;
            }

            // Null when the factory returned null; Init and the count are then skipped.
            return anObject;
        }

        /// <summary>
        /// ID-keyed lookup in m_Root.Cache; on a miss the object comes from
        /// m_FactoryApplicationData, is counted in m_ObjectCountApplicationData, rooted in m_Root,
        /// given the ID and cached. A hit skips all of that.
        /// </summary>
        internal ApplicationBookingAccounting CreateApplicationBookingAccounting(Guid ID, DataCollectionBase<ApplicationBookingAccounting> Parent, bool ReadOnly)
        {
            // look for object in session
            ApplicationBookingAccounting anObject = (ApplicationBookingAccounting)m_Root.Cache.GetObject(ID);

            // found it?
            if (anObject == null)
            {
                // create actual object
                anObject = m_FactoryApplicationData.CreateApplicationBookingAccounting(Parent, ReadOnly);

                // successfull?
                if (anObject != null)
                {
                    // increase object count
                    m_ObjectCountApplicationData++;

                    // register object root
                    anObject.Root(m_Root);

                    // set identification
                    anObject.Identification(ID);

                    // register object
                    m_Root.Cache.AddObject(anObject);
                }
            }

            // Returns the cached or new object; null leaves cache and count as they were.
            return anObject;
        }

        /// <summary>
        /// Each call yields a new collection with its own Guid.NewGuid() identity, counted against
        /// the application data factory and registered in the cache.
        /// </summary>
        internal ApplicationBookingAccountings CreateApplicationBookingAccountings(DataObjectBase Parent, bool ReadOnly)
        {
            // create object
            ApplicationBookingAccountings anObject = m_FactoryApplicationData.CreateApplicationBookingAccountings(Parent, ReadOnly);

            // successfull?
            if (anObject != null)
            {
                // increase object count
                m_ObjectCountApplicationData++;

                // register object root
                anObject.Root(m_Root);

                // set identification
                anObject.Identification(Guid.NewGuid());

                // register object
                m_Root.Cache.AddObject(anObject);
            }

            // Returns the collection or null.
            return anObject;
        }

        /// <summary>
        /// History path: SetRoot with the caller's root, no Identification, no AddObject, one
        /// increment of m_ObjectCountApplicationData on success.
        /// </summary>
        internal ApplicationBookingAccountingHistory CreateApplicationBookingAccountingHistory(Root root, DataObjectBase Parent)
        {
            // create object
            ApplicationBookingAccountingHistory anObject = m_FactoryApplicationData.CreateApplicationBookingAccountingHistory(Parent);

            // successfull?
            if (anObject != null)
            {
                // register object root
                anObject.SetRoot(root);

                // increase object count
                m_ObjectCountApplicationData++;
            }

            // Returns the root-bound history object, or null.
            return anObject;
        }

        /// <summary>
        /// Root and Parent are applied after construction through Init, since the factory call
        /// takes no arguments; nothing is cached.
        /// </summary>
        internal ApplicationBookingAccountingHistories CreateApplicationBookingAccountingHistories(Root root, DataObjectBase Parent)
        {
            // create object
            ApplicationBookingAccountingHistories anObject = m_FactoryApplicationData.CreateApplicationBookingAccountingHistories();

            // successfull?
            if (anObject != null)
            {
                // initialize object
                anObject.Init(root, Parent);

                // increase object count
                m_ObjectCountApplicationData++;
            }

            // Returns the collection after Init, or null.
            return anObject;
        }

        /// <summary>
        /// Checks the cache by ID before building; the factory, the counter and the cache are
        /// touched only when GetObject returns null and the factory then returns a non-null object.
        /// </summary>
        internal ApplicationBookingData CreateApplicationBookingData(Guid ID, DataCollectionBase<ApplicationBookingData> Parent, bool ReadOnly)
        {
            // look for object in session
            ApplicationBookingData anObject = (ApplicationBookingData)m_Root.Cache.GetObject(ID);

            // found it?
            if (anObject == null)
            {
                // create actual object
                anObject = m_FactoryApplicationData.CreateApplicationBookingData(Parent, ReadOnly);

                // successfull?
                if (anObject != null)
                {
                    // increase object count
                    m_ObjectCountApplicationData++;

                    // register object root
                    anObject.Root(m_Root);

                    // set identification
                    anObject.Identification(ID);

                    // register object
                    m_Root.Cache.AddObject(anObject);
                }
            }

            // Returns the cached or newly created object, or null.
            return anObject;
        }

        /// <summary>
        /// Fresh collection on every call, identified with a random Guid and registered in
        /// m_Root.Cache after being rooted in m_Root.
        /// </summary>
        internal ApplicationBookingDatas CreateApplicationBookingDatas(DataObjectBase Parent, bool ReadOnly)
        {
            // create object
            ApplicationBookingDatas anObject = m_FactoryApplicationData.CreateApplicationBookingDatas(Parent, ReadOnly);

            // successfull?
            if (anObject != null)
            {
                // increase object count
                m_ObjectCountApplicationData++;

                // register object root
                anObject.Root(m_Root);

                // set identification
                anObject.Identification(Guid.NewGuid());

                // register object
                m_Root.Cache.AddObject(anObject);
            }

            // Null only on factory failure, with no count or cache change.
            return anObject;
        }

        /// <summary>
        /// The passed root, not m_Root, is set on the history object; it is not identified or
        /// cached, only counted in m_ObjectCountApplicationData.
        /// </summary>
        internal ApplicationBookingDataHistory CreateApplicationBookingDataHistory(Root root, DataObjectBase Parent)
        {
            // create object
            ApplicationBookingDataHistory anObject = m_FactoryApplicationData.CreateApplicationBookingDataHistory(Parent);

            // successfull?
            if (anObject != null)
            {
                // register object root
                anObject.SetRoot(root);

                // increase object count
                m_ObjectCountApplicationData++;
            }

            // Returns the history object, or null.
            return anObject;
        }

        /// <summary>
        /// Init wires root and Parent after a parameterless factory call; the collection is counted
        /// but kept out of the cache.
        /// </summary>
        internal ApplicationBookingDataHistories CreateApplicationBookingDataHistories(Root root, DataObjectBase Parent)
        {
            // create object
            ApplicationBookingDataHistories anObject = m_FactoryApplicationData.CreateApplicationBookingDataHistories();

            // successfull?
            if (anObject != null)
            {
                // initialize object
                anObject.Init(root, Parent);

                // increase object count
                m_ObjectCountApplicationData++;
            }

            // Returns the initialized collection, or null.
            return anObject;
        }

        /// <summary>
        /// Cache-first: with an ID already in m_Root.Cache the cached lock is returned and Parent
        /// and ReadOnly are ignored; otherwise m_FactoryApplicationData builds it and it is
        /// counted, rooted, identified and cached.
        /// </summary>
        internal ApplicationBookingLock CreateApplicationBookingLock(Guid ID, DataCollectionBase<ApplicationBookingLock> Parent, bool ReadOnly)
        {
            // look for object in session
            ApplicationBookingLock anObject = (ApplicationBookingLock)m_Root.Cache.GetObject(ID);

            // found it?
            if (anObject == null)
            {
                // create actual object
                anObject = m_FactoryApplicationData.CreateApplicationBookingLock(Parent, ReadOnly);

                // successfull?
                if (anObject != null)
                {
                    // increase object count
                    m_ObjectCountApplicationData++;

                    // register object root
                    anObject.Root(m_Root);

                    // set identification
                    anObject.Identification(ID);

                    // register object
                    m_Root.Cache.AddObject(anObject);
                }
            }

            // Returns the lock found or built, or null when creation failed.
            return anObject;
        }

        /// <summary>
        /// No lookup; a new collection is built, counted in m_ObjectCountApplicationData, rooted in
        /// m_Root and cached under a newly generated Guid.
        /// </summary>
        internal ApplicationBookingLocks CreateApplicationBookingLocks(DataObjectBase Parent, bool ReadOnly)
        {
            // create object
            ApplicationBookingLocks anObject = m_FactoryApplicationData.CreateApplicationBookingLocks(Parent, ReadOnly);

            // successfull?
            if (anObject != null)
            {
                // increase object count
                m_ObjectCountApplicationData++;

                // register object root
                anObject.Root(m_Root);

                // set identification
                anObject.Identification(Guid.NewGuid());

                // register object
                m_Root.Cache.AddObject(anObject);
            }

            // Returns the collection or null.
            return anObject;
        }

        /// <summary>
        /// History objects take the supplied root through SetRoot and are not registered in the
        /// cache; success increments m_ObjectCountApplicationData.
        /// </summary>
        internal ApplicationBookingLockHistory CreateApplicationBookingLockHistory(Root root, DataObjectBase Parent)
        {
            // create object
            ApplicationBookingLockHistory anObject = m_FactoryApplicationData.CreateApplicationBookingLockHistory(Parent);

            // successfull?
            if (anObject != null)
            {
                // register object root
                anObject.SetRoot(root);

                // increase object count
                m_ObjectCountApplicationData++;
            }

            // Returns the history object, or null with nothing counted.
            return anObject;
        }

        /// <summary>
        /// The collection is created empty of context and then receives root and Parent through
        /// Init; it gets no identification.
        /// </summary>
        internal ApplicationBookingLockHistories CreateApplicationBookingLockHistories(Root root, DataObjectBase Parent)
        {
            // create object
            ApplicationBookingLockHistories anObject = m_FactoryApplicationData.CreateApplicationBookingLockHistories();

            // successfull?
            if (anObject != null)
            {
                // initialize object
                anObject.Init(root, Parent);

                // increase object count
                m_ObjectCountApplicationData++;
            }

            // Returns the collection, or null without Init or counting.
            return anObject;
        }

        /// <summary>
        /// Same lookup-then-create path: a non-null GetObject result is returned at once, otherwise
        /// the new object is counted, rooted, given the ID and added to the cache in that order.
        /// </summary>
        internal ApplicationBookingModule CreateApplicationBookingModule(Guid ID, DataCollectionBase<ApplicationBookingModule> Parent, bool ReadOnly)
        {
            // look for object in session
            ApplicationBookingModule anObject = (ApplicationBookingModule)m_Root.Cache.GetObject(ID);

            // found it?
            if (anObject == null)
            {
                // create actual object
                anObject = m_FactoryApplicationData.CreateApplicationBookingModule(Parent, ReadOnly);

                // successfull?
                if (anObject != null)
                {
                    // increase object count
                    m_ObjectCountApplicationData++;

                    // register object root
                    anObject.Root(m_Root);

                    // set identification
                    anObject.Identification(ID);

                    // register object
                    m_Root.Cache.AddObject(anObject);
                }
            }

            // Returns the cached or new module, or null.
            return anObject;
        }

        /// <summary>
        /// Builds a new collection per call; the Guid comes from Guid.NewGuid, not from any
        /// argument, so its cache identity is unique to this call.
        /// </summary>
        internal ApplicationBookingModules CreateApplicationBookingModules(DataObjectBase Parent, bool ReadOnly)
        {
            // create object
            ApplicationBookingModules anObject = m_FactoryApplicationData.CreateApplicationBookingModules(Parent, ReadOnly);

            // successfull?
            if (anObject != null)
            {
                // increase object count
                m_ObjectCountApplicationData++;

                // register object root
                anObject.Root(m_Root);

                // set identification
                anObject.Identification(Guid.NewGuid());

                // register object
                m_Root.Cache.AddObject(anObject);
            }

            // Returns the collection or null.
            return anObject;
        }

        /// <summary>
        /// Bound to the caller's root and counted only; it is never identified or placed in
        /// m_Root.Cache.
        /// </summary>
        internal ApplicationBookingModuleHistory CreateApplicationBookingModuleHistory(Root root, DataObjectBase Parent)
        {
            // create object
            ApplicationBookingModuleHistory anObject = m_FactoryApplicationData.CreateApplicationBookingModuleHistory(Parent);

            // successfull?
            if (anObject != null)
            {
                // register object root
                anObject.SetRoot(root);

                // increase object count
                m_ObjectCountApplicationData++;
            }

            // Returns the history object, or null.
            return anObject;
        }

        /// <summary>
        /// Parameterless factory call, then Init(root, Parent), then one increment of
        /// m_ObjectCountApplicationData; no cache registration.
        /// </summary>
        internal ApplicationBookingModuleHistories CreateApplicationBookingModuleHistories(Root root, DataObjectBase Parent)
        {
            // create object
            ApplicationBookingModuleHistories anObject = m_FactoryApplicationData.CreateApplicationBookingModuleHistories();

            // successfull?
            if (anObject != null)
            {
                // initialize object
                anObject.Init(root, Parent);

                // increase object count
                m_ObjectCountApplicationData++;
            }

            // Returns the initialized collection, or null.
            return anObject;
        }

        /// <summary>
        /// Looks up the ID in m_Root.Cache first; on a miss m_FactoryApplicationData creates the
        /// store with Parent and ReadOnly and the new object is counted, rooted, identified with
        /// that ID and cached.
        /// </summary>
        internal ApplicationBookingStore CreateApplicationBookingStore(Guid ID, DataCollectionBase<ApplicationBookingStore> Parent, bool ReadOnly)
        {
            // look for object in session
            ApplicationBookingStore anObject = (ApplicationBookingStore)m_Root.Cache.GetObject(ID);

            // found it?
            if (anObject == null)
            {
                // create actual object
                anObject = m_FactoryApplicationData.CreateApplicationBookingStore(Parent, ReadOnly);

                // successfull?
                if (anObject != null)
                {
                    // increase object count
                    m_ObjectCountApplicationData++;

                    // register object root
                    anObject.Root(m_Root);

                    // set identification
                    anObject.Identification(ID);

                    // register object
                    m_Root.Cache.AddObject(anObject);
                }
            }

            // Returns the store, or null when the factory returned null.
            return anObject;
        }

        /// <summary>
        /// Always a new collection, identified with a fresh Guid and added to the cache once rooted
        /// in m_Root.
        /// </summary>
        internal ApplicationBookingStores CreateApplicationBookingStores(DataObjectBase Parent, bool ReadOnly)
        {
            // create object
            ApplicationBookingStores anObject = m_FactoryApplicationData.CreateApplicationBookingStores(Parent, ReadOnly);

            // successfull?
            if (anObject != null)
            {
                // increase object count
                m_ObjectCountApplicationData++;

                // register object root
                anObject.Root(m_Root);

                // set identification
                anObject.Identification(Guid.NewGuid());

                // register object
                m_Root.Cache.AddObject(anObject);
            }

            // Returns the collection or null.
            return anObject;
        }

        /// <summary>
        /// SetRoot uses the root argument; the history object gets no ID, is not cached and only
        /// adds one to m_ObjectCountApplicationData.
        /// </summary>
        internal ApplicationBookingStoreHistory CreateApplicationBookingStoreHistory(Root root, DataObjectBase Parent)
        {
            // create object
            ApplicationBookingStoreHistory anObject = m_FactoryApplicationData.CreateApplicationBookingStoreHistory(Parent);

            // successfull?
            if (anObject != null)
            {
                // register object root
                anObject.SetRoot(root);

                // increase object count
                m_ObjectCountApplicationData++;
            }

            // Returns the history object or null.
            return anObject;
        }

        /// <summary>
        /// Init supplies root and Parent after construction; the collection is counted but not
        /// cached or identified.
        /// </summary>
        internal ApplicationBookingStoreHistories CreateApplicationBookingStoreHistories(Root root, DataObjectBase Parent)
        {
            // create object
            ApplicationBookingStoreHistories anObject = m_FactoryApplicationData.CreateApplicationBookingStoreHistories();

            // successfull?
            if (anObject != null)
            {
                // initialize object
                anObject.Init(root, Parent);

                // increase object count
                m_ObjectCountApplicationData++;
            }

            // Returns the collection or null.
            return anObject;
        }

        /// <summary>
        /// Cache-first lookup keyed by ID; the factory builds an alias only when GetObject returns
        /// null, and a non-null result is counted, rooted, identified and registered.
        /// </summary>
        internal ApplicationBookingStoreAlias CreateApplicationBookingStoreAlias(Guid ID, DataCollectionBase<ApplicationBookingStoreAlias> Parent, bool ReadOnly)
        {
            // look for object in session
            ApplicationBookingStoreAlias anObject = (ApplicationBookingStoreAlias)m_Root.Cache.GetObject(ID);

            // found it?
            if (anObject == null)
            {
                // create actual object
                anObject = m_FactoryApplicationData.CreateApplicationBookingStoreAlias(Parent, ReadOnly);

                // successfull?
                if (anObject != null)
                {
                    // increase object count
                    m_ObjectCountApplicationData++;

                    // register object root
                    anObject.Root(m_Root);

                    // set identification
                    anObject.Identification(ID);

                    // register object
                    m_Root.Cache.AddObject(anObject);
                }
            }

            // Returns the alias found or created, or null.
            return anObject;
        }

        /// <summary>
        /// New collection every call, counted against the application data factory and cached under
        /// a random Guid.
        /// </summary>
        internal ApplicationBookingStoreAliass CreateApplicationBookingStoreAliass(DataObjectBase Parent, bool ReadOnly)
        {
            // create object
            ApplicationBookingStoreAliass anObject = m_FactoryApplicationData.CreateApplicationBookingStoreAliass(Parent, ReadOnly);

            // successfull?
            if (anObject != null)
            {
                // increase object count
                m_ObjectCountApplicationData++;

                // register object root
                anObject.Root(m_Root);

                // set identification
                anObject.Identification(Guid.NewGuid());

                // register object
                m_Root.Cache.AddObject(anObject);
            }

            // Returns the collection or null.
            return anObject;
        }

        /// <summary>
        /// Root comes from the caller rather than m_Root; the object stays out of the cache and is
        /// only counted.
        /// </summary>
        internal ApplicationBookingStoreAliasHistory CreateApplicationBookingStoreAliasHistory(Root root, DataObjectBase Parent)
        {
            // create object
            ApplicationBookingStoreAliasHistory anObject = m_FactoryApplicationData.CreateApplicationBookingStoreAliasHistory(Parent);

            // successfull?
            if (anObject != null)
            {
                // register object root
                anObject.SetRoot(root);

                // increase object count
                m_ObjectCountApplicationData++;
            }

            // Returns the history object or null.
            return anObject;
        }

        /// <summary>
        /// Created without arguments and wired through Init(root, Parent); counted in
        /// m_ObjectCountApplicationData and not cached.
        /// </summary>
        internal ApplicationBookingStoreAliasHistories CreateApplicationBookingStoreAliasHistories(Root root, DataObjectBase Parent)
        {
            // create object
            ApplicationBookingStoreAliasHistories anObject = m_FactoryApplicationData.CreateApplicationBookingStoreAliasHistories();

            // successfull?
            if (anObject != null)
            {
                // initialize object
                anObject.Init(root, Parent);

                // increase object count
                m_ObjectCountApplicationData++;
            }

            // Returns the collection or null.
            return anObject;
        }

        /// <summary>
        /// Built through m_FactoryProject and counted in m_ObjectCountProject, not the application
        /// data factory and counter. Otherwise the same path: return a cache hit unchanged, or
        /// build, count, root, identify and cache on a miss.
        /// </summary>
        internal ApplicationBookingStorePreferredRole CreateApplicationBookingStorePreferredRole(Guid ID, DataCollectionBase<ApplicationBookingStorePreferredRole> Parent, bool ReadOnly)
        {
            // look for object in session
            ApplicationBookingStorePreferredRole anObject = (ApplicationBookingStorePreferredRole)m_Root.Cache.GetObject(ID);

            // found it?
            if (anObject == null)
            {
                // create actual object
                anObject = m_FactoryProject.CreateApplicationBookingStorePreferredRole(Parent, ReadOnly);

                // successfull?
                if (anObject != null)
                {
                    // increase object count
                    m_ObjectCountProject++;

                    // register object root
                    anObject.Root(m_Root);

                    // set identification
                    anObject.Identification(ID);

                    // register object
                    m_Root.Cache.AddObject(anObject);
                }
            }

            // Returns the cached or new object, or null.
            return anObject;
        }

        /// <summary>
        /// Fresh collection from m_FactoryProject, counted in m_ObjectCountProject, rooted in
        /// m_Root and cached under a new Guid.
        /// </summary>
        internal ApplicationBookingStorePreferredRoles CreateApplicationBookingStorePreferredRoles(DataObjectBase Parent, bool ReadOnly)
        {
            // create object
            ApplicationBookingStorePreferredRoles anObject = m_FactoryProject.CreateApplicationBookingStorePreferredRoles(Parent, ReadOnly);

            // successfull?
            if (anObject != null)
            {
                // increase object count
                m_ObjectCountProject++;

                // register object root
                anObject.Root(m_Root);

                // set identification
                anObject.Identification(Guid.NewGuid());

                // register object
                m_Root.Cache.AddObject(anObject);
            }

            // Returns the collection or null.
            return anObject;
        }

        /// <summary>
        /// History object from m_FactoryProject, bound to the passed root, not identified or
        /// cached; success adds one to m_ObjectCountProject.
        /// </summary>
        internal ApplicationBookingStorePreferredRoleHistory CreateApplicationBookingStorePreferredRoleHistory(Root root, DataObjectBase Parent)
        {
            // create object
            ApplicationBookingStorePreferredRoleHistory anObject = m_FactoryProject.CreateApplicationBookingStorePreferredRoleHistory(Parent);

            // successfull?
            if (anObject != null)
            {
                // register object root
                anObject.SetRoot(root);

                // increase object count
                m_ObjectCountProject++;
            }

            // Returns the history object or null.
            return anObject;
        }

        /// <summary>
        /// Parameterless m_FactoryProject call, then Init(root, Parent); counted in
        /// m_ObjectCountProject and not cached.
        /// </summary>
        internal ApplicationBookingStorePreferredRoleHistories CreateApplicationBookingStorePreferredRoleHistories(Root root, DataObjectBase Parent)
        {
            // create object
            ApplicationBookingStorePreferredRoleHistories anObject = m_FactoryProject.CreateApplicationBookingStorePreferredRoleHistories();

            // successfull?
            if (anObject != null)
            {
                // initialize object
                anObject.Init(root, Parent);

                // increase object count
                m_ObjectCountProject++;
            }

            // Returns the collection or null.
            return anObject;
        }

        /// <summary>
        /// Goes through m_FactorySecurity and m_ObjectCountSecurity. A cache hit is returned
        /// without counting; a miss builds the permission with Parent and ReadOnly, then counts,
        /// roots, identifies and caches it.
        /// </summary>
        internal ApplicationBookingStoreRegisterredRolePermission CreateApplicationBookingStoreRegisterredRolePermission(Guid ID, DataCollectionBase<ApplicationBookingStoreRegisterredRolePermission> Parent, bool ReadOnly)
        {
            // look for object in session
            ApplicationBookingStoreRegisterredRolePermission anObject = (ApplicationBookingStoreRegisterredRolePermission)m_Root.Cache.GetObject(ID);

            // found it?
            if (anObject == null)
            {
                // create actual object
                anObject = m_FactorySecurity.CreateApplicationBookingStoreRegisterredRolePermission(Parent, ReadOnly);

                // successfull?
                if (anObject != null)
                {
                    // increase object count
                    m_ObjectCountSecurity++;

                    // register object root
                    anObject.Root(m_Root);

                    // set identification
                    anObject.Identification(ID);

                    // register object
                    m_Root.Cache.AddObject(anObject);
                }
            }

            // Returns the permission found or created, or null.
            return anObject;
        }

        /// <summary>
        /// New collection from m_FactorySecurity on every call, counted in m_ObjectCountSecurity
        /// and cached under a new random Guid.
        /// </summary>
        internal ApplicationBookingStoreRegisterredRolePermissions CreateApplicationBookingStoreRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly)
        {
            // create object
            ApplicationBookingStoreRegisterredRolePermissions anObject = m_FactorySecurity.CreateApplicationBookingStoreRegisterredRolePermissions(Parent, ReadOnly);

            // successfull?
            if (anObject != null)
            {
                // increase object count
                m_ObjectCountSecurity++;

                // register object root
                anObject.Root(m_Root);

                // set identification
                anObject.Identification(Guid.NewGuid());

                // register object
                m_Root.Cache.AddObject(anObject);
            }

            // Returns the collection or null.
            return anObject;
        }

        /// <summary>
        /// Security-factory history object: rooted with the caller's root, kept out of the cache,
        /// counted in m_ObjectCountSecurity.
        /// </summary>
        internal ApplicationBookingStoreRegisterredRolePermissionHistory CreateApplicationBookingStoreRegisterredRolePermissionHistory(Root root, DataObjectBase Parent)
        {
            // create object
            ApplicationBookingStoreRegisterredRolePermissionHistory anObject = m_FactorySecurity.CreateApplicationBookingStoreRegisterredRolePermissionHistory(Parent);

            // successfull?
            if (anObject != null)
            {
                // register object root
                anObject.SetRoot(root);

                // increase object count
                m_ObjectCountSecurity++;
            }

            // Returns the history object or null.
            return anObject;
        }

        /// <summary>
        /// Built with no arguments by m_FactorySecurity, wired by Init(root, Parent), counted in
        /// m_ObjectCountSecurity, not cached.
        /// </summary>
        internal ApplicationBookingStoreRegisterredRolePermissionHistories CreateApplicationBookingStoreRegisterredRolePermissionHistories(Root root, DataObjectBase Parent)
        {
            // create object
            ApplicationBookingStoreRegisterredRolePermissionHistories anObject = m_FactorySecurity.CreateApplicationBookingStoreRegisterredRolePermissionHistories();

            // successfull?
            if (anObject != null)
            {
                // initialize object
                anObject.Init(root, Parent);

                // increase object count
                m_ObjectCountSecurity++;
            }

            // Returns the collection or null.
            return anObject;
        }

        /// <summary>
        /// Back on m_FactoryProject and m_ObjectCountProject; the ID is looked up in the cache
        /// first, and only a miss leads to creation, counting, rooting, identification and
        /// registration.
        /// </summary>
        internal ApplicationBookingStoreRole CreateApplicationBookingStoreRole(Guid ID, DataCollectionBase<ApplicationBookingStoreRole> Parent, bool ReadOnly)
        {
            // look for object in session
            ApplicationBookingStoreRole anObject = (ApplicationBookingStoreRole)m_Root.Cache.GetObject(ID);

            // found it?
            if (anObject == null)
            {
                // create actual object
                anObject = m_FactoryProject.CreateApplicationBookingStoreRole(Parent, ReadOnly);

                // successfull?
                if (anObject != null)
                {
                    // increase object count
                    m_ObjectCountProject++;

                    // register object root
                    anObject.Root(m_Root);

                    // set identification
                    anObject.Identification(ID);

                    // register object
                    m_Root.Cache.AddObject(anObject);
                }
            }

            // Returns the role found or created, or null.
            return anObject;
        }

        /// <summary>
        /// Always builds a new role collection and caches it under a Guid generated here, after
        /// rooting it in m_Root.
        /// </summary>
        internal ApplicationBookingStoreRoles CreateApplicationBookingStoreRoles(DataObjectBase Parent, bool ReadOnly)
        {
            // create object
            ApplicationBookingStoreRoles anObject = m_FactoryProject.CreateApplicationBookingStoreRoles(Parent, ReadOnly);

            // successfull?
            if (anObject != null)
            {
                // increase object count
                m_ObjectCountProject++;

                // register object root
                anObject.Root(m_Root);

                // set identification
                anObject.Identification(Guid.NewGuid());

                // register object
                m_Root.Cache.AddObject(anObject);
            }

            // Returns the collection or null.
            return anObject;
        }

        /// <summary>
        /// Takes the caller's root via SetRoot; no ID and no cache entry, one increment of
        /// m_ObjectCountProject on success.
        /// </summary>
        internal ApplicationBookingStoreRoleHistory CreateApplicationBookingStoreRoleHistory(Root root, DataObjectBase Parent)
        {
            // create object
            ApplicationBookingStoreRoleHistory anObject = m_FactoryProject.CreateApplicationBookingStoreRoleHistory(Parent);

            // successfull?
            if (anObject != null)
            {
                // register object root
                anObject.SetRoot(root);

                // increase object count
                m_ObjectCountProject++;
            }

            // Returns the history object or null.
            return anObject;
        }

        /// <summary>
        /// Init provides root and Parent after a parameterless factory call; only the project
        /// counter changes.
        /// </summary>
        internal ApplicationBookingStoreRoleHistories CreateApplicationBookingStoreRoleHistories(Root root, DataObjectBase Parent)
        {
            // create object
            ApplicationBookingStoreRoleHistories anObject = m_FactoryProject.CreateApplicationBookingStoreRoleHistories();

            // successfull?
            if (anObject != null)
            {
                // initialize object
                anObject.Init(root, Parent);

                // increase object count
                m_ObjectCountProject++;
            }

            // Returns the collection or null.
            return anObject;
        }

        /// <summary>
        /// Cache lookup by ID, then on a miss creation through m_FactoryProject followed by
        /// counting, rooting in m_Root, identification and AddObject. The cast fails if another
        /// type is cached under this ID.
        /// </summary>
        internal ApplicationBookingStoreRoleAuthorizationObject CreateApplicationBookingStoreRoleAuthorizationObject(Guid ID, DataCollectionBase<ApplicationBookingStoreRoleAuthorizationObject> Parent, bool ReadOnly)
        {
            // look for object in session
            ApplicationBookingStoreRoleAuthorizationObject anObject = (ApplicationBookingStoreRoleAuthorizationObject)m_Root.Cache.GetObject(ID);

            // found it?
            if (anObject == null)
            {
                // create actual object
                anObject = m_FactoryProject.CreateApplicationBookingStoreRoleAuthorizationObject(Parent, ReadOnly);

                // successfull?
                if (anObject != null)
                {
                    // increase object count
                    m_ObjectCountProject++;

                    // register object root
                    anObject.Root(m_Root);

                    // set identification
                    anObject.Identification(ID);

                    // register object
                    m_Root.Cache.AddObject(anObject);
                }
            }

            // Returns the cached or new object, or null.
            return anObject;
        }

        /// <summary>
        /// Creates a new collection per call; its identity is a fresh Guid, so it never collides
        /// with an ID passed to the single-object builders except by chance.
        /// </summary>
        internal ApplicationBookingStoreRoleAuthorizationObjects CreateApplicationBookingStoreRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
        {
            // create object
            ApplicationBookingStoreRoleAuthorizationObjects anObject = m_FactoryProject.CreateApplicationBookingStoreRoleAuthorizationObjects(Parent, ReadOnly);

            // successfull?
            if (anObject != null)
            {
                // increase object count
                m_ObjectCountProject++;

                // register object root
                anObject.Root(m_Root);

                // set identification
                anObject.Identification(Guid.NewGuid());

                // register object
                m_Root.Cache.AddObject(anObject);
            }

            // Returns the collection or null.
            return anObject;
        }

        /// <summary>
        /// History object bound to the supplied root and counted in m_ObjectCountProject, with no
        /// identification or caching.
        /// </summary>
        internal ApplicationBookingStoreRoleAuthorizationObjectHistory CreateApplicationBookingStoreRoleAuthorizationObjectHistory(Root root, DataObjectBase Parent)
        {
            // create object
            ApplicationBookingStoreRoleAuthorizationObjectHistory anObject = m_FactoryProject.CreateApplicationBookingStoreRoleAuthorizationObjectHistory(Parent);

            // successfull?
            if (anObject != null)
            {
                // register object root
                anObject.SetRoot(root);

                // increase object count
                m_ObjectCountProject++;
            }

            // Returns the history object or null.
            return anObject;
        }

        /// <summary>
        /// Constructed without arguments, then given root and Parent through Init; not placed in
        /// the cache.
        /// </summary>
        internal ApplicationBookingStoreRoleAuthorizationObjectHistories CreateApplicationBookingStoreRoleAuthorizationObjectHistories(Root root, DataObjectBase Parent)
        {
            // create object
            ApplicationBookingStoreRoleAuthorizationObjectHistories anObject = m_FactoryProject.CreateApplicationBookingStoreRoleAuthorizationObjectHistories();

            // successfull?
            if (anObject != null)
            {
                // initialize object
                anObject.Init(root, Parent);

                // increase object count
                m_ObjectCountProject++;
            }

            // Returns the collection or null.
            return anObject;
        }

        /// <summary>
        /// Returns an existing cached permission when GetObject finds the ID; otherwise builds one
        /// through m_FactoryProject and counts, roots, identifies and caches it.
        /// </summary>
        internal ApplicationBookingStoreRolePermission CreateApplicationBookingStoreRolePermission(Guid ID, DataCollectionBase<ApplicationBookingStoreRolePermission> Parent, bool ReadOnly)
        {
            // look for object in session
            ApplicationBookingStoreRolePermission anObject = (ApplicationBookingStoreRolePermission)m_Root.Cache.GetObject(ID);

            // found it?
            if (anObject == null)
            {
                // create actual object
                anObject = m_FactoryProject.CreateApplicationBookingStoreRolePermission(Parent, ReadOnly);

                // successfull?
                if (anObject != null)
                {
                    // increase object count
                    m_ObjectCountProject++;

                    // register object root
                    anObject.Root(m_Root);

                    // set identification
                    anObject.Identification(ID);

                    // register object
                    m_Root.Cache.AddObject(anObject);
                }
            }

            // Returns the permission, or null when the factory failed.
            return anObject;
        }

        /// <summary>
        /// New collection every call, rooted in m_Root, given a new Guid and registered in
        /// m_Root.Cache.
        /// </summary>
        internal ApplicationBookingStoreRolePermissions CreateApplicationBookingStoreRolePermissions(DataObjectBase Parent, bool ReadOnly)
        {
            // create object
            ApplicationBookingStoreRolePermissions anObject = m_FactoryProject.CreateApplicationBookingStoreRolePermissions(Parent, ReadOnly);

            // successfull?
            if (anObject != null)
            {
                // increase object count
                m_ObjectCountProject++;

                // register object root
                anObject.Root(m_Root);

                // set identification
                anObject.Identification(Guid.NewGuid());

                // register object
                m_Root.Cache.AddObject(anObject);
            }

            // Returns the collection or null.
            return anObject;
        }

        /// <summary>
        /// Uses SetRoot with the root argument; the object is counted in m_ObjectCountProject and
        /// not cached.
        /// </summary>
        internal ApplicationBookingStoreRolePermissionHistory CreateApplicationBookingStoreRolePermissionHistory(Root root, DataObjectBase Parent)
        {
            // create object
            ApplicationBookingStoreRolePermissionHistory anObject = m_FactoryProject.CreateApplicationBookingStoreRolePermissionHistory(Parent);

            // successfull?
            if (anObject != null)
            {
                // register object root
                anObject.SetRoot(root);

                // increase object count
                m_ObjectCountProject++;
            }

            // Returns the history object or null.
            return anObject;
        }

        /// <summary>
        /// Parameterless creation followed by Init(root, Parent); counted, not identified or
        /// cached.
        /// </summary>
        internal ApplicationBookingStoreRolePermissionHistories CreateApplicationBookingStoreRolePermissionHistories(Root root, DataObjectBase Parent)
        {
            // create object
            ApplicationBookingStoreRolePermissionHistories anObject = m_FactoryProject.CreateApplicationBookingStoreRolePermissionHistories();

            // successfull?
            if (anObject != null)
            {
                // initialize object
                anObject.Init(root, Parent);

                // increase object count
                m_ObjectCountProject++;
            }

            // Returns the collection or null.
            return anObject;
        }

        /// <summary>
        /// Cache-first by ID; m_FactoryProject is called only on a miss, and the new setting is
        /// counted, rooted, identified with the given ID and cached.
        /// </summary>
        internal ApplicationBookingStoreRoleSetting CreateApplicationBookingStoreRoleSetting(Guid ID, DataCollectionBase<ApplicationBookingStoreRoleSetting> Parent, bool ReadOnly)
        {
            // look for object in session
            ApplicationBookingStoreRoleSetting anObject = (ApplicationBookingStoreRoleSetting)m_Root.Cache.GetObject(ID);

            // found it?
            if (anObject == null)
            {
                // create actual object
                anObject = m_FactoryProject.CreateApplicationBookingStoreRoleSetting(Parent, ReadOnly);

                // successfull?
                if (anObject != null)
                {
                    // increase object count
                    m_ObjectCountProject++;

                    // register object root
                    anObject.Root(m_Root);

                    // set identification
                    anObject.Identification(ID);

                    // register object
                    m_Root.Cache.AddObject(anObject);
                }
            }

            // Returns the setting found or built, or null.
            return anObject;
        }

        /// <summary>
        /// Builds a fresh settings collection through m_FactoryProject and registers it under a new
        /// Guid after rooting it.
        /// </summary>
        internal ApplicationBookingStoreRoleSettings CreateApplicationBookingStoreRoleSettings(DataObjectBase Parent, bool ReadOnly)
        {
            // create object
            ApplicationBookingStoreRoleSettings anObject = m_FactoryProject.CreateApplicationBookingStoreRoleSettings(Parent, ReadOnly);

            // successfull?
            if (anObject != null)
            {
                // increase object count
                m_ObjectCountProject++;

                // register object root
                anObject.Root(m_Root);

                // set identification
                anObject.Identification(Guid.NewGuid());

                // register object
                m_Root.Cache.AddObject(anObject);
            }

            // Returns the collection or null.
            return anObject;
        }

        /// <summary>
        /// History object with the caller's root; it is not given an ID or cached, only counted.
        /// </summary>
        internal ApplicationBookingStoreRoleSettingHistory CreateApplicationBookingStoreRoleSettingHistory(Root root, DataObjectBase Parent)
        {
            // create object
            ApplicationBookingStoreRoleSettingHistory anObject = m_FactoryProject.CreateApplicationBookingStoreRoleSettingHistory(Parent);

            // successfull?
            if (anObject != null)
            {
                // register object root
                anObject.SetRoot(root);

                // increase object count
                m_ObjectCountProject++;
            }

            // Returns the history object or null.
            return anObject;
        }

        /// <summary>
        /// Factory call without arguments, Init(root, Parent), then one increment of
        /// m_ObjectCountProject.
        /// </summary>
        internal ApplicationBookingStoreRoleSettingHistories CreateApplicationBookingStoreRoleSettingHistories(Root root, DataObjectBase Parent)
        {
            // create object
            ApplicationBookingStoreRoleSettingHistories anObject = m_FactoryProject.CreateApplicationBookingStoreRoleSettingHistories();

            // successfull?
            if (anObject != null)
            {
                // initialize object
                anObject.Init(root, Parent);

                // increase object count
                m_ObjectCountProject++;
            }

            // Returns the collection or null.
            return anObject;
        }

        /// <summary>
        /// Lookup in m_Root.Cache by ID first; on a miss m_FactoryProject builds the permission,
        /// which is then counted, rooted in m_Root, identified and cached.
        /// </summary>
        internal ApplicationBookingStoreUserPermission CreateApplicationBookingStoreUserPermission(Guid ID, DataCollectionBase<ApplicationBookingStoreUserPermission> Parent, bool ReadOnly)
        {
            // look for object in session
            ApplicationBookingStoreUserPermission anObject = (ApplicationBookingStoreUserPermission)m_Root.Cache.GetObject(ID);

            // found it?
            if (anObject == null)
            {
                // create actual object
                anObject = m_FactoryProject.CreateApplicationBookingStoreUserPermission(Parent, ReadOnly);

                // successfull?
                if (anObject != null)
                {
                    // increase object count
                    m_ObjectCountProject++;

                    // register object root
                    anObject.Root(m_Root);

                    // set identification
                    anObject.Identification(ID);

                    // register object
                    m_Root.Cache.AddObject(anObject);
                }
            }

            // Returns the permission found or created, or null.
            return anObject;
        }

        /// <summary>
        /// New collection per call, counted in m_ObjectCountProject and cached under a newly
        /// generated Guid.
        /// </summary>
        internal ApplicationBookingStoreUserPermissions CreateApplicationBookingStoreUserPermissions(DataObjectBase Parent, bool ReadOnly)
        {
            // create object
            ApplicationBookingStoreUserPermissions anObject = m_FactoryProject.CreateApplicationBookingStoreUserPermissions(Parent, ReadOnly);

            // successfull?
            if (anObject != null)
            {
                // increase object count
                m_ObjectCountProject++;

                // register object root
                anObject.Root(m_Root);

                // set identification
                anObject.Identification(Guid.NewGuid());

                // register object
                m_Root.Cache.AddObject(anObject);
            }

            // Returns the collection or null.
            return anObject;
        }

        /// <summary>
        /// Rooted with the supplied root through SetRoot and counted; no identification, no cache
        /// entry.
        /// </summary>
        internal ApplicationBookingStoreUserPermissionHistory CreateApplicationBookingStoreUserPermissionHistory(Root root, DataObjectBase Parent)
        {
            // create object
            ApplicationBookingStoreUserPermissionHistory anObject = m_FactoryProject.CreateApplicationBookingStoreUserPermissionHistory(Parent);

            // successfull?
            if (anObject != null)
            {
                // register object root
                anObject.SetRoot(root);

                // increase object count
                m_ObjectCountProject++;
            }

            // Returns the history object or null.
            return anObject;
        }

        /// <summary>
        /// Parameterless m_FactoryProject call, then Init(root, Parent); counted but not cached.
        /// </summary>
        internal ApplicationBookingStoreUserPermissionHistories CreateApplicationBookingStoreUserPermissionHistories(Root root, DataObjectBase Parent)
        {
            // create object
            ApplicationBookingStoreUserPermissionHistories anObject = m_FactoryProject.CreateApplicationBookingStoreUserPermissionHistories();

            // successfull?
            if (anObject != null)
            {
                // initialize object
                anObject.Init(root, Parent);

                // increase object count
                m_ObjectCountProject++;
            }

            // Returns the collection or null.
            return anObject;
        }

        /// <summary>
        /// Cache-first lookup by ID; a hit is returned unchanged and uncounted, while a miss builds
        /// the setting through m_FactoryProject and counts, roots, identifies and caches it.
        /// </summary>
        internal ApplicationBookingStoreUserSetting CreateApplicationBookingStoreUserSetting(Guid ID, DataCollectionBase<ApplicationBookingStoreUserSetting> Parent, bool ReadOnly)
        {
            // look for object in session
            ApplicationBookingStoreUserSetting anObject = (ApplicationBookingStoreUserSetting)m_Root.Cache.GetObject(ID);

            // found it?
            if (anObject == null)
            {
                // create actual object
                anObject = m_FactoryProject.CreateApplicationBookingStoreUserSetting(Parent, ReadOnly);

                // successfull?
                if (anObject != null)
                {
                    // increase object count
                    m_ObjectCountProject++;

                    // register object root
                    anObject.Root(m_Root);

                    // set identification
                    anObject.Identification(ID);

                    // register object
                    m_Root.Cache.AddObject(anObject);
                }
            }

            // Returns the cached or new setting, or null when the factory returned null.
            return anObject;
        }

        /// <summary>
        /// Always a new collection from m_FactoryProject, counted, rooted in m_Root and cached
        /// under a fresh Guid.
        /// </summary>
        internal ApplicationBookingStoreUserSettings CreateApplicationBookingStoreUserSettings(DataObjectBase Parent, bool ReadOnly)
        {
            // create object
            ApplicationBookingStoreUserSettings anObject = m_FactoryProject.CreateApplicationBookingStoreUserSettings(Parent, ReadOnly);

            // successfull?
            if (anObject != null)
            {
                // increase object count
                m_ObjectCountProject++;

                // register object root
                anObject.Root(m_Root);

                // set identification
                anObject.Identification(Guid.NewGuid());

                // register object
                m_Root.Cache.AddObject(anObject);
            }

            // Returns the collection, or null with no count or cache change.
            return anObject;
        }

        #endregion
    }
}
