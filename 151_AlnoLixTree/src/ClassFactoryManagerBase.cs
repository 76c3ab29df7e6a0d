/*
 * Builds tree objects by handing construction to one of four factory fields and then wiring each
 * result into the tree. Single items keyed by a Guid are first looked up in m_Root.Cache and built
 * only on a miss; they then receive m_Root and their ID and are added to the cache. Collections
 * get a fresh Guid and a cache entry on every call. History items and history collections are
 * bound to the caller's root and are not cached here. Each new non-null object raises the counter
 * paired with its factory, and a null factory result is returned as is.
 */
using System;

namespace AlnoLix.Tree
{
    public sealed partial class ClassFactoryManager
    {
        /// <summary>
        /// Builds a history entry through m_FactoryReporting, which receives Parent directly.
        /// Unlike the ID-keyed creators, nothing is looked up in or added to m_Root.Cache, so every
        /// call yields a new object and a new count.
        /// </summary>
        internal ReportingReportUserSettingHistory CreateReportingReportUserSettingHistory(Root root, DataObjectBase Parent)
        {
            ReportingReportUserSettingHistory returnObject = m_FactoryReporting.CreateReportingReportUserSettingHistory(Parent);
            if (returnObject != null)
            {
                // SetRoot takes the root argument rather than m_Root, so the caller decides which
                // root a history entry belongs to. The counter rises only after that binding is
                // done and only when the factory gave a non-null result.
                returnObject.SetRoot(root);
                this.m_ObjectCountReporting++;
            }
            return returnObject;
        }

        /// <summary>
        /// History collections come from a factory call with no arguments, so Parent and root reach
        /// the object only through Init afterwards. A null factory result skips Init and leaves
        /// m_ObjectCountReporting unchanged.
        /// </summary>
        internal ReportingReportUserSettingHistories CreateReportingReportUserSettingHistories(Root root, DataObjectBase Parent)
        {
            ReportingReportUserSettingHistories returnObject = m_FactoryReporting.CreateReportingReportUserSettingHistories();
            if (returnObject != null)
            {
                // Init runs before the object is handed back, because this is the only place the
                // collection learns its root and parent; callers receive an object already linked
                // to both.
                returnObject.Init(root, Parent);
                this.m_ObjectCountReporting++;
            }
            return returnObject;
        }

        /// <summary>
        /// Returns the cached object for ID when one exists, and otherwise builds, registers and
        /// counts a new one. Example: with m_ObjectCountReporting at 4, a first call for an
        /// uncached ID builds an object and moves the count to 5. If the cache then returns that
        /// object for the same ID, a second call gets the same instance and the count stays at 5.
        /// </summary>
        internal ReportingReportVariable CreateReportingReportVariable(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // The explicit cast lets a cache miss pass through as null. If the cache holds a
            // non-null object of another type under ID, the cast throws InvalidCastException
            // before any factory call.
            ReportingReportVariable returnObject = (ReportingReportVariable)this.m_Root.Cache.GetObject(ID);
            if (returnObject == null)
            {
                // Parent and ReadOnly reach only the factory. A cache hit ignores both, so a
                // cached object keeps whatever parent and read-only state it was built with.
                returnObject = m_FactoryReporting.CreateReportingReportVariable(Parent, ReadOnly);
                if (returnObject != null)
                {
                    // Counting happens only on this miss path, so the counter tracks objects built
                    // here, not requests served.
                    this.m_ObjectCountReporting++;
                    returnObject.Root(this.m_Root);
                    // The ID is set before AddObject, so the object enters the cache already
                    // carrying the key that later GetObject(ID) calls pass.
                    returnObject.Identification(ID);
                    this.m_Root.Cache.AddObject(returnObject);
                }
            }
            return returnObject;
        }

        /// <summary>
        /// Collections skip the cache lookup and take no ID from the caller. Each call builds a new
        /// collection under a fresh Guid, so two calls with the same Parent give two distinct
        /// collections and two cache entries.
        /// </summary>
        internal ReportingReportVariables CreateReportingReportVariables(DataObjectBase Parent, bool ReadOnly)
        {
            ReportingReportVariables returnObject = m_FactoryReporting.CreateReportingReportVariables(Parent, ReadOnly);
            if (returnObject != null)
            {
                this.m_ObjectCountReporting++;
                returnObject.Root(this.m_Root);
                // Guid.NewGuid makes the identity unique per call, so no caller can know this
                // collection's ID in advance.
                returnObject.Identification(System.Guid.NewGuid());
                this.m_Root.Cache.AddObject(returnObject);
            }
            return returnObject;
        }

        /// <summary>
        /// Follows the same history path as the user-setting history above: Parent goes to the
        /// factory, root goes to SetRoot, and the cache is not touched.
        /// </summary>
        internal ReportingReportVariableHistory CreateReportingReportVariableHistory(Root root, DataObjectBase Parent)
        {
            ReportingReportVariableHistory returnObject = m_FactoryReporting.CreateReportingReportVariableHistory(Parent);
            if (returnObject != null)
            {
                returnObject.SetRoot(root);
                this.m_ObjectCountReporting++;
            }
            return returnObject;
        }

        /// <summary>
        /// Builds the variable history collection. Init supplies root and Parent after a factory
        /// call with no arguments, and a null result is returned untouched and uncounted.
        /// </summary>
        internal ReportingReportVariableHistories CreateReportingReportVariableHistories(Root root, DataObjectBase Parent)
        {
            ReportingReportVariableHistories returnObject = m_FactoryReporting.CreateReportingReportVariableHistories();
            if (returnObject != null)
            {
                returnObject.Init(root, Parent);
                this.m_ObjectCountReporting++;
            }
            return returnObject;
        }

        /// <summary>
        /// Cache-first creator for variable vars. A hit returns the stored instance as it is; a
        /// miss asks m_FactoryReporting for a new one with Parent and ReadOnly.
        /// </summary>
        internal ReportingReportVariableVar CreateReportingReportVariableVar(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ReportingReportVariableVar returnObject = (ReportingReportVariableVar)this.m_Root.Cache.GetObject(ID);
            if (returnObject == null)
            {
                returnObject = m_FactoryReporting.CreateReportingReportVariableVar(Parent, ReadOnly);
                if (returnObject != null)
                {
                    // Counter, root, ID and cache registration run in the same order as in the
                    // other keyed creators. AddObject comes last, so the object is registered only
                    // after it holds both ID and m_Root.
                    this.m_ObjectCountReporting++;
                    returnObject.Root(this.m_Root);
                    returnObject.Identification(ID);
                    this.m_Root.Cache.AddObject(returnObject);
                }
            }
            return returnObject;
        }

