/*
 * Creates the reporting, schedule, script, task, user, repository-role and setting objects of the
 * tree by passing construction to one of four factory fields (m_FactoryProject,
 * m_FactoryReportingBook, m_FactoryReporting, m_FactorySecurity), then attaching each result to
 * the shared tree. Every method here follows one of four shapes. Single items are looked up in
 * m_Root.Cache by ID first and built only on a miss. Collections always get a fresh Guid and are
 * cached. History objects and history collections take an explicit root and are not cached.
 * Whenever a factory returns non-null, the counter that belongs to that factory is incremented, so
 * each counter tracks construction work per factory and ignores cache hits.
 */
using System;

namespace AlnoLix.Tree {
    public sealed partial class ClassFactoryManager {
        #region ClassFactoryManager Methods 


        #region CreateReportingRolePermissions Methods
        /// <summary>
        /// Returns the cached instance for ID if there is one. On a cache hit, Parent and ReadOnly
        /// are ignored and m_ObjectCountProject is not touched. Example: two calls with the same ID
        /// raise the counter from n to n+1 only once, and both return the same instance.
        /// </summary>
        internal ReportingRolePermission CreateReportingRolePermission(Guid ID,DataCollectionBase<ReportingRolePermission> Parent, bool ReadOnly) {
            ReportingRolePermission item;

            // This is an explicit cast, so a non-null cached object of another type stored under
            // this ID throws InvalidCastException here rather than returning null.
            item = (ReportingRolePermission)this.m_Root.Cache.GetObject(ID);
            if (item == null) {
                // Only a miss reaches the factory. If the factory returns null, null is passed
                // back to the caller with no counting and no caching.
                item = this.m_FactoryProject.CreateReportingRolePermission(Parent, ReadOnly);
                if (item != null) {
                    this.m_ObjectCountProject++;
                    item.Root(this.m_Root);
                    item.Identification(ID);

                    this.m_Root.Cache.AddObject(item);
                }
            }

            return item;
        }

        /// <summary>
        /// Collections skip the cache lookup entirely: each call builds a new collection, so two
        /// calls with the same Parent give two distinct instances, each counted and cached.
        /// </summary>
        internal ReportingRolePermissions CreateReportingRolePermissions(DataObjectBase Parent, bool ReadOnly) {
            ReportingRolePermissions item;

            item = this.m_FactoryProject.CreateReportingRolePermissions(Parent, ReadOnly);
            if (item != null) {
                this.m_ObjectCountProject++;
                item.Root(this.m_Root);
                // A fresh Guid per call means this collection can never match an earlier one by
                // ID. Callers that need the same collection again must keep the reference they got
                // back.
                item.Identification(System.Guid.NewGuid());

                this.m_Root.Cache.AddObject(item);
            }

            return item;
        }

        /// <summary>
        /// History objects are tied to the root passed in, not to m_Root, and use SetRoot instead
        /// of Root. They receive no identification and are never added to the cache, so repeated
        /// calls always construct anew.
        /// </summary>
        internal ReportingRolePermissionHistory CreateReportingRolePermissionHistory(Root root,DataObjectBase Parent) {
            ReportingRolePermissionHistory item;

            item = this.m_FactoryProject.CreateReportingRolePermissionHistory(Parent);
            if (item != null) {
                // The root is attached before counting. A null from the factory skips both steps
                // and is returned unchanged.
                item.SetRoot(root);
                this.m_ObjectCountProject++;
            }

            return item;
        }

        /// <summary>
        /// The factory builds the history collection without arguments. Parent and root are
        /// supplied afterwards through Init, so the collection has no context until that call
        /// completes.
        /// </summary>
        internal ReportingRolePermissionHistories CreateReportingRolePermissionHistories(Root root,DataObjectBase Parent) {
            ReportingRolePermissionHistories item;

            item = this.m_FactoryProject.CreateReportingRolePermissionHistories();
            if (item != null) {
                // Init runs only on a non-null result. A caller receiving null gets neither
                // initialisation nor a count increment.
                item.Init(root, Parent);
                this.m_ObjectCountProject++;
            }

            return item;
        }
        
        
        #endregion
        
        #region CreateReportingRoleSettings Methods
        /// <summary>
        /// Same lookup-then-create flow as the role permission item, also counted in
        /// m_ObjectCountProject. A cache hit returns the existing setting untouched, even if it was
        /// first created with a different Parent or ReadOnly value.
        /// </summary>
        internal ReportingRoleSetting CreateReportingRoleSetting(Guid ID,DataCollectionBase<ReportingRoleSetting> Parent, bool ReadOnly) {
            ReportingRoleSetting item;

            item = (ReportingRoleSetting)this.m_Root.Cache.GetObject(ID);
            if (item == null) {
                item = this.m_FactoryProject.CreateReportingRoleSetting(Parent, ReadOnly);
                // ReadOnly is forwarded to the factory only when a new instance is made, so it has
                // no effect on an instance that is already cached.
                if (item != null) {
                    this.m_ObjectCountProject++;
                    item.Root(this.m_Root);
                    item.Identification(ID);

                    this.m_Root.Cache.AddObject(item);
                }
            }

            return item;
        }

        /// <summary>
        /// Each call counts once in m_ObjectCountProject and caches a collection under a brand-new
        /// Guid. Calling it three times leaves three separate collections in the cache.
        /// </summary>
        internal ReportingRoleSettings CreateReportingRoleSettings(DataObjectBase Parent, bool ReadOnly) {
            ReportingRoleSettings item;

            item = this.m_FactoryProject.CreateReportingRoleSettings(Parent, ReadOnly);
            if (item != null) {
                this.m_ObjectCountProject++;
                item.Root(this.m_Root);
                item.Identification(System.Guid.NewGuid());

                this.m_Root.Cache.AddObject(item);
            }

            return item;
        }

        /// <summary>
        /// Uses the supplied root rather than m_Root. The result stays outside the cache, so
        /// nothing later can retrieve it by ID through GetObject.
        /// </summary>
        internal ReportingRoleSettingHistory CreateReportingRoleSettingHistory(Root root,DataObjectBase Parent) {
            ReportingRoleSettingHistory item;

            item = this.m_FactoryProject.CreateReportingRoleSettingHistory(Parent);
            if (item != null) {
                item.SetRoot(root);
                this.m_ObjectCountProject++;
            }

            return item;
        }

