/*
 * Builds the objects of the data tree by passing construction to several domain factories
 * (modelling, project, security, database source, list, dashboard framework, application data) and
 * then wiring each result into the shared m_Root. Three shapes repeat. Single items take a
 * caller-supplied Guid and are looked up in m_Root.Cache before anything is built. Collections are
 * built new with a random Guid and registered in that cache. History entries and history lists
 * receive the root passed in by the caller, get no ID and are not cached. Each object a factory
 * returns adds one to that factory's counter, so the counters track construction, not cache hits.
 */
using System;
using System.Collections.Generic;

namespace AlnoLix.Tree
{
    public sealed partial class ClassFactoryManager
    {
        /// <summary>
        /// Collection builder: there is no cache lookup, so each call yields a new ModelSetMembers
        /// with its own random ID and adds another entry to m_Root.Cache, even when the same Parent
        /// is passed twice.
        /// </summary>
        internal ModelSetMembers CreateModelSetMembers(DataObjectBase Parent, Boolean ReadOnly)
        {
            ModelSetMembers rValue = m_FactoryModelling.CreateModelSetMembers(Parent, ReadOnly);
            // A null from the factory is passed straight back; then no counter moves and the cache
            // is left as it was.
            if(rValue != null)
            {
                // Raised before the object is wired up, but only on the non-null path, so
                // m_ObjectCountModelling grows by exactly the objects this class received from the
                // modelling factory.
                m_ObjectCountModelling += 1;

                // Attaches the manager's own m_Root, not a caller-chosen root as the history
                // builders do.
                rValue.Root(m_Root);
                // A fresh Guid per call, so two calls for the same Parent still give two objects
                // with distinct IDs.
                rValue.Identification(Guid.NewGuid());

                // Registered only after Root and Identification are set, so the object enters the
                // cache already carrying its root and ID.
                this.m_Root.Cache.AddObject(rValue);
            }

            return rValue;
        }

        /// <summary>
        /// History entry builder: it uses the root argument rather than m_Root, assigns no ID and
        /// does not touch the cache, so nothing in this method hands back an earlier history
        /// object.
        /// </summary>
        internal ModelSetMemberHistory CreateModelSetMemberHistory(Root root, DataObjectBase Parent)
        {
            ModelSetMemberHistory rValue = m_FactoryModelling.CreateModelSetMemberHistory(Parent);
            if(rValue != null)
            {
                // SetRoot is the history-side way to attach a root; the counter is raised after it
                // and only when the factory returned an object.
                rValue.SetRoot(root);
                m_ObjectCountModelling += 1;
            }

            return rValue;
        }

        /// <summary>
        /// History lists come from a parameterless factory call, so Parent reaches the list only
        /// through the Init call below.
        /// </summary>
        internal ModelSetMemberHistories CreateModelSetMemberHistories(Root root, DataObjectBase Parent)
        {
            ModelSetMemberHistories rValue = m_FactoryModelling.CreateModelSetMemberHistories();
            if(rValue != null)
            {
                // Init runs before the count is raised; if Init throws, the exception propagates,
                // the list is not counted and the caller gets nothing.
                rValue.Init(root, Parent);
                m_ObjectCountModelling += 1;
            }

            return rValue;
        }

        /// <summary>
        /// Get-or-create by ID: when m_Root.Cache yields an object for ID it is returned as is, the
        /// factory is not called, the counter stays put and Parent and ReadOnly are ignored, so
        /// they only matter on the first call with a given ID.
        /// </summary>
        internal ModelSetStep CreateModelSetStep(Guid ID, DataCollectionBase<ModelSetStep> Parent, Boolean ReadOnly)
        {
            // The direct cast throws InvalidCastException if the object stored under this ID is
            // not a ModelSetStep; a null lookup result casts to null and falls through to
            // creation.
            ModelSetStep rValue = (ModelSetStep)this.m_Root.Cache.GetObject(ID);
            if(rValue == null)
            {

                // Cache miss: the modelling factory builds the step for Parent with the requested
                // ReadOnly flag.
                rValue = m_FactoryModelling.CreateModelSetStep(Parent, ReadOnly);
                if(rValue != null)
                {
                    // Example: calling this twice with the same ID X raises the count by one in
                    // total, because the second call takes the object from the lookup above.
                    m_ObjectCountModelling += 1;

                    rValue.Root(m_Root);
                    // The caller's ID, not a new Guid, becomes the object's identity, matching the
                    // ID used for the lookup at the top of the method.
                    rValue.Identification(ID);

                    // Only reached for a non-null result; if the factory returned null nothing is
                    // cached, so a later call with that ID asks the factory again.
                    this.m_Root.Cache.AddObject(rValue);
                }
            }

            return rValue;
        }

        /// <summary>
        /// New step collection every call; its ID comes from Guid.NewGuid, so the caller cannot
        /// look it up by an ID it chose and holds it through the returned reference.
        /// </summary>
        internal ModelSetSteps CreateModelSetSteps(DataObjectBase Parent, Boolean ReadOnly)
        {
            ModelSetSteps rValue = m_FactoryModelling.CreateModelSetSteps(Parent, ReadOnly);
            if(rValue != null)
            {
                m_ObjectCountModelling += 1;

                rValue.Root(m_Root);
                rValue.Identification(Guid.NewGuid());

                this.m_Root.Cache.AddObject(rValue);
            }

            return rValue;
        }

        /// <summary>
        /// Same shape as the member history builder: the given root is attached through SetRoot,
        /// and a null factory result leaves m_ObjectCountModelling unchanged.
        /// </summary>
        internal ModelSetStepHistory CreateModelSetStepHistory(Root root, DataObjectBase Parent)
        {
            ModelSetStepHistory rValue = m_FactoryModelling.CreateModelSetStepHistory(Parent);
            if(rValue != null)
            {
                rValue.SetRoot(root);
                m_ObjectCountModelling += 1;
            }

            return rValue;
        }

        /// <summary>
        /// Parent goes to Init rather than to the factory, so the order is fixed: create, then
        /// Init, then count.
        /// </summary>
        internal ModelSetStepHistories CreateModelSetStepHistories(Root root, DataObjectBase Parent)
        {
            ModelSetStepHistories rValue = m_FactoryModelling.CreateModelSetStepHistories();
            if(rValue != null)
            {
                rValue.Init(root, Parent);
                m_ObjectCountModelling += 1;
            }

            return rValue;
        }