        /// <summary>
        /// Each call yields a fresh collection with a new Guid registered in m_Root.Cache. Example:
        /// three calls that each get an object from the factory leave three separate cache entries
        /// and raise m_ObjectCountReporting by three.
        /// </summary>
        internal ReportingReportVariableVars CreateReportingReportVariableVars(DataObjectBase Parent, bool ReadOnly)
        {
            ReportingReportVariableVars returnObject = m_FactoryReporting.CreateReportingReportVariableVars(Parent, ReadOnly);
            if (returnObject != null)
            {
                this.m_ObjectCountReporting++;
                returnObject.Root(this.m_Root);
                returnObject.Identification(System.Guid.NewGuid());
                this.m_Root.Cache.AddObject(returnObject);
            }
            return returnObject;
        }

        /// <summary>
        /// History entries for variable vars are not cached and get no Guid from this method.
        /// Repeated calls with the same Parent produce separate objects, each counted once.
        /// </summary>
        internal ReportingReportVariableVarHistory CreateReportingReportVariableVarHistory(Root root, DataObjectBase Parent)
        {
            ReportingReportVariableVarHistory returnObject = m_FactoryReporting.CreateReportingReportVariableVarHistory(Parent);
            if (returnObject != null)
            {
                returnObject.SetRoot(root);
                this.m_ObjectCountReporting++;
            }
            return returnObject;
        }

        /// <summary>
        /// A null from the factory comes back as null with no Init call, so callers need to check
        /// the result before using it.
        /// </summary>
        internal ReportingReportVariableVarHistories CreateReportingReportVariableVarHistories(Root root, DataObjectBase Parent)
        {
            ReportingReportVariableVarHistories returnObject = m_FactoryReporting.CreateReportingReportVariableVarHistories();
            if (returnObject != null)
            {
                returnObject.Init(root, Parent);
                this.m_ObjectCountReporting++;
            }
            return returnObject;
        }

        /// <summary>
        /// Roles come from m_FactoryProject and are tallied in m_ObjectCountProject, not
        /// m_ObjectCountReporting. The counters therefore split by the factory that builds an
        /// object, not by the Reporting prefix in the type name.
        /// </summary>
        internal ReportingRole CreateReportingRole(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // A cache hit returns at once, without touching m_FactoryProject or
            // m_ObjectCountProject.
            ReportingRole returnObject = (ReportingRole)this.m_Root.Cache.GetObject(ID);
            if (returnObject == null)
            {
                returnObject = m_FactoryProject.CreateReportingRole(Parent, ReadOnly);
                if (returnObject != null)
                {
                    this.m_ObjectCountProject++;
                    returnObject.Root(this.m_Root);
                    returnObject.Identification(ID);
                    this.m_Root.Cache.AddObject(returnObject);
                }
            }
            return returnObject;
        }

        /// <summary>
        /// Role collections follow the fresh-Guid path: no lookup, a new identity, one cache entry
        /// and one m_ObjectCountProject increment per non-null result.
        /// </summary>
        internal ReportingRoles CreateReportingRoles(DataObjectBase Parent, bool ReadOnly)
        {
            ReportingRoles returnObject = m_FactoryProject.CreateReportingRoles(Parent, ReadOnly);
            if (returnObject != null)
            {
                this.m_ObjectCountProject++;
                returnObject.Root(this.m_Root);
                returnObject.Identification(System.Guid.NewGuid());
                this.m_Root.Cache.AddObject(returnObject);
            }
            return returnObject;
        }

        /// <summary>
        /// Builds a role history entry. Its root comes from the argument, not from m_Root, and
        /// nothing here caches it or gives it an ID.
        /// </summary>
        internal ReportingRoleHistory CreateReportingRoleHistory(Root root, DataObjectBase Parent)
        {
            ReportingRoleHistory returnObject = m_FactoryProject.CreateReportingRoleHistory(Parent);
            if (returnObject != null)
            {
                returnObject.SetRoot(root);
                this.m_ObjectCountProject++;
            }
            return returnObject;
        }

        /// <summary>
        /// The role history collection is linked by Init after a call to m_FactoryProject with no
        /// arguments. A non-null result adds one to m_ObjectCountProject.
        /// </summary>
        internal ReportingRoleHistories CreateReportingRoleHistories(Root root, DataObjectBase Parent)
        {
            ReportingRoleHistories returnObject = m_FactoryProject.CreateReportingRoleHistories();
            if (returnObject != null)
            {
                returnObject.Init(root, Parent);
                this.m_ObjectCountProject++;
            }
            return returnObject;
        }

        /// <summary>
        /// Authorization objects share the keyed path. The method looks up ID, and only on a miss
        /// does it build through m_FactoryProject, count, set the root and ID, and cache the
        /// object.
        /// </summary>
        internal ReportingRoleAuthorizationObject CreateReportingRoleAuthorizationObject(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // If another type is already cached under ID, this cast throws rather than building a
            // replacement.
            ReportingRoleAuthorizationObject returnObject = (ReportingRoleAuthorizationObject)this.m_Root.Cache.GetObject(ID);
            if (returnObject == null)
            {
                returnObject = m_FactoryProject.CreateReportingRoleAuthorizationObject(Parent, ReadOnly);
                if (returnObject != null)
                {
                    this.m_ObjectCountProject++;
                    returnObject.Root(this.m_Root);
                    returnObject.Identification(ID);
                    this.m_Root.Cache.AddObject(returnObject);
                }
            }
            return returnObject;
        }

        /// <summary>
        /// Collection creator with a Guid.NewGuid identity; calling it twice for the same Parent
        /// registers two different collections.
        /// </summary>
        internal ReportingRoleAuthorizationObjects CreateReportingRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
        {
            ReportingRoleAuthorizationObjects returnObject = m_FactoryProject.CreateReportingRoleAuthorizationObjects(Parent, ReadOnly);
            if (returnObject != null)
            {
                this.m_ObjectCountProject++;
                returnObject.Root(this.m_Root);
                returnObject.Identification(System.Guid.NewGuid());
                this.m_Root.Cache.AddObject(returnObject);
            }
            return returnObject;
        }