        /// <summary>
        /// The history collection is created without Parent and then bound to root and Parent by
        /// Init. The count rises only when the factory returned something.
        /// </summary>
        internal ReportingRoleSettingHistories CreateReportingRoleSettingHistories(Root root,DataObjectBase Parent) {
            ReportingRoleSettingHistories item;

            item = this.m_FactoryProject.CreateReportingRoleSettingHistories();
            if (item != null) {
                item.Init(root, Parent);
                this.m_ObjectCountProject++;
            }

            return item;
        }
        
        
        #endregion
        
        #region CreateReportingSchedules Methods
        /// <summary>
        /// Schedule items come from m_FactoryReportingBook and are counted in
        /// m_ObjectCountReportingBook, not in the project counter. Otherwise the same ID-keyed
        /// cache check guards against building a second instance for an ID already in the tree.
        /// </summary>
        internal ReportingSchedule CreateReportingSchedule(Guid ID,DataCollectionBase<ReportingSchedule> Parent, bool ReadOnly) {
            ReportingSchedule item;

            // The cache is shared through m_Root across all factories. A lookup here can therefore
            // see objects cached by any of the other Create methods under the same ID.
            item = (ReportingSchedule)this.m_Root.Cache.GetObject(ID);
            if (item == null) {
                item = this.m_FactoryReportingBook.CreateReportingSchedule(Parent, ReadOnly);
                if (item != null) {
                    this.m_ObjectCountReportingBook++;
                    item.Root(this.m_Root);
                    // Root is set before Identification and both before AddObject, so the cached
                    // object is fully attached when other lookups can first see it.
                    item.Identification(ID);

                    this.m_Root.Cache.AddObject(item);
                }
            }

            return item;
        }

        /// <summary>
        /// Counted against m_ObjectCountReportingBook. With no cache lookup, every successful call
        /// adds exactly one to that counter.
        /// </summary>
        internal ReportingSchedules CreateReportingSchedules(DataObjectBase Parent, bool ReadOnly) {
            ReportingSchedules item;

            item = this.m_FactoryReportingBook.CreateReportingSchedules(Parent, ReadOnly);
            if (item != null) {
                this.m_ObjectCountReportingBook++;
                item.Root(this.m_Root);
                item.Identification(System.Guid.NewGuid());

                this.m_Root.Cache.AddObject(item);
            }

            return item;
        }

        /// <summary>
        /// Built by m_FactoryReportingBook from Parent alone. The root is then set from the
        /// argument, which may differ from the manager's own m_Root.
        /// </summary>
        internal ReportingScheduleHistory CreateReportingScheduleHistory(Root root,DataObjectBase Parent) {
            ReportingScheduleHistory item;

            item = this.m_FactoryReportingBook.CreateReportingScheduleHistory(Parent);
            if (item != null) {
                item.SetRoot(root);
                this.m_ObjectCountReportingBook++;
            }

            return item;
        }

        /// <summary>
        /// m_ObjectCountReportingBook grows only after Init has been called, so a collection that
        /// reaches the counter has always been initialised with root and Parent.
        /// </summary>
        internal ReportingScheduleHistories CreateReportingScheduleHistories(Root root,DataObjectBase Parent) {
            ReportingScheduleHistories item;

            item = this.m_FactoryReportingBook.CreateReportingScheduleHistories();
            if (item != null) {
                item.Init(root, Parent);
                this.m_ObjectCountReportingBook++;
            }

            return item;
        }
        
        
        #endregion
        
        #region CreateReportingScheduleActivitys Methods
        /// <summary>
        /// Cache-first creation of a schedule activity through m_FactoryReportingBook. A miss with
        /// a null factory result leaves the cache and the counter unchanged and returns null.
        /// </summary>
        internal ReportingScheduleActivity CreateReportingScheduleActivity(Guid ID,DataCollectionBase<ReportingScheduleActivity> Parent, bool ReadOnly) {
            ReportingScheduleActivity item;

            // On a hit the cached activity is returned as is: its Root and Identification are not
            // reapplied.
            item = (ReportingScheduleActivity)this.m_Root.Cache.GetObject(ID);
            if (item == null) {
                item = this.m_FactoryReportingBook.CreateReportingScheduleActivity(Parent, ReadOnly);
                if (item != null) {
                    this.m_ObjectCountReportingBook++;
                    item.Root(this.m_Root);
                    item.Identification(ID);

                    this.m_Root.Cache.AddObject(item);
                }
            }

            return item;
        }

        /// <summary>
        /// Always constructs a new activity collection. Its identity is random, so the cache entry
        /// added below cannot be reached by a later ID supplied from a caller.
        /// </summary>
        internal ReportingScheduleActivitys CreateReportingScheduleActivitys(DataObjectBase Parent, bool ReadOnly) {
            ReportingScheduleActivitys item;

            item = this.m_FactoryReportingBook.CreateReportingScheduleActivitys(Parent, ReadOnly);
            if (item != null) {
                this.m_ObjectCountReportingBook++;
                item.Root(this.m_Root);
                // Identification is set before AddObject, so the collection carries its generated
                // Guid when it enters the cache.
                item.Identification(System.Guid.NewGuid());

                this.m_Root.Cache.AddObject(item);
            }

            return item;
        }

        /// <summary>
        /// The history item is attached to the given root and counted in
        /// m_ObjectCountReportingBook. Like the other history objects it gets no ID and is not
        /// cached.
        /// </summary>
        internal ReportingScheduleActivityHistory CreateReportingScheduleActivityHistory(Root root,DataObjectBase Parent) {
            ReportingScheduleActivityHistory item;

            item = this.m_FactoryReportingBook.CreateReportingScheduleActivityHistory(Parent);
            if (item != null) {
                item.SetRoot(root);
                this.m_ObjectCountReportingBook++;
            }

            return item;
        }

        /// <summary>
        /// Parameterless factory call followed by Init. A null result skips Init, so callers must
        /// check for null before using the collection.
        /// </summary>
        internal ReportingScheduleActivityHistories CreateReportingScheduleActivityHistories(Root root,DataObjectBase Parent) {
            ReportingScheduleActivityHistories item;

            item = this.m_FactoryReportingBook.CreateReportingScheduleActivityHistories();
            if (item != null) {
                item.Init(root, Parent);
                this.m_ObjectCountReportingBook++;
            }

            return item;
        }
        
        
        #endregion
        