        /// <summary>
        /// Cache-first lookup for an SQL list: a hit returns the stored instance without calling
        /// m_FactoryModelling, so m_ObjectCountModelling rises only on a miss the factory fills.
        /// </summary>
        internal ModelSQLList CreateModelSQLList(Guid ID, DataCollectionBase<ModelSQLList> Parent, Boolean ReadOnly)
        {
            ModelSQLList rValue = (ModelSQLList)this.m_Root.Cache.GetObject(ID);
            if(rValue == null)
            {

                // Parent and ReadOnly are consulted only here, on a cache miss.
                rValue = m_FactoryModelling.CreateModelSQLList(Parent, ReadOnly);
                if(rValue != null)
                {
                    m_ObjectCountModelling += 1;

                    rValue.Root(m_Root);
                    // The identity is the ID searched for above, so a second call with the same ID
                    // ends at the cached path.
                    rValue.Identification(ID);

                    this.m_Root.Cache.AddObject(rValue);
                }
            }

            return rValue;
        }

        /// <summary>
        /// No lookup before creation: each call adds one SQL list collection under a random Guid
        /// and one cache entry.
        /// </summary>
        internal ModelSQLLists CreateModelSQLLists(DataObjectBase Parent, Boolean ReadOnly)
        {
            ModelSQLLists rValue = m_FactoryModelling.CreateModelSQLLists(Parent, ReadOnly);
            if(rValue != null)
            {
                m_ObjectCountModelling += 1;

                rValue.Root(m_Root);
                rValue.Identification(Guid.NewGuid());

                this.m_Root.Cache.AddObject(rValue);
            }

            return rValue;
        }

        /// <summary>
        /// The entry is bound to the root argument and kept out of the cache, so only the returned
        /// reference reaches it.
        /// </summary>
        internal ModelSQLListHistory CreateModelSQLListHistory(Root root, DataObjectBase Parent)
        {
            ModelSQLListHistory rValue = m_FactoryModelling.CreateModelSQLListHistory(Parent);
            if(rValue != null)
            {
                rValue.SetRoot(root);
                m_ObjectCountModelling += 1;
            }

            return rValue;
        }

        /// <summary>
        /// Root and Parent arrive through Init; since Init runs before the count, a throwing Init
        /// leaves the counter unchanged.
        /// </summary>
        internal ModelSQLListHistories CreateModelSQLListHistories(Root root, DataObjectBase Parent)
        {
            ModelSQLListHistories rValue = m_FactoryModelling.CreateModelSQLListHistories();
            if(rValue != null)
            {
                rValue.Init(root, Parent);
                m_ObjectCountModelling += 1;
            }

            return rValue;
        }

        /// <summary>
        /// Example: a first call with ID A misses, builds, counts 1 and caches; a later call with A
        /// returns that same object with the count still 1; a call with ID B builds and counts 2.
        /// </summary>
        internal ModelStoredProcedure CreateModelStoredProcedure(Guid ID, DataCollectionBase<ModelStoredProcedure> Parent, Boolean ReadOnly)
        {
            // If the cache holds an object of another type under this ID, the cast throws instead
            // of a new procedure being built.
            ModelStoredProcedure rValue = (ModelStoredProcedure)this.m_Root.Cache.GetObject(ID);
            if(rValue == null)
            {

                rValue = m_FactoryModelling.CreateModelStoredProcedure(Parent, ReadOnly);
                if(rValue != null)
                {
                    m_ObjectCountModelling += 1;

                    rValue.Root(m_Root);
                    rValue.Identification(ID);

                    // Only non-null results are cached; a null result is returned and leaves the
                    // counter and cache unchanged.
                    this.m_Root.Cache.AddObject(rValue);
                }
            }

            return rValue;
        }

        /// <summary>
        /// Collections of stored procedures are not looked up first; two calls for one Parent give
        /// two collections and two cache entries.
        /// </summary>
        internal ModelStoredProcedures CreateModelStoredProcedures(DataObjectBase Parent, Boolean ReadOnly)
        {
            ModelStoredProcedures rValue = m_FactoryModelling.CreateModelStoredProcedures(Parent, ReadOnly);
            if(rValue != null)
            {
                m_ObjectCountModelling += 1;

                rValue.Root(m_Root);
                rValue.Identification(Guid.NewGuid());

                this.m_Root.Cache.AddObject(rValue);
            }

            return rValue;
        }

        /// <summary>
        /// Shares m_ObjectCountModelling with the item and collection builders, so that counter
        /// mixes items, collections and history objects alike.
        /// </summary>
        internal ModelStoredProcedureHistory CreateModelStoredProcedureHistory(Root root, DataObjectBase Parent)
        {
            ModelStoredProcedureHistory rValue = m_FactoryModelling.CreateModelStoredProcedureHistory(Parent);
            if(rValue != null)
            {
                rValue.SetRoot(root);
                m_ObjectCountModelling += 1;
            }

            return rValue;
        }

        /// <summary>
        /// Like the other history lists, this one is counted once per successful factory call, with
        /// no deduplication by Parent.
        /// </summary>
        internal ModelStoredProcedureHistories CreateModelStoredProcedureHistories(Root root, DataObjectBase Parent)
        {
            ModelStoredProcedureHistories rValue = m_FactoryModelling.CreateModelStoredProcedureHistories();
            if(rValue != null)
            {
                rValue.Init(root, Parent);
                m_ObjectCountModelling += 1;
            }

            return rValue;
        }

        /// <summary>
        /// Parameters follow the get-or-create rule of procedures: the caller's ID decides reuse,
        /// while Parent and ReadOnly shape only the first build.
        /// </summary>
        internal ModelStoredProcedureParameter CreateModelStoredProcedureParameter(Guid ID, DataCollectionBase<ModelStoredProcedureParameter> Parent, Boolean ReadOnly)
        {
            ModelStoredProcedureParameter rValue = (ModelStoredProcedureParameter)this.m_Root.Cache.GetObject(ID);
            if(rValue == null)
            {

                // Reached when the lookup gave null, either because ID is unknown to the cache or
                // because nothing was cached for it after an earlier null factory result.
                rValue = m_FactoryModelling.CreateModelStoredProcedureParameter(Parent, ReadOnly);
                if(rValue != null)
                {
                    m_ObjectCountModelling += 1;

                    rValue.Root(m_Root);
                    // Set before AddObject, so the cached parameter already carries the ID the
                    // lookup uses.
                    rValue.Identification(ID);

                    this.m_Root.Cache.AddObject(rValue);
                }
            }

            return rValue;
        }