        /// <summary>
        /// SetRoot runs before the increment, so if SetRoot throws, the count is not raised for
        /// that entry.
        /// </summary>
        internal ReportingRoleAuthorizationObjectHistory CreateReportingRoleAuthorizationObjectHistory(Root root, DataObjectBase Parent)
        {
            ReportingRoleAuthorizationObjectHistory returnObject = m_FactoryProject.CreateReportingRoleAuthorizationObjectHistory(Parent);
            if (returnObject != null)
            {
                returnObject.SetRoot(root);
                this.m_ObjectCountProject++;
            }
            return returnObject;
        }

        /// <summary>
        /// Returns null unchanged when the factory gives nothing. Otherwise the collection is
        /// initialised with root and Parent and counted in the project tally.
        /// </summary>
        internal ReportingRoleAuthorizationObjectHistories CreateReportingRoleAuthorizationObjectHistories(Root root, DataObjectBase Parent)
        {
            ReportingRoleAuthorizationObjectHistories returnObject = m_FactoryProject.CreateReportingRoleAuthorizationObjectHistories();
            if (returnObject != null)
            {
                returnObject.Init(root, Parent);
                this.m_ObjectCountProject++;
            }
            return returnObject;
        }

        /// <summary>
        /// Role permissions resolve by ID through the shared cache first, so callers asking for the
        /// same ID get one instance for as long as the cache returns it.
        /// </summary>
        internal ReportingRolePermission CreateReportingRolePermission(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ReportingRolePermission returnObject = (ReportingRolePermission)this.m_Root.Cache.GetObject(ID);
            if (returnObject == null)
            {
                // Only a miss reaches m_FactoryProject, so ReadOnly applies only to the instance
                // built on that miss.
                returnObject = m_FactoryProject.CreateReportingRolePermission(Parent, ReadOnly);
                if (returnObject != null)
                {
                    this.m_ObjectCountProject++;
                    returnObject.Root(this.m_Root);
                    returnObject.Identification(ID);
                    this.m_Root.Cache.AddObject(returnObject);
                }
            }
            return returnObject;
        }

        /// <summary>
        /// Permission collections never consult the cache before building, unlike single
        /// permissions keyed by ID.
        /// </summary>
        internal ReportingRolePermissions CreateReportingRolePermissions(DataObjectBase Parent, bool ReadOnly)
        {
            ReportingRolePermissions returnObject = m_FactoryProject.CreateReportingRolePermissions(Parent, ReadOnly);
            if (returnObject != null)
            {
                this.m_ObjectCountProject++;
                returnObject.Root(this.m_Root);
                returnObject.Identification(System.Guid.NewGuid());
                this.m_Root.Cache.AddObject(returnObject);
            }
            return returnObject;
        }

        /// <summary>
        /// Permission history entries stay out of m_Root.Cache and get no ID from this method.
        /// </summary>
        internal ReportingRolePermissionHistory CreateReportingRolePermissionHistory(Root root, DataObjectBase Parent)
        {
            ReportingRolePermissionHistory returnObject = m_FactoryProject.CreateReportingRolePermissionHistory(Parent);
            if (returnObject != null)
            {
                returnObject.SetRoot(root);
                this.m_ObjectCountProject++;
            }
            return returnObject;
        }

        /// <summary>
        /// Init receives the same root and Parent the caller passed; this method adds only the
        /// count on top.
        /// </summary>
        internal ReportingRolePermissionHistories CreateReportingRolePermissionHistories(Root root, DataObjectBase Parent)
        {
            ReportingRolePermissionHistories returnObject = m_FactoryProject.CreateReportingRolePermissionHistories();
            if (returnObject != null)
            {
                returnObject.Init(root, Parent);
                this.m_ObjectCountProject++;
            }
            return returnObject;
        }

        /// <summary>
        /// Keyed creator for role settings through m_FactoryProject. When the factory returns null,
        /// no cache entry is added for ID and nothing is counted.
        /// </summary>
        internal ReportingRoleSetting CreateReportingRoleSetting(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ReportingRoleSetting returnObject = (ReportingRoleSetting)this.m_Root.Cache.GetObject(ID);
            if (returnObject == null)
            {
                returnObject = m_FactoryProject.CreateReportingRoleSetting(Parent, ReadOnly);
                if (returnObject != null)
                {
                    this.m_ObjectCountProject++;
                    returnObject.Root(this.m_Root);
                    returnObject.Identification(ID);
                    this.m_Root.Cache.AddObject(returnObject);
                }
            }
            return returnObject;
        }

        /// <summary>
        /// Builds a fresh collection on each call, registers it under a new Guid and counts it in
        /// m_ObjectCountProject.
        /// </summary>
        internal ReportingRoleSettings CreateReportingRoleSettings(DataObjectBase Parent, bool ReadOnly)
        {
            ReportingRoleSettings returnObject = m_FactoryProject.CreateReportingRoleSettings(Parent, ReadOnly);
            if (returnObject != null)
            {
                this.m_ObjectCountProject++;
                returnObject.Root(this.m_Root);
                returnObject.Identification(System.Guid.NewGuid());
                this.m_Root.Cache.AddObject(returnObject);
            }
            return returnObject;
        }

        /// <summary>
        /// Role setting history is built from Parent, bound to the root argument and counted, but
        /// not cached.
        /// </summary>
        internal ReportingRoleSettingHistory CreateReportingRoleSettingHistory(Root root, DataObjectBase Parent)
        {
            ReportingRoleSettingHistory returnObject = m_FactoryProject.CreateReportingRoleSettingHistory(Parent);
            if (returnObject != null)
            {
                returnObject.SetRoot(root);
                this.m_ObjectCountProject++;
            }
            return returnObject;
        }

        /// <summary>
        /// Uses the same two-step build as the other history collections: a factory call with no
        /// arguments, then Init.
        /// </summary>
        internal ReportingRoleSettingHistories CreateReportingRoleSettingHistories(Root root, DataObjectBase Parent)
        {
            ReportingRoleSettingHistories returnObject = m_FactoryProject.CreateReportingRoleSettingHistories();
            if (returnObject != null)
            {
                returnObject.Init(root, Parent);
                this.m_ObjectCountProject++;
            }
            return returnObject;
        }