        #region CreateReportingScheduleDeliveryTypes Methods
        /// <summary>
        /// This group has only the item and collection methods here, with no history variants.
        /// Lookup by ID first; creation through m_FactoryReportingBook only when the ID is absent
        /// from the cache.
        /// </summary>
        internal ReportingScheduleDeliveryType CreateReportingScheduleDeliveryType(Guid ID,DataCollectionBase<ReportingScheduleDeliveryType> Parent, bool ReadOnly) {
            ReportingScheduleDeliveryType item;

            item = (ReportingScheduleDeliveryType)this.m_Root.Cache.GetObject(ID);
            if (item == null) {
                // Parent is the typed collection the new delivery type is created for. It is used
                // only on this path and never applied to an instance found in the cache.
                item = this.m_FactoryReportingBook.CreateReportingScheduleDeliveryType(Parent, ReadOnly);
                if (item != null) {
                    this.m_ObjectCountReportingBook++;
                    item.Root(this.m_Root);
                    item.Identification(ID);

                    this.m_Root.Cache.AddObject(item);
                }
            }

            return item;
        }

        /// <summary>
        /// Creates and caches a new delivery type collection under a generated ID, adding one to
        /// m_ObjectCountReportingBook for each non-null result.
        /// </summary>
        internal ReportingScheduleDeliveryTypes CreateReportingScheduleDeliveryTypes(DataObjectBase Parent, bool ReadOnly) {
            ReportingScheduleDeliveryTypes item;

            item = this.m_FactoryReportingBook.CreateReportingScheduleDeliveryTypes(Parent, ReadOnly);
            if (item != null) {
                this.m_ObjectCountReportingBook++;
                item.Root(this.m_Root);
                item.Identification(System.Guid.NewGuid());

                this.m_Root.Cache.AddObject(item);
            }

            return item;
        }
        
        
        #endregion
        
        #region CreateReportingScheduleFormatTypes Methods
        /// <summary>
        /// Format types follow the cached-item flow: the first call for an ID creates and counts,
        /// and every later call with that ID returns the same instance without counting.
        /// </summary>
        internal ReportingScheduleFormatType CreateReportingScheduleFormatType(Guid ID,DataCollectionBase<ReportingScheduleFormatType> Parent, bool ReadOnly) {
            ReportingScheduleFormatType item;

            item = (ReportingScheduleFormatType)this.m_Root.Cache.GetObject(ID);
            if (item == null) {
                // Construction is delegated to m_FactoryReportingBook, which also decides the
                // concrete instance. A null here means nothing is registered.
                item = this.m_FactoryReportingBook.CreateReportingScheduleFormatType(Parent, ReadOnly);
                if (item != null) {
                    this.m_ObjectCountReportingBook++;
                    item.Root(this.m_Root);
                    item.Identification(ID);

                    this.m_Root.Cache.AddObject(item);
                }
            }

            return item;
        }

        /// <summary>
        /// Every call yields a fresh format type collection with its own Guid. Nothing here
        /// prevents several collections existing for one Parent.
        /// </summary>
        internal ReportingScheduleFormatTypes CreateReportingScheduleFormatTypes(DataObjectBase Parent, bool ReadOnly) {
            ReportingScheduleFormatTypes item;

            item = this.m_FactoryReportingBook.CreateReportingScheduleFormatTypes(Parent, ReadOnly);
            if (item != null) {
                this.m_ObjectCountReportingBook++;
                item.Root(this.m_Root);
                item.Identification(System.Guid.NewGuid());

                this.m_Root.Cache.AddObject(item);
            }

            return item;
        }
        
        
        #endregion
        
        #region CreateReportingScheduleResultTypes Methods
        /// <summary>
        /// Result types use the same ID-keyed cache, so an ID already held by a different type
        /// fails at the cast below instead of creating a result type.
        /// </summary>
        internal ReportingScheduleResultType CreateReportingScheduleResultType(Guid ID,DataCollectionBase<ReportingScheduleResultType> Parent, bool ReadOnly) {
            ReportingScheduleResultType item;

            item = (ReportingScheduleResultType)this.m_Root.Cache.GetObject(ID);
            if (item == null) {
                // Reached only on a cache miss. The new object counts toward
                // m_ObjectCountReportingBook.
                item = this.m_FactoryReportingBook.CreateReportingScheduleResultType(Parent, ReadOnly);
                if (item != null) {
                    this.m_ObjectCountReportingBook++;
                    item.Root(this.m_Root);
                    item.Identification(ID);

                    this.m_Root.Cache.AddObject(item);
                }
            }

            return item;
        }

        /// <summary>
        /// Generates a new Guid per call. Example: a call yielding Guid A and a second yielding
        /// Guid B leave both collections cached independently.
        /// </summary>
        internal ReportingScheduleResultTypes CreateReportingScheduleResultTypes(DataObjectBase Parent, bool ReadOnly) {
            ReportingScheduleResultTypes item;

            item = this.m_FactoryReportingBook.CreateReportingScheduleResultTypes(Parent, ReadOnly);
            if (item != null) {
                this.m_ObjectCountReportingBook++;
                item.Root(this.m_Root);
                item.Identification(System.Guid.NewGuid());

                this.m_Root.Cache.AddObject(item);
            }

            return item;
        }
        
        
        #endregion
        
        #region CreateReportingScripts Methods
        /// <summary>
        /// Script items switch to m_FactoryReporting and m_ObjectCountReporting. The cache check
        /// still comes first, so a script already loaded under ID is reused regardless of Parent.
        /// </summary>
        internal ReportingScript CreateReportingScript(Guid ID,DataCollectionBase<ReportingScript> Parent, bool ReadOnly) {
            ReportingScript item;

            item = (ReportingScript)this.m_Root.Cache.GetObject(ID);
            if (item == null) {
                // The factory receives Parent and ReadOnly. This manager then supplies root and
                // identity, which the factory call itself does not take.
                item = this.m_FactoryReporting.CreateReportingScript(Parent, ReadOnly);
                if (item != null) {
                    this.m_ObjectCountReporting++;
                    item.Root(this.m_Root);
                    item.Identification(ID);

                    this.m_Root.Cache.AddObject(item);
                }
            }

            return item;
        }

        /// <summary>
        /// Collection of scripts, created, counted in m_ObjectCountReporting and cached under a new
        /// Guid each time it is called.
        /// </summary>
        internal ReportingScripts CreateReportingScripts(DataObjectBase Parent, bool ReadOnly) {
            ReportingScripts item;

            item = this.m_FactoryReporting.CreateReportingScripts(Parent, ReadOnly);
            if (item != null) {
                this.m_ObjectCountReporting++;
                item.Root(this.m_Root);
                // The generated ID is the only key the cache gets for this collection, and it is
                // not returned separately. It is reachable only through the returned object.
                item.Identification(System.Guid.NewGuid());

                this.m_Root.Cache.AddObject(item);
            }

            return item;
        }