        /// <summary>
        /// Parameter collections get a random Guid, so no two calls share an identity even for the
        /// same procedure Parent.
        /// </summary>
        internal ModelStoredProcedureParameters CreateModelStoredProcedureParameters(DataObjectBase Parent, Boolean ReadOnly)
        {
            ModelStoredProcedureParameters rValue = m_FactoryModelling.CreateModelStoredProcedureParameters(Parent, ReadOnly);
            if(rValue != null)
            {
                m_ObjectCountModelling += 1;

                rValue.Root(m_Root);
                rValue.Identification(Guid.NewGuid());

                this.m_Root.Cache.AddObject(rValue);
            }

            return rValue;
        }

        /// <summary>
        /// No ID and no cache: each call ends in a separate factory request for a parameter history
        /// entry.
        /// </summary>
        internal ModelStoredProcedureParameterHistory CreateModelStoredProcedureParameterHistory(Root root, DataObjectBase Parent)
        {
            ModelStoredProcedureParameterHistory rValue = m_FactoryModelling.CreateModelStoredProcedureParameterHistory(Parent);
            if(rValue != null)
            {
                rValue.SetRoot(root);
                m_ObjectCountModelling += 1;
            }

            return rValue;
        }

        /// <summary>
        /// Count follows Init, so only a list that was both built and initialised is counted.
        /// </summary>
        internal ModelStoredProcedureParameterHistories CreateModelStoredProcedureParameterHistories(Root root, DataObjectBase Parent)
        {
            ModelStoredProcedureParameterHistories rValue = m_FactoryModelling.CreateModelStoredProcedureParameterHistories();
            if(rValue != null)
            {
                rValue.Init(root, Parent);
                m_ObjectCountModelling += 1;
            }

            return rValue;
        }

        /// <summary>
        /// Subcube get-or-create; the counter and the cache change only when the lookup misses and
        /// the factory returns an object.
        /// </summary>
        internal ModelSubcube CreateModelSubcube(Guid ID, DataCollectionBase<ModelSubcube> Parent, Boolean ReadOnly)
        {
            // A cache hit skips every later step, including Root, so a reused subcube keeps
            // whatever root it was given when first built.
            ModelSubcube rValue = (ModelSubcube)this.m_Root.Cache.GetObject(ID);
            if(rValue == null)
            {

                // ReadOnly is applied by the factory only at creation; a cached subcube reached
                // again is not changed to match a different ReadOnly value.
                rValue = m_FactoryModelling.CreateModelSubcube(Parent, ReadOnly);
                if(rValue != null)
                {
                    m_ObjectCountModelling += 1;

                    rValue.Root(m_Root);
                    rValue.Identification(ID);

                    this.m_Root.Cache.AddObject(rValue);
                }
            }

            return rValue;
        }

        /// <summary>
        /// Builds and registers a new subcube collection; no cached collection is ever returned
        /// here.
        /// </summary>
        internal ModelSubcubes CreateModelSubcubes(DataObjectBase Parent, Boolean ReadOnly)
        {
            ModelSubcubes rValue = m_FactoryModelling.CreateModelSubcubes(Parent, ReadOnly);
            if(rValue != null)
            {
                m_ObjectCountModelling += 1;

                rValue.Root(m_Root);
                rValue.Identification(Guid.NewGuid());

                this.m_Root.Cache.AddObject(rValue);
            }

            return rValue;
        }

        /// <summary>
        /// Root comes from the argument, so a history entry may be tied to a root other than this
        /// manager's m_Root.
        /// </summary>
        internal ModelSubcubeHistory CreateModelSubcubeHistory(Root root, DataObjectBase Parent)
        {
            ModelSubcubeHistory rValue = m_FactoryModelling.CreateModelSubcubeHistory(Parent);
            if(rValue != null)
            {
                rValue.SetRoot(root);
                m_ObjectCountModelling += 1;
            }

            return rValue;
        }

        /// <summary>
        /// Histories list for subcubes: parameterless creation, then Init with root and Parent,
        /// then one count.
        /// </summary>
        internal ModelSubcubeHistories CreateModelSubcubeHistories(Root root, DataObjectBase Parent)
        {
            ModelSubcubeHistories rValue = m_FactoryModelling.CreateModelSubcubeHistories();
            if(rValue != null)
            {
                rValue.Init(root, Parent);
                m_ObjectCountModelling += 1;
            }

            return rValue;
        }

        /// <summary>
        /// Subcube steps use the caller's ID both to search the cache and, on a miss, as the new
        /// step's identity.
        /// </summary>
        internal ModelSubcubeStep CreateModelSubcubeStep(Guid ID, DataCollectionBase<ModelSubcubeStep> Parent, Boolean ReadOnly)
        {
            ModelSubcubeStep rValue = (ModelSubcubeStep)this.m_Root.Cache.GetObject(ID);
            if(rValue == null)
            {

                // The modelling factory is reached only when the cache gave nothing for ID.
                rValue = m_FactoryModelling.CreateModelSubcubeStep(Parent, ReadOnly);
                if(rValue != null)
                {
                    // Example: three calls with IDs X, X, Y add 2 to the counter, one for X's
                    // first build and one for Y.
                    m_ObjectCountModelling += 1;

                    rValue.Root(m_Root);
                    rValue.Identification(ID);

                    this.m_Root.Cache.AddObject(rValue);
                }
            }

            return rValue;
        }

        /// <summary>
        /// Fresh collection, fresh Guid, fresh cache entry, on every call that gets an object from
        /// the factory.
        /// </summary>
        internal ModelSubcubeSteps CreateModelSubcubeSteps(DataObjectBase Parent, Boolean ReadOnly)
        {
            ModelSubcubeSteps rValue = m_FactoryModelling.CreateModelSubcubeSteps(Parent, ReadOnly);
            if(rValue != null)
            {
                m_ObjectCountModelling += 1;

                rValue.Root(m_Root);
                rValue.Identification(Guid.NewGuid());

                this.m_Root.Cache.AddObject(rValue);
            }

            return rValue;
        }

        /// <summary>
        /// Subcube step history is neither identified nor cached; only the counter records it.
        /// </summary>
        internal ModelSubcubeStepHistory CreateModelSubcubeStepHistory(Root root, DataObjectBase Parent)
        {
            ModelSubcubeStepHistory rValue = m_FactoryModelling.CreateModelSubcubeStepHistory(Parent);
            if(rValue != null)
            {
                rValue.SetRoot(root);
                m_ObjectCountModelling += 1;
            }

            return rValue;
        }