        /// <summary>
        /// Schedules come from m_FactoryReportingBook and are tallied in
        /// m_ObjectCountReportingBook, a third counter kept apart from the reporting and project
        /// tallies.
        /// </summary>
        internal ReportingSchedule CreateReportingSchedule(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // Example: if ID is cached, the schedule is returned and m_ObjectCountReportingBook
            // stays at, say, 7. If it is not cached and the factory succeeds, the new schedule is
            // cached and the count becomes 8.
            ReportingSchedule returnObject = (ReportingSchedule)this.m_Root.Cache.GetObject(ID);
            if (returnObject == null)
            {
                returnObject = m_FactoryReportingBook.CreateReportingSchedule(Parent, ReadOnly);
                if (returnObject != null)
                {
                    this.m_ObjectCountReportingBook++;
                    returnObject.Root(this.m_Root);
                    returnObject.Identification(ID);
                    this.m_Root.Cache.AddObject(returnObject);
                }
            }
            return returnObject;
        }

        /// <summary>
        /// Schedule collections get a new Guid and a cache entry every time, and the reporting-book
        /// counter rises once per non-null result.
        /// </summary>
        internal ReportingSchedules CreateReportingSchedules(DataObjectBase Parent, bool ReadOnly)
        {
            ReportingSchedules returnObject = m_FactoryReportingBook.CreateReportingSchedules(Parent, ReadOnly);
            if (returnObject != null)
            {
                this.m_ObjectCountReportingBook++;
                returnObject.Root(this.m_Root);
                returnObject.Identification(System.Guid.NewGuid());
                this.m_Root.Cache.AddObject(returnObject);
            }
            return returnObject;
        }

        /// <summary>
        /// Schedule history entries are bound to the given root via SetRoot and are not placed in
        /// the cache.
        /// </summary>
        internal ReportingScheduleHistory CreateReportingScheduleHistory(Root root, DataObjectBase Parent)
        {
            ReportingScheduleHistory returnObject = m_FactoryReportingBook.CreateReportingScheduleHistory(Parent);
            if (returnObject != null)
            {
                returnObject.SetRoot(root);
                this.m_ObjectCountReportingBook++;
            }
            return returnObject;
        }

        /// <summary>
        /// Init links root and Parent after the factory call; a null result returns without Init or
        /// counting.
        /// </summary>
        internal ReportingScheduleHistories CreateReportingScheduleHistories(Root root, DataObjectBase Parent)
        {
            ReportingScheduleHistories returnObject = m_FactoryReportingBook.CreateReportingScheduleHistories();
            if (returnObject != null)
            {
                returnObject.Init(root, Parent);
                this.m_ObjectCountReportingBook++;
            }
            return returnObject;
        }

        /// <summary>
        /// Keyed schedule activity: the cache is checked first and the factory is used on a miss.
        /// The new object is then counted and given its root and ID before it is cached.
        /// </summary>
        internal ReportingScheduleActivity CreateReportingScheduleActivity(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ReportingScheduleActivity returnObject = (ReportingScheduleActivity)this.m_Root.Cache.GetObject(ID);
            if (returnObject == null)
            {
                returnObject = m_FactoryReportingBook.CreateReportingScheduleActivity(Parent, ReadOnly);
                if (returnObject != null)
                {
                    this.m_ObjectCountReportingBook++;
                    returnObject.Root(this.m_Root);
                    returnObject.Identification(ID);
                    this.m_Root.Cache.AddObject(returnObject);
                }
            }
            return returnObject;
        }

        /// <summary>
        /// Each call registers a new collection under a new Guid, so callers that need one shared
        /// collection must keep the returned reference.
        /// </summary>
        internal ReportingScheduleActivitys CreateReportingScheduleActivitys(DataObjectBase Parent, bool ReadOnly)
        {
            ReportingScheduleActivitys returnObject = m_FactoryReportingBook.CreateReportingScheduleActivitys(Parent, ReadOnly);
            if (returnObject != null)
            {
                this.m_ObjectCountReportingBook++;
                returnObject.Root(this.m_Root);
                returnObject.Identification(System.Guid.NewGuid());
                this.m_Root.Cache.AddObject(returnObject);
            }
            return returnObject;
        }

        /// <summary>
        /// Activity history is built with Parent, bound to root and counted in the reporting-book
        /// tally.
        /// </summary>
        internal ReportingScheduleActivityHistory CreateReportingScheduleActivityHistory(Root root, DataObjectBase Parent)
        {
            ReportingScheduleActivityHistory returnObject = m_FactoryReportingBook.CreateReportingScheduleActivityHistory(Parent);
            if (returnObject != null)
            {
                returnObject.SetRoot(root);
                this.m_ObjectCountReportingBook++;
            }
            return returnObject;
        }

        /// <summary>
        /// History collection for activities. It is wired up by Init and gets no ID or cache entry
        /// here.
        /// </summary>
        internal ReportingScheduleActivityHistories CreateReportingScheduleActivityHistories(Root root, DataObjectBase Parent)
        {
            ReportingScheduleActivityHistories returnObject = m_FactoryReportingBook.CreateReportingScheduleActivityHistories();
            if (returnObject != null)
            {
                returnObject.Init(root, Parent);
                this.m_ObjectCountReportingBook++;
            }
            return returnObject;
        }

        /// <summary>
        /// Delivery types use the keyed path through m_FactoryReportingBook. A cached object of
        /// another type under ID makes the cast throw.
        /// </summary>
        internal ReportingScheduleDeliveryType CreateReportingScheduleDeliveryType(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ReportingScheduleDeliveryType returnObject = (ReportingScheduleDeliveryType)this.m_Root.Cache.GetObject(ID);
            if (returnObject == null)
            {
                // Parent and ReadOnly matter only when no cached object is found for ID.
                returnObject = m_FactoryReportingBook.CreateReportingScheduleDeliveryType(Parent, ReadOnly);
                if (returnObject != null)
                {
                    this.m_ObjectCountReportingBook++;
                    returnObject.Root(this.m_Root);
                    returnObject.Identification(ID);
                    this.m_Root.Cache.AddObject(returnObject);
                }
            }
            return returnObject;
        }