        /// <summary>
        /// Creates a script history through m_FactoryReporting, binds it to the given root and
        /// counts it. It is never cached, so history objects do not compete for IDs with tree
        /// items.
        /// </summary>
        internal ReportingScriptHistory CreateReportingScriptHistory(Root root,DataObjectBase Parent) {
            ReportingScriptHistory item;

            item = this.m_FactoryReporting.CreateReportingScriptHistory(Parent);
            if (item != null) {
                item.SetRoot(root);
                this.m_ObjectCountReporting++;
            }

            return item;
        }

        /// <summary>
        /// The history collection for scripts is built without arguments and then initialised with
        /// root and Parent. m_ObjectCountReporting rises only on a non-null result.
        /// </summary>
        internal ReportingScriptHistories CreateReportingScriptHistories(Root root,DataObjectBase Parent) {
            ReportingScriptHistories item;

            item = this.m_FactoryReporting.CreateReportingScriptHistories();
            if (item != null) {
                item.Init(root, Parent);
                this.m_ObjectCountReporting++;
            }

            return item;
        }
        
        
        #endregion
        
        #region CreateReportingScriptEvents Methods
        /// <summary>
        /// Looks up the script event by ID and builds it through m_FactoryReporting only on a miss.
        /// A hit leaves m_ObjectCountReporting as it was.
        /// </summary>
        internal ReportingScriptEvent CreateReportingScriptEvent(Guid ID,DataCollectionBase<ReportingScriptEvent> Parent, bool ReadOnly) {
            ReportingScriptEvent item;

            item = (ReportingScriptEvent)this.m_Root.Cache.GetObject(ID);
            if (item == null) {
                // ReadOnly reaches the factory here. An event found in the cache keeps whatever
                // read-only state it was created with.
                item = this.m_FactoryReporting.CreateReportingScriptEvent(Parent, ReadOnly);
                if (item != null) {
                    this.m_ObjectCountReporting++;
                    item.Root(this.m_Root);
                    item.Identification(ID);

                    this.m_Root.Cache.AddObject(item);
                }
            }

            return item;
        }

        /// <summary>
        /// Builds a new event collection with a random identity, counts it and caches it. There is
        /// no reuse across calls.
        /// </summary>
        internal ReportingScriptEvents CreateReportingScriptEvents(DataObjectBase Parent, bool ReadOnly) {
            ReportingScriptEvents item;

            item = this.m_FactoryReporting.CreateReportingScriptEvents(Parent, ReadOnly);
            if (item != null) {
                this.m_ObjectCountReporting++;
                item.Root(this.m_Root);
                item.Identification(System.Guid.NewGuid());

                this.m_Root.Cache.AddObject(item);
            }

            return item;
        }
        
        
        #endregion
        
        #region CreateReportingScriptLanguages Methods
        /// <summary>
        /// Script language items use the shared cache, so the same language ID requested from two
        /// places yields one shared instance after the first creation.
        /// </summary>
        internal ReportingScriptLanguage CreateReportingScriptLanguage(Guid ID,DataCollectionBase<ReportingScriptLanguage> Parent, bool ReadOnly) {
            ReportingScriptLanguage item;

            item = (ReportingScriptLanguage)this.m_Root.Cache.GetObject(ID);
            if (item == null) {
                // The factory may return null. In that case the method returns null without
                // touching the cache, so a later call with the same ID tries the factory again.
                item = this.m_FactoryReporting.CreateReportingScriptLanguage(Parent, ReadOnly);
                if (item != null) {
                    this.m_ObjectCountReporting++;
                    item.Root(this.m_Root);
                    item.Identification(ID);

                    this.m_Root.Cache.AddObject(item);
                }
            }

            return item;
        }

        /// <summary>
        /// Each successful call increments m_ObjectCountReporting once and caches a collection
        /// under a Guid that no caller supplied.
        /// </summary>
        internal ReportingScriptLanguages CreateReportingScriptLanguages(DataObjectBase Parent, bool ReadOnly) {
            ReportingScriptLanguages item;

            item = this.m_FactoryReporting.CreateReportingScriptLanguages(Parent, ReadOnly);
            if (item != null) {
                this.m_ObjectCountReporting++;
                item.Root(this.m_Root);
                item.Identification(System.Guid.NewGuid());

                this.m_Root.Cache.AddObject(item);
            }

            return item;
        }
        
        
        #endregion
        
        #region CreateReportingTaskListviews Methods
        /// <summary>
        /// Task list views are cached by ID like the other items. The object returned may have been
        /// created earlier for another Parent.
        /// </summary>
        internal ReportingTaskListview CreateReportingTaskListview(Guid ID,DataCollectionBase<ReportingTaskListview> Parent, bool ReadOnly) {
            ReportingTaskListview item;

            item = (ReportingTaskListview)this.m_Root.Cache.GetObject(ID);
            if (item == null) {
                // Only on a miss does m_FactoryReporting create the list view. Root,
                // Identification and AddObject then follow in that order.
                item = this.m_FactoryReporting.CreateReportingTaskListview(Parent, ReadOnly);
                if (item != null) {
                    this.m_ObjectCountReporting++;
                    item.Root(this.m_Root);
                    item.Identification(ID);

                    this.m_Root.Cache.AddObject(item);
                }
            }

            return item;
        }

        /// <summary>
        /// Creates a new list view collection per call. The Guid assigned below makes each one
        /// distinct in the cache.
        /// </summary>
        internal ReportingTaskListviews CreateReportingTaskListviews(DataObjectBase Parent, bool ReadOnly) {
            ReportingTaskListviews item;

            item = this.m_FactoryReporting.CreateReportingTaskListviews(Parent, ReadOnly);
            if (item != null) {
                this.m_ObjectCountReporting++;
                item.Root(this.m_Root);
                item.Identification(System.Guid.NewGuid());

                this.m_Root.Cache.AddObject(item);
            }

            return item;
        }

        /// <summary>
        /// The history item gets its root from the argument and is counted in
        /// m_ObjectCountReporting. Because it is not cached, two calls give two separate histories.
        /// </summary>
        internal ReportingTaskListviewHistory CreateReportingTaskListviewHistory(Root root,DataObjectBase Parent) {
            ReportingTaskListviewHistory item;

            item = this.m_FactoryReporting.CreateReportingTaskListviewHistory(Parent);
            if (item != null) {
                item.SetRoot(root);
                this.m_ObjectCountReporting++;
            }

            return item;
        }