        /// <summary>
        /// The list is initialised with the caller's root, not m_Root, before it is counted and
        /// returned.
        /// </summary>
        internal ModelSubcubeStepHistories CreateModelSubcubeStepHistories(Root root, DataObjectBase Parent)
        {
            ModelSubcubeStepHistories rValue = m_FactoryModelling.CreateModelSubcubeStepHistories();
            if(rValue != null)
            {
                rValue.Init(root, Parent);
                m_ObjectCountModelling += 1;
            }

            return rValue;
        }

        /// <summary>
        /// Table get-or-create: callers that pass a known ID receive the existing table, whatever
        /// Parent they supply.
        /// </summary>
        internal ModelTable CreateModelTable(Guid ID, DataCollectionBase<ModelTable> Parent, Boolean ReadOnly)
        {
            // The cast also decides failure: an object of another type under this ID throws rather
            // than being replaced.
            ModelTable rValue = (ModelTable)this.m_Root.Cache.GetObject(ID);
            if(rValue == null)
            {

                rValue = m_FactoryModelling.CreateModelTable(Parent, ReadOnly);
                if(rValue != null)
                {
                    m_ObjectCountModelling += 1;

                    rValue.Root(m_Root);
                    // Uses the requested ID, so the new table's identity matches the key that was
                    // searched for above.
                    rValue.Identification(ID);

                    this.m_Root.Cache.AddObject(rValue);
                }
            }

            return rValue;
        }

        /// <summary>
        /// Each call adds a new tables collection; callers wanting one collection per Parent must
        /// keep the returned reference.
        /// </summary>
        internal ModelTables CreateModelTables(DataObjectBase Parent, Boolean ReadOnly)
        {
            ModelTables rValue = m_FactoryModelling.CreateModelTables(Parent, ReadOnly);
            if(rValue != null)
            {
                m_ObjectCountModelling += 1;

                rValue.Root(m_Root);
                rValue.Identification(Guid.NewGuid());

                this.m_Root.Cache.AddObject(rValue);
            }

            return rValue;
        }

        /// <summary>
        /// History entries for tables bypass m_Root.Cache and take the root argument through
        /// SetRoot.
        /// </summary>
        internal ModelTableHistory CreateModelTableHistory(Root root, DataObjectBase Parent)
        {
            ModelTableHistory rValue = m_FactoryModelling.CreateModelTableHistory(Parent);
            if(rValue != null)
            {
                rValue.SetRoot(root);
                m_ObjectCountModelling += 1;
            }

            return rValue;
        }

        /// <summary>
        /// The count is raised last, after Init has bound root and Parent to the list.
        /// </summary>
        internal ModelTableHistories CreateModelTableHistories(Root root, DataObjectBase Parent)
        {
            ModelTableHistories rValue = m_FactoryModelling.CreateModelTableHistories();
            if(rValue != null)
            {
                rValue.Init(root, Parent);
                m_ObjectCountModelling += 1;
            }

            return rValue;
        }

        /// <summary>
        /// Built by the project factory and counted in m_ObjectCountProject, not the modelling
        /// counter, despite the Model prefix of the type.
        /// </summary>
        internal ModelUserPermission CreateModelUserPermission(Guid ID, DataCollectionBase<ModelUserPermission> Parent, Boolean ReadOnly)
        {
            ModelUserPermission rValue = (ModelUserPermission)this.m_Root.Cache.GetObject(ID);
            if(rValue == null)
            {

                // Cache miss only; on a hit m_FactoryProject is not called and
                // m_ObjectCountProject stays as it was.
                rValue = m_FactoryProject.CreateModelUserPermission(Parent, ReadOnly);
                if(rValue != null)
                {
                    m_ObjectCountProject += 1;

                    rValue.Root(m_Root);
                    rValue.Identification(ID);

                    // Stored so that a later call with the same ID returns this permission object
                    // instead of building a second one.
                    this.m_Root.Cache.AddObject(rValue);
                }
            }

            return rValue;
        }

        /// <summary>
        /// Permission collections come from the project factory and raise m_ObjectCountProject once
        /// per successful build.
        /// </summary>
        internal ModelUserPermissions CreateModelUserPermissions(DataObjectBase Parent, Boolean ReadOnly)
        {
            ModelUserPermissions rValue = m_FactoryProject.CreateModelUserPermissions(Parent, ReadOnly);
            if(rValue != null)
            {
                m_ObjectCountProject += 1;

                rValue.Root(m_Root);
                rValue.Identification(Guid.NewGuid());

                this.m_Root.Cache.AddObject(rValue);
            }

            return rValue;
        }

        /// <summary>
        /// Counts towards the project factory's total, like the other user permission builders.
        /// </summary>
        internal ModelUserPermissionHistory CreateModelUserPermissionHistory(Root root, DataObjectBase Parent)
        {
            ModelUserPermissionHistory rValue = m_FactoryProject.CreateModelUserPermissionHistory(Parent);
            if(rValue != null)
            {
                rValue.SetRoot(root);
                m_ObjectCountProject += 1;
            }

            return rValue;
        }

        /// <summary>
        /// Project factory history list: created without arguments, then bound to root and Parent
        /// through Init.
        /// </summary>
        internal ModelUserPermissionHistories CreateModelUserPermissionHistories(Root root, DataObjectBase Parent)
        {
            ModelUserPermissionHistories rValue = m_FactoryProject.CreateModelUserPermissionHistories();
            if(rValue != null)
            {
                rValue.Init(root, Parent);
                m_ObjectCountProject += 1;
            }

            return rValue;
        }

        /// <summary>
        /// User settings are looked up by ID first; the project factory is called only when nothing
        /// is cached under that ID.
        /// </summary>
        internal ModelUserSetting CreateModelUserSetting(Guid ID, DataCollectionBase<ModelUserSetting> Parent, Boolean ReadOnly)
        {
            ModelUserSetting rValue = (ModelUserSetting)this.m_Root.Cache.GetObject(ID);
            if(rValue == null)
            {

                // Parent and ReadOnly reach the factory only on this path.
                rValue = m_FactoryProject.CreateModelUserSetting(Parent, ReadOnly);
                if(rValue != null)
                {
                    m_ObjectCountProject += 1;

                    rValue.Root(m_Root);
                    // The caller's ID becomes the setting's identity, tying it to the lookup key
                    // above.
                    rValue.Identification(ID);

                    this.m_Root.Cache.AddObject(rValue);
                }
            }

            return rValue;
        }