        /// <summary>
        /// Builds a collection of delivery types with a fresh Guid identity and its own cache entry
        /// on each call.
        /// </summary>
        internal ReportingScheduleDeliveryTypes CreateReportingScheduleDeliveryTypes(DataObjectBase Parent, bool ReadOnly)
        {
            ReportingScheduleDeliveryTypes returnObject = m_FactoryReportingBook.CreateReportingScheduleDeliveryTypes(Parent, ReadOnly);
            if (returnObject != null)
            {
                this.m_ObjectCountReportingBook++;
                returnObject.Root(this.m_Root);
                returnObject.Identification(System.Guid.NewGuid());
                this.m_Root.Cache.AddObject(returnObject);
            }
            return returnObject;
        }

        /// <summary>
        /// Format types follow the same cache-first path. Two calls with the same ID, while the
        /// cache still returns the first object, give one instance and one count.
        /// </summary>
        internal ReportingScheduleFormatType CreateReportingScheduleFormatType(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ReportingScheduleFormatType returnObject = (ReportingScheduleFormatType)this.m_Root.Cache.GetObject(ID);
            if (returnObject == null)
            {
                returnObject = m_FactoryReportingBook.CreateReportingScheduleFormatType(Parent, ReadOnly);
                if (returnObject != null)
                {
                    this.m_ObjectCountReportingBook++;
                    returnObject.Root(this.m_Root);
                    returnObject.Identification(ID);
                    this.m_Root.Cache.AddObject(returnObject);
                }
            }
            return returnObject;
        }

        /// <summary>
        /// Builds a new format type collection on each call, identified by Guid.NewGuid and
        /// registered in m_Root.Cache.
        /// </summary>
        internal ReportingScheduleFormatTypes CreateReportingScheduleFormatTypes(DataObjectBase Parent, bool ReadOnly)
        {
            ReportingScheduleFormatTypes returnObject = m_FactoryReportingBook.CreateReportingScheduleFormatTypes(Parent, ReadOnly);
            if (returnObject != null)
            {
                this.m_ObjectCountReportingBook++;
                returnObject.Root(this.m_Root);
                returnObject.Identification(System.Guid.NewGuid());
                this.m_Root.Cache.AddObject(returnObject);
            }
            return returnObject;
        }

        /// <summary>
        /// Result types: a cache hit returns the stored instance, while a miss builds one through
        /// m_FactoryReportingBook and counts it in m_ObjectCountReportingBook.
        /// </summary>
        internal ReportingScheduleResultType CreateReportingScheduleResultType(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ReportingScheduleResultType returnObject = (ReportingScheduleResultType)this.m_Root.Cache.GetObject(ID);
            if (returnObject == null)
            {
                returnObject = m_FactoryReportingBook.CreateReportingScheduleResultType(Parent, ReadOnly);
                if (returnObject != null)
                {
                    this.m_ObjectCountReportingBook++;
                    returnObject.Root(this.m_Root);
                    returnObject.Identification(ID);
                    this.m_Root.Cache.AddObject(returnObject);
                }
            }
            return returnObject;
        }

        /// <summary>
        /// Result type collections are built fresh and cached under a new Guid each time.
        /// </summary>
        internal ReportingScheduleResultTypes CreateReportingScheduleResultTypes(DataObjectBase Parent, bool ReadOnly)
        {
            ReportingScheduleResultTypes returnObject = m_FactoryReportingBook.CreateReportingScheduleResultTypes(Parent, ReadOnly);
            if (returnObject != null)
            {
                this.m_ObjectCountReportingBook++;
                returnObject.Root(this.m_Root);
                returnObject.Identification(System.Guid.NewGuid());
                this.m_Root.Cache.AddObject(returnObject);
            }
            return returnObject;
        }

        /// <summary>
        /// Scripts switch back to m_FactoryReporting and m_ObjectCountReporting; the counter
        /// follows the factory used, whatever the type name says.
        /// </summary>
        internal ReportingScript CreateReportingScript(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ReportingScript returnObject = (ReportingScript)this.m_Root.Cache.GetObject(ID);
            if (returnObject == null)
            {
                // This line is reached only on a cache miss. A null result means nothing is
                // registered for ID and null is returned.
                returnObject = m_FactoryReporting.CreateReportingScript(Parent, ReadOnly);
                if (returnObject != null)
                {
                    this.m_ObjectCountReporting++;
                    returnObject.Root(this.m_Root);
                    returnObject.Identification(ID);
                    this.m_Root.Cache.AddObject(returnObject);
                }
            }
            return returnObject;
        }

        /// <summary>
        /// Script collections: no lookup, a new Guid, and one cache entry and one count per
        /// non-null result.
        /// </summary>
        internal ReportingScripts CreateReportingScripts(DataObjectBase Parent, bool ReadOnly)
        {
            ReportingScripts returnObject = m_FactoryReporting.CreateReportingScripts(Parent, ReadOnly);
            if (returnObject != null)
            {
                this.m_ObjectCountReporting++;
                returnObject.Root(this.m_Root);
                returnObject.Identification(System.Guid.NewGuid());
                this.m_Root.Cache.AddObject(returnObject);
            }
            return returnObject;
        }

        /// <summary>
        /// The script history entry is tied to the root argument through SetRoot; it gets no ID and
        /// is not cached.
        /// </summary>
        internal ReportingScriptHistory CreateReportingScriptHistory(Root root, DataObjectBase Parent)
        {
            ReportingScriptHistory returnObject = m_FactoryReporting.CreateReportingScriptHistory(Parent);
            if (returnObject != null)
            {
                returnObject.SetRoot(root);
                this.m_ObjectCountReporting++;
            }
            return returnObject;
        }

        /// <summary>
        /// The script history collection is built without arguments and then given root and Parent
        /// by Init.
        /// </summary>
        internal ReportingScriptHistories CreateReportingScriptHistories(Root root, DataObjectBase Parent)
        {
            ReportingScriptHistories returnObject = m_FactoryReporting.CreateReportingScriptHistories();
            if (returnObject != null)
            {
                returnObject.Init(root, Parent);
                this.m_ObjectCountReporting++;
            }
            return returnObject;
        }