        /// <summary>
        /// Init must follow creation for the collection to know its root and Parent. This method
        /// performs both steps, so callers receive it ready or null.
        /// </summary>
        internal ReportingTaskListviewHistories CreateReportingTaskListviewHistories(Root root,DataObjectBase Parent) {
            ReportingTaskListviewHistories item;

            item = this.m_FactoryReporting.CreateReportingTaskListviewHistories();
            if (item != null) {
                item.Init(root, Parent);
                this.m_ObjectCountReporting++;
            }

            return item;
        }
        
        
        #endregion
        
        #region CreateReportingTaskPOVs Methods
        /// <summary>
        /// POV items are cached by ID and created through m_FactoryReporting only when missing.
        /// Example: a first call with ID X makes and caches it, and a second call with X returns it
        /// without counting again.
        /// </summary>
        internal ReportingTaskPOV CreateReportingTaskPOV(Guid ID,DataCollectionBase<ReportingTaskPOV> Parent, bool ReadOnly) {
            ReportingTaskPOV item;

            item = (ReportingTaskPOV)this.m_Root.Cache.GetObject(ID);
            if (item == null) {
                // A null from the factory stops here: no root, no identity and no cache entry are
                // applied.
                item = this.m_FactoryReporting.CreateReportingTaskPOV(Parent, ReadOnly);
                if (item != null) {
                    this.m_ObjectCountReporting++;
                    item.Root(this.m_Root);
                    item.Identification(ID);

                    this.m_Root.Cache.AddObject(item);
                }
            }

            return item;
        }

        /// <summary>
        /// Always builds and caches a new POV collection and increments m_ObjectCountReporting by
        /// one if the factory succeeds.
        /// </summary>
        internal ReportingTaskPOVs CreateReportingTaskPOVs(DataObjectBase Parent, bool ReadOnly) {
            ReportingTaskPOVs item;

            item = this.m_FactoryReporting.CreateReportingTaskPOVs(Parent, ReadOnly);
            if (item != null) {
                this.m_ObjectCountReporting++;
                item.Root(this.m_Root);
                item.Identification(System.Guid.NewGuid());

                this.m_Root.Cache.AddObject(item);
            }

            return item;
        }

        /// <summary>
        /// Binds the POV history to the root argument via SetRoot. The manager's m_Root is not
        /// consulted on this path.
        /// </summary>
        internal ReportingTaskPOVHistory CreateReportingTaskPOVHistory(Root root,DataObjectBase Parent) {
            ReportingTaskPOVHistory item;

            item = this.m_FactoryReporting.CreateReportingTaskPOVHistory(Parent);
            if (item != null) {
                item.SetRoot(root);
                this.m_ObjectCountReporting++;
            }

            return item;
        }

        /// <summary>
        /// Builds the POV history collection with no constructor arguments and hands it root and
        /// Parent through Init before counting it.
        /// </summary>
        internal ReportingTaskPOVHistories CreateReportingTaskPOVHistories(Root root,DataObjectBase Parent) {
            ReportingTaskPOVHistories item;

            item = this.m_FactoryReporting.CreateReportingTaskPOVHistories();
            if (item != null) {
                item.Init(root, Parent);
                this.m_ObjectCountReporting++;
            }

            return item;
        }
        
        
        #endregion
        
        #region CreateReportingTaskReports Methods
        /// <summary>
        /// Task reports use the standard cache-first flow. The cast on the lookup line fails loudly
        /// if the ID belongs to a different kind of object.
        /// </summary>
        internal ReportingTaskReport CreateReportingTaskReport(Guid ID,DataCollectionBase<ReportingTaskReport> Parent, bool ReadOnly) {
            ReportingTaskReport item;

            item = (ReportingTaskReport)this.m_Root.Cache.GetObject(ID);
            if (item == null) {
                // Created by m_FactoryReporting. After this point the object is owned by the tree
                // under m_Root and listed in the shared cache.
                item = this.m_FactoryReporting.CreateReportingTaskReport(Parent, ReadOnly);
                if (item != null) {
                    this.m_ObjectCountReporting++;
                    item.Root(this.m_Root);
                    item.Identification(ID);

                    this.m_Root.Cache.AddObject(item);
                }
            }

            return item;
        }

        /// <summary>
        /// New report collection per call, counted and cached with a freshly generated Guid.
        /// </summary>
        internal ReportingTaskReports CreateReportingTaskReports(DataObjectBase Parent, bool ReadOnly) {
            ReportingTaskReports item;

            item = this.m_FactoryReporting.CreateReportingTaskReports(Parent, ReadOnly);
            if (item != null) {
                this.m_ObjectCountReporting++;
                item.Root(this.m_Root);
                item.Identification(System.Guid.NewGuid());

                this.m_Root.Cache.AddObject(item);
            }

            return item;
        }

        /// <summary>
        /// Report history items are attached to the given root and counted, but they get no ID and
        /// are not placed in the cache.
        /// </summary>
        internal ReportingTaskReportHistory CreateReportingTaskReportHistory(Root root,DataObjectBase Parent) {
            ReportingTaskReportHistory item;

            item = this.m_FactoryReporting.CreateReportingTaskReportHistory(Parent);
            if (item != null) {
                item.SetRoot(root);
                this.m_ObjectCountReporting++;
            }

            return item;
        }

        /// <summary>
        /// The collection is initialised with root and Parent before m_ObjectCountReporting is
        /// incremented. A null result skips both.
        /// </summary>
        internal ReportingTaskReportHistories CreateReportingTaskReportHistories(Root root,DataObjectBase Parent) {
            ReportingTaskReportHistories item;

            item = this.m_FactoryReporting.CreateReportingTaskReportHistories();
            if (item != null) {
                item.Init(root, Parent);
                this.m_ObjectCountReporting++;
            }

            return item;
        }
        
        
        #endregion
        
        #region CreateReportingTypes Methods
        /// <summary>
        /// Reporting types have only item and collection creators here. Lookup by ID comes first,
        /// then creation through m_FactoryReporting on a miss.
        /// </summary>
        internal ReportingType CreateReportingType(Guid ID,DataCollectionBase<ReportingType> Parent, bool ReadOnly) {
            ReportingType item;

            item = (ReportingType)this.m_Root.Cache.GetObject(ID);
            if (item == null) {
                // The new type is counted in m_ObjectCountReporting and then attached, identified
                // and cached.
                item = this.m_FactoryReporting.CreateReportingType(Parent, ReadOnly);
                if (item != null) {
                    this.m_ObjectCountReporting++;
                    item.Root(this.m_Root);
                    item.Identification(ID);

                    this.m_Root.Cache.AddObject(item);
                }
            }

            return item;
        }