        /// <summary>
        /// Each call creates a settings collection with a new random ID, adding one to
        /// m_ObjectCountProject.
        /// </summary>
        internal ModelUserSettings CreateModelUserSettings(DataObjectBase Parent, Boolean ReadOnly)
        {
            ModelUserSettings rValue = m_FactoryProject.CreateModelUserSettings(Parent, ReadOnly);
            if(rValue != null)
            {
                m_ObjectCountProject += 1;

                rValue.Root(m_Root);
                rValue.Identification(Guid.NewGuid());

                this.m_Root.Cache.AddObject(rValue);
            }

            return rValue;
        }

        /// <summary>
        /// Root comes from the caller; nothing is cached, so repeated calls do not reuse earlier
        /// history entries.
        /// </summary>
        internal ModelUserSettingHistory CreateModelUserSettingHistory(Root root, DataObjectBase Parent)
        {
            ModelUserSettingHistory rValue = m_FactoryProject.CreateModelUserSettingHistory(Parent);
            if(rValue != null)
            {
                rValue.SetRoot(root);
                m_ObjectCountProject += 1;
            }

            return rValue;
        }

        /// <summary>
        /// Init receives root and Parent after the parameterless project factory call, then the
        /// count rises by one.
        /// </summary>
        internal ModelUserSettingHistories CreateModelUserSettingHistories(Root root, DataObjectBase Parent)
        {
            ModelUserSettingHistories rValue = m_FactoryProject.CreateModelUserSettingHistories();
            if(rValue != null)
            {
                rValue.Init(root, Parent);
                m_ObjectCountProject += 1;
            }

            return rValue;
        }

        /// <summary>
        /// Views go back to the modelling factory and m_ObjectCountModelling, with the same
        /// get-or-create rule by ID.
        /// </summary>
        internal ModelView CreateModelView(Guid ID, DataCollectionBase<ModelView> Parent, Boolean ReadOnly)
        {
            // A null result from the lookup and a failed cast behave differently: the first leads
            // to creation, the second throws.
            ModelView rValue = (ModelView)this.m_Root.Cache.GetObject(ID);
            if(rValue == null)
            {

                rValue = m_FactoryModelling.CreateModelView(Parent, ReadOnly);
                if(rValue != null)
                {
                    m_ObjectCountModelling += 1;

                    rValue.Root(m_Root);
                    // Identity taken from the caller, so reuse depends only on the caller passing
                    // the same ID again.
                    rValue.Identification(ID);

                    this.m_Root.Cache.AddObject(rValue);
                }
            }

            return rValue;
        }

        /// <summary>
        /// New views collection per call under a random Guid, registered in the cache.
        /// </summary>
        internal ModelViews CreateModelViews(DataObjectBase Parent, Boolean ReadOnly)
        {
            ModelViews rValue = m_FactoryModelling.CreateModelViews(Parent, ReadOnly);
            if(rValue != null)
            {
                m_ObjectCountModelling += 1;

                rValue.Root(m_Root);
                rValue.Identification(Guid.NewGuid());

                this.m_Root.Cache.AddObject(rValue);
            }

            return rValue;
        }

        /// <summary>
        /// View history: root from the argument, no ID, no cache, counted only when the factory
        /// returns an object.
        /// </summary>
        internal ModelViewHistory CreateModelViewHistory(Root root, DataObjectBase Parent)
        {
            ModelViewHistory rValue = m_FactoryModelling.CreateModelViewHistory(Parent);
            if(rValue != null)
            {
                rValue.SetRoot(root);
                m_ObjectCountModelling += 1;
            }

            return rValue;
        }

        /// <summary>
        /// Parent goes through Init, not through the factory call.
        /// </summary>
        internal ModelViewHistories CreateModelViewHistories(Root root, DataObjectBase Parent)
        {
            ModelViewHistories rValue = m_FactoryModelling.CreateModelViewHistories();
            if(rValue != null)
            {
                rValue.Init(root, Parent);
                m_ObjectCountModelling += 1;
            }

            return rValue;
        }


        /// <summary>
        /// Security factory and m_ObjectCountSecurity are used here; a cache hit leaves both
        /// untouched.
        /// </summary>
        internal Permission CreatePermission(Guid ID, DataCollectionBase<Permission> Parent, Boolean ReadOnly)
        {
            Permission rValue = (Permission)this.m_Root.Cache.GetObject(ID);
            if(rValue == null)
            {

                // Builds the permission only after the cache lookup came back empty.
                rValue = m_FactorySecurity.CreatePermission(Parent, ReadOnly);
                if(rValue != null)
                {
                    m_ObjectCountSecurity += 1;

                    rValue.Root(m_Root);
                    rValue.Identification(ID);

                    // Cached under the caller's ID once root and identity are in place.
                    this.m_Root.Cache.AddObject(rValue);
                }
            }

            return rValue;
        }

        /// <summary>
        /// Permission collections get a random Guid and are not looked up first, so each call adds
        /// to m_ObjectCountSecurity.
        /// </summary>
        internal Permissions CreatePermissions(DataObjectBase Parent, Boolean ReadOnly)
        {
            Permissions rValue = m_FactorySecurity.CreatePermissions(Parent, ReadOnly);
            if(rValue != null)
            {
                m_ObjectCountSecurity += 1;

                rValue.Root(m_Root);
                rValue.Identification(Guid.NewGuid());

                this.m_Root.Cache.AddObject(rValue);
            }

            return rValue;
        }

        /// <summary>
        /// Security history entries are attached to the given root and are not stored in
        /// m_Root.Cache.
        /// </summary>
        internal PermissionHistory CreatePermissionHistory(Root root, DataObjectBase Parent)
        {
            PermissionHistory rValue = m_FactorySecurity.CreatePermissionHistory(Parent);
            if(rValue != null)
            {
                rValue.SetRoot(root);
                m_ObjectCountSecurity += 1;
            }

            return rValue;
        }

        /// <summary>
        /// Initialised with root and Parent before the security counter is raised.
        /// </summary>
        internal PermissionHistories CreatePermissionHistories(Root root, DataObjectBase Parent)
        {
            PermissionHistories rValue = m_FactorySecurity.CreatePermissionHistories();
            if(rValue != null)
            {
                rValue.Init(root, Parent);
                m_ObjectCountSecurity += 1;
            }

            return rValue;
        }