        /// <summary>
        /// Script events resolve by ID first, so repeated requests for one ID share an instance,
        /// counted once, while the cache returns it.
        /// </summary>
        internal ReportingScriptEvent CreateReportingScriptEvent(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ReportingScriptEvent returnObject = (ReportingScriptEvent)this.m_Root.Cache.GetObject(ID);
            if (returnObject == null)
            {
                returnObject = m_FactoryReporting.CreateReportingScriptEvent(Parent, ReadOnly);
                if (returnObject != null)
                {
                    this.m_ObjectCountReporting++;
                    returnObject.Root(this.m_Root);
                    returnObject.Identification(ID);
                    this.m_Root.Cache.AddObject(returnObject);
                }
            }
            return returnObject;
        }

        /// <summary>
        /// Each call creates a separate events collection and adds it to the cache under a new
        /// Guid.
        /// </summary>
        internal ReportingScriptEvents CreateReportingScriptEvents(DataObjectBase Parent, bool ReadOnly)
        {
            ReportingScriptEvents returnObject = m_FactoryReporting.CreateReportingScriptEvents(Parent, ReadOnly);
            if (returnObject != null)
            {
                this.m_ObjectCountReporting++;
                returnObject.Root(this.m_Root);
                returnObject.Identification(System.Guid.NewGuid());
                this.m_Root.Cache.AddObject(returnObject);
            }
            return returnObject;
        }

        /// <summary>
        /// Keyed creator for script languages through m_FactoryReporting, in the usual cache-first
        /// order.
        /// </summary>
        internal ReportingScriptLanguage CreateReportingScriptLanguage(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ReportingScriptLanguage returnObject = (ReportingScriptLanguage)this.m_Root.Cache.GetObject(ID);
            if (returnObject == null)
            {
                returnObject = m_FactoryReporting.CreateReportingScriptLanguage(Parent, ReadOnly);
                if (returnObject != null)
                {
                    this.m_ObjectCountReporting++;
                    returnObject.Root(this.m_Root);
                    returnObject.Identification(ID);
                    this.m_Root.Cache.AddObject(returnObject);
                }
            }
            return returnObject;
        }

        /// <summary>
        /// This method never reuses a language collection; each one gets a new Guid and a cache
        /// entry.
        /// </summary>
        internal ReportingScriptLanguages CreateReportingScriptLanguages(DataObjectBase Parent, bool ReadOnly)
        {
            ReportingScriptLanguages returnObject = m_FactoryReporting.CreateReportingScriptLanguages(Parent, ReadOnly);
            if (returnObject != null)
            {
                this.m_ObjectCountReporting++;
                returnObject.Root(this.m_Root);
                returnObject.Identification(System.Guid.NewGuid());
                this.m_Root.Cache.AddObject(returnObject);
            }
            return returnObject;
        }

        /// <summary>
        /// Task list views use the keyed path. On a miss, the new object is counted before Root,
        /// Identification and AddObject run.
        /// </summary>
        internal ReportingTaskListview CreateReportingTaskListview(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ReportingTaskListview returnObject = (ReportingTaskListview)this.m_Root.Cache.GetObject(ID);
            if (returnObject == null)
            {
                returnObject = m_FactoryReporting.CreateReportingTaskListview(Parent, ReadOnly);
                if (returnObject != null)
                {
                    this.m_ObjectCountReporting++;
                    returnObject.Root(this.m_Root);
                    returnObject.Identification(ID);
                    this.m_Root.Cache.AddObject(returnObject);
                }
            }
            return returnObject;
        }

        /// <summary>
        /// Builds a fresh list view collection with a Guid.NewGuid identity and counts it in
        /// m_ObjectCountReporting.
        /// </summary>
        internal ReportingTaskListviews CreateReportingTaskListviews(DataObjectBase Parent, bool ReadOnly)
        {
            ReportingTaskListviews returnObject = m_FactoryReporting.CreateReportingTaskListviews(Parent, ReadOnly);
            if (returnObject != null)
            {
                this.m_ObjectCountReporting++;
                returnObject.Root(this.m_Root);
                returnObject.Identification(System.Guid.NewGuid());
                this.m_Root.Cache.AddObject(returnObject);
            }
            return returnObject;
        }

        /// <summary>
        /// List view history takes its root from the argument, gets no cache entry and is counted
        /// once per non-null result.
        /// </summary>
        internal ReportingTaskListviewHistory CreateReportingTaskListviewHistory(Root root, DataObjectBase Parent)
        {
            ReportingTaskListviewHistory returnObject = m_FactoryReporting.CreateReportingTaskListviewHistory(Parent);
            if (returnObject != null)
            {
                returnObject.SetRoot(root);
                this.m_ObjectCountReporting++;
            }
            return returnObject;
        }

        /// <summary>
        /// Init attaches root and Parent after creation; a null factory result skips both Init and
        /// the count.
        /// </summary>
        internal ReportingTaskListviewHistories CreateReportingTaskListviewHistories(Root root, DataObjectBase Parent)
        {
            ReportingTaskListviewHistories returnObject = m_FactoryReporting.CreateReportingTaskListviewHistories();
            if (returnObject != null)
            {
                returnObject.Init(root, Parent);
                this.m_ObjectCountReporting++;
            }
            return returnObject;
        }

        /// <summary>
        /// Task POV objects are shared per ID through m_Root.Cache and built by m_FactoryReporting
        /// only on a miss.
        /// </summary>
        internal ReportingTaskPOV CreateReportingTaskPOV(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ReportingTaskPOV returnObject = (ReportingTaskPOV)this.m_Root.Cache.GetObject(ID);
            if (returnObject == null)
            {
                returnObject = m_FactoryReporting.CreateReportingTaskPOV(Parent, ReadOnly);
                if (returnObject != null)
                {
                    this.m_ObjectCountReporting++;
                    returnObject.Root(this.m_Root);
                    returnObject.Identification(ID);
                    this.m_Root.Cache.AddObject(returnObject);
                }
            }
            return returnObject;
        }