        /// <summary>
        /// Creates a fresh collection of reporting types on every call. Its random ID keeps it
        /// apart from the cached items it may later hold.
        /// </summary>
        internal ReportingTypes CreateReportingTypes(DataObjectBase Parent, bool ReadOnly) {
            ReportingTypes item;

            item = this.m_FactoryReporting.CreateReportingTypes(Parent, ReadOnly);
            if (item != null) {
                this.m_ObjectCountReporting++;
                item.Root(this.m_Root);
                item.Identification(System.Guid.NewGuid());

                this.m_Root.Cache.AddObject(item);
            }

            return item;
        }
        
        
        #endregion
        
        #region CreateReportingUserPermissions Methods
        /// <summary>
        /// User permissions go back to m_FactoryProject and m_ObjectCountProject. Creation is still
        /// skipped when the cache already holds ID.
        /// </summary>
        internal ReportingUserPermission CreateReportingUserPermission(Guid ID,DataCollectionBase<ReportingUserPermission> Parent, bool ReadOnly) {
            ReportingUserPermission item;

            item = (ReportingUserPermission)this.m_Root.Cache.GetObject(ID);
            if (item == null) {
                // Parent and ReadOnly matter only for this first construction. Later lookups by
                // the same ID return the instance unchanged.
                item = this.m_FactoryProject.CreateReportingUserPermission(Parent, ReadOnly);
                if (item != null) {
                    this.m_ObjectCountProject++;
                    item.Root(this.m_Root);
                    item.Identification(ID);

                    this.m_Root.Cache.AddObject(item);
                }
            }

            return item;
        }

        /// <summary>
        /// Builds a user permission collection, counts it against the project counter and caches it
        /// under a new Guid.
        /// </summary>
        internal ReportingUserPermissions CreateReportingUserPermissions(DataObjectBase Parent, bool ReadOnly) {
            ReportingUserPermissions item;

            item = this.m_FactoryProject.CreateReportingUserPermissions(Parent, ReadOnly);
            if (item != null) {
                this.m_ObjectCountProject++;
                item.Root(this.m_Root);
                item.Identification(System.Guid.NewGuid());

                this.m_Root.Cache.AddObject(item);
            }

            return item;
        }

        /// <summary>
        /// Creates the user permission history through m_FactoryProject with the given root.
        /// Nothing is cached, so repeated calls produce distinct history objects.
        /// </summary>
        internal ReportingUserPermissionHistory CreateReportingUserPermissionHistory(Root root,DataObjectBase Parent) {
            ReportingUserPermissionHistory item;

            item = this.m_FactoryProject.CreateReportingUserPermissionHistory(Parent);
            if (item != null) {
                item.SetRoot(root);
                this.m_ObjectCountProject++;
            }

            return item;
        }

        /// <summary>
        /// Parameterless creation, then Init with root and Parent. The project counter rises by one
        /// for each collection actually produced.
        /// </summary>
        internal ReportingUserPermissionHistories CreateReportingUserPermissionHistories(Root root,DataObjectBase Parent) {
            ReportingUserPermissionHistories item;

            item = this.m_FactoryProject.CreateReportingUserPermissionHistories();
            if (item != null) {
                item.Init(root, Parent);
                this.m_ObjectCountProject++;
            }

            return item;
        }
        
        
        #endregion
        
        #region CreateReportingUserSettings Methods
        /// <summary>
        /// User settings are looked up by ID first and created through m_FactoryProject only when
        /// absent. Cache hits are not counted.
        /// </summary>
        internal ReportingUserSetting CreateReportingUserSetting(Guid ID,DataCollectionBase<ReportingUserSetting> Parent, bool ReadOnly) {
            ReportingUserSetting item;

            item = (ReportingUserSetting)this.m_Root.Cache.GetObject(ID);
            if (item == null) {
                // On this path the factory result gets m_Root, the caller's ID and a cache entry,
                // in that order.
                item = this.m_FactoryProject.CreateReportingUserSetting(Parent, ReadOnly);
                if (item != null) {
                    this.m_ObjectCountProject++;
                    item.Root(this.m_Root);
                    item.Identification(ID);

                    this.m_Root.Cache.AddObject(item);
                }
            }

            return item;
        }

        /// <summary>
        /// Every successful call adds a distinct cached collection and one to m_ObjectCountProject.
        /// </summary>
        internal ReportingUserSettings CreateReportingUserSettings(DataObjectBase Parent, bool ReadOnly) {
            ReportingUserSettings item;

            item = this.m_FactoryProject.CreateReportingUserSettings(Parent, ReadOnly);
            if (item != null) {
                this.m_ObjectCountProject++;
                item.Root(this.m_Root);
                item.Identification(System.Guid.NewGuid());

                this.m_Root.Cache.AddObject(item);
            }

            return item;
        }

        /// <summary>
        /// The history gets its root from the argument and is counted in m_ObjectCountProject. It
        /// has no identification and no cache entry.
        /// </summary>
        internal ReportingUserSettingHistory CreateReportingUserSettingHistory(Root root,DataObjectBase Parent) {
            ReportingUserSettingHistory item;

            item = this.m_FactoryProject.CreateReportingUserSettingHistory(Parent);
            if (item != null) {
                item.SetRoot(root);
                this.m_ObjectCountProject++;
            }

            return item;
        }

        /// <summary>
        /// The user setting history collection starts without context and receives it through Init,
        /// which runs only when the factory returned non-null.
        /// </summary>
        internal ReportingUserSettingHistories CreateReportingUserSettingHistories(Root root,DataObjectBase Parent) {
            ReportingUserSettingHistories item;

            item = this.m_FactoryProject.CreateReportingUserSettingHistories();
            if (item != null) {
                item.Init(root, Parent);
                this.m_ObjectCountProject++;
            }

            return item;
        }
        
        
        #endregion
        
        #region CreateRepositoryRoles Methods
        /// <summary>
        /// Repository roles use m_FactorySecurity and m_ObjectCountSecurity. The cache lookup by ID
        /// still precedes construction, so one ID maps to one role instance.
        /// </summary>
        internal RepositoryRole CreateRepositoryRole(Guid ID,DataCollectionBase<RepositoryRole> Parent, bool ReadOnly) {
            RepositoryRole item;

            item = (RepositoryRole)this.m_Root.Cache.GetObject(ID);
            if (item == null) {
                // A miss delegates to the security factory. A null result returns null and leaves
                // m_ObjectCountSecurity unchanged.
                item = this.m_FactorySecurity.CreateRepositoryRole(Parent, ReadOnly);
                if (item != null) {
                    this.m_ObjectCountSecurity++;
                    item.Root(this.m_Root);
                    item.Identification(ID);

                    this.m_Root.Cache.AddObject(item);
                }
            }

            return item;
        }