        /// <summary>
        /// Permission types share the security factory and counter with permissions, with the same
        /// ID-based reuse.
        /// </summary>
        internal PermissionType CreatePermissionType(Guid ID, DataCollectionBase<PermissionType> Parent, Boolean ReadOnly)
        {
            PermissionType rValue = (PermissionType)this.m_Root.Cache.GetObject(ID);
            if(rValue == null)
            {

                rValue = m_FactorySecurity.CreatePermissionType(Parent, ReadOnly);
                if(rValue != null)
                {
                    m_ObjectCountSecurity += 1;

                    rValue.Root(m_Root);
                    // The ID passed in becomes the type's identity, matching the key used for the
                    // lookup.
                    rValue.Identification(ID);

                    this.m_Root.Cache.AddObject(rValue);
                }
            }

            return rValue;
        }

        /// <summary>
        /// New permission type collection per call, with a random identity and a cache entry.
        /// </summary>
        internal PermissionTypes CreatePermissionTypes(DataObjectBase Parent, Boolean ReadOnly)
        {
            PermissionTypes rValue = m_FactorySecurity.CreatePermissionTypes(Parent, ReadOnly);
            if(rValue != null)
            {
                m_ObjectCountSecurity += 1;

                rValue.Root(m_Root);
                rValue.Identification(Guid.NewGuid());

                this.m_Root.Cache.AddObject(rValue);
            }

            return rValue;
        }


        /// <summary>
        /// Project get-or-create: a known ID returns the cached project and ignores Parent and
        /// ReadOnly.
        /// </summary>
        internal Project CreateProject(Guid ID, DataCollectionBase<Project> Parent, Boolean ReadOnly)
        {
            Project rValue = (Project)this.m_Root.Cache.GetObject(ID);
            if(rValue == null)
            {

                // Project factory is used only on a cache miss; its result is counted in
                // m_ObjectCountProject.
                rValue = m_FactoryProject.CreateProject(Parent, ReadOnly);
                if(rValue != null)
                {
                    m_ObjectCountProject += 1;

                    rValue.Root(m_Root);
                    rValue.Identification(ID);

                    this.m_Root.Cache.AddObject(rValue);
                }
            }

            return rValue;
        }

        /// <summary>
        /// Each call makes a new projects collection and cache entry, independent of any earlier
        /// collection for the same Parent.
        /// </summary>
        internal Projects CreateProjects(DataObjectBase Parent, Boolean ReadOnly)
        {
            Projects rValue = m_FactoryProject.CreateProjects(Parent, ReadOnly);
            if(rValue != null)
            {
                m_ObjectCountProject += 1;

                rValue.Root(m_Root);
                rValue.Identification(Guid.NewGuid());

                this.m_Root.Cache.AddObject(rValue);
            }

            return rValue;
        }

        /// <summary>
        /// Project history entries take the caller's root and never gain an ID here.
        /// </summary>
        internal ProjectHistory CreateProjectHistory(Root root, DataObjectBase Parent)
        {
            ProjectHistory rValue = m_FactoryProject.CreateProjectHistory(Parent);
            if(rValue != null)
            {
                rValue.SetRoot(root);
                m_ObjectCountProject += 1;
            }

            return rValue;
        }

        /// <summary>
        /// The history list is counted only after Init returns normally.
        /// </summary>
        internal ProjectHistories CreateProjectHistories(Root root, DataObjectBase Parent)
        {
            ProjectHistories rValue = m_FactoryProject.CreateProjectHistories();
            if(rValue != null)
            {
                rValue.Init(root, Parent);
                m_ObjectCountProject += 1;
            }

            return rValue;
        }

        #region DatabaseSource

        /// <summary>
        /// Database source factory and m_ObjectCountDatabaseSource serve aliases; the cache is
        /// consulted by ID first.
        /// </summary>
        internal ProjectAlias CreateProjectAlias(Guid ID, DataCollectionBase<ProjectAlias> Parent, Boolean ReadOnly)
        {
            ProjectAlias rValue = (ProjectAlias)this.m_Root.Cache.GetObject(ID);
            if(rValue == null)
            {

                // Reached only when no alias is cached under ID.
                rValue = m_FactoryDatabaseSource.CreateProjectAlias(Parent, ReadOnly);
                if(rValue != null)
                {
                    m_ObjectCountDatabaseSource += 1;

                    rValue.Root(m_Root);
                    rValue.Identification(ID);

                    // Cached with the requested ID so later calls with that ID return this alias.
                    this.m_Root.Cache.AddObject(rValue);
                }
            }

            return rValue;
        }

        /// <summary>
        /// A new ProjectAliass collection is built per call, with a random Guid, and raises
        /// m_ObjectCountDatabaseSource by one.
        /// </summary>
        internal ProjectAliass CreateProjectAliass(DataObjectBase Parent, Boolean ReadOnly)
        {
            ProjectAliass rValue = m_FactoryDatabaseSource.CreateProjectAliass(Parent, ReadOnly);
            if(rValue != null)
            {
                m_ObjectCountDatabaseSource += 1;

                rValue.Root(m_Root);
                rValue.Identification(Guid.NewGuid());

                this.m_Root.Cache.AddObject(rValue);
            }

            return rValue;
        }

        /// <summary>
        /// The history entry uses the supplied root and stays outside the cache.
        /// </summary>
        internal ProjectAliasHistory CreateProjectAliasHistory(Root root, DataObjectBase Parent)
        {
            ProjectAliasHistory rValue = m_FactoryDatabaseSource.CreateProjectAliasHistory(Parent);
            if(rValue != null)
            {
                rValue.SetRoot(root);
                m_ObjectCountDatabaseSource += 1;
            }

            return rValue;
        }

        /// <summary>
        /// Root and Parent reach the list through Init, then the database source counter rises.
        /// </summary>
        internal ProjectAliasHistories CreateProjectAliasHistories(Root root, DataObjectBase Parent)
        {
            ProjectAliasHistories rValue = m_FactoryDatabaseSource.CreateProjectAliasHistories();
            if(rValue != null)
            {
                rValue.Init(root, Parent);
                m_ObjectCountDatabaseSource += 1;
            }

            return rValue;
        }

        /// <summary>
        /// Cache types share the database source factory and counter, with reuse decided by ID.
        /// </summary>
        internal ProjectCacheType CreateProjectCacheType(Guid ID, DataCollectionBase<ProjectCacheType> Parent, Boolean ReadOnly)
        {
            ProjectCacheType rValue = (ProjectCacheType)this.m_Root.Cache.GetObject(ID);
            if(rValue == null)
            {

                rValue = m_FactoryDatabaseSource.CreateProjectCacheType(Parent, ReadOnly);
                if(rValue != null)
                {
                    m_ObjectCountDatabaseSource += 1;

                    rValue.Root(m_Root);
                    // Identity comes from the caller, matching the lookup key.
                    rValue.Identification(ID);

                    this.m_Root.Cache.AddObject(rValue);
                }
            }

            return rValue;
        }