        /// <summary>
        /// Each POV collection gets a new Guid and a cache entry, so callers cannot choose the ID
        /// it is stored under.
        /// </summary>
        internal ReportingTaskPOVs CreateReportingTaskPOVs(DataObjectBase Parent, bool ReadOnly)
        {
            ReportingTaskPOVs returnObject = m_FactoryReporting.CreateReportingTaskPOVs(Parent, ReadOnly);
            if (returnObject != null)
            {
                this.m_ObjectCountReporting++;
                returnObject.Root(this.m_Root);
                returnObject.Identification(System.Guid.NewGuid());
                this.m_Root.Cache.AddObject(returnObject);
            }
            return returnObject;
        }

        /// <summary>
        /// The POV history entry is built from Parent and bound to the given root, outside the
        /// cache.
        /// </summary>
        internal ReportingTaskPOVHistory CreateReportingTaskPOVHistory(Root root, DataObjectBase Parent)
        {
            ReportingTaskPOVHistory returnObject = m_FactoryReporting.CreateReportingTaskPOVHistory(Parent);
            if (returnObject != null)
            {
                returnObject.SetRoot(root);
                this.m_ObjectCountReporting++;
            }
            return returnObject;
        }

        /// <summary>
        /// The POV history collection is built first and then initialised with root and Parent.
        /// </summary>
        internal ReportingTaskPOVHistories CreateReportingTaskPOVHistories(Root root, DataObjectBase Parent)
        {
            ReportingTaskPOVHistories returnObject = m_FactoryReporting.CreateReportingTaskPOVHistories();
            if (returnObject != null)
            {
                returnObject.Init(root, Parent);
                this.m_ObjectCountReporting++;
            }
            return returnObject;
        }

        /// <summary>
        /// Task reports: on a miss in the cache lookup by ID, the report is built, counted, given
        /// its root and ID, and then registered.
        /// </summary>
        internal ReportingTaskReport CreateReportingTaskReport(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ReportingTaskReport returnObject = (ReportingTaskReport)this.m_Root.Cache.GetObject(ID);
            if (returnObject == null)
            {
                returnObject = m_FactoryReporting.CreateReportingTaskReport(Parent, ReadOnly);
                if (returnObject != null)
                {
                    this.m_ObjectCountReporting++;
                    returnObject.Root(this.m_Root);
                    returnObject.Identification(ID);
                    this.m_Root.Cache.AddObject(returnObject);
                }
            }
            return returnObject;
        }

        /// <summary>
        /// Report collections always start new under a new Guid and are cached and counted once
        /// each.
        /// </summary>
        internal ReportingTaskReports CreateReportingTaskReports(DataObjectBase Parent, bool ReadOnly)
        {
            ReportingTaskReports returnObject = m_FactoryReporting.CreateReportingTaskReports(Parent, ReadOnly);
            if (returnObject != null)
            {
                this.m_ObjectCountReporting++;
                returnObject.Root(this.m_Root);
                returnObject.Identification(System.Guid.NewGuid());
                this.m_Root.Cache.AddObject(returnObject);
            }
            return returnObject;
        }

        /// <summary>
        /// The report history entry gets SetRoot with the root argument and then one count; it gets
        /// no ID and no cache entry.
        /// </summary>
        internal ReportingTaskReportHistory CreateReportingTaskReportHistory(Root root, DataObjectBase Parent)
        {
            ReportingTaskReportHistory returnObject = m_FactoryReporting.CreateReportingTaskReportHistory(Parent);
            if (returnObject != null)
            {
                returnObject.SetRoot(root);
                this.m_ObjectCountReporting++;
            }
            return returnObject;
        }

        /// <summary>
        /// A factory call with no arguments is followed by Init with root and Parent, and the
        /// result is counted in m_ObjectCountReporting.
        /// </summary>
        internal ReportingTaskReportHistories CreateReportingTaskReportHistories(Root root, DataObjectBase Parent)
        {
            ReportingTaskReportHistories returnObject = m_FactoryReporting.CreateReportingTaskReportHistories();
            if (returnObject != null)
            {
                returnObject.Init(root, Parent);
                this.m_ObjectCountReporting++;
            }
            return returnObject;
        }

        /// <summary>
        /// Reporting types use the keyed path through m_FactoryReporting; a hit bypasses both the
        /// factory and the counter.
        /// </summary>
        internal ReportingType CreateReportingType(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ReportingType returnObject = (ReportingType)this.m_Root.Cache.GetObject(ID);
            if (returnObject == null)
            {
                returnObject = m_FactoryReporting.CreateReportingType(Parent, ReadOnly);
                if (returnObject != null)
                {
                    this.m_ObjectCountReporting++;
                    returnObject.Root(this.m_Root);
                    returnObject.Identification(ID);
                    this.m_Root.Cache.AddObject(returnObject);
                }
            }
            return returnObject;
        }

        /// <summary>
        /// Type collections get a fresh Guid and are registered in the cache on each call.
        /// </summary>
        internal ReportingTypes CreateReportingTypes(DataObjectBase Parent, bool ReadOnly)
        {
            ReportingTypes returnObject = m_FactoryReporting.CreateReportingTypes(Parent, ReadOnly);
            if (returnObject != null)
            {
                this.m_ObjectCountReporting++;
                returnObject.Root(this.m_Root);
                returnObject.Identification(System.Guid.NewGuid());
                this.m_Root.Cache.AddObject(returnObject);
            }
            return returnObject;
        }

        /// <summary>
        /// User permissions come from m_FactoryProject and count toward m_ObjectCountProject, like
        /// the role creators.
        /// </summary>
        internal ReportingUserPermission CreateReportingUserPermission(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // A cached non-null object of another type under ID makes this cast throw
            // InvalidCastException.
            ReportingUserPermission returnObject = (ReportingUserPermission)this.m_Root.Cache.GetObject(ID);
            if (returnObject == null)
            {
                returnObject = m_FactoryProject.CreateReportingUserPermission(Parent, ReadOnly);
                if (returnObject != null)
                {
                    this.m_ObjectCountProject++;
                    returnObject.Root(this.m_Root);
                    returnObject.Identification(ID);
                    this.m_Root.Cache.AddObject(returnObject);
                }
            }
            return returnObject;
        }