        /// <summary>
        /// Creates a new role collection per call, cached under a generated Guid and counted in
        /// m_ObjectCountSecurity.
        /// </summary>
        internal RepositoryRoles CreateRepositoryRoles(DataObjectBase Parent, bool ReadOnly) {
            RepositoryRoles item;

            item = this.m_FactorySecurity.CreateRepositoryRoles(Parent, ReadOnly);
            if (item != null) {
                this.m_ObjectCountSecurity++;
                item.Root(this.m_Root);
                item.Identification(System.Guid.NewGuid());

                this.m_Root.Cache.AddObject(item);
            }

            return item;
        }

        /// <summary>
        /// Role history is built from Parent by m_FactorySecurity and attached to the root
        /// argument. It is kept outside the cache.
        /// </summary>
        internal RepositoryRoleHistory CreateRepositoryRoleHistory(Root root,DataObjectBase Parent) {
            RepositoryRoleHistory item;

            item = this.m_FactorySecurity.CreateRepositoryRoleHistory(Parent);
            if (item != null) {
                item.SetRoot(root);
                this.m_ObjectCountSecurity++;
            }

            return item;
        }

        /// <summary>
        /// Init supplies root and Parent to the role history collection after construction.
        /// Counting happens last, only for a non-null collection.
        /// </summary>
        internal RepositoryRoleHistories CreateRepositoryRoleHistories(Root root,DataObjectBase Parent) {
            RepositoryRoleHistories item;

            item = this.m_FactorySecurity.CreateRepositoryRoleHistories();
            if (item != null) {
                item.Init(root, Parent);
                this.m_ObjectCountSecurity++;
            }

            return item;
        }
        
        
        #endregion
        
        #region CreateRepositoryRolePermissions Methods
        /// <summary>
        /// Repository role permissions share the security factory and counter. A cached permission
        /// under ID is returned without reapplying Root or Identification.
        /// </summary>
        internal RepositoryRolePermission CreateRepositoryRolePermission(Guid ID,DataCollectionBase<RepositoryRolePermission> Parent, bool ReadOnly) {
            RepositoryRolePermission item;

            item = (RepositoryRolePermission)this.m_Root.Cache.GetObject(ID);
            if (item == null) {
                // Only reached on a cache miss. ReadOnly is passed through to the security factory
                // here.
                item = this.m_FactorySecurity.CreateRepositoryRolePermission(Parent, ReadOnly);
                if (item != null) {
                    this.m_ObjectCountSecurity++;
                    item.Root(this.m_Root);
                    item.Identification(ID);

                    this.m_Root.Cache.AddObject(item);
                }
            }

            return item;
        }

        /// <summary>
        /// Every call produces a separate permission collection with its own Guid. Each is counted
        /// once and cached.
        /// </summary>
        internal RepositoryRolePermissions CreateRepositoryRolePermissions(DataObjectBase Parent, bool ReadOnly) {
            RepositoryRolePermissions item;

            item = this.m_FactorySecurity.CreateRepositoryRolePermissions(Parent, ReadOnly);
            if (item != null) {
                this.m_ObjectCountSecurity++;
                item.Root(this.m_Root);
                item.Identification(System.Guid.NewGuid());

                this.m_Root.Cache.AddObject(item);
            }

            return item;
        }

        /// <summary>
        /// Attaches the permission history to root via SetRoot and counts it in
        /// m_ObjectCountSecurity. There is no ID, so GetObject cannot find it.
        /// </summary>
        internal RepositoryRolePermissionHistory CreateRepositoryRolePermissionHistory(Root root,DataObjectBase Parent) {
            RepositoryRolePermissionHistory item;

            item = this.m_FactorySecurity.CreateRepositoryRolePermissionHistory(Parent);
            if (item != null) {
                item.SetRoot(root);
                this.m_ObjectCountSecurity++;
            }

            return item;
        }

        /// <summary>
        /// Builds the permission history collection without arguments, then binds it with Init
        /// before counting.
        /// </summary>
        internal RepositoryRolePermissionHistories CreateRepositoryRolePermissionHistories(Root root,DataObjectBase Parent) {
            RepositoryRolePermissionHistories item;

            item = this.m_FactorySecurity.CreateRepositoryRolePermissionHistories();
            if (item != null) {
                item.Init(root, Parent);
                this.m_ObjectCountSecurity++;
            }

            return item;
        }
        
        
        #endregion
        
        #region CreateSettings Methods
        /// <summary>
        /// Settings return to m_FactoryProject. A setting already cached under ID is reused, so
        /// repeated loads of one ID never create duplicates.
        /// </summary>
        internal Setting CreateSetting(Guid ID,DataCollectionBase<Setting> Parent, bool ReadOnly) {
            Setting item;

            item = (Setting)this.m_Root.Cache.GetObject(ID);
            if (item == null) {
                // Construction happens only here, and the project counter tracks it. Example:
                // three calls with distinct uncached IDs raise m_ObjectCountProject by three.
                item = this.m_FactoryProject.CreateSetting(Parent, ReadOnly);
                if (item != null) {
                    this.m_ObjectCountProject++;
                    item.Root(this.m_Root);
                    item.Identification(ID);

                    this.m_Root.Cache.AddObject(item);
                }
            }

            return item;
        }

        /// <summary>
        /// Creates a new settings collection per call with a random ID. It is cached and counted
        /// against the project factory.
        /// </summary>
        internal Settings CreateSettings(DataObjectBase Parent, bool ReadOnly) {
            Settings item;

            item = this.m_FactoryProject.CreateSettings(Parent, ReadOnly);
            if (item != null) {
                this.m_ObjectCountProject++;
                item.Root(this.m_Root);
                item.Identification(System.Guid.NewGuid());

                this.m_Root.Cache.AddObject(item);
            }

            return item;
        }

        /// <summary>
        /// Setting history items use the root argument and are counted, but they are never
        /// identified or cached.
        /// </summary>
        internal SettingHistory CreateSettingHistory(Root root,DataObjectBase Parent) {
            SettingHistory item;

            item = this.m_FactoryProject.CreateSettingHistory(Parent);
            if (item != null) {
                item.SetRoot(root);
                this.m_ObjectCountProject++;
            }

            return item;
        }