        /// <summary>
        /// Random-ID collection: every successful call adds a cache entry and one to the counter.
        /// </summary>
        internal ProjectCacheTypes CreateProjectCacheTypes(DataObjectBase Parent, Boolean ReadOnly)
        {
            ProjectCacheTypes rValue = m_FactoryDatabaseSource.CreateProjectCacheTypes(Parent, ReadOnly);
            if(rValue != null)
            {
                m_ObjectCountDatabaseSource += 1;

                rValue.Root(m_Root);
                rValue.Identification(Guid.NewGuid());

                this.m_Root.Cache.AddObject(rValue);
            }

            return rValue;
        }

        #endregion

        #region List

        /// <summary>
        /// Calculations are built by m_FactoryList and counted in m_ObjectCountList; a cached
        /// calculation for ID is returned as is.
        /// </summary>
        internal ProjectCalculation CreateProjectCalculation(Guid ID, DataCollectionBase<ProjectCalculation> Parent, Boolean ReadOnly)
        {
            ProjectCalculation rValue = (ProjectCalculation)this.m_Root.Cache.GetObject(ID);
            if(rValue == null)
            {

                // Parent and ReadOnly apply only to this first construction.
                rValue = m_FactoryList.CreateProjectCalculation(Parent, ReadOnly);
                if(rValue != null)
                {
                    m_ObjectCountList += 1;

                    rValue.Root(m_Root);
                    rValue.Identification(ID);

                    this.m_Root.Cache.AddObject(rValue);
                }
            }

            return rValue;
        }

        /// <summary>
        /// New calculations collection per call; nothing is reused by Parent.
        /// </summary>
        internal ProjectCalculations CreateProjectCalculations(DataObjectBase Parent, Boolean ReadOnly)
        {
            ProjectCalculations rValue = m_FactoryList.CreateProjectCalculations(Parent, ReadOnly);
            if(rValue != null)
            {
                m_ObjectCountList += 1;

                rValue.Root(m_Root);
                rValue.Identification(Guid.NewGuid());

                this.m_Root.Cache.AddObject(rValue);
            }

            return rValue;
        }

        /// <summary>
        /// List factory history entry bound to the caller's root, uncached.
        /// </summary>
        internal ProjectCalculationHistory CreateProjectCalculationHistory(Root root, DataObjectBase Parent)
        {
            ProjectCalculationHistory rValue = m_FactoryList.CreateProjectCalculationHistory(Parent);
            if(rValue != null)
            {
                rValue.SetRoot(root);
                m_ObjectCountList += 1;
            }

            return rValue;
        }

        /// <summary>
        /// The parameterless list factory call is followed by Init and then the count.
        /// </summary>
        internal ProjectCalculationHistories CreateProjectCalculationHistories(Root root, DataObjectBase Parent)
        {
            ProjectCalculationHistories rValue = m_FactoryList.CreateProjectCalculationHistories();
            if(rValue != null)
            {
                rValue.Init(root, Parent);
                m_ObjectCountList += 1;
            }

            return rValue;
        }

        #endregion

        #region Modelling

        /// <summary>
        /// Commands use the modelling factory and counter, under the same ID-based cache reuse as
        /// the other items.
        /// </summary>
        internal ProjectCommand CreateProjectCommand(Guid ID, DataCollectionBase<ProjectCommand> Parent, Boolean ReadOnly)
        {
            ProjectCommand rValue = (ProjectCommand)this.m_Root.Cache.GetObject(ID);
            if(rValue == null)
            {

                // Only on a cache miss does the modelling factory build a command.
                rValue = m_FactoryModelling.CreateProjectCommand(Parent, ReadOnly);
                if(rValue != null)
                {
                    m_ObjectCountModelling += 1;

                    rValue.Root(m_Root);
                    rValue.Identification(ID);

                    this.m_Root.Cache.AddObject(rValue);
                }
            }

            return rValue;
        }

        /// <summary>
        /// Each call adds a commands collection with a random Guid to the cache.
        /// </summary>
        internal ProjectCommands CreateProjectCommands(DataObjectBase Parent, Boolean ReadOnly)
        {
            ProjectCommands rValue = m_FactoryModelling.CreateProjectCommands(Parent, ReadOnly);
            if(rValue != null)
            {
                m_ObjectCountModelling += 1;

                rValue.Root(m_Root);
                rValue.Identification(Guid.NewGuid());

                this.m_Root.Cache.AddObject(rValue);
            }

            return rValue;
        }

        /// <summary>
        /// The command history entry is attached to the root argument and left out of the cache.
        /// </summary>
        internal ProjectCommandHistory CreateProjectCommandHistory(Root root, DataObjectBase Parent)
        {
            ProjectCommandHistory rValue = m_FactoryModelling.CreateProjectCommandHistory(Parent);
            if(rValue != null)
            {
                rValue.SetRoot(root);
                m_ObjectCountModelling += 1;
            }

            return rValue;
        }

        /// <summary>
        /// Counted only after Init has bound root and Parent.
        /// </summary>
        internal ProjectCommandHistories CreateProjectCommandHistories(Root root, DataObjectBase Parent)
        {
            ProjectCommandHistories rValue = m_FactoryModelling.CreateProjectCommandHistories();
            if(rValue != null)
            {
                rValue.Init(root, Parent);
                m_ObjectCountModelling += 1;
            }

            return rValue;
        }


        #endregion

        #region ApplicationData

        /// <summary>
        /// Consolidations come from m_FactoryApplicationData and raise m_ObjectCountApplicationData
        /// only on a cache miss the factory fills.
        /// </summary>
        internal ProjectConsolidation CreateProjectConsolidation(Guid ID, DataCollectionBase<ProjectConsolidation> Parent, Boolean ReadOnly)
        {
            ProjectConsolidation rValue = (ProjectConsolidation)this.m_Root.Cache.GetObject(ID);
            if(rValue == null)
            {

                // Reached when the lookup by ID returned nothing.
                rValue = m_FactoryApplicationData.CreateProjectConsolidation(Parent, ReadOnly);
                if(rValue != null)
                {
                    m_ObjectCountApplicationData += 1;

                    rValue.Root(m_Root);
                    rValue.Identification(ID);

                    // Cached under the caller's ID for reuse by later calls.
                    this.m_Root.Cache.AddObject(rValue);
                }
            }

            return rValue;
        }

