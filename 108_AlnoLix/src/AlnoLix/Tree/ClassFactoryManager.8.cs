/*
 * Builds the tree's data objects on request, sending each kind to one of several domain factories
 * and counting, per factory, how many objects it has built. Single elements look up the caller's
 * ID in the root's cache first. Only a miss calls the factory, and the new object is then bound to
 * m_Root, given that ID and cached, so repeated calls with one ID share one instance. Collections
 * skip the lookup, get a fresh Guid on each call and are cached as well. History objects and
 * history collections are bound to the root passed in, through SetRoot or Init, and get no ID and
 * no cache entry. A null from any factory comes back as null, with no count, binding or caching.
 */
using System;
using AlnoLix;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Class Factory Manager Class.
    /// </summary>
    public sealed partial class ClassFactoryManager
    {
        #region Class Factory Public Create Methods
        /// <summary>
        /// Create ProjectContentConnectionSetting.
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectContentConnectionSetting CreateProjectContentConnectionSetting(Guid ID, DataCollectionBase<ProjectContentConnectionSetting> Parent, Boolean ReadOnly)
        {
            // The cache is checked before anything is built. The explicit cast throws
            // InvalidCastException if an object of another type is stored under this ID, while a
            // miss yields null, which passes through the cast unchanged.
            ProjectContentConnectionSetting V_ProjectContentConnectionSetting =
                (ProjectContentConnectionSetting)m_Root.Cache.GetObject(ID);

            // Only a miss builds a new object. On a hit the cached instance is returned as it is:
            // Parent and ReadOnly are ignored, no counter moves, and neither Root nor
            // Identification is called again.
            if (V_ProjectContentConnectionSetting == null)
            {
                // The dashboard framework factory gets Parent and ReadOnly but not the ID, so the
                // object has no identity until Identification runs below.
                V_ProjectContentConnectionSetting = m_FactoryDashboardFramework.CreateProjectContentConnectionSetting(Parent, ReadOnly);

                // A null from the factory is returned as null, with nothing counted or cached, so
                // callers must check the result before using it.
                if (V_ProjectContentConnectionSetting != null)
                {
                    // The counter rises once per object actually built. Two calls with the same
                    // unseen ID raise m_ObjectCountDashboardFramework from 5 to 6, not 7, because
                    // the second call hits the cache.
                    this.m_ObjectCountDashboardFramework++;
                    // The object is bound to this manager's own root, not to a root passed by the
                    // caller as the history creators below use.
                    V_ProjectContentConnectionSetting.Root(m_Root);
                    // The caller's ID is set before AddObject, which receives only the object, so
                    // the instance already carries the ID that a later GetObject(ID) searches for
                    // when it enters the cache.
                    V_ProjectContentConnectionSetting.Identification(ID);
                    m_Root.Cache.AddObject(V_ProjectContentConnectionSetting);
                }
            }

            // The result is the cached instance, the newly built and cached one, or null when the
            // factory built nothing.
            return V_ProjectContentConnectionSetting;
        }
        /// <summary>
        /// Create ProjectContentConnectionSettings.
        /// </summary>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectContentConnectionSettings CreateProjectContentConnectionSettings(DataObjectBase Parent, Boolean ReadOnly)
        {
            // Collections have no cache lookup. Every call asks the factory for a new object, even
            // when Parent is the same as before.
            ProjectContentConnectionSettings V_ProjectContentConnectionSettings = m_FactoryDashboardFramework.CreateProjectContentConnectionSettings(Parent, ReadOnly);

            // A null collection from the factory is returned without being counted, bound or
            // cached.
            if (V_ProjectContentConnectionSettings != null)
            {
                // Each collection built adds one to the same dashboard framework counter that the
                // single elements above use.
                this.m_ObjectCountDashboardFramework++;
                V_ProjectContentConnectionSettings.Root(m_Root);
                // The Guid is new on each call, so two calls give two distinct cached collections
                // and add 2 to m_ObjectCountDashboardFramework. The caller learns the identity
                // only through the returned object.
                V_ProjectContentConnectionSettings.Identification(Guid.NewGuid());
                // The collection is cached under its fresh Guid, so it can later be found by that
                // identity, as the elements are.
                m_Root.Cache.AddObject(V_ProjectContentConnectionSettings);
            }

            return V_ProjectContentConnectionSettings;
        }
        /// <summary>
        /// Create ProjectContentConnectionSettingHistory
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectContentConnectionSettingHistory CreateProjectContentConnectionSettingHistory(Root root, DataObjectBase Parent)
        {
            // The history factory takes only Parent, with no ReadOnly flag and no ID.
            ProjectContentConnectionSettingHistory V_ProjectContentConnectionSettingHistory = m_FactoryDashboardFramework.CreateProjectContentConnectionSettingHistory(Parent);

            if (V_ProjectContentConnectionSettingHistory != null)
            {
                // The root argument is used here, not m_Root, and through SetRoot rather than
                // Root. No ID is assigned and nothing is cached, so every call returns a new,
                // untracked instance.
                V_ProjectContentConnectionSettingHistory.SetRoot(root);
                // The count moves only after SetRoot returns. If SetRoot throws, the object is
                // neither returned nor counted.
                this.m_ObjectCountDashboardFramework++;
            }

            return V_ProjectContentConnectionSettingHistory;
        }
        /// <summary>
        /// Create ProjectContentConnectionSettingHistories instance.
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectContentConnectionSettingHistories CreateProjectContentConnectionSettingHistories(Root root, DataObjectBase Parent)
        {
            // The factory call takes no arguments, so the new collection has no root or parent
            // until Init gives it both.
            ProjectContentConnectionSettingHistories V_ProjectContentConnectionSettingHistories = m_FactoryDashboardFramework.CreateProjectContentConnectionSettingHistories();

            if (V_ProjectContentConnectionSettingHistories != null)
            {
                // Init sets root and Parent in one step. Like the single history objects, the
                // collection is not identified or cached.
                V_ProjectContentConnectionSettingHistories.Init(root, Parent);
                // Counting after Init means a collection whose Init throws is never counted.
                this.m_ObjectCountDashboardFramework++;
            }

            return V_ProjectContentConnectionSettingHistories;
        }
        /// <summary>
        /// Create ProjectContentUpdate.
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectContentUpdate CreateProjectContentUpdate(Guid ID, DataCollectionBase<ProjectContentUpdate> Parent, Boolean ReadOnly)
        {
            // This uses the same cache-first flow as CreateProjectContentConnectionSetting, but
            // the type belongs to the project factory and its counter.
            ProjectContentUpdate V_ProjectContentUpdate =
                (ProjectContentUpdate)m_Root.Cache.GetObject(ID);

            // On a hit the stored ProjectContentUpdate is returned without touching
            // m_ObjectCountProject, whatever Parent or ReadOnly the caller passes.
            if (V_ProjectContentUpdate == null)
            {
                // Parent and ReadOnly go to m_FactoryProject. The ID is applied afterwards by
                // Identification.
                V_ProjectContentUpdate = m_FactoryProject.CreateProjectContentUpdate(Parent, ReadOnly);

                if (V_ProjectContentUpdate != null)
                {
                    // Only m_ObjectCountProject changes here. The dashboard framework counter is
                    // not affected by project types.
                    this.m_ObjectCountProject++;
                    V_ProjectContentUpdate.Root(m_Root);
                    // The caller's ID is given before caching, so the same ID finds this instance
                    // on the next call.
                    V_ProjectContentUpdate.Identification(ID);
                    m_Root.Cache.AddObject(V_ProjectContentUpdate);
                }
            }

            // The result is null only when the ID was not cached and the project factory also
            // returned null.
            return V_ProjectContentUpdate;
        }
        /// <summary>
        /// Create ProjectContentUpdates.
        /// </summary>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectContentUpdates CreateProjectContentUpdates(DataObjectBase Parent, Boolean ReadOnly)
        {
            // Each call builds a separate ProjectContentUpdates, because collections are never
            // looked up in the cache.
            ProjectContentUpdates V_ProjectContentUpdates = m_FactoryProject.CreateProjectContentUpdates(Parent, ReadOnly);

            if (V_ProjectContentUpdates != null)
            {
                // Three calls with any arguments add 3 to m_ObjectCountProject if the factory
                // returns an object each time.
                this.m_ObjectCountProject++;
                V_ProjectContentUpdates.Root(m_Root);
                // A fresh Guid per call keeps the collections distinct in the cache.
                V_ProjectContentUpdates.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(V_ProjectContentUpdates);
            }

            return V_ProjectContentUpdates;
        }
        /// <summary>
        /// Create ProjectContentUpdateHistory
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectContentUpdateHistory CreateProjectContentUpdateHistory(Root root, DataObjectBase Parent)
        {
            // The history object is built from Parent alone by the project factory.
            ProjectContentUpdateHistory V_ProjectContentUpdateHistory = m_FactoryProject.CreateProjectContentUpdateHistory(Parent);

            if (V_ProjectContentUpdateHistory != null)
            {
                // It is bound to the caller's root, which may differ from m_Root, and it stays out
                // of the cache.
                V_ProjectContentUpdateHistory.SetRoot(root);
                // This is the only side effect on the manager: one more project object counted.
                this.m_ObjectCountProject++;
            }

            return V_ProjectContentUpdateHistory;
        }
        /// <summary>
        /// Create ProjectContentUpdateHistories instance.
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectContentUpdateHistories CreateProjectContentUpdateHistories(Root root, DataObjectBase Parent)
        {
            // The parameterless factory call leaves root and parent unset until Init.
            ProjectContentUpdateHistories V_ProjectContentUpdateHistories = m_FactoryProject.CreateProjectContentUpdateHistories();

            if (V_ProjectContentUpdateHistories != null)
            {
                // Init attaches the given root and Parent. No Guid is assigned, unlike the
                // ProjectContentUpdates collection above.
                V_ProjectContentUpdateHistories.Init(root, Parent);
                // The counter rises only after Init has succeeded.
                this.m_ObjectCountProject++;
            }

            return V_ProjectContentUpdateHistories;
        }
        /// <summary>
        /// Create ProjectContentWidgetTemplate.
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectContentWidgetTemplate CreateProjectContentWidgetTemplate(Guid ID, DataCollectionBase<ProjectContentWidgetTemplate> Parent, Boolean ReadOnly)
        {
            // For the widget template type, the cache is checked first by the caller's ID, and the
            // cast fails if that ID holds a different type.
            ProjectContentWidgetTemplate V_ProjectContentWidgetTemplate =
                (ProjectContentWidgetTemplate)m_Root.Cache.GetObject(ID);

            // A cached template is reused as it is, so a second call with the same ID returns the
            // identical instance.
            if (V_ProjectContentWidgetTemplate == null)
            {
                // This type comes from the dashboard framework factory, like the connection
                // settings above.
                V_ProjectContentWidgetTemplate = m_FactoryDashboardFramework.CreateProjectContentWidgetTemplate(Parent, ReadOnly);

                if (V_ProjectContentWidgetTemplate != null)
                {
                    // The count goes to m_ObjectCountDashboardFramework, which is shared with
                    // every other dashboard framework type in this class.
                    this.m_ObjectCountDashboardFramework++;
                    V_ProjectContentWidgetTemplate.Root(m_Root);
                    // The ID must be set before AddObject, so that the cache entry matches what
                    // GetObject(ID) will look for.
                    V_ProjectContentWidgetTemplate.Identification(ID);
                    m_Root.Cache.AddObject(V_ProjectContentWidgetTemplate);
                }
            }

            // The returned template may have been built by an earlier call with different Parent
            // or ReadOnly values.
            return V_ProjectContentWidgetTemplate;
        }
        /// <summary>
        /// Create ProjectContentWidgetTemplates.
        /// </summary>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectContentWidgetTemplates CreateProjectContentWidgetTemplates(DataObjectBase Parent, Boolean ReadOnly)
        {
            // No lookup precedes this call, so an existing template collection for the same Parent
            // is not reused.
            ProjectContentWidgetTemplates V_ProjectContentWidgetTemplates = m_FactoryDashboardFramework.CreateProjectContentWidgetTemplates(Parent, ReadOnly);

            if (V_ProjectContentWidgetTemplates != null)
            {
                // The counter rises only for a non-null collection.
                this.m_ObjectCountDashboardFramework++;
                V_ProjectContentWidgetTemplates.Root(m_Root);
                // A new Guid gives each collection its own cache identity.
                V_ProjectContentWidgetTemplates.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(V_ProjectContentWidgetTemplates);
            }

            return V_ProjectContentWidgetTemplates;
        }
        /// <summary>
        /// Create ProjectContentWidgetTemplateHistory
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectContentWidgetTemplateHistory CreateProjectContentWidgetTemplateHistory(Root root, DataObjectBase Parent)
        {
            // The history is built from Parent by the dashboard framework factory.
            ProjectContentWidgetTemplateHistory V_ProjectContentWidgetTemplateHistory = m_FactoryDashboardFramework.CreateProjectContentWidgetTemplateHistory(Parent);

            if (V_ProjectContentWidgetTemplateHistory != null)
            {
                // SetRoot uses the root argument. The history gets no ID and no cache entry.
                V_ProjectContentWidgetTemplateHistory.SetRoot(root);
                // The dashboard framework count includes histories as well as cached objects.
                this.m_ObjectCountDashboardFramework++;
            }

            return V_ProjectContentWidgetTemplateHistory;
        }
        /// <summary>
        /// Create ProjectContentWidgetTemplateHistories instance.
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectContentWidgetTemplateHistories CreateProjectContentWidgetTemplateHistories(Root root, DataObjectBase Parent)
        {
            // The collection is built empty of root and parent and is filled in by Init.
            ProjectContentWidgetTemplateHistories V_ProjectContentWidgetTemplateHistories = m_FactoryDashboardFramework.CreateProjectContentWidgetTemplateHistories();

            if (V_ProjectContentWidgetTemplateHistories != null)
            {
                // Root and Parent are attached together here. Nothing is cached.
                V_ProjectContentWidgetTemplateHistories.Init(root, Parent);
                // The count is taken after Init, so a failing Init leaves the counter unchanged.
                this.m_ObjectCountDashboardFramework++;
            }

            return V_ProjectContentWidgetTemplateHistories;
        }
        /// <summary>
        /// Create ProjectCubeAttribute.
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectCubeAttribute CreateProjectCubeAttribute(Guid ID, DataCollectionBase<ProjectCubeAttribute> Parent, Boolean ReadOnly)
        {
            // The lookup is by the caller's ID, and a hit skips the database source factory
            // entirely.
            ProjectCubeAttribute V_ProjectCubeAttribute =
                (ProjectCubeAttribute)m_Root.Cache.GetObject(ID);

            // Only on a miss is a new cube attribute built.
            if (V_ProjectCubeAttribute == null)
            {
                // This type comes from m_FactoryDatabaseSource, so its count goes to the database
                // source counter.
                V_ProjectCubeAttribute = m_FactoryDatabaseSource.CreateProjectCubeAttribute(Parent, ReadOnly);

                if (V_ProjectCubeAttribute != null)
                {
                    // Example: starting at 0, building attributes for IDs A, B and then A again
                    // leaves m_ObjectCountDatabaseSource at 2, because the second A is a cache
                    // hit.
                    this.m_ObjectCountDatabaseSource++;
                    V_ProjectCubeAttribute.Root(m_Root);
                    // The caller's ID is fixed before the attribute enters the cache.
                    V_ProjectCubeAttribute.Identification(ID);
                    m_Root.Cache.AddObject(V_ProjectCubeAttribute);
                }
            }

            // The result is a shared instance for the given ID, or null if nothing was cached and
            // the factory returned null.
            return V_ProjectCubeAttribute;
        }
        /// <summary>
        /// Create ProjectCubeAttributes.
        /// </summary>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectCubeAttributes CreateProjectCubeAttributes(DataObjectBase Parent, Boolean ReadOnly)
        {
            // Every call builds a fresh attribute collection. Nothing is looked up beforehand.
            ProjectCubeAttributes V_ProjectCubeAttributes = m_FactoryDatabaseSource.CreateProjectCubeAttributes(Parent, ReadOnly);

            if (V_ProjectCubeAttributes != null)
            {
                // The database source counter rises once per built collection.
                this.m_ObjectCountDatabaseSource++;
                V_ProjectCubeAttributes.Root(m_Root);
                // The Guid comes from Guid.NewGuid, not from the caller, so every call produces a
                // distinct identity.
                V_ProjectCubeAttributes.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(V_ProjectCubeAttributes);
            }

            return V_ProjectCubeAttributes;
        }
        /// <summary>
        /// Create ProjectCubeAttributeHistory
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectCubeAttributeHistory CreateProjectCubeAttributeHistory(Root root, DataObjectBase Parent)
        {
            // The history is built from Parent alone.
            ProjectCubeAttributeHistory V_ProjectCubeAttributeHistory = m_FactoryDatabaseSource.CreateProjectCubeAttributeHistory(Parent);

            if (V_ProjectCubeAttributeHistory != null)
            {
                // The root argument is applied. The history is neither identified nor cached.
                V_ProjectCubeAttributeHistory.SetRoot(root);
                // It is counted against the database source factory that built it.
                this.m_ObjectCountDatabaseSource++;
            }

            return V_ProjectCubeAttributeHistory;
        }
        /// <summary>
        /// Create ProjectCubeAttributeHistories instance.
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectCubeAttributeHistories CreateProjectCubeAttributeHistories(Root root, DataObjectBase Parent)
        {
            // The history collection is built without arguments.
            ProjectCubeAttributeHistories V_ProjectCubeAttributeHistories = m_FactoryDatabaseSource.CreateProjectCubeAttributeHistories();

            if (V_ProjectCubeAttributeHistories != null)
            {
                // Init supplies root and Parent after construction.
                V_ProjectCubeAttributeHistories.Init(root, Parent);
                // The count rises only once Init has completed.
                this.m_ObjectCountDatabaseSource++;
            }

            return V_ProjectCubeAttributeHistories;
        }
        /// <summary>
        /// Create ProjectDataSource.
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="idIDDatabaseProvider">idIDDatabaseProvider.</param>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectDataSource CreateProjectDataSource(Guid ID, Guid idIDDatabaseProvider, DataCollectionBase<ProjectDataSource> Parent, Boolean ReadOnly)
        {
            // The cache is consulted before idIDDatabaseProvider is used at all, so on a hit the
            // provider ID passed in has no effect.
            ProjectDataSource V_ProjectDataSource =
                (ProjectDataSource)m_Root.Cache.GetObject(ID);

            // A miss is the only path that builds a data source.
            if (V_ProjectDataSource == null)
            {
                // The provider ID goes to the factory between Parent and ReadOnly. It is a
                // separate value from ID, which is applied only afterwards through Identification.
                V_ProjectDataSource = m_FactoryDatabaseSource.CreateProjectDataSource(Parent, idIDDatabaseProvider, ReadOnly);

                if (V_ProjectDataSource != null)
                {
                    // The database source counter rises for a newly built data source only.
                    this.m_ObjectCountDatabaseSource++;
                    V_ProjectDataSource.Root(m_Root);
                    // The object's identity is the ID parameter, not idIDDatabaseProvider.
                    V_ProjectDataSource.Identification(ID);
                    // Caching under ID means a later call with the same ID and a different
                    // provider ID returns this same data source.
                    m_Root.Cache.AddObject(V_ProjectDataSource);
                }
            }

            // The returned data source keeps whatever provider ID it was first built with.
            return V_ProjectDataSource;
        }
        /// <summary>
        /// Create ProjectDataSources.
        /// </summary>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectDataSources CreateProjectDataSources(DataObjectBase Parent, Boolean ReadOnly)
        {
            // Each call builds a new collection, even for the same Parent.
            ProjectDataSources V_ProjectDataSources = m_FactoryDatabaseSource.CreateProjectDataSources(Parent, ReadOnly);

            if (V_ProjectDataSources != null)
            {
                // Collections count toward m_ObjectCountDatabaseSource like single data sources.
                this.m_ObjectCountDatabaseSource++;
                V_ProjectDataSources.Root(m_Root);
                // A fresh Guid keeps each collection separate in the cache.
                V_ProjectDataSources.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(V_ProjectDataSources);
            }

            return V_ProjectDataSources;
        }
        /// <summary>
        /// Create ProjectDataSourceHistory
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectDataSourceHistory CreateProjectDataSourceHistory(Root root, DataObjectBase Parent)
        {
            // The history comes from the database source factory, which receives only Parent.
            ProjectDataSourceHistory V_ProjectDataSourceHistory = m_FactoryDatabaseSource.CreateProjectDataSourceHistory(Parent);

            if (V_ProjectDataSourceHistory != null)
            {
                // It is bound to the root argument and kept out of the cache.
                V_ProjectDataSourceHistory.SetRoot(root);
                // One more database source object is counted.
                this.m_ObjectCountDatabaseSource++;
            }

            return V_ProjectDataSourceHistory;
        }
        /// <summary>
        /// Create ProjectDataSourceHistories instance.
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectDataSourceHistories CreateProjectDataSourceHistories(Root root, DataObjectBase Parent)
        {
            // The factory is called with no arguments.
            ProjectDataSourceHistories V_ProjectDataSourceHistories = m_FactoryDatabaseSource.CreateProjectDataSourceHistories();

            if (V_ProjectDataSourceHistories != null)
            {
                // Root and Parent are attached by Init.
                V_ProjectDataSourceHistories.Init(root, Parent);
                // The count follows a completed Init.
                this.m_ObjectCountDatabaseSource++;
            }

            return V_ProjectDataSourceHistories;
        }
        /// <summary>
        /// Create ProjectDataSourceSetting.
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectDataSourceSetting CreateProjectDataSourceSetting(Guid ID, DataCollectionBase<ProjectDataSourceSetting> Parent, Boolean ReadOnly)
        {
            // A data source setting with this ID already in the cache is returned directly.
            ProjectDataSourceSetting V_ProjectDataSourceSetting =
                (ProjectDataSourceSetting)m_Root.Cache.GetObject(ID);

            // On a hit, nothing below runs: no factory call, no count, no rebinding.
            if (V_ProjectDataSourceSetting == null)
            {
                // Parent and ReadOnly are passed to the database source factory only on a miss.
                V_ProjectDataSourceSetting = m_FactoryDatabaseSource.CreateProjectDataSourceSetting(Parent, ReadOnly);

                if (V_ProjectDataSourceSetting != null)
                {
                    // The database source counter covers this type as well.
                    this.m_ObjectCountDatabaseSource++;
                    V_ProjectDataSourceSetting.Root(m_Root);
                    // The ID is set before the setting is cached under it.
                    V_ProjectDataSourceSetting.Identification(ID);
                    m_Root.Cache.AddObject(V_ProjectDataSourceSetting);
                }
            }

            // The result is null only if both the cache and the factory gave nothing.
            return V_ProjectDataSourceSetting;
        }
        /// <summary>
        /// Create ProjectDataSourceSettings.
        /// </summary>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectDataSourceSettings CreateProjectDataSourceSettings(DataObjectBase Parent, Boolean ReadOnly)
        {
            // A new settings collection is built on every call.
            ProjectDataSourceSettings V_ProjectDataSourceSettings = m_FactoryDatabaseSource.CreateProjectDataSourceSettings(Parent, ReadOnly);

            if (V_ProjectDataSourceSettings != null)
            {
                // Built collections raise m_ObjectCountDatabaseSource by one each.
                this.m_ObjectCountDatabaseSource++;
                V_ProjectDataSourceSettings.Root(m_Root);
                // The new Guid identifies this collection and no other.
                V_ProjectDataSourceSettings.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(V_ProjectDataSourceSettings);
            }

            return V_ProjectDataSourceSettings;
        }
        /// <summary>
        /// Create ProjectDataSourceSettingHistory
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectDataSourceSettingHistory CreateProjectDataSourceSettingHistory(Root root, DataObjectBase Parent)
        {
            // The history is built from Parent.
            ProjectDataSourceSettingHistory V_ProjectDataSourceSettingHistory = m_FactoryDatabaseSource.CreateProjectDataSourceSettingHistory(Parent);

            if (V_ProjectDataSourceSettingHistory != null)
            {
                // The root argument is used, and no cache entry or ID is created.
                V_ProjectDataSourceSettingHistory.SetRoot(root);
                // It is counted in the database source total.
                this.m_ObjectCountDatabaseSource++;
            }

            return V_ProjectDataSourceSettingHistory;
        }
        /// <summary>
        /// Create ProjectDataSourceSettingHistories instance.
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectDataSourceSettingHistories CreateProjectDataSourceSettingHistories(Root root, DataObjectBase Parent)
        {
            // The factory takes no arguments for history collections.
            ProjectDataSourceSettingHistories V_ProjectDataSourceSettingHistories = m_FactoryDatabaseSource.CreateProjectDataSourceSettingHistories();

            if (V_ProjectDataSourceSettingHistories != null)
            {
                // Init gives the collection its root and Parent.
                V_ProjectDataSourceSettingHistories.Init(root, Parent);
                // The counter changes only after Init returns.
                this.m_ObjectCountDatabaseSource++;
            }

            return V_ProjectDataSourceSettingHistories;
        }
        /// <summary>
        /// Create ProjectDimensionAttribute.
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectDimensionAttribute CreateProjectDimensionAttribute(Guid ID, DataCollectionBase<ProjectDimensionAttribute> Parent, Boolean ReadOnly)
        {
            // The dimension attribute lookup uses the caller's ID before any factory call.
            ProjectDimensionAttribute V_ProjectDimensionAttribute =
                (ProjectDimensionAttribute)m_Root.Cache.GetObject(ID);

            // A cached attribute is returned without being counted again.
            if (V_ProjectDimensionAttribute == null)
            {
                // The database source factory builds the attribute on a miss.
                V_ProjectDimensionAttribute = m_FactoryDatabaseSource.CreateProjectDimensionAttribute(Parent, ReadOnly);

                if (V_ProjectDimensionAttribute != null)
                {
                    // Example: ten calls with one new ID raise m_ObjectCountDatabaseSource by 1,
                    // since nine of them hit the cache.
                    this.m_ObjectCountDatabaseSource++;
                    V_ProjectDimensionAttribute.Root(m_Root);
                    // The ID is applied before caching so that those later calls can hit.
                    V_ProjectDimensionAttribute.Identification(ID);
                    m_Root.Cache.AddObject(V_ProjectDimensionAttribute);
                }
            }

            // The result is either the shared cached attribute or null.
            return V_ProjectDimensionAttribute;
        }
        /// <summary>
        /// Create ProjectDimensionAttributes.
        /// </summary>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectDimensionAttributes CreateProjectDimensionAttributes(DataObjectBase Parent, Boolean ReadOnly)
        {
            // Dimension attribute collections are built afresh on every call.
            ProjectDimensionAttributes V_ProjectDimensionAttributes = m_FactoryDatabaseSource.CreateProjectDimensionAttributes(Parent, ReadOnly);

            if (V_ProjectDimensionAttributes != null)
            {
                // Each one built adds one to the database source counter.
                this.m_ObjectCountDatabaseSource++;
                V_ProjectDimensionAttributes.Root(m_Root);
                // Guid.NewGuid gives each collection its own identity.
                V_ProjectDimensionAttributes.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(V_ProjectDimensionAttributes);
            }

            return V_ProjectDimensionAttributes;
        }
        /// <summary>
        /// Create ProjectDimensionAttributeHistory
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectDimensionAttributeHistory CreateProjectDimensionAttributeHistory(Root root, DataObjectBase Parent)
        {
            // The history is built from Parent only.
            ProjectDimensionAttributeHistory V_ProjectDimensionAttributeHistory = m_FactoryDatabaseSource.CreateProjectDimensionAttributeHistory(Parent);

            if (V_ProjectDimensionAttributeHistory != null)
            {
                // It is bound to the root argument and is not cached.
                V_ProjectDimensionAttributeHistory.SetRoot(root);
                // It counts toward the database source total.
                this.m_ObjectCountDatabaseSource++;
            }

            return V_ProjectDimensionAttributeHistory;
        }
        /// <summary>
        /// Create ProjectDimensionAttributeHistories instance.
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectDimensionAttributeHistories CreateProjectDimensionAttributeHistories(Root root, DataObjectBase Parent)
        {
            // The factory returns an unbound collection.
            ProjectDimensionAttributeHistories V_ProjectDimensionAttributeHistories = m_FactoryDatabaseSource.CreateProjectDimensionAttributeHistories();

            if (V_ProjectDimensionAttributeHistories != null)
            {
                // Init binds it to root and Parent.
                V_ProjectDimensionAttributeHistories.Init(root, Parent);
                // The count is taken after binding succeeds.
                this.m_ObjectCountDatabaseSource++;
            }

            return V_ProjectDimensionAttributeHistories;
        }
        /// <summary>
        /// Create ProjectLanguage.
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectLanguage CreateProjectLanguage(Guid ID, DataCollectionBase<ProjectLanguage> Parent, Boolean ReadOnly)
        {
            // Languages are looked up in the cache by ID first.
            ProjectLanguage V_ProjectLanguage =
                (ProjectLanguage)m_Root.Cache.GetObject(ID);

            // A cached language is reused, and a new one is built only on a miss.
            if (V_ProjectLanguage == null)
            {
                // Languages come from the shared string factory, not the project factory.
                V_ProjectLanguage = m_FactorySharedString.CreateProjectLanguage(Parent, ReadOnly);

                if (V_ProjectLanguage != null)
                {
                    // The count goes to m_ObjectCountSharedString, which shared strings also use.
                    this.m_ObjectCountSharedString++;
                    V_ProjectLanguage.Root(m_Root);
                    // The ID is set before AddObject, so GetObject(ID) can match the cached
                    // language.
                    V_ProjectLanguage.Identification(ID);
                    m_Root.Cache.AddObject(V_ProjectLanguage);
                }
            }

            // The returned language is shared by every caller that passes the same ID.
            return V_ProjectLanguage;
        }
        /// <summary>
        /// Create ProjectLanguages.
        /// </summary>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectLanguages CreateProjectLanguages(DataObjectBase Parent, Boolean ReadOnly)
        {
            // No lookup is done, so each call creates a separate languages collection.
            ProjectLanguages V_ProjectLanguages = m_FactorySharedString.CreateProjectLanguages(Parent, ReadOnly);

            if (V_ProjectLanguages != null)
            {
                // Collections count toward the shared string total.
                this.m_ObjectCountSharedString++;
                V_ProjectLanguages.Root(m_Root);
                // A fresh Guid per collection prevents two collections from sharing one identity.
                V_ProjectLanguages.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(V_ProjectLanguages);
            }

            return V_ProjectLanguages;
        }
        /// <summary>
        /// Create ProjectLanguageHistory
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectLanguageHistory CreateProjectLanguageHistory(Root root, DataObjectBase Parent)
        {
            // The language history is built from Parent.
            ProjectLanguageHistory V_ProjectLanguageHistory = m_FactorySharedString.CreateProjectLanguageHistory(Parent);

            if (V_ProjectLanguageHistory != null)
            {
                // The root argument is applied, and the history stays out of the cache.
                V_ProjectLanguageHistory.SetRoot(root);
                // It is counted as a shared string object.
                this.m_ObjectCountSharedString++;
            }

            return V_ProjectLanguageHistory;
        }
        /// <summary>
        /// Create ProjectLanguageHistories instance.
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectLanguageHistories CreateProjectLanguageHistories(Root root, DataObjectBase Parent)
        {
            // The factory builds the collection with no arguments.
            ProjectLanguageHistories V_ProjectLanguageHistories = m_FactorySharedString.CreateProjectLanguageHistories();

            if (V_ProjectLanguageHistories != null)
            {
                // Init sets root and Parent together.
                V_ProjectLanguageHistories.Init(root, Parent);
                // The counter rises only after Init.
                this.m_ObjectCountSharedString++;
            }

            return V_ProjectLanguageHistories;
        }
        /// <summary>
        /// Create ProjectList.
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="idIDProjectListType">idIDProjectListType.</param>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectList CreateProjectList(Guid ID, Guid idIDProjectListType, DataCollectionBase<ProjectList> Parent, Boolean ReadOnly)
        {
            // On a cache hit, idIDProjectListType is not used, so a cached list keeps the list
            // type it was first built with.
            ProjectList V_ProjectList =
                (ProjectList)m_Root.Cache.GetObject(ID);

            // Only a miss builds a new list.
            if (V_ProjectList == null)
            {
                // The list type ID is passed to the list factory between Parent and ReadOnly, and
                // is not the list's own identity.
                V_ProjectList = m_FactoryList.CreateProjectList(Parent, idIDProjectListType, ReadOnly);

                if (V_ProjectList != null)
                {
                    // Lists are counted in m_ObjectCountList.
                    this.m_ObjectCountList++;
                    V_ProjectList.Root(m_Root);
                    // The list's identity is the ID parameter.
                    V_ProjectList.Identification(ID);
                    m_Root.Cache.AddObject(V_ProjectList);
                }
            }

            // The returned list is cached under ID, or the result is null if the factory failed.
            return V_ProjectList;
        }
        /// <summary>
        /// Create ProjectLists.
        /// </summary>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectLists CreateProjectLists(DataObjectBase Parent, Boolean ReadOnly)
        {
            // Every call builds a new lists collection.
            ProjectLists V_ProjectLists = m_FactoryList.CreateProjectLists(Parent, ReadOnly);

            if (V_ProjectLists != null)
            {
                // Each collection built raises m_ObjectCountList by one.
                this.m_ObjectCountList++;
                V_ProjectLists.Root(m_Root);
                // Guid.NewGuid gives each collection a distinct cache identity.
                V_ProjectLists.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(V_ProjectLists);
            }

            return V_ProjectLists;
        }
        /// <summary>
        /// Create ProjectListHistory
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectListHistory CreateProjectListHistory(Root root, DataObjectBase Parent)
        {
            // The list history is built from Parent.
            ProjectListHistory V_ProjectListHistory = m_FactoryList.CreateProjectListHistory(Parent);

            if (V_ProjectListHistory != null)
            {
                // It is bound to the root argument, with no ID and no cache entry.
                V_ProjectListHistory.SetRoot(root);
                // It counts toward the list factory total.
                this.m_ObjectCountList++;
            }

            return V_ProjectListHistory;
        }
        /// <summary>
        /// Create ProjectListHistories instance.
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectListHistories CreateProjectListHistories(Root root, DataObjectBase Parent)
        {
            // The factory returns a collection with no root or parent yet.
            ProjectListHistories V_ProjectListHistories = m_FactoryList.CreateProjectListHistories();

            if (V_ProjectListHistories != null)
            {
                // Init attaches both.
                V_ProjectListHistories.Init(root, Parent);
                // The count follows a successful Init.
                this.m_ObjectCountList++;
            }

            return V_ProjectListHistories;
        }
        /// <summary>
        /// Create ProjectListType.
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectListType CreateProjectListType(Guid ID, DataCollectionBase<ProjectListType> Parent, Boolean ReadOnly)
        {
            // List types are looked up by the caller's ID before any factory call.
            ProjectListType V_ProjectListType =
                (ProjectListType)m_Root.Cache.GetObject(ID);

            // A cached list type is returned as it is.
            if (V_ProjectListType == null)
            {
                // The list factory builds list types as well as lists.
                V_ProjectListType = m_FactoryList.CreateProjectListType(Parent, ReadOnly);

                if (V_ProjectListType != null)
                {
                    // Example: building one list and one list type, each with a new ID, raises
                    // m_ObjectCountList by 2.
                    this.m_ObjectCountList++;
                    V_ProjectListType.Root(m_Root);
                    // The ID is assigned before caching.
                    V_ProjectListType.Identification(ID);
                    m_Root.Cache.AddObject(V_ProjectListType);
                }
            }

            // The result is the cached list type or null.
            return V_ProjectListType;
        }
        /// <summary>
        /// Create ProjectListTypes.
        /// </summary>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectListTypes CreateProjectListTypes(DataObjectBase Parent, Boolean ReadOnly)
        {
            // A fresh list types collection is built on every call.
            ProjectListTypes V_ProjectListTypes = m_FactoryList.CreateProjectListTypes(Parent, ReadOnly);

            if (V_ProjectListTypes != null)
            {
                // It is counted with the other list factory objects.
                this.m_ObjectCountList++;
                V_ProjectListTypes.Root(m_Root);
                // Each collection gets its own new Guid.
                V_ProjectListTypes.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(V_ProjectListTypes);
            }

            return V_ProjectListTypes;
        }
        /// <summary>
        /// Create ProjectMediaType.
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectMediaType CreateProjectMediaType(Guid ID, DataCollectionBase<ProjectMediaType> Parent, Boolean ReadOnly)
        {
            // Media types use the same cache-first lookup by ID.
            ProjectMediaType V_ProjectMediaType =
                (ProjectMediaType)m_Root.Cache.GetObject(ID);

            // A hit returns the stored media type without rebuilding it.
            if (V_ProjectMediaType == null)
            {
                // The shared media factory builds media types.
                V_ProjectMediaType = m_FactorySharedMedia.CreateProjectMediaType(Parent, ReadOnly);

                if (V_ProjectMediaType != null)
                {
                    // The count goes to m_ObjectCountSharedMedia.
                    this.m_ObjectCountSharedMedia++;
                    V_ProjectMediaType.Root(m_Root);
                    // The ID is set before caching so later lookups can match it.
                    V_ProjectMediaType.Identification(ID);
                    m_Root.Cache.AddObject(V_ProjectMediaType);
                }
            }

            // The returned media type is shared for this ID, or the result is null.
            return V_ProjectMediaType;
        }
        /// <summary>
        /// Create ProjectMediaTypes.
        /// </summary>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectMediaTypes CreateProjectMediaTypes(DataObjectBase Parent, Boolean ReadOnly)
        {
            // Every call builds a separate media types collection.
            ProjectMediaTypes V_ProjectMediaTypes = m_FactorySharedMedia.CreateProjectMediaTypes(Parent, ReadOnly);

            if (V_ProjectMediaTypes != null)
            {
                // Collections raise the shared media counter.
                this.m_ObjectCountSharedMedia++;
                V_ProjectMediaTypes.Root(m_Root);
                // A fresh Guid identifies each collection.
                V_ProjectMediaTypes.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(V_ProjectMediaTypes);
            }

            return V_ProjectMediaTypes;
        }
        /// <summary>
        /// Create ProjectPreferredRole.
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectPreferredRole CreateProjectPreferredRole(Guid ID, DataCollectionBase<ProjectPreferredRole> Parent, Boolean ReadOnly)
        {
            // Preferred roles are looked up by ID first.
            ProjectPreferredRole V_ProjectPreferredRole =
                (ProjectPreferredRole)m_Root.Cache.GetObject(ID);

            // A cached preferred role is reused without a count.
            if (V_ProjectPreferredRole == null)
            {
                // The project factory builds preferred roles.
                V_ProjectPreferredRole = m_FactoryProject.CreateProjectPreferredRole(Parent, ReadOnly);

                if (V_ProjectPreferredRole != null)
                {
                    // The project counter is shared by content updates, roles, permissions and
                    // settings in this class.
                    this.m_ObjectCountProject++;
                    V_ProjectPreferredRole.Root(m_Root);
                    // The ID is assigned before the preferred role is cached.
                    V_ProjectPreferredRole.Identification(ID);
                    m_Root.Cache.AddObject(V_ProjectPreferredRole);
                }
            }

            // The result is null only when the cache missed and the factory returned null.
            return V_ProjectPreferredRole;
        }
        /// <summary>
        /// Create ProjectPreferredRoles.
        /// </summary>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectPreferredRoles CreateProjectPreferredRoles(DataObjectBase Parent, Boolean ReadOnly)
        {
            // A new preferred roles collection is built on each call.
            ProjectPreferredRoles V_ProjectPreferredRoles = m_FactoryProject.CreateProjectPreferredRoles(Parent, ReadOnly);

            if (V_ProjectPreferredRoles != null)
            {
                // Each built collection adds one to m_ObjectCountProject.
                this.m_ObjectCountProject++;
                V_ProjectPreferredRoles.Root(m_Root);
                // A fresh Guid keeps collections distinct in the cache.
                V_ProjectPreferredRoles.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(V_ProjectPreferredRoles);
            }

            return V_ProjectPreferredRoles;
        }
        /// <summary>
        /// Create ProjectPreferredRoleHistory
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectPreferredRoleHistory CreateProjectPreferredRoleHistory(Root root, DataObjectBase Parent)
        {
            // The history is built from Parent by the project factory.
            ProjectPreferredRoleHistory V_ProjectPreferredRoleHistory = m_FactoryProject.CreateProjectPreferredRoleHistory(Parent);

            if (V_ProjectPreferredRoleHistory != null)
            {
                // It is bound to the root argument and kept out of the cache.
                V_ProjectPreferredRoleHistory.SetRoot(root);
                // It is counted as a project object.
                this.m_ObjectCountProject++;
            }

            return V_ProjectPreferredRoleHistory;
        }
        /// <summary>
        /// Create ProjectPreferredRoleHistories instance.
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectPreferredRoleHistories CreateProjectPreferredRoleHistories(Root root, DataObjectBase Parent)
        {
            // The factory takes no arguments.
            ProjectPreferredRoleHistories V_ProjectPreferredRoleHistories = m_FactoryProject.CreateProjectPreferredRoleHistories();

            if (V_ProjectPreferredRoleHistories != null)
            {
                // Init binds the collection to root and Parent.
                V_ProjectPreferredRoleHistories.Init(root, Parent);
                // The counter changes after Init completes.
                this.m_ObjectCountProject++;
            }

            return V_ProjectPreferredRoleHistories;
        }
        /// <summary>
        /// Create ProjectRegisterredRolePermission.
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectRegisterredRolePermission CreateProjectRegisterredRolePermission(Guid ID, DataCollectionBase<ProjectRegisterredRolePermission> Parent, Boolean ReadOnly)
        {
            // Role permissions of this type are looked up by ID before anything is built.
            ProjectRegisterredRolePermission V_ProjectRegisterredRolePermission =
                (ProjectRegisterredRolePermission)m_Root.Cache.GetObject(ID);

            // A hit returns the cached permission, ignoring Parent and ReadOnly.
            if (V_ProjectRegisterredRolePermission == null)
            {
                // These permissions come from the security factory.
                V_ProjectRegisterredRolePermission = m_FactorySecurity.CreateProjectRegisterredRolePermission(Parent, ReadOnly);

                if (V_ProjectRegisterredRolePermission != null)
                {
                    // Only m_ObjectCountSecurity is raised, not the project counter.
                    this.m_ObjectCountSecurity++;
                    V_ProjectRegisterredRolePermission.Root(m_Root);
                    // The ID is set before the permission is cached.
                    V_ProjectRegisterredRolePermission.Identification(ID);
                    m_Root.Cache.AddObject(V_ProjectRegisterredRolePermission);
                }
            }

            // The returned permission is shared for this ID, or the result is null.
            return V_ProjectRegisterredRolePermission;
        }
        /// <summary>
        /// Create ProjectRegisterredRolePermissions.
        /// </summary>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectRegisterredRolePermissions CreateProjectRegisterredRolePermissions(DataObjectBase Parent, Boolean ReadOnly)
        {
            // Each call builds a new permissions collection.
            ProjectRegisterredRolePermissions V_ProjectRegisterredRolePermissions = m_FactorySecurity.CreateProjectRegisterredRolePermissions(Parent, ReadOnly);

            if (V_ProjectRegisterredRolePermissions != null)
            {
                // Collections count toward the security total.
                this.m_ObjectCountSecurity++;
                V_ProjectRegisterredRolePermissions.Root(m_Root);
                // Every collection gets a new Guid.
                V_ProjectRegisterredRolePermissions.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(V_ProjectRegisterredRolePermissions);
            }

            return V_ProjectRegisterredRolePermissions;
        }
        /// <summary>
        /// Create ProjectRegisterredRolePermissionHistory
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectRegisterredRolePermissionHistory CreateProjectRegisterredRolePermissionHistory(Root root, DataObjectBase Parent)
        {
            // The history is built by the security factory from Parent.
            ProjectRegisterredRolePermissionHistory V_ProjectRegisterredRolePermissionHistory = m_FactorySecurity.CreateProjectRegisterredRolePermissionHistory(Parent);

            if (V_ProjectRegisterredRolePermissionHistory != null)
            {
                // It is bound to the root argument and is not cached.
                V_ProjectRegisterredRolePermissionHistory.SetRoot(root);
                // It counts toward m_ObjectCountSecurity.
                this.m_ObjectCountSecurity++;
            }

            return V_ProjectRegisterredRolePermissionHistory;
        }
        /// <summary>
        /// Create ProjectRegisterredRolePermissionHistories instance.
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectRegisterredRolePermissionHistories CreateProjectRegisterredRolePermissionHistories(Root root, DataObjectBase Parent)
        {
            // The collection is built with no arguments.
            ProjectRegisterredRolePermissionHistories V_ProjectRegisterredRolePermissionHistories = m_FactorySecurity.CreateProjectRegisterredRolePermissionHistories();

            if (V_ProjectRegisterredRolePermissionHistories != null)
            {
                // Init attaches root and Parent.
                V_ProjectRegisterredRolePermissionHistories.Init(root, Parent);
                // The count is taken once Init has returned.
                this.m_ObjectCountSecurity++;
            }

            return V_ProjectRegisterredRolePermissionHistories;
        }
        /// <summary>
        /// Create ProjectRole.
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectRole CreateProjectRole(Guid ID, DataCollectionBase<ProjectRole> Parent, Boolean ReadOnly)
        {
            // Roles are looked up by the caller's ID first.
            ProjectRole V_ProjectRole =
                (ProjectRole)m_Root.Cache.GetObject(ID);

            // A cached role is returned without a new count.
            if (V_ProjectRole == null)
            {
                // The project factory builds roles.
                V_ProjectRole = m_FactoryProject.CreateProjectRole(Parent, ReadOnly);

                if (V_ProjectRole != null)
                {
                    // Example: building a role and its roles collection raises
                    // m_ObjectCountProject by 2, and a repeat role call with the same ID adds
                    // nothing.
                    this.m_ObjectCountProject++;
                    V_ProjectRole.Root(m_Root);
                    // The ID is assigned before caching.
                    V_ProjectRole.Identification(ID);
                    m_Root.Cache.AddObject(V_ProjectRole);
                }
            }

            // The result is the cached role or null.
            return V_ProjectRole;
        }
        /// <summary>
        /// Create ProjectRoles.
        /// </summary>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectRoles CreateProjectRoles(DataObjectBase Parent, Boolean ReadOnly)
        {
            // A new roles collection is built on every call.
            ProjectRoles V_ProjectRoles = m_FactoryProject.CreateProjectRoles(Parent, ReadOnly);

            if (V_ProjectRoles != null)
            {
                // Each built collection is counted as a project object.
                this.m_ObjectCountProject++;
                V_ProjectRoles.Root(m_Root);
                // A fresh Guid gives each collection its identity.
                V_ProjectRoles.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(V_ProjectRoles);
            }

            return V_ProjectRoles;
        }
        /// <summary>
        /// Create ProjectRoleHistory
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectRoleHistory CreateProjectRoleHistory(Root root, DataObjectBase Parent)
        {
            // The role history is built from Parent.
            ProjectRoleHistory V_ProjectRoleHistory = m_FactoryProject.CreateProjectRoleHistory(Parent);

            if (V_ProjectRoleHistory != null)
            {
                // It is bound to the root argument and kept out of the cache.
                V_ProjectRoleHistory.SetRoot(root);
                // It is counted in the project total.
                this.m_ObjectCountProject++;
            }

            return V_ProjectRoleHistory;
        }
        /// <summary>
        /// Create ProjectRoleHistories instance.
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectRoleHistories CreateProjectRoleHistories(Root root, DataObjectBase Parent)
        {
            // The factory returns an unbound collection.
            ProjectRoleHistories V_ProjectRoleHistories = m_FactoryProject.CreateProjectRoleHistories();

            if (V_ProjectRoleHistories != null)
            {
                // Init supplies root and Parent.
                V_ProjectRoleHistories.Init(root, Parent);
                // The counter rises after Init.
                this.m_ObjectCountProject++;
            }

            return V_ProjectRoleHistories;
        }
        /// <summary>
        /// Create ProjectRoleAuthorizationObject.
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectRoleAuthorizationObject CreateProjectRoleAuthorizationObject(Guid ID, DataCollectionBase<ProjectRoleAuthorizationObject> Parent, Boolean ReadOnly)
        {
            // Authorization objects are looked up by ID before any factory call.
            ProjectRoleAuthorizationObject V_ProjectRoleAuthorizationObject =
                (ProjectRoleAuthorizationObject)m_Root.Cache.GetObject(ID);

            // A hit reuses the cached object as it is.
            if (V_ProjectRoleAuthorizationObject == null)
            {
                // The project factory builds these objects.
                V_ProjectRoleAuthorizationObject = m_FactoryProject.CreateProjectRoleAuthorizationObject(Parent, ReadOnly);

                if (V_ProjectRoleAuthorizationObject != null)
                {
                    // They are counted in m_ObjectCountProject.
                    this.m_ObjectCountProject++;
                    V_ProjectRoleAuthorizationObject.Root(m_Root);
                    // The ID is set before the object enters the cache.
                    V_ProjectRoleAuthorizationObject.Identification(ID);
                    m_Root.Cache.AddObject(V_ProjectRoleAuthorizationObject);
                }
            }

            // The result is the shared instance for this ID, or null.
            return V_ProjectRoleAuthorizationObject;
        }
        /// <summary>
        /// Create ProjectRoleAuthorizationObjects.
        /// </summary>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectRoleAuthorizationObjects CreateProjectRoleAuthorizationObjects(DataObjectBase Parent, Boolean ReadOnly)
        {
            // Each call builds a fresh authorization objects collection.
            ProjectRoleAuthorizationObjects V_ProjectRoleAuthorizationObjects = m_FactoryProject.CreateProjectRoleAuthorizationObjects(Parent, ReadOnly);

            if (V_ProjectRoleAuthorizationObjects != null)
            {
                // Each built collection adds one to the project counter.
                this.m_ObjectCountProject++;
                V_ProjectRoleAuthorizationObjects.Root(m_Root);
                // A new Guid keeps each collection distinct.
                V_ProjectRoleAuthorizationObjects.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(V_ProjectRoleAuthorizationObjects);
            }

            return V_ProjectRoleAuthorizationObjects;
        }
        /// <summary>
        /// Create ProjectRoleAuthorizationObjectHistory
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectRoleAuthorizationObjectHistory CreateProjectRoleAuthorizationObjectHistory(Root root, DataObjectBase Parent)
        {
            // The history is built from Parent.
            ProjectRoleAuthorizationObjectHistory V_ProjectRoleAuthorizationObjectHistory = m_FactoryProject.CreateProjectRoleAuthorizationObjectHistory(Parent);

            if (V_ProjectRoleAuthorizationObjectHistory != null)
            {
                // It is bound to the root argument, with no ID and no cache entry.
                V_ProjectRoleAuthorizationObjectHistory.SetRoot(root);
                // It is counted as a project object.
                this.m_ObjectCountProject++;
            }

            return V_ProjectRoleAuthorizationObjectHistory;
        }
        /// <summary>
        /// Create ProjectRoleAuthorizationObjectHistories instance.
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectRoleAuthorizationObjectHistories CreateProjectRoleAuthorizationObjectHistories(Root root, DataObjectBase Parent)
        {
            // The factory is called with no arguments.
            ProjectRoleAuthorizationObjectHistories V_ProjectRoleAuthorizationObjectHistories = m_FactoryProject.CreateProjectRoleAuthorizationObjectHistories();

            if (V_ProjectRoleAuthorizationObjectHistories != null)
            {
                // Init binds the collection.
                V_ProjectRoleAuthorizationObjectHistories.Init(root, Parent);
                // The count follows a successful Init.
                this.m_ObjectCountProject++;
            }

            return V_ProjectRoleAuthorizationObjectHistories;
        }
        /// <summary>
        /// Create ProjectRolePermission.
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectRolePermission CreateProjectRolePermission(Guid ID, DataCollectionBase<ProjectRolePermission> Parent, Boolean ReadOnly)
        {
            // Project role permissions are looked up by ID, unlike the security permissions above,
            // which use another factory and counter.
            ProjectRolePermission V_ProjectRolePermission =
                (ProjectRolePermission)m_Root.Cache.GetObject(ID);

            // A cached permission is returned without a count.
            if (V_ProjectRolePermission == null)
            {
                // The project factory builds this permission type.
                V_ProjectRolePermission = m_FactoryProject.CreateProjectRolePermission(Parent, ReadOnly);

                if (V_ProjectRolePermission != null)
                {
                    // The count goes to m_ObjectCountProject, not m_ObjectCountSecurity.
                    this.m_ObjectCountProject++;
                    V_ProjectRolePermission.Root(m_Root);
                    // The ID is applied before caching.
                    V_ProjectRolePermission.Identification(ID);
                    m_Root.Cache.AddObject(V_ProjectRolePermission);
                }
            }

            // The result is the cached permission or null.
            return V_ProjectRolePermission;
        }
        /// <summary>
        /// Create ProjectRolePermissions.
        /// </summary>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectRolePermissions CreateProjectRolePermissions(DataObjectBase Parent, Boolean ReadOnly)
        {
            // A new permissions collection is built per call.
            ProjectRolePermissions V_ProjectRolePermissions = m_FactoryProject.CreateProjectRolePermissions(Parent, ReadOnly);

            if (V_ProjectRolePermissions != null)
            {
                // Each collection raises the project counter.
                this.m_ObjectCountProject++;
                V_ProjectRolePermissions.Root(m_Root);
                // Each collection gets a fresh Guid.
                V_ProjectRolePermissions.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(V_ProjectRolePermissions);
            }

            return V_ProjectRolePermissions;
        }
        /// <summary>
        /// Create ProjectRolePermissionHistory
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectRolePermissionHistory CreateProjectRolePermissionHistory(Root root, DataObjectBase Parent)
        {
            // The history is built from Parent.
            ProjectRolePermissionHistory V_ProjectRolePermissionHistory = m_FactoryProject.CreateProjectRolePermissionHistory(Parent);

            if (V_ProjectRolePermissionHistory != null)
            {
                // It is bound to the root argument and not cached.
                V_ProjectRolePermissionHistory.SetRoot(root);
                // It is counted as a project object.
                this.m_ObjectCountProject++;
            }

            return V_ProjectRolePermissionHistory;
        }
        /// <summary>
        /// Create ProjectRolePermissionHistories instance.
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectRolePermissionHistories CreateProjectRolePermissionHistories(Root root, DataObjectBase Parent)
        {
            // The factory builds an unbound collection.
            ProjectRolePermissionHistories V_ProjectRolePermissionHistories = m_FactoryProject.CreateProjectRolePermissionHistories();

            if (V_ProjectRolePermissionHistories != null)
            {
                // Init attaches root and Parent.
                V_ProjectRolePermissionHistories.Init(root, Parent);
                // The counter rises after Init.
                this.m_ObjectCountProject++;
            }

            return V_ProjectRolePermissionHistories;
        }
        /// <summary>
        /// Create ProjectRoleSetting.
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectRoleSetting CreateProjectRoleSetting(Guid ID, DataCollectionBase<ProjectRoleSetting> Parent, Boolean ReadOnly)
        {
            // Role settings are looked up by ID first.
            ProjectRoleSetting V_ProjectRoleSetting =
                (ProjectRoleSetting)m_Root.Cache.GetObject(ID);

            // A hit returns the cached setting unchanged.
            if (V_ProjectRoleSetting == null)
            {
                // The project factory builds role settings.
                V_ProjectRoleSetting = m_FactoryProject.CreateProjectRoleSetting(Parent, ReadOnly);

                if (V_ProjectRoleSetting != null)
                {
                    // They are counted in the project total.
                    this.m_ObjectCountProject++;
                    V_ProjectRoleSetting.Root(m_Root);
                    // The ID is set before caching.
                    V_ProjectRoleSetting.Identification(ID);
                    m_Root.Cache.AddObject(V_ProjectRoleSetting);
                }
            }

            // The result is the cached setting or null.
            return V_ProjectRoleSetting;
        }
        /// <summary>
        /// Create ProjectRoleSettings.
        /// </summary>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectRoleSettings CreateProjectRoleSettings(DataObjectBase Parent, Boolean ReadOnly)
        {
            // Each call builds a separate settings collection.
            ProjectRoleSettings V_ProjectRoleSettings = m_FactoryProject.CreateProjectRoleSettings(Parent, ReadOnly);

            if (V_ProjectRoleSettings != null)
            {
                // Each built collection adds one to m_ObjectCountProject.
                this.m_ObjectCountProject++;
                V_ProjectRoleSettings.Root(m_Root);
                // A new Guid identifies each collection.
                V_ProjectRoleSettings.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(V_ProjectRoleSettings);
            }

            return V_ProjectRoleSettings;
        }
        /// <summary>
        /// Create ProjectRoleSettingHistory
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectRoleSettingHistory CreateProjectRoleSettingHistory(Root root, DataObjectBase Parent)
        {
            // The history is built from Parent.
            ProjectRoleSettingHistory V_ProjectRoleSettingHistory = m_FactoryProject.CreateProjectRoleSettingHistory(Parent);

            if (V_ProjectRoleSettingHistory != null)
            {
                // It is bound to the root argument and kept out of the cache.
                V_ProjectRoleSettingHistory.SetRoot(root);
                // It is counted as a project object.
                this.m_ObjectCountProject++;
            }

            return V_ProjectRoleSettingHistory;
        }
        /// <summary>
        /// Create ProjectRoleSettingHistories instance.
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectRoleSettingHistories CreateProjectRoleSettingHistories(Root root, DataObjectBase Parent)
        {
            // The factory takes no arguments.
            ProjectRoleSettingHistories V_ProjectRoleSettingHistories = m_FactoryProject.CreateProjectRoleSettingHistories();

            if (V_ProjectRoleSettingHistories != null)
            {
                // Init binds root and Parent.
                V_ProjectRoleSettingHistories.Init(root, Parent);
                // The count is taken after Init.
                this.m_ObjectCountProject++;
            }

            return V_ProjectRoleSettingHistories;
        }
        /// <summary>
        /// Create ProjectSharedMedia.
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="idIDProjectMediaType">idIDProjectMediaType.</param>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectSharedMedia CreateProjectSharedMedia(Guid ID, Guid idIDProjectMediaType, DataCollectionBase<ProjectSharedMedia> Parent, Boolean ReadOnly)
        {
            // On a cache hit, idIDProjectMediaType is ignored, so a cached media item keeps the
            // media type it was built with.
            ProjectSharedMedia V_ProjectSharedMedia =
                (ProjectSharedMedia)m_Root.Cache.GetObject(ID);

            // Only a miss builds a new media item.
            if (V_ProjectSharedMedia == null)
            {
                // The media type ID goes to the shared media factory between Parent and ReadOnly.
                // It is separate from the item's own ID.
                V_ProjectSharedMedia = m_FactorySharedMedia.CreateProjectSharedMedia(Parent, idIDProjectMediaType, ReadOnly);

                if (V_ProjectSharedMedia != null)
                {
                    // Shared media items are counted in m_ObjectCountSharedMedia, together with
                    // media types.
                    this.m_ObjectCountSharedMedia++;
                    V_ProjectSharedMedia.Root(m_Root);
                    // The item's identity is ID, not the media type ID.
                    V_ProjectSharedMedia.Identification(ID);
                    m_Root.Cache.AddObject(V_ProjectSharedMedia);
                }
            }

            // The result is the cached item or null.
            return V_ProjectSharedMedia;
        }
        /// <summary>
        /// Create ProjectSharedMedias.
        /// </summary>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectSharedMedias CreateProjectSharedMedias(DataObjectBase Parent, Boolean ReadOnly)
        {
            // Each call builds a new media collection.
            ProjectSharedMedias V_ProjectSharedMedias = m_FactorySharedMedia.CreateProjectSharedMedias(Parent, ReadOnly);

            if (V_ProjectSharedMedias != null)
            {
                // Each built collection raises the shared media counter.
                this.m_ObjectCountSharedMedia++;
                V_ProjectSharedMedias.Root(m_Root);
                // A fresh Guid gives each collection its own identity.
                V_ProjectSharedMedias.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(V_ProjectSharedMedias);
            }

            return V_ProjectSharedMedias;
        }
        /// <summary>
        /// Create ProjectSharedMediaHistory
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectSharedMediaHistory CreateProjectSharedMediaHistory(Root root, DataObjectBase Parent)
        {
            // The history is built from Parent.
            ProjectSharedMediaHistory V_ProjectSharedMediaHistory = m_FactorySharedMedia.CreateProjectSharedMediaHistory(Parent);

            if (V_ProjectSharedMediaHistory != null)
            {
                // It is bound to the root argument and not cached.
                V_ProjectSharedMediaHistory.SetRoot(root);
                // It is counted as a shared media object.
                this.m_ObjectCountSharedMedia++;
            }

            return V_ProjectSharedMediaHistory;
        }
        /// <summary>
        /// Create ProjectSharedMediaHistories instance.
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectSharedMediaHistories CreateProjectSharedMediaHistories(Root root, DataObjectBase Parent)
        {
            // The factory returns a collection with no root or parent yet.
            ProjectSharedMediaHistories V_ProjectSharedMediaHistories = m_FactorySharedMedia.CreateProjectSharedMediaHistories();

            if (V_ProjectSharedMediaHistories != null)
            {
                // Init attaches both.
                V_ProjectSharedMediaHistories.Init(root, Parent);
                // The count follows Init.
                this.m_ObjectCountSharedMedia++;
            }

            return V_ProjectSharedMediaHistories;
        }
        /// <summary>
        /// Create ProjectSharedString.
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="idIDProjectSharedStringType">idIDProjectSharedStringType.</param>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectSharedString CreateProjectSharedString(Guid ID, Guid idIDProjectSharedStringType, DataCollectionBase<ProjectSharedString> Parent, Boolean ReadOnly)
        {
            // On a cache hit, idIDProjectSharedStringType is not used, and the cached string keeps
            // the type it was first built with.
            ProjectSharedString V_ProjectSharedString =
                (ProjectSharedString)m_Root.Cache.GetObject(ID);

            // A new shared string is built only on a miss.
            if (V_ProjectSharedString == null)
            {
                // The type ID is passed to the shared string factory, and ID is applied separately
                // afterwards.
                V_ProjectSharedString = m_FactorySharedString.CreateProjectSharedString(Parent, idIDProjectSharedStringType, ReadOnly);

                if (V_ProjectSharedString != null)
                {
                    // Shared strings share m_ObjectCountSharedString with languages.
                    this.m_ObjectCountSharedString++;
                    V_ProjectSharedString.Root(m_Root);
                    // The ID is assigned before caching, so a repeat call finds this string.
                    V_ProjectSharedString.Identification(ID);
                    m_Root.Cache.AddObject(V_ProjectSharedString);
                }
            }

            // The result is the cached string or null.
            return V_ProjectSharedString;
        }
        /// <summary>
        /// Create ProjectSharedStrings.
        /// </summary>
        /// <param name="Parent">Parent</param>
        /// <param name="ReadOnly">ReadOnly</param>
        /// <returns></returns>
        internal ProjectSharedStrings CreateProjectSharedStrings(DataObjectBase Parent, Boolean ReadOnly)
        {
            // Every call builds a new strings collection.
            ProjectSharedStrings V_ProjectSharedStrings = m_FactorySharedString.CreateProjectSharedStrings(Parent, ReadOnly);

            if (V_ProjectSharedStrings != null)
            {
                // Each built collection raises the shared string counter.
                this.m_ObjectCountSharedString++;
                V_ProjectSharedStrings.Root(m_Root);
                // A fresh Guid keeps each collection distinct in the cache.
                V_ProjectSharedStrings.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(V_ProjectSharedStrings);
            }

            return V_ProjectSharedStrings;
        }
        /// <summary>
        /// Create ProjectSharedStringHistory
        /// </summary>
        /// <param name="root">Root</param>
        /// <param name="Parent">Parent</param>
        /// <returns></returns>
        internal ProjectSharedStringHistory CreateProjectSharedStringHistory(Root root, DataObjectBase Parent)
        {
            // The history is built from Parent.
            ProjectSharedStringHistory V_ProjectSharedStringHistory = m_FactorySharedString.CreateProjectSharedStringHistory(Parent);

            if (V_ProjectSharedStringHistory != null)
            {
                // It is bound to the root argument and kept out of the cache.
                V_ProjectSharedStringHistory.SetRoot(root);
                // It is counted as a shared string object.
                this.m_ObjectCountSharedString++;
            }

            // The history is returned untracked by the cache, or null if the factory built
            // nothing.
            return V_ProjectSharedStringHistory;
        }
        #endregion Class Factory Public Create Methods
    }
}