        /// <summary>
        /// The settings history collection is initialised with root and Parent through Init. A null
        /// from the factory returns null without counting.
        /// </summary>
        internal SettingHistories CreateSettingHistories(Root root,DataObjectBase Parent) {
            SettingHistories item;

            item = this.m_FactoryProject.CreateSettingHistories();
            if (item != null) {
                item.Init(root, Parent);
                this.m_ObjectCountProject++;
            }

            return item;
        }
        
        
        #endregion
        
        #region CreateSettingAuthenticationLevels Methods
        /// <summary>
        /// Authentication levels follow the cached-item flow through m_FactoryProject, with only
        /// item and collection creators here.
        /// </summary>
        internal SettingAuthenticationLevel CreateSettingAuthenticationLevel(Guid ID,DataCollectionBase<SettingAuthenticationLevel> Parent, bool ReadOnly) {
            SettingAuthenticationLevel item;

            item = (SettingAuthenticationLevel)this.m_Root.Cache.GetObject(ID);
            if (item == null) {
                // A cache miss builds the level through the project factory. The new instance is
                // then registered under the caller's ID.
                item = this.m_FactoryProject.CreateSettingAuthenticationLevel(Parent, ReadOnly);
                if (item != null) {
                    this.m_ObjectCountProject++;
                    item.Root(this.m_Root);
                    item.Identification(ID);

                    this.m_Root.Cache.AddObject(item);
                }
            }

            return item;
        }

        /// <summary>
        /// Each call makes and caches one new authentication level collection, incrementing
        /// m_ObjectCountProject when the factory succeeds.
        /// </summary>
        internal SettingAuthenticationLevels CreateSettingAuthenticationLevels(DataObjectBase Parent, bool ReadOnly) {
            SettingAuthenticationLevels item;

            item = this.m_FactoryProject.CreateSettingAuthenticationLevels(Parent, ReadOnly);
            if (item != null) {
                this.m_ObjectCountProject++;
                item.Root(this.m_Root);
                item.Identification(System.Guid.NewGuid());

                this.m_Root.Cache.AddObject(item);
            }

            return item;
        }
        
        
        #endregion
        
        #region CreateSettingDataTypes Methods
        /// <summary>
        /// Setting data types are looked up by ID before any construction, so a known ID never
        /// reaches the factory.
        /// </summary>
        internal SettingDataType CreateSettingDataType(Guid ID,DataCollectionBase<SettingDataType> Parent, bool ReadOnly) {
            SettingDataType item;

            item = (SettingDataType)this.m_Root.Cache.GetObject(ID);
            if (item == null) {
                // On a miss, m_FactoryProject builds the data type. A null result leaves no trace
                // in the cache or the counter.
                item = this.m_FactoryProject.CreateSettingDataType(Parent, ReadOnly);
                if (item != null) {
                    this.m_ObjectCountProject++;
                    item.Root(this.m_Root);
                    item.Identification(ID);

                    this.m_Root.Cache.AddObject(item);
                }
            }

            return item;
        }

        /// <summary>
        /// Fresh data type collection per call, identified by a new Guid and placed in the shared
        /// cache.
        /// </summary>
        internal SettingDataTypes CreateSettingDataTypes(DataObjectBase Parent, bool ReadOnly) {
            SettingDataTypes item;

            item = this.m_FactoryProject.CreateSettingDataTypes(Parent, ReadOnly);
            if (item != null) {
                this.m_ObjectCountProject++;
                item.Root(this.m_Root);
                item.Identification(System.Guid.NewGuid());

                this.m_Root.Cache.AddObject(item);
            }

            return item;
        }
        
        
        #endregion
        
        #region CreateSettingTypes Methods
        /// <summary>
        /// Setting types reuse any cached instance with the same ID. Otherwise they are created,
        /// counted in m_ObjectCountProject and cached.
        /// </summary>
        internal SettingType CreateSettingType(Guid ID,DataCollectionBase<SettingType> Parent, bool ReadOnly) {
            SettingType item;

            item = (SettingType)this.m_Root.Cache.GetObject(ID);
            if (item == null) {
                // Parent and ReadOnly are consumed only by this factory call. They are not stored
                // by this method.
                item = this.m_FactoryProject.CreateSettingType(Parent, ReadOnly);
                if (item != null) {
                    this.m_ObjectCountProject++;
                    item.Root(this.m_Root);
                    item.Identification(ID);

                    this.m_Root.Cache.AddObject(item);
                }
            }

            return item;
        }

        /// <summary>
        /// Always constructs a new setting types collection and caches it under a generated Guid
        /// after attaching m_Root.
        /// </summary>
        internal SettingTypes CreateSettingTypes(DataObjectBase Parent, bool ReadOnly) {
            SettingTypes item;

            item = this.m_FactoryProject.CreateSettingTypes(Parent, ReadOnly);
            if (item != null) {
                this.m_ObjectCountProject++;
                item.Root(this.m_Root);
                item.Identification(System.Guid.NewGuid());

                this.m_Root.Cache.AddObject(item);
            }

            return item;
        }
        
        
        #endregion
        
        #region CreateSettingValues Methods
        /// <summary>
        /// Setting values are cache-first like the other items. A second request for the same ID
        /// returns the first instance and does not increment the project counter.
        /// </summary>
        internal SettingValue CreateSettingValue(Guid ID,DataCollectionBase<SettingValue> Parent, bool ReadOnly) {
            SettingValue item;

            item = (SettingValue)this.m_Root.Cache.GetObject(ID);
            if (item == null) {
                // The factory is consulted only when the cache lacks ID. Its non-null result is
                // then rooted, identified and cached.
                item = this.m_FactoryProject.CreateSettingValue(Parent, ReadOnly);
                if (item != null) {
                    this.m_ObjectCountProject++;
                    item.Root(this.m_Root);
                    item.Identification(ID);

                    this.m_Root.Cache.AddObject(item);
                }
            }

            return item;
        }

        /// <summary>
        /// Creates one new setting values collection per call with a random ID. Each success adds
        /// one to m_ObjectCountProject and one entry to the cache.
        /// </summary>
        internal SettingValues CreateSettingValues(DataObjectBase Parent, bool ReadOnly) {
            SettingValues item;

            item = this.m_FactoryProject.CreateSettingValues(Parent, ReadOnly);
            if (item != null) {
                this.m_ObjectCountProject++;
                item.Root(this.m_Root);
                item.Identification(System.Guid.NewGuid());

                this.m_Root.Cache.AddObject(item);
            }

            return item;
        }
        
        
        #endregion
        

        #endregion
}
}