        /// <summary>
        /// New consolidations collection per call, identified by a random Guid.
        /// </summary>
        internal ProjectConsolidations CreateProjectConsolidations(DataObjectBase Parent, Boolean ReadOnly)
        {
            ProjectConsolidations rValue = m_FactoryApplicationData.CreateProjectConsolidations(Parent, ReadOnly);
            if(rValue != null)
            {
                m_ObjectCountApplicationData += 1;

                rValue.Root(m_Root);
                rValue.Identification(Guid.NewGuid());

                this.m_Root.Cache.AddObject(rValue);
            }

            return rValue;
        }

        /// <summary>
        /// The root comes from the argument; the entry gets no ID and no cache slot.
        /// </summary>
        internal ProjectConsolidationHistory CreateProjectConsolidationHistory(Root root, DataObjectBase Parent)
        {
            ProjectConsolidationHistory rValue = m_FactoryApplicationData.CreateProjectConsolidationHistory(Parent);
            if(rValue != null)
            {
                rValue.SetRoot(root);
                m_ObjectCountApplicationData += 1;
            }

            return rValue;
        }

        /// <summary>
        /// Init receives root and Parent before the application data counter is raised.
        /// </summary>
        internal ProjectConsolidationHistories CreateProjectConsolidationHistories(Root root, DataObjectBase Parent)
        {
            ProjectConsolidationHistories rValue = m_FactoryApplicationData.CreateProjectConsolidationHistories();
            if(rValue != null)
            {
                rValue.Init(root, Parent);
                m_ObjectCountApplicationData += 1;
            }

            return rValue;
        }


        #endregion

        #region ProjectContent

        /// <summary>
        /// Project content is reused by ID; the project factory is called and counted only when the
        /// cache has no object for ID.
        /// </summary>
        internal ProjectContent CreateProjectContent(Guid ID, DataCollectionBase<ProjectContent> Parent, Boolean ReadOnly)
        {
            ProjectContent rValue = (ProjectContent)this.m_Root.Cache.GetObject(ID);
            if(rValue == null)
            {

                // ReadOnly takes effect only on this first build; later calls with the same ID
                // return the cached content unchanged.
                rValue = m_FactoryProject.CreateProjectContent(Parent, ReadOnly);
                if(rValue != null)
                {
                    m_ObjectCountProject += 1;

                    rValue.Root(m_Root);
                    rValue.Identification(ID);

                    this.m_Root.Cache.AddObject(rValue);
                }
            }

            return rValue;
        }

        /// <summary>
        /// Each call builds a content collection with a random identity and one cache entry.
        /// </summary>
        internal ProjectContents CreateProjectContents(DataObjectBase Parent, Boolean ReadOnly)
        {
            ProjectContents rValue = m_FactoryProject.CreateProjectContents(Parent, ReadOnly);
            if(rValue != null)
            {
                m_ObjectCountProject += 1;

                rValue.Root(m_Root);
                rValue.Identification(Guid.NewGuid());

                this.m_Root.Cache.AddObject(rValue);
            }

            return rValue;
        }

        /// <summary>
        /// Content history entries attach the given root through SetRoot and bypass the cache.
        /// </summary>
        internal ProjectContentHistory CreateProjectContentHistory(Root root, DataObjectBase Parent)
        {
            ProjectContentHistory rValue = m_FactoryProject.CreateProjectContentHistory(Parent);
            if(rValue != null)
            {
                rValue.SetRoot(root);
                m_ObjectCountProject += 1;
            }

            return rValue;
        }

        /// <summary>
        /// Project factory list, initialised with root and Parent before it is counted.
        /// </summary>
        internal ProjectContentHistories CreateProjectContentHistories(Root root, DataObjectBase Parent)
        {
            ProjectContentHistories rValue = m_FactoryProject.CreateProjectContentHistories();
            if(rValue != null)
            {
                rValue.Init(root, Parent);
                m_ObjectCountProject += 1;
            }

            return rValue;
        }

        #endregion

        #region ProjectContentConnection

        /// <summary>
        /// Content connections are built by m_FactoryDashboardFramework and counted in
        /// m_ObjectCountDashboardFramework, with reuse by ID through the cache.
        /// </summary>
        internal ProjectContentConnection CreateProjectContentConnection(Guid ID, DataCollectionBase<ProjectContentConnection> Parent, Boolean ReadOnly)
        {
            ProjectContentConnection rValue = (ProjectContentConnection)this.m_Root.Cache.GetObject(ID);
            if(rValue == null)
            {

                // Reached only on a cache miss; a hit returns the stored connection without a
                // factory call.
                rValue = m_FactoryDashboardFramework.CreateProjectContentConnection(Parent, ReadOnly);
                if(rValue != null)
                {
                    m_ObjectCountDashboardFramework += 1;

                    rValue.Root(m_Root);
                    rValue.Identification(ID);

                    this.m_Root.Cache.AddObject(rValue);
                }
            }

            return rValue;
        }

        /// <summary>
        /// A new connections collection with a random Guid per successful call, added to the cache.
        /// </summary>
        internal ProjectContentConnections CreateProjectContentConnections(DataObjectBase Parent, Boolean ReadOnly)
        {
            ProjectContentConnections rValue = m_FactoryDashboardFramework.CreateProjectContentConnections(Parent, ReadOnly);
            if(rValue != null)
            {
                m_ObjectCountDashboardFramework += 1;

                rValue.Root(m_Root);
                rValue.Identification(Guid.NewGuid());

                this.m_Root.Cache.AddObject(rValue);
            }

            return rValue;
        }

        /// <summary>
        /// The entry uses the caller's root and gets neither an ID nor a cache entry.
        /// </summary>
        internal ProjectContentConnectionHistory CreateProjectContentConnectionHistory(Root root, DataObjectBase Parent)
        {
            ProjectContentConnectionHistory rValue = m_FactoryDashboardFramework.CreateProjectContentConnectionHistory(Parent);
            if(rValue != null)
            {
                rValue.SetRoot(root);
                m_ObjectCountDashboardFramework += 1;
            }

            return rValue;
        }

        /// <summary>
        /// The dashboard framework counter is raised after Init, so a throwing Init leaves it
        /// unchanged.
        /// </summary>
        internal ProjectContentConnectionHistories CreateProjectContentConnectionHistories(Root root, DataObjectBase Parent)
        {
            ProjectContentConnectionHistories rValue = m_FactoryDashboardFramework.CreateProjectContentConnectionHistories();
            if(rValue != null)
            {
                rValue.Init(root, Parent);
                m_ObjectCountDashboardFramework += 1;
            }

            return rValue;
        }


        #endregion

    }
}