        /// <summary>
        /// Builds a new user permission collection on each call, with a Guid identity, cached and
        /// counted in the project tally.
        /// </summary>
        internal ReportingUserPermissions CreateReportingUserPermissions(DataObjectBase Parent, bool ReadOnly)
        {
            ReportingUserPermissions returnObject = m_FactoryProject.CreateReportingUserPermissions(Parent, ReadOnly);
            if (returnObject != null)
            {
                this.m_ObjectCountProject++;
                returnObject.Root(this.m_Root);
                returnObject.Identification(System.Guid.NewGuid());
                this.m_Root.Cache.AddObject(returnObject);
            }
            return returnObject;
        }

        /// <summary>
        /// User permission history is bound to the root argument and kept out of the cache.
        /// </summary>
        internal ReportingUserPermissionHistory CreateReportingUserPermissionHistory(Root root, DataObjectBase Parent)
        {
            ReportingUserPermissionHistory returnObject = m_FactoryProject.CreateReportingUserPermissionHistory(Parent);
            if (returnObject != null)
            {
                returnObject.SetRoot(root);
                this.m_ObjectCountProject++;
            }
            return returnObject;
        }

        /// <summary>
        /// Built without arguments and then passed to Init with root and Parent; a null result
        /// passes through uncounted.
        /// </summary>
        internal ReportingUserPermissionHistories CreateReportingUserPermissionHistories(Root root, DataObjectBase Parent)
        {
            ReportingUserPermissionHistories returnObject = m_FactoryProject.CreateReportingUserPermissionHistories();
            if (returnObject != null)
            {
                returnObject.Init(root, Parent);
                this.m_ObjectCountProject++;
            }
            return returnObject;
        }

        /// <summary>
        /// User settings resolve by ID first. Only a miss with a non-null factory result adds a
        /// cache entry and a project count.
        /// </summary>
        internal ReportingUserSetting CreateReportingUserSetting(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ReportingUserSetting returnObject = (ReportingUserSetting)this.m_Root.Cache.GetObject(ID);
            if (returnObject == null)
            {
                returnObject = m_FactoryProject.CreateReportingUserSetting(Parent, ReadOnly);
                if (returnObject != null)
                {
                    this.m_ObjectCountProject++;
                    returnObject.Root(this.m_Root);
                    returnObject.Identification(ID);
                    this.m_Root.Cache.AddObject(returnObject);
                }
            }
            return returnObject;
        }

        /// <summary>
        /// Each call yields a separate user settings collection registered under a new Guid.
        /// </summary>
        internal ReportingUserSettings CreateReportingUserSettings(DataObjectBase Parent, bool ReadOnly)
        {
            ReportingUserSettings returnObject = m_FactoryProject.CreateReportingUserSettings(Parent, ReadOnly);
            if (returnObject != null)
            {
                this.m_ObjectCountProject++;
                returnObject.Root(this.m_Root);
                returnObject.Identification(System.Guid.NewGuid());
                this.m_Root.Cache.AddObject(returnObject);
            }
            return returnObject;
        }

        /// <summary>
        /// User setting history is built through m_FactoryProject and bound via SetRoot, but not
        /// cached here.
        /// </summary>
        internal ReportingUserSettingHistory CreateReportingUserSettingHistory(Root root, DataObjectBase Parent)
        {
            ReportingUserSettingHistory returnObject = m_FactoryProject.CreateReportingUserSettingHistory(Parent);
            if (returnObject != null)
            {
                returnObject.SetRoot(root);
                this.m_ObjectCountProject++;
            }
            return returnObject;
        }

        /// <summary>
        /// History collection for user settings, initialised with root and Parent after creation.
        /// </summary>
        internal ReportingUserSettingHistories CreateReportingUserSettingHistories(Root root, DataObjectBase Parent)
        {
            ReportingUserSettingHistories returnObject = m_FactoryProject.CreateReportingUserSettingHistories();
            if (returnObject != null)
            {
                returnObject.Init(root, Parent);
                this.m_ObjectCountProject++;
            }
            return returnObject;
        }

        /// <summary>
        /// Repository roles use m_FactorySecurity and m_ObjectCountSecurity, the fourth factory and
        /// counter pair; the cache-first path is otherwise unchanged.
        /// </summary>
        internal RepositoryRole CreateRepositoryRole(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // A cache hit returns at once, without touching m_FactorySecurity or
            // m_ObjectCountSecurity.
            RepositoryRole returnObject = (RepositoryRole)this.m_Root.Cache.GetObject(ID);
            if (returnObject == null)
            {
                returnObject = m_FactorySecurity.CreateRepositoryRole(Parent, ReadOnly);
                if (returnObject != null)
                {
                    this.m_ObjectCountSecurity++;
                    returnObject.Root(this.m_Root);
                    returnObject.Identification(ID);
                    this.m_Root.Cache.AddObject(returnObject);
                }
            }
            return returnObject;
        }

        /// <summary>
        /// Repository role collections get a new Guid, a cache entry and a security count per
        /// non-null result.
        /// </summary>
        internal RepositoryRoles CreateRepositoryRoles(DataObjectBase Parent, bool ReadOnly)
        {
            RepositoryRoles returnObject = m_FactorySecurity.CreateRepositoryRoles(Parent, ReadOnly);
            if (returnObject != null)
            {
                this.m_ObjectCountSecurity++;
                returnObject.Root(this.m_Root);
                returnObject.Identification(System.Guid.NewGuid());
                this.m_Root.Cache.AddObject(returnObject);
            }
            return returnObject;
        }

        /// <summary>
        /// The repository role history entry is bound to the root argument via SetRoot and is not
        /// cached.
        /// </summary>
        internal RepositoryRoleHistory CreateRepositoryRoleHistory(Root root, DataObjectBase Parent)
        {
            RepositoryRoleHistory returnObject = m_FactorySecurity.CreateRepositoryRoleHistory(Parent);
            if (returnObject != null)
            {
                returnObject.SetRoot(root);
                this.m_ObjectCountSecurity++;
            }
            return returnObject;
        }

        /// <summary>
        /// The repository role history collection is built with no arguments, then linked to root
        /// and Parent by Init and counted in the security tally.
        /// </summary>
        internal RepositoryRoleHistories CreateRepositoryRoleHistories(Root root, DataObjectBase Parent)
        {
            RepositoryRoleHistories returnObject = m_FactorySecurity.CreateRepositoryRoleHistories();
            if (returnObject != null)
            {
                returnObject.Init(root, Parent);
                this.m_ObjectCountSecurity++;
            }
            return returnObject;
        }
    }
}
